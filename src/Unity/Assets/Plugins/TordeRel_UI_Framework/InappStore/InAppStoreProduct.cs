namespace TordeRel.InAppStore
{
	/// <summary>
	/// A product sold in the in-app store.
	/// </summary>
	public class InAppStoreProduct
	{
		public string productIdentifier;

		/// <summary>
		/// Set once the store reported the product as paid.
		/// </summary>
		public bool isPurchased { get; internal set; }

		public InAppStoreProduct(string productIdentifier)
		{
			this.productIdentifier = productIdentifier;
		}
	}
}
