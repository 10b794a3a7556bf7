// Stand-in for Unity's UnityEngine.Animation, AnimationClip, AnimationState, WrapMode, AnimationCurve, Keyframe (engine not available here): states keep their time, which advances with game time; nothing is sampled.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, ClampForever = 8 }

	public class AnimationClip : Object
	{
		// as Unity: the time of the curves' last key (the curves are not sampled)
		public float length { get; private set; }

		public void SetCurve(string relativePath, System.Type type, string propertyName, AnimationCurve curve)
		{
			if (curve.length > 0) length = Mathf.Max(length, curve.keys[curve.length - 1].time);
		}
	}

	public class AnimationState
	{
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		WrapMode _wrapMode;
		float _time, _speed = 1f, _synced;
		bool _enabled;

		internal AnimationState(string name, AnimationClip clip)
		{
			this.name = name;
			this.clip = clip;
			_synced = Time.time;
		}

		public float length { get { return clip != null ? clip.length : 0f; } }

		// brings the time up to the game time: a clip that plays once stops at its end (or its start, played backwards)
		void _Sync()
		{
			float dt = Mathf.Max(0f, Time.time - _synced);
			_synced = Time.time;
			if (!_enabled || dt == 0f) return;
			_time += dt * _speed;
			if ((_wrapMode == WrapMode.Once || _wrapMode == WrapMode.Default) && (_time >= length || _time < 0f))
			{
				_enabled = false;
				_time = 0f;
			}
		}

		internal float time { get { _Sync(); return _time; } set { _Sync(); _time = value; } }
		public float normalizedTime { get { float l = length; return l > 0f ? time / l : 0f; } set { time = value * length; } }
		public float speed { get { _Sync(); return _speed; } set { _Sync(); _speed = value; } }
		internal bool enabled { get { _Sync(); return _enabled; } set { _Sync(); _enabled = value; } }
		public WrapMode wrapMode { get { _Sync(); return _wrapMode; } set { _Sync(); _wrapMode = value; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		// the clips and their names, kept by Instantiate; the states are made from them when first asked
		List<AnimationClip> _clips = new List<AnimationClip>();
		List<string> _names = new List<string>();
		[System.NonSerialized] List<AnimationState> _states = new List<AnimationState>();

		AnimationState _State(string name)
		{
			for (int i = 0; i < _names.Count; i++)
				if (_states.Find(s => s.name == _names[i]) == null) _states.Add(new AnimationState(_names[i], _clips[i]));
			if (clip != null && _states.Find(s => s.clip == clip) == null) _states.Add(new AnimationState(clip.name, clip));
			return _states.Find(s => s.name == name);
		}

		public AnimationState this[string name] { get { return _State(name); } }

		public IEnumerator GetEnumerator()
		{
			_State(null);
			return _states.ToArray().GetEnumerator();
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			int i = _names.IndexOf(newName);
			if (i >= 0) { _names.RemoveAt(i); _clips.RemoveAt(i); }
			_states.RemoveAll(s => s.name == newName);
			_names.Add(newName);
			_clips.Add(clip);
		}

		// plays the state from where its time stands, stopping the others
		public bool Play(string animation)
		{
			AnimationState state = _State(animation);
			if (state == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in _states) if (s != state && s.enabled) { s.enabled = false; s.time = 0f; }
			state.enabled = true;
			return true;
		}

		public bool Play()
		{
			_State(null);
			AnimationState state = _states.Find(s => s.clip == clip);
			return state != null && Play(state.name);
		}

		// stopping rewinds
		public void Stop()
		{
			_State(null);
			foreach (AnimationState s in _states) { s.enabled = false; s.time = 0f; }
		}

		public void Rewind() { _State(null); foreach (AnimationState s in _states) s.time = 0f; }
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }

		public int length { get { return keys.Length; } }

		// Hermite interpolation between the keys' values and tangents; clamped outside the keys
		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			Keyframe last = keys[keys.Length - 1];
			if (time >= last.time) return last.value;
			int i = 1;
			while (keys[i].time < time) i++;
			Keyframe a = keys[i - 1], b = keys[i];
			float dt = b.time - a.time;
			if (dt <= 0f) return b.value;
			float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * a.outTangent * dt
				+ (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * b.inTangent * dt;
		}
	}
}
