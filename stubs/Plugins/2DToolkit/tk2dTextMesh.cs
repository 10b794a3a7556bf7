// Stand-in for 2D Toolkit's tk2dTextMesh: a label keeps text, colour, scale and anchor; Commit() builds what it shows (the text cut to maxChars), readable as displayedText.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public TextAnchor anchor = TextAnchor.LowerLeft;
	public int maxChars = 16;

	[SerializeField] private string _displayedText;

	// the text the mesh shows since the last Commit (null before the first)
	public string displayedText
	{
		get { return _displayedText; }
	}

	void Start()
	{
		// the mesh is built from the label's own text when it starts
		if (_displayedText == null)
			Commit();
	}

	public void Commit()
	{
		string t = text ?? "";
		_displayedText = t.Length > maxChars ? t.Substring(0, maxChars) : t;
	}
}
