// Stand-in for Unity's UnityEngine.WWW (engine not available here): the game's WWWHelper makes one and nothing reads it; there is no network here.
namespace UnityEngine
{
	public class WWW
	{
		public WWW(string url) { }
	}
}
