// Stand-in for Unity's UnityEngine.Rigidbody (engine not available here): forces, gravity, drag and constraints integrated on each fixed step; no contacts.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;

		// what was added since the last step: a change of velocity, and of angular velocity
		Vector3 _deltaV, _deltaW;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		public void AddForce(Vector3 force) { _deltaV += force * (Time.fixedDeltaTime / mass); }

		// no inertia tensor here: a torque turns the body as a force moves it
		public void AddTorque(Vector3 torque) { _deltaW += torque * (Time.fixedDeltaTime / mass); }

		// one fixed step: the new velocity, then the new world pose (returned, set by the caller parents first)
		internal void _Integrate(float dt, out Vector3 newPosition, out Quaternion newRotation)
		{
			newPosition = transform.position;
			newRotation = transform.rotation;
			if (isKinematic)
			{
				_deltaV = _deltaW = Vector3.zero;
				return;
			}
			velocity += _deltaV + (useGravity ? Physics.gravity * dt : Vector3.zero);
			angularVelocity += _deltaW;
			_deltaV = _deltaW = Vector3.zero;
			velocity *= Mathf.Clamp01(1f - drag * dt);
			angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);

			RigidbodyConstraints c = constraints;
			if ((c & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0f;
			if ((c & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0f;
			if ((c & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0f;
			if ((c & RigidbodyConstraints.FreezeRotationX) != 0) angularVelocity.x = 0f;
			if ((c & RigidbodyConstraints.FreezeRotationY) != 0) angularVelocity.y = 0f;
			if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) angularVelocity.z = 0f;

			newPosition += velocity * dt;
			float w = angularVelocity.magnitude;
			if (w > 0f) newRotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity / w) * newRotation;
		}
	}
}
