namespace TordeRel.InAppStore
{
	/// <summary>
	/// Optional features an in-app store implementation supports (see IInAppStoreImplementation.GetSupportedFeatures).
	/// </summary>
	[System.Flags]
	public enum InAppStoreImplementationFeatures
	{
		None = 0,
	}
}
