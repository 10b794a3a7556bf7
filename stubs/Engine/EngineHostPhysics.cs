// Stand-in for Unity's physics step (engine not available here): the host's reset of input and physics state, and the fixed step that moves rigidbodies and sends OnTriggerEnter.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		// the (trigger, other) collider pairs that overlapped at the last step
		static HashSet<KeyValuePair<Collider, Collider>> _overlaps = new HashSet<KeyValuePair<Collider, Collider>>(new _PairComparer());

		class _PairComparer : IEqualityComparer<KeyValuePair<Collider, Collider>>
		{
			public bool Equals(KeyValuePair<Collider, Collider> a, KeyValuePair<Collider, Collider> b)
			{
				return ReferenceEquals(a.Key, b.Key) && ReferenceEquals(a.Value, b.Value);
			}

			public int GetHashCode(KeyValuePair<Collider, Collider> p)
			{
				return RuntimeHelpers.GetHashCode(p.Key) * 31 + RuntimeHelpers.GetHashCode(p.Value);
			}
		}

		static partial void OnReset()
		{
			Input.Reset();
			Physics.Reset();
			QualitySettings.Reset();
			RenderSettings.Reset();
			GUI.Reset();
			_overlaps.Clear();
		}

		static partial void OnFixedStep(float dt)
		{
			_MoveBodies(dt);
			_CheckTriggers();
		}

		static int _Depth(Transform t)
		{
			int depth = 0;
			for (t = t.parent; t != null; t = t.parent) depth++;
			return depth;
		}

		// each body moves in world space, so a parent's move does not carry a child body along
		static void _MoveBodies(float dt)
		{
			List<Rigidbody> bodies = new List<Rigidbody>((Rigidbody[])Object.FindObjectsOfType(typeof(Rigidbody)));
			bodies.Sort((a, b) => _Depth(a.transform).CompareTo(_Depth(b.transform)));
			Vector3[] positions = new Vector3[bodies.Count];
			Quaternion[] rotations = new Quaternion[bodies.Count];
			for (int i = 0; i < bodies.Count; i++)
				bodies[i]._Integrate(dt, out positions[i], out rotations[i]);
			for (int i = 0; i < bodies.Count; i++)
			{
				if (bodies[i].isKinematic) continue;
				bodies[i].transform.position = positions[i];
				bodies[i].transform.rotation = rotations[i];
			}
		}

		// the cores of two convex shapes come within their radii: alternate closest points until they settle
		internal static bool _Overlap(Collider a, Collider b)
		{
			float r = a._Radius + b._Radius;
			Vector3 p = a._Center, q = b._Closest(p);
			for (int i = 0; i < 16; i++)
			{
				p = a._Closest(q);
				Vector3 q2 = b._Closest(p);
				if ((p - q2).sqrMagnitude <= r * r + 1e-8f) return true;
				if ((q2 - q).sqrMagnitude < 1e-12f) break;
				q = q2;
			}
			return false;
		}

		static void _CheckTriggers()
		{
			List<Collider> all = Physics._Colliders(Physics.AllLayers);
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>(new _PairComparer());
			List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
			foreach (Collider trigger in all)
			{
				if (!trigger.isTrigger) continue;
				Rigidbody triggerBody = trigger.attachedRigidbody;
				foreach (Collider other in all)
				{
					if (other == trigger) continue;
					Rigidbody body = other.attachedRigidbody;
					if (body == null || body == triggerBody) continue;
					// two triggers on bodies: one pair, not two
					if (other.isTrigger && triggerBody != null && RuntimeHelpers.GetHashCode(other) < RuntimeHelpers.GetHashCode(trigger)) continue;
					if (!_Overlap(trigger, other)) continue;
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(trigger, other);
					now.Add(pair);
					if (!_overlaps.Contains(pair)) entered.Add(pair);
				}
			}
			_overlaps = now;
			foreach (KeyValuePair<Collider, Collider> pair in entered)
			{
				if (pair.Key != null && pair.Value != null) pair.Key.gameObject.SendMessage("OnTriggerEnter", pair.Value, SendMessageOptions.DontRequireReceiver);
				if (pair.Key != null && pair.Value != null) pair.Value.gameObject.SendMessage("OnTriggerEnter", pair.Key, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
