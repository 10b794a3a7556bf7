// Stand-in for Unity's UnityEngine.Collider, BoxCollider, SphereCollider, CapsuleCollider (engine not available here): world-space shapes for ray casts, sphere casts and trigger overlaps.
namespace UnityEngine
{
	// each shape is a convex core (an oriented box, a point or a segment) grown by a radius
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal bool _IsLive { get { return enabled && gameObject.activeInHierarchy; } }

		internal abstract Vector3 _Center { get; }
		internal abstract float _Radius { get; }
		internal abstract Vector3 _Closest(Vector3 point);
		public abstract Bounds bounds { get; }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			return _IsLive && _Cast(ray, 0f, distance, out hitInfo);
		}

		// world axis i of the transform: unit direction and scale
		internal Vector3 _Axis(int i, out float scale)
		{
			Vector3 v = transform.localToWorldMatrix.MultiplyVector(i == 0 ? Vector3.right : i == 1 ? Vector3.up : Vector3.forward);
			scale = v.magnitude;
			return scale > 0f ? v / scale : Vector3.zero;
		}

		// a ray (radius 0) or a sphere (radius > 0) swept along the ray; a ray starting inside hits nothing, a sphere hits at once
		internal virtual bool _Cast(Ray ray, float radius, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float r = _Radius + radius;
			float t = 0f;
			for (int i = 0; i < 200 && t <= maxDistance; i++)
			{
				Vector3 p = ray.GetPoint(t);
				Vector3 q = _Closest(p);
				Vector3 off = p - q;
				float d = off.magnitude - r;
				if (d <= 1e-4f)
				{
					if (i == 0 && radius <= 0f) return false;
					Vector3 n = off.magnitude > 0f ? off / off.magnitude : -ray.direction;
					hit.point = i == 0 ? p : q + n * _Radius;
					hit.distance = t;
					hit.collider = this;
					return true;
				}
				if (Vector3.Dot(off, ray.direction) >= 0f) return false;
				t += d;
			}
			return false;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Vector3 _Center { get { return transform.localToWorldMatrix.MultiplyPoint3x4(center); } }
		internal override float _Radius { get { return 0f; } }

		internal override Vector3 _Closest(Vector3 point)
		{
			Vector3 c = _Center, result = c;
			for (int i = 0; i < 3; i++)
			{
				float s;
				Vector3 u = _Axis(i, out s);
				float e = Mathf.Abs(size[i] * s) * 0.5f;
				result += u * Mathf.Clamp(Vector3.Dot(point - c, u), -e, e);
			}
			return result;
		}

		public override Bounds bounds
		{
			get
			{
				Vector3 ext = Vector3.zero;
				for (int i = 0; i < 3; i++)
				{
					float s;
					Vector3 u = _Axis(i, out s);
					float e = Mathf.Abs(size[i] * s) * 0.5f;
					ext += new Vector3(Mathf.Abs(u.x), Mathf.Abs(u.y), Mathf.Abs(u.z)) * e;
				}
				return new Bounds(_Center, ext * 2f);
			}
		}

		// a ray against the box's slabs
		internal override bool _Cast(Ray ray, float radius, float maxDistance, out RaycastHit hit)
		{
			if (radius > 0f) return base._Cast(ray, radius, maxDistance, out hit);
			hit = new RaycastHit();
			Vector3 c = _Center;
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float s;
				Vector3 u = _Axis(i, out s);
				float e = Mathf.Abs(size[i] * s) * 0.5f;
				float o = Vector3.Dot(ray.origin - c, u), d = Vector3.Dot(ray.direction, u);
				if (Mathf.Abs(d) < 1e-8f)
				{
					if (o < -e || o > e) return false;
					continue;
				}
				float t1 = (-e - o) / d, t2 = (e - o) / d;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
				if (t1 > tMin) tMin = t1;
				if (t2 < tMax) tMax = t2;
				if (tMin > tMax) return false;
			}
			if (tMin < 0f || tMin > maxDistance) return false;
			hit.point = ray.GetPoint(tMin);
			hit.distance = tMin;
			hit.collider = this;
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override Vector3 _Center { get { return transform.localToWorldMatrix.MultiplyPoint3x4(center); } }

		internal override float _Radius
		{
			get
			{
				float sx, sy, sz;
				_Axis(0, out sx); _Axis(1, out sy); _Axis(2, out sz);
				return Mathf.Abs(radius) * Mathf.Max(sx, Mathf.Max(sy, sz));
			}
		}

		internal override Vector3 _Closest(Vector3 point) { return _Center; }

		public override Bounds bounds { get { return new Bounds(_Center, Vector3.one * (2f * _Radius)); } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		internal override Vector3 _Center { get { return transform.localToWorldMatrix.MultiplyPoint3x4(center); } }

		internal override float _Radius
		{
			get
			{
				float s1, s2;
				_Axis((direction + 1) % 3, out s1); _Axis((direction + 2) % 3, out s2);
				return Mathf.Abs(radius) * Mathf.Max(s1, s2);
			}
		}

		// the core segment: centre and half length along the axis
		Vector3 _Segment(out float half)
		{
			float s;
			Vector3 u = _Axis(direction, out s);
			half = Mathf.Max(0f, Mathf.Abs(height * s) * 0.5f - _Radius);
			return u;
		}

		internal override Vector3 _Closest(Vector3 point)
		{
			float half;
			Vector3 u = _Segment(out half), c = _Center;
			return c + u * Mathf.Clamp(Vector3.Dot(point - c, u), -half, half);
		}

		public override Bounds bounds
		{
			get
			{
				float half;
				Vector3 u = _Segment(out half);
				return new Bounds(_Center, (new Vector3(Mathf.Abs(u.x), Mathf.Abs(u.y), Mathf.Abs(u.z)) * half + Vector3.one * _Radius) * 2f);
			}
		}
	}
}
