using System;

namespace WinRT
{
	/// <summary>
	/// Type checks that the Windows Store build answers through its own reflection API.
	/// </summary>
	public static class WinRTHelper
	{
		public static bool IsAssignableFrom(Type type, Type fromType)
		{
			return type.IsAssignableFrom(fromType);
		}
	}
}
