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
		using (MemoryStream stream = new MemoryStream())
		{
			new ImageWriter().WriteJpg(_texture._Bytes(3), _texture.width, _texture.height, ColorComponents.RedGreenBlue, stream, _quality);
			_bytes = stream.ToArray();
		}
	}

	// the JPEG file's bytes once doEncoding ran
	public byte[] GetBytes()
	{
		return _bytes;
	}
}
