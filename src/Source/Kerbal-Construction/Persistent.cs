using UnityEngine;

namespace TordeRel
{
	/// <summary>
	/// Keeps its object (the entry scene's managers) alive from scene to scene.
	/// </summary>
	[AddComponentMenu("TordeRel/Persistent")]
	public class Persistent : MonoBehaviour
	{
		void Awake()
		{
			DontDestroyOnLoad(gameObject);
		}
	}
}
