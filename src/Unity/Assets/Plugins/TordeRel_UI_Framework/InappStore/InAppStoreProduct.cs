namespace TordeRel.InAppStore
{
	/// <summary>
	/// A product sold in the in-app store.
	/// </summary>
	public class InAppStoreProduct
	{
		public string productIdentifier;

		/// <summary>
		/// Whether the product is paid (no implementation here takes payment).
		/// </summary>
		public bool isPurchased;

		public InAppStoreProduct(string productIdentifier)
		{
			this.productIdentifier = productIdentifier;
		}
	}
}
