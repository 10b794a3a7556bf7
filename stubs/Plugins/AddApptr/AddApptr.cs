// Stand-in for the AddApptr (AATKit) ad SDK: the game only imports its namespace; nothing of it is called.
namespace AddApptr
{
	internal static class AATKit
	{
	}
}
