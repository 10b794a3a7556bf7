// Stand-in for Unity's UnityEngine.TextAsset (engine not available here): a text file asset.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string _text;
		public TextAsset(string text) { _text = text ?? ""; }
		public string text { get { return _text; } }
		public override string ToString() { return _text; }
	}
}
