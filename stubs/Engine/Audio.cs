// Stand-in for Unity's UnityEngine.AudioListener (engine not available here): no sound here, the pause state is kept.
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
		public static bool pause;
	}
}
