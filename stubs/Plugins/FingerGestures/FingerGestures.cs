// Stand-in for the FingerGestures plug-in (old version, namespace OldFingerGestures): each frame the scene's instance reads the fingers from UnityEngine.Input (on a desktop the mouse buttons are fingers 0 left, 1 right, 2 middle), raises its events and drives the recognizers.
using System.Collections.Generic;
using UnityEngine;

namespace OldFingerGestures
{
	public class FingerGestures : MonoBehaviour
	{
		public class Finger
		{
			public readonly int Index;
			public bool IsDown;
			public bool WasDown;
			public Vector2 Position;
			public Vector2 PreviousPosition;
			public Vector2 StartPosition;
			public float StarTime;

			public Finger(int index)
			{
				Index = index;
			}
		}

		public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
		public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
		public delegate void PinchMoveEventHandler(Vector2 fingerPos1, Vector2 fingerPos2, float delta);
		public delegate void TwoFingerDragMoveEventHandler(Vector2 fingerPos, Vector2 delta);

		public static event FingerDownEventHandler OnFingerDown;
		public static event FingerUpEventHandler OnFingerUp;
		public static event PinchMoveEventHandler OnPinchMove;
		public static event TwoFingerDragMoveEventHandler OnTwoFingerDragMove;

		public const int MaxFingers = 5;

		private static FingerGestures _instance;
		private static readonly Finger[] _fingers = _NewFingers();
		internal static readonly List<GestureRecognizer> _recognizers = new List<GestureRecognizer>();

		public static FingerGestures Instance
		{
			get { return _instance; }
		}

		public static Finger GetFinger(int index)
		{
			return _fingers[index];
		}

		protected virtual void Awake()
		{
			_instance = this;
			foreach (Finger f in _fingers)
				f.IsDown = f.WasDown = false;
		}

		protected virtual void OnDestroy()
		{
			if (_instance == this)
				_instance = null;
		}

		// whether the finger touches the screen now, and where
		protected virtual bool _ReadFinger(int index, out Vector2 position)
		{
			position = Input.mousePosition;
			return index < 3 && Input.GetMouseButton(index);
		}

		protected virtual void Update()
		{
			List<Finger> down = new List<Finger>();
			foreach (Finger f in _fingers)
			{
				Vector2 pos;
				f.WasDown = f.IsDown;
				f.PreviousPosition = f.Position;
				f.IsDown = _ReadFinger(f.Index, out pos);
				if (f.IsDown)
				{
					f.Position = pos;
					if (!f.WasDown)
					{
						f.StartPosition = f.PreviousPosition = pos;
						f.StarTime = Time.time;
					}
					down.Add(f);
				}
			}
			foreach (Finger f in _fingers)
			{
				if (f.IsDown && !f.WasDown && OnFingerDown != null)
					OnFingerDown(f.Index, f.Position);
				else if (!f.IsDown && f.WasDown && OnFingerUp != null)
					OnFingerUp(f.Index, f.Position, Time.time - f.StarTime);
			}
			if (down.Count == 2 && down[0].WasDown && down[1].WasDown)
			{
				Finger a = down[0], b = down[1];
				float pinch = Vector2.Distance(a.Position, b.Position) - Vector2.Distance(a.PreviousPosition, b.PreviousPosition);
				Vector2 move = (a.Position + b.Position - a.PreviousPosition - b.PreviousPosition) * 0.5f;
				if (pinch != 0 && OnPinchMove != null)
					OnPinchMove(a.Position, b.Position, pinch);
				if (move != Vector2.zero && OnTwoFingerDragMove != null)
					OnTwoFingerDragMove((a.Position + b.Position) * 0.5f, move);
			}
			_recognizers.RemoveAll(r => r == null);
			foreach (GestureRecognizer r in _recognizers.ToArray())
				r._UpdateGesture(down);
		}

		private static Finger[] _NewFingers()
		{
			Finger[] fingers = new Finger[MaxFingers];
			for (int i = 0; i < MaxFingers; i++)
				fingers[i] = new Finger(i);
			return fingers;
		}
	}

	// FingerGestures on a touch screen: the fingers are the touches (native input: the device's own touch events)
	public class TouchScreenGesturesWithNativeInput : FingerGestures
	{
		public bool useNativeInput;

		protected override bool _ReadFinger(int index, out Vector2 position)
		{
			position = Vector2.zero;
			if (index >= Input.touchCount)
				return false;
			Touch t = Input.GetTouch(index);
			position = t.position;
			return t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
		}
	}
}
