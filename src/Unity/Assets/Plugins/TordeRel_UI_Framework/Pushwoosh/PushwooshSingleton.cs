using UnityEngine;

namespace TordeRel.Pushwoosh
{
	/// <summary>
	/// Platform implementation of the push notification service.
	/// </summary>
	public interface IPushwooshImplementation
	{
		/// <summary>
		/// Registers for push notifications; what arrives goes to the game object with the listener's name.
		/// </summary>
		void Initialize(string listenerName);
	}

	/// <summary>
	/// Push notifications: the game's subclass picks the implementation in its Awake and initializes it here.
	/// </summary>
	public abstract class PushwooshSingleton : SingletonMonoBehaviour<PushwooshSingleton>
	{
		public void Initialize(IPushwooshImplementation implementation, string listenerName)
		{
			if (implementation == null)
			{
				Debug.LogWarning("Pushwoosh: no implementation");
				return;
			}

			implementation.Initialize(listenerName);
		}
	}
}
