using TordeRel.InAppStore;

/// <summary>
/// The game's in-app products: free build mode in every level.
/// </summary>
public static class InAppStoreManager
{
    public static readonly InAppStoreProduct freeBuildModeProduct = new InAppStoreProduct("FreeBuildMode");

    /// <summary>
    /// Whether the store reported free build mode as paid.
    /// </summary>
    public static bool freeBuildModeUnlocked
    {
        get { return freeBuildModeProduct.isPurchased; }
    }
}
