/*
 * Loads a texture from a file path, choosing an ETC or PVR decoder by file suffix and otherwise
 * decoding the bytes as an image.
 */
using System.IO;
using UnityEngine;

namespace Avatar
{
	public class FileLoadStrategy : ILoadTextureStrategy
	{
		public Texture LoadTexture(string resPath)
		{
			// A null, empty or nonexistent path yields null.
			if (string.IsNullOrEmpty(resPath) || !File.Exists(resPath))
			{
				return null;
			}
			byte[] data = File.ReadAllBytes(resPath);
			if (resPath.EndsWith(ETCPVRManager.POST_FIX_ETC))
			{
				return ETCPVRManager.GetETCTecture(data);
			}
			if (resPath.EndsWith(ETCPVRManager.POST_FIX_PVR))
			{
				return ETCPVRManager.GetPVRTecture(data);
			}
			Texture2D texture2D = new Texture2D(2, 2, ImageUtils.TextureFormatWithPlatform(), false);
			texture2D.LoadImage(data);
			return texture2D;
		}
	}
}
