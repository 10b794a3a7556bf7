using UnityEngine;

namespace TordeRel.Physics
{
	/// <summary>
	/// What an IRaycastCollisionEventReceiver learns of a raycast that hit it.
	/// </summary>
	public struct RaycastCollisionInfo
	{
		/// <summary>The hit.</summary>
		public RaycastHit hit;

		/// <summary>The picked mesh vertex; zero unless the collider is a mesh collider.</summary>
		public Vector3 vertex;
	}
}
