// Stand-in for Unity's UnityEngine.Screen (engine not available here): a desktop window whose size the host sets.
namespace UnityEngine
{
	public enum ScreenOrientation { LandscapeLeft = 3, AutoRotation = 5 }

	public static class Screen
	{
		static int _width = 1024, _height = 768;

		public static int width { get { return _width; } }
		public static int height { get { return _height; } }
		public static float dpi { get { return 96f; } }
		public static int sleepTimeout { get; set; } = -2;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			_width = width;
			_height = height;
		}
	}
}
