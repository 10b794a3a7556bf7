// Stand-in for Unity's UnityEngine.Physics, Ray, RaycastHit, Bounds, LayerMask, Collision (engine not available here): ray and sphere casts against the colliders of active objects.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		Vector3 _origin, _direction;

		public Ray(Vector3 origin, Vector3 direction) { _origin = origin; _direction = direction.normalized; }

		public Vector3 origin { get { return _origin; } set { _origin = value; } }
		public Vector3 direction { get { return _direction; } set { _direction = value.normalized; } }
		public Vector3 GetPoint(float distance) { return _origin + _direction * distance; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
	}

	// the project's layer table (Unity keeps it in the project settings, which are not here)
	public struct LayerMask
	{
		static readonly string[] _names = {
			"Default", "TransparentFX", "Ignore Raycast", null, "Water", null, null, null,
			"GUI", "Link", "Link_fast", "No_collision"
		};

		public static int NameToLayer(string layerName)
		{
			return System.Array.IndexOf(_names, layerName);
		}
	}

	[System.Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
	}

	// handed to OnCollision* messages; contacts are not simulated here, so none is sent
	public class Collision
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = -1;

		static readonly Vector3 _defaultGravity = new Vector3(0f, -9.81f, 0f);
		public static Vector3 gravity = _defaultGravity;

		internal static void Reset() { gravity = _defaultGravity; }

		// every enabled collider of an active object in the mask
		internal static List<Collider> _Colliders(int layerMask)
		{
			List<Collider> result = new List<Collider>();
			foreach (Collider c in (Collider[])Object.FindObjectsOfType(typeof(Collider)))
				if (c._IsLive && (layerMask & (1 << c.gameObject.layer)) != 0) result.Add(c);
			return result;
		}

		static RaycastHit[] _Cast(Ray ray, float radius, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			RaycastHit hit;
			foreach (Collider c in _Colliders(layerMask))
				if (c._Cast(ray, radius, distance, out hit)) hits.Add(hit);
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return _Cast(ray, 0f, distance, layerMask);
		}

		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return _Cast(ray, radius, distance, layerMask);
		}
	}
}
