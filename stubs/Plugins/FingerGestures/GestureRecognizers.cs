// Stand-in for the FingerGestures plug-in's recognizers (old version: GestureRecognizer, DragGestureRecognizer, FingerMotionDetector; new version: LongPressRecognizer, PointCloudGesture): driven each frame by the scene's FingerGestures instance while enabled.
using System.Collections.Generic;
using UnityEngine;

namespace OldFingerGestures
{
	public abstract class GestureRecognizer : MonoBehaviour
	{
		protected virtual void OnEnable()
		{
			FingerGestures._recognizers.Add(this);
		}

		protected virtual void OnDisable()
		{
			FingerGestures._recognizers.Remove(this);
		}

		// the fingers down this frame
		internal abstract void _UpdateGesture(List<FingerGestures.Finger> down);
	}

	// one finger moved beyond MoveTolerance pixels from where it went down: begin, a move per frame, end when it lifts
	public class DragGestureRecognizer : GestureRecognizer
	{
		public delegate void EventDelegate(DragGestureRecognizer source);

		public event EventDelegate OnDragBegin;
		public event EventDelegate OnDragMove;
		public event EventDelegate OnDragEnd;

		public float MoveTolerance = 5.0f;

		private FingerGestures.Finger _finger;
		private bool _dragging;

		public Vector2 Position { get; private set; }
		public Vector2 MoveDelta { get; private set; }

		internal override void _UpdateGesture(List<FingerGestures.Finger> down)
		{
			if (_finger != null && (down.Count != 1 || down[0] != _finger))
			{
				if (_dragging && OnDragEnd != null)
					OnDragEnd(this);
				_finger = null;
				_dragging = false;
			}
			if (_finger == null && down.Count == 1 && !down[0].WasDown)
				_finger = down[0];
			if (_finger == null)
				return;
			MoveDelta = _finger.Position - Position;
			Position = _finger.Position;
			if (!_dragging && Vector2.Distance(_finger.Position, _finger.StartPosition) > MoveTolerance)
			{
				_dragging = true;
				MoveDelta = _finger.Position - _finger.StartPosition;
				if (OnDragBegin != null)
					OnDragBegin(this);
			}
			else if (_dragging && MoveDelta != Vector2.zero && OnDragMove != null)
			{
				OnDragMove(this);
			}
		}
	}

	// reports each frame in which its finger moves while down
	public class FingerMotionDetector : GestureRecognizer
	{
		public delegate void EventDelegate(FingerMotionDetector source);

		public event EventDelegate OnMove;

		public FingerGestures.Finger Finger;

		internal override void _UpdateGesture(List<FingerGestures.Finger> down)
		{
			if (Finger != null && Finger.IsDown && Finger.WasDown && Finger.Position != Finger.PreviousPosition && OnMove != null)
				OnMove(this);
		}
	}
}

// a finger held down within MoveTolerance pixels for Duration seconds sends "OnLongPress" to this object
public class LongPressRecognizer : OldFingerGestures.GestureRecognizer
{
	public float Duration = 1.0f;
	public float MoveTolerance = 5.0f;

	private OldFingerGestures.FingerGestures.Finger _finger;

	internal override void _UpdateGesture(List<OldFingerGestures.FingerGestures.Finger> down)
	{
		if (down.Count != 1 || (_finger != null && down[0] != _finger))
		{
			_finger = null;
			return;
		}
		if (!down[0].WasDown)
			_finger = down[0];
		if (_finger == null)
			return;
		if (Vector2.Distance(_finger.Position, _finger.StartPosition) > MoveTolerance)
		{
			_finger = null;
		}
		else if (Time.time - _finger.StarTime >= Duration)
		{
			_finger = null;
			SendMessage("OnLongPress", SendMessageOptions.DontRequireReceiver);
		}
	}
}

// a drawn figure that the point cloud recognizer matched (no templates here, so none is recognized)
public class PointCloudGesture
{
}
