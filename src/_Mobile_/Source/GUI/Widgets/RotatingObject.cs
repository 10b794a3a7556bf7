using UnityEngine;

/// <summary>
/// Turns its object about its local z axis (cog wheels of the progress indicators).
/// </summary>
[AddComponentMenu("TordeRel/GUI/Widgets/RotatingObject")]
public class RotatingObject : MonoBehaviour
{
	// Degrees per second.
	public float angularSpeed = 90f;

	void Update()
	{
		transform.Rotate(0f, 0f, angularSpeed * Time.deltaTime);
	}
}
