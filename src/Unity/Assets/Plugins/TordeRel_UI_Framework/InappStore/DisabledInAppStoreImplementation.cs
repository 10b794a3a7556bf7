using UnityEngine;

namespace TordeRel.InAppStore
{
	/// <summary>
	/// Implementation of a disabled store: sells nothing.
	/// </summary>
	public class DisabledInAppStoreImplementation : IInAppStoreImplementation
	{
		InAppStore _store;

		public void Initialize(InAppStore store)
		{
			_store = store;
		}

		public void DeInitialize()
		{
			_store = null;
		}

		public void Purchase(InAppStoreProduct product)
		{
			Debug.Log("InAppStore disabled: " + product.productIdentifier + " not sold");
			if (_store != null)
				_store.OnPurchaseFailed(product, "StoreDisabled");
		}

		public void RestoreTransactions()
		{
		}

		public void UpdateProductInfos()
		{
		}

		public void ShowGeneralTermsAndConditions()
		{
		}

		public InAppStoreImplementationFeatures GetSupportedFeatures()
		{
			return InAppStoreImplementationFeatures.None;
		}

		public string GetImplementationID()
		{
			return "Disabled";
		}
	}
}
