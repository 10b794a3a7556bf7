// Stand-in for Unity's UnityEngine.Texture, Texture2D, RenderTexture, TextureFormat (engine not available here): textures keep their pixels; PNG through StbImageWriteSharp, loading through StbImageSharp.
using System.IO;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3, ARGB32 = 5 }

	public class Texture : Object
	{
		// pixels bottom row first, as Unity counts them
		internal Color[] _pixels = new Color[0];
		internal int _width, _height;

		public int width { get { return _width; } }
		public int height { get { return _height; } }

		internal void _Resize(int w, int h)
		{
			_width = w;
			_height = h;
			_pixels = new Color[w * h];
		}

		internal void _Fill(Color c)
		{
			for (int i = 0; i < _pixels.Length; i++) _pixels[i] = c;
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth) { _Resize(width, height); }
	}

	public class Texture2D : Texture
	{
		TextureFormat _format;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			_format = format;
			_Resize(width, height);
		}

		void _SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= _width || y >= _height) return;
			if (_format == TextureFormat.RGB24) color.a = 1f;
			_pixels[y * _width + x] = color;
		}

		public Color[] GetPixels() { return (Color[])_pixels.Clone(); }

		// reads from the active render texture (the screen holds no pixels here: it reads as black)
		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture from = RenderTexture.active;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
				{
					int sx = (int)source.x + x, sy = (int)source.y + y;
					Color c = Color.black;
					if (from != null && sx >= 0 && sy >= 0 && sx < from.width && sy < from.height) c = from._pixels[sy * from.width + sx];
					_SetPixel(destX + x, destY + y, c);
				}
		}

		public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }

		public byte[] EncodeToPNG()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new StbImageWriteSharp.ImageWriter().WritePng(_Bytes(4), _width, _height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
				return stream.ToArray();
			}
		}

		// the pixels top row first, as image files keep them: RGB (3 bytes each) or RGBA (4)
		internal byte[] _Bytes(int channels)
		{
			byte[] data = new byte[_width * _height * channels];
			for (int y = 0; y < _height; y++)
				for (int x = 0; x < _width; x++)
				{
					Color c = _pixels[(_height - 1 - y) * _width + x];
					int o = (y * _width + x) * channels;
					data[o] = _Byte(c.r);
					data[o + 1] = _Byte(c.g);
					data[o + 2] = _Byte(c.b);
					if (channels == 4) data[o + 3] = _Byte(c.a);
				}
			return data;
		}

		static byte _Byte(float f) { return (byte)Mathf.RoundToInt(Mathf.Clamp01(f) * 255f); }

		// PNG or JPEG bytes: the texture takes the image's size
		public bool LoadImage(byte[] data)
		{
			StbImageSharp.ImageResult image;
			try { image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
			catch (System.Exception) { return false; }
			_format = image.SourceComp == StbImageSharp.ColorComponents.RedGreenBlueAlpha || image.SourceComp == StbImageSharp.ColorComponents.GreyAlpha ? TextureFormat.ARGB32 : TextureFormat.RGB24;
			_Resize(image.Width, image.Height);
			for (int y = 0; y < _height; y++)
				for (int x = 0; x < _width; x++)
				{
					int o = ((_height - 1 - y) * _width + x) * 4;
					_pixels[y * _width + x] = new Color(image.Data[o] / 255f, image.Data[o + 1] / 255f, image.Data[o + 2] / 255f, image.Data[o + 3] / 255f);
				}
			return true;
		}
	}
}
