// Stand-in for Unity's UnityEngine.WWW (engine not available here): there is no network, so a web address ends at once with an error; a file:// address is read.
namespace UnityEngine
{
	public class WWW
	{
		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

		public WWW(string url)
		{
			bytes = new byte[0];
			try
			{
				if (!url.StartsWith("file:")) throw new System.Exception("Could not resolve host: no network");
				bytes = System.IO.File.ReadAllBytes(new System.Uri(url).LocalPath);
			}
			catch (System.Exception e)
			{
				error = e.Message;
			}
		}
	}
}
