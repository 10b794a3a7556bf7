// Stand-in for the JPGEncoder script (JPEG from a Texture2D): hands the texture's pixels on to StbImageWriteSharp.
using System.IO;
using StbImageWriteSharp;
using UnityEngine;

public class JPGEncoder
{
	private readonly Texture2D _texture;
	private readonly int _quality;
	private byte[] _bytes;

	// quality: 1 (smallest) to 100 (best)
	public JPGEncoder(Texture2D texture, float quality)
	{
		_texture = texture;
		_quality = (int)Mathf.Clamp(quality, 1, 100);
	}

	public void doEncoding()
	{
		int w = _texture.width, h = _texture.height;
		Color[] pixels = _texture.GetPixels();
		byte[] rgb = new byte[w * h * 3];
		for (int y = 0; y < h; y++)
		{
			for (int x = 0; x < w; x++)
			{
				// Unity's first row is the bottom one, JPEG's the top one
				Color c = pixels[(h - 1 - y) * w + x];
				int o = (y * w + x) * 3;
				rgb[o] = (byte)Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255);
				rgb[o + 1] = (byte)Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255);
				rgb[o + 2] = (byte)Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255);
			}
		}
		using (MemoryStream stream = new MemoryStream())
		{
			new ImageWriter().WriteJpg(rgb, w, h, ColorComponents.RedGreenBlue, stream, _quality);
			_bytes = stream.ToArray();
		}
	}

	// the JPEG file's bytes once doEncoding ran
	public byte[] GetBytes()
	{
		return _bytes;
	}
}
