using UnityEngine;

namespace TordeRel.Pushwoosh
{
	/// <summary>
	/// Push implementation without the Pushwoosh service (it is not here): registration is logged, and no
	/// notification ever arrives.
	/// </summary>
	[AddComponentMenu("TordeRel/Pushwoosh/DebugPushwooshImplementation")]
	public class DebugPushwooshImplementation : MonoBehaviour, IPushwooshImplementation
	{
		public void Initialize(string listenerName)
		{
			Debug.Log("DebugPushwooshImplementation: registered for push notifications (listener " + listenerName + "); none will arrive");
		}
	}
}
