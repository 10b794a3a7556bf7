// Stand-in for Unity's immediate-mode GUI, GUIStyle, Event, EventType, TextAnchor and Gizmos (engine not available here): nothing is drawn; a button is pressed by a mouse click on it; the texts drawn in a frame are kept for the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { MiddleCenter = 4, LowerLeft = 6, LowerRight = 8 }

	public enum EventType { Repaint = 7 }

	// OnGUI runs once a frame here, as the repaint pass
	public class Event
	{
		static readonly Event _repaint = new Event { type = EventType.Repaint };
		public EventType type;
		public static Event current { get { return _repaint; } }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		public static bool enabled = true;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		static readonly List<string> _texts = new List<string>();
		static int _frame = -1;

		// host side: the texts that OnGUI drew during the last frame
		public static string[] drawnTexts { get { return _frame == Time.frameCount ? _texts.ToArray() : new string[0]; } }

		internal static void Reset() { enabled = true; matrix = Matrix4x4.identity; _texts.Clear(); _frame = -1; }

		static void _Draw(string text)
		{
			if (_frame != Time.frameCount) { _texts.Clear(); _frame = Time.frameCount; }
			if (!string.IsNullOrEmpty(text)) _texts.Add(text);
		}

		public static void Label(Rect position, string text) { _Draw(text); }
		public static void Label(Rect position, string text, GUIStyle style) { _Draw(text); }
		public static void Box(Rect position, string text) { _Draw(text); }
		// pressed when the left mouse button is released over it (its rect through GUI.matrix, GUI y from the top)
		public static bool Button(Rect position, string text)
		{
			_Draw(text);
			if (!enabled || !Input.GetMouseButtonUp(0)) return false;
			Vector3 min = matrix.MultiplyPoint3x4(new Vector3(position.xMin, position.yMin, 0));
			Vector3 max = matrix.MultiplyPoint3x4(new Vector3(position.xMax, position.yMax, 0));
			Vector3 mouse = Input.mousePosition;
			return new Rect(min.x, min.y, max.x - min.x, max.y - min.y).Contains(new Vector2(mouse.x, Screen.height - mouse.y));
		}
		public static string TextField(Rect position, string text) { _Draw(text); return text; }

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			return scrollPosition;
		}

		public static void EndScrollView() { }
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
