using UnityEngine;

namespace TordeRel.InAppStore
{
	/// <summary>
	/// Store implementation without a payment provider (no billing service is here): it takes every request and logs it,
	/// but nobody pays, so every purchase ends unpaid and restoring finds nothing bought.
	/// </summary>
	[AddComponentMenu("TordeRel/InAppStore/DebugInAppStoreImplementation")]
	public class DebugInAppStoreImplementation : MonoBehaviour, IInAppStoreImplementation
	{
		InAppStore _store;

		public void Initialize(InAppStore store)
		{
			_store = store;
			Debug.Log("DebugInAppStoreImplementation: initialized");
		}

		public void DeInitialize()
		{
			_store = null;
		}

		public void Purchase(InAppStoreProduct product)
		{
			Debug.Log("DebugInAppStoreImplementation: purchase of " + product.productIdentifier + " asked: not paid");
			_store.OnPurchaseFailed(product, InAppStore_iOS_PurchaseErrors.PURCHASE_FAILED);
		}

		public void RestoreTransactions()
		{
			Debug.Log("DebugInAppStoreImplementation: restore asked: nothing was bought");
		}

		public void UpdateProductInfos()
		{
			Debug.Log("DebugInAppStoreImplementation: product infos asked: none");
		}

		public void ShowGeneralTermsAndConditions()
		{
			Debug.Log("DebugInAppStoreImplementation: terms and conditions asked: none");
		}

		public InAppStoreImplementationFeatures GetSupportedFeatures()
		{
			return InAppStoreImplementationFeatures.None;
		}

		public string GetImplementationID()
		{
			return "Debug";
		}
	}
}
