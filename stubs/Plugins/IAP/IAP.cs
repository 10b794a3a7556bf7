// Stand-in for the IAP plug-in's namespace: the game's ad code only imports it; nothing of it is called.
namespace IAP
{
	internal static class IAPPlugin
	{
	}
}
