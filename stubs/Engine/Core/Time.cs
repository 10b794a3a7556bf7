// Stand-in for Unity's UnityEngine.Time (engine not available here): game clock advanced by the host's fixed frame time.
namespace UnityEngine
{
	public static class Time
	{
		internal static double _time, _fixedTime, _realtime;
		internal static bool _inFixedStep;
		static float _deltaTime, _timeScale = 1f, _fixedDeltaTime = 0.02f;
		static int _frameCount;

		public static float time { get { return (float)(_inFixedStep ? _fixedTime : _time); } }
		public static float deltaTime { get { return _inFixedStep ? _fixedDeltaTime : _deltaTime; } }
		public static float smoothDeltaTime { get { return _deltaTime; } }
		public static float fixedTime { get { return (float)_fixedTime; } }
		public static float fixedDeltaTime { get { return _fixedDeltaTime; } set { _fixedDeltaTime = value > 0.0001f ? value : 0.0001f; } }
		public static float timeScale { get { return _timeScale; } set { _timeScale = value < 0f ? 0f : value; } }
		public static int frameCount { get { return _frameCount; } }
		public static float realtimeSinceStartup { get { return (float)_realtime; } }

		internal static void BeginFrame()
		{
			_frameCount++;
			_deltaTime = EngineHost.FrameTime * _timeScale;
			_time += _deltaTime;
			_realtime += EngineHost.FrameTime;
		}

		internal static void ResetClock()
		{
			_time = _fixedTime = _realtime = 0;
			_inFixedStep = false;
			_deltaTime = 0f; _timeScale = 1f; _fixedDeltaTime = 0.02f;
			_frameCount = 0;
		}
	}
}
