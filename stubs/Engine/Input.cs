// Stand-in for Unity's UnityEngine.Input, Touch, TouchPhase and KeyCode (engine not available here): a state the host sets between frames.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		L = 108, Delete = 127, RightControl = 305, LeftControl = 306
	}

	public static class Input
	{
		// value and the frame count at which it last changed; Down/Up answer during the frame after the change
		class State { public bool on; public int changed = -10; }

		static Vector3 _mousePosition;
		static readonly State[] _mouse = { new State(), new State(), new State() };
		static readonly Dictionary<KeyCode, State> _keys = new Dictionary<KeyCode, State>();
		static readonly Dictionary<string, State> _buttons = new Dictionary<string, State>();
		static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
		static readonly Touch[] _noTouches = new Touch[0];

		// --- host side ---
		public static void SetMousePosition(Vector3 position) { _mousePosition = position; }
		public static void SetMouseButton(int button, bool down) { _Set(_mouse[button], down); }
		public static void SetKey(KeyCode key, bool down) { _Set(_Get(_keys, key), down); }
		public static void SetButton(string name, bool down) { _Set(_Get(_buttons, name), down); }
		public static void SetAxis(string name, float value) { _axes[name] = value; }

		internal static void Reset()
		{
			_mousePosition = Vector3.zero;
			for (int i = 0; i < _mouse.Length; i++) _mouse[i] = new State();
			_keys.Clear();
			_buttons.Clear();
			_axes.Clear();
		}

		static State _Get<K>(Dictionary<K, State> d, K k)
		{
			State s;
			if (!d.TryGetValue(k, out s)) d[k] = s = new State();
			return s;
		}

		static void _Set(State s, bool on)
		{
			if (s.on != on) { s.on = on; s.changed = Time.frameCount; }
		}

		static bool _Down(State s) { return s != null && s.on && Time.frameCount == s.changed + 1; }
		static bool _Up(State s) { return s != null && !s.on && Time.frameCount == s.changed + 1; }
		static State _Find<K>(Dictionary<K, State> d, K k) { State s; d.TryGetValue(k, out s); return s; }

		// --- game side ---
		public static Vector3 mousePosition { get { return _mousePosition; } }
		public static bool GetMouseButton(int button) { return _mouse[button].on; }
		public static bool GetMouseButtonDown(int button) { return _Down(_mouse[button]); }
		public static bool GetMouseButtonUp(int button) { return _Up(_mouse[button]); }

		public static bool GetKey(KeyCode key) { State s = _Find(_keys, key); return s != null && s.on; }
		public static bool GetKeyDown(KeyCode key) { return _Down(_Find(_keys, key)); }

		public static bool GetButtonDown(string name) { return _Down(_Find(_buttons, name)); }

		public static float GetAxis(string name) { float v; _axes.TryGetValue(name, out v); return v; }

		// a desktop: no touch screen
		public static Touch[] touches { get { return _noTouches; } }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { return _noTouches[index]; }
	}
}
