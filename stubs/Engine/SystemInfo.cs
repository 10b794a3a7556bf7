// Stand-in for Unity's UnityEngine.SystemInfo and DeviceType (engine not available here): answers for this machine, a desktop.
namespace UnityEngine
{
	public enum DeviceType { Unknown, Desktop = 3 }

	public static class SystemInfo
	{
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
		public static string deviceModel { get { return "PC"; } }
		public static string deviceName { get { return System.Environment.MachineName; } }
		public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
	}
}
