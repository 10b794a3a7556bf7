// Stand-in for Unity's physics step (engine not available here): the host's reset of input and physics state, and the fixed step that moves rigidbodies and sends OnTriggerEnter.
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		// the (trigger, other) collider pairs, by their ids (hash codes), that overlapped at the last step
		static HashSet<long> _overlaps = new HashSet<long>();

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
			if ((a._Center - b._Center).magnitude > a.bounds.extents.magnitude + b.bounds.extents.magnitude) return false;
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
			HashSet<long> now = new HashSet<long>();
			List<Collider[]> entered = new List<Collider[]>();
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
					if (other.isTrigger && triggerBody != null && other.GetHashCode() < trigger.GetHashCode()) continue;
					if (!_Overlap(trigger, other)) continue;
					long pair = ((long)trigger.GetHashCode() << 32) | (uint)other.GetHashCode();
					now.Add(pair);
					if (!_overlaps.Contains(pair)) entered.Add(new[] { trigger, other });
				}
			}
			_overlaps = now;
			foreach (Collider[] pair in entered)
			{
				if (pair[0] != null && pair[1] != null) pair[0].gameObject.SendMessage("OnTriggerEnter", pair[1], SendMessageOptions.DontRequireReceiver);
				if (pair[0] != null && pair[1] != null) pair[1].gameObject.SendMessage("OnTriggerEnter", pair[0], SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
