using UnityEngine;

namespace TordeRel.InAppStore
{
	/// <summary>
	/// In-app store: hands purchases to the platform implementation that the game's subclass creates, and keeps what
	/// the implementation reports as paid.
	/// </summary>
	public abstract class InAppStore : SingletonMonoBehaviour<InAppStore>
	{
		public bool disabled;

		protected IInAppStoreImplementation _implementation;

		protected override void Awake()
		{
			base.Awake();
			_CreateImplementation();
		}

		protected override void OnDestroy()
		{
			if (_implementation != null)
			{
				_implementation.DeInitialize();
				_implementation = null;
			}
			base.OnDestroy();
		}

		/// <summary>
		/// Creates and initializes the platform implementation in _implementation.
		/// </summary>
		protected abstract void _CreateImplementation();

		/// <summary>
		/// Whether purchases can be made now.
		/// </summary>
		public virtual bool IsAccessible()
		{
			return !disabled && Application.internetReachability != NetworkReachability.NotReachable;
		}

		/// <summary>
		/// Asks the implementation to sell the product; it reports a failure back through OnPurchaseFailed.
		/// </summary>
		public void Purchase(InAppStoreProduct product)
		{
			if (!IsAccessible())
			{
				OnPurchaseFailed(product, "StoreNotAccessible");
				return;
			}

			Debug.Log("InAppStore: purchase " + product.productIdentifier + " (" + _implementation.GetImplementationID() + ")");
			_implementation.Purchase(product);
		}

		/// <summary>
		/// Called by the implementation when a purchase did not go through.
		/// </summary>
		public void OnPurchaseFailed(InAppStoreProduct product, string error)
		{
			Debug.LogWarning("InAppStore: purchase of " + product.productIdentifier + " failed: " + error);
		}
	}
}
