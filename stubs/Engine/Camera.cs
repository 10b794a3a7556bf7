// Stand-in for Unity's UnityEngine.Camera (engine not available here): perspective and orthographic projection; Render only clears the target texture.
namespace UnityEngine
{
	public enum RenderingPath { Forward = 1 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public RenderTexture targetTexture;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		// the enabled camera on an active object tagged MainCamera
		public static Camera main
		{
			get
			{
				foreach (Camera c in (Camera[])Object.FindObjectsOfType(typeof(Camera)))
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		// the player's settings are not here: Unity's default, forward rendering
		public RenderingPath actualRenderingPath { get { return RenderingPath.Forward; } }

		// the size in pixels of what the camera renders into: its texture or the screen
		Vector2 _Target { get { return targetTexture != null ? new Vector2(targetTexture.width, targetTexture.height) : new Vector2(Screen.width, Screen.height); } }

		public Rect pixelRect
		{
			get { Vector2 t = _Target; return new Rect(rect.x * t.x, rect.y * t.y, rect.width * t.x, rect.height * t.y); }
			set { Vector2 t = _Target; rect = new Rect(value.x / t.x, value.y / t.y, value.width / t.x, value.height / t.y); }
		}

		// width over height of the pixel rectangle (nothing here sets another aspect, so there is none to reset)
		public float aspect { get { Rect r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; } }

		public void ResetAspect() { }

		// half the view's height at the given distance along the view direction
		float _HalfHeight(float distance)
		{
			return orthographic ? orthographicSize : Mathf.Tan(0.5f * Mathf.Deg2Rad * fieldOfView) * distance;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = _HalfHeight(local.z);
			if (h == 0f) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(0.5f + local.x / (2f * h * aspect), 0.5f + local.y / (2f * h), local.z);
		}

		Vector3 _ViewportToWorldPoint(Vector3 position)
		{
			float h = _HalfHeight(position.z);
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z);
			return transform.position + transform.rotation * local;
		}

		Vector3 _ViewportToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
		}

		Vector3 _ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) { return _ViewportToScreenPoint(WorldToViewportPoint(position)); }

		public Vector3 ScreenToWorldPoint(Vector3 position) { return _ViewportToWorldPoint(_ScreenToViewportPoint(position)); }

		// from the near plane through the screen point
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 viewport = _ScreenToViewportPoint(position);
			Vector3 origin = _ViewportToWorldPoint(new Vector3(viewport.x, viewport.y, nearClipPlane));
			return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
		}

		// nothing is drawn here: a render into a texture only clears it to the background colour
		public void Render()
		{
			if (targetTexture != null) targetTexture._Fill(backgroundColor);
		}
	}
}
