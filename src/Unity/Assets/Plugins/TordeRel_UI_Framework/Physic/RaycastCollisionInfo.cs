namespace TordeRel.Physics
{
	/// <summary>
	/// What an IRaycastCollisionEventReceiver learns of a raycast that hit it (no receiver reads anything of it).
	/// </summary>
	public struct RaycastCollisionInfo
	{
	}
}
