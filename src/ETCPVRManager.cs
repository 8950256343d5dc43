/*
 * Decodes KTX (ETC2) and PVR v3 (PVRTC) file bytes into Unity textures. Each method reads
 * little-endian header ints, validates them, skips the header and metadata, and loads the
 * remaining bytes as raw data into a linear texture without mipmaps.
 */
using UnityEngine;
using XLua;

public class ETCPVRManager
{
    public static string POST_FIX_ETC = "(ETC)";
    public static string POST_FIX_PVR = "(PVR)";
    public static string EXT_ETC = ".ktx";
    public static string EXT_PVR = ".pvr";

	/// <summary>
	/// Little-endian: the bytes 0x10,0x01,0x00,0x00 at offset give 0x110 = 272. The caller must
	/// ensure that offset+3 is inside the array.
	/// </summary>
	public static int bytesToInt(byte[] src, int offset)
	{
		int value = (int) ((src[offset] & 0xFF)| ((src[offset+1] & 0xFF)<<8)| ((src[offset+2] & 0xFF)<<16)| ((src[offset+3] & 0xFF)<<24));
		return value;
	}

    public static Texture2D GetETCTecture(byte[] data)
    {
		if (data == null || data.Length < 68)
		{
			throw new System.ArgumentException("KTX data is too short");
		}
		int width = bytesToInt(data, 36);
		int height = bytesToInt(data, 40);
        int keyPointValueSize = bytesToInt(data, 60);
		// Limiting the key/value size to Length-68 keeps bytePosition at most data.Length, so the
		// copy length is never negative.
		if (width <= 0 || height <= 0 || keyPointValueSize < 0 || keyPointValueSize > data.Length - 68)
		{
			throw new System.ArgumentException("KTX header is invalid");
		}
		// The 64-byte KTX header and the key/value data come first, then 4 bytes for the first mip
		// level's imageSize field. With no metadata, pixels start at 68.
		int bytePosition = 64 + keyPointValueSize + 4;
		byte[] atec = new byte[data.Length - bytePosition];
		System.Buffer.BlockCopy(data, bytePosition, atec, 0, data.Length-bytePosition);

        Texture2D tex = new Texture2D(width, height, TextureFormat.ETC2_RGBA8, false, true);
        tex.LoadRawTextureData(atec);
        tex.Apply();
        return tex;
    }

    public static Texture2D GetPVRTecture(byte[] data)
    {
		if (data == null || data.Length < 52)
		{
			throw new System.ArgumentException("PVR data is too short");
		}
        // PVR v3 stores height before width. The metadata size is at 48, and the fixed header ends
        // at 52.
        int height = bytesToInt(data, 24);
		int width=bytesToInt(data,28);
		int META_DATA_SIZE = bytesToInt(data, 48);
		if (width <= 0 || height <= 0 || META_DATA_SIZE < 0 || META_DATA_SIZE > data.Length - 52)
		{
			throw new System.ArgumentException("PVR header is invalid");
		}
		int bytePositon = 52 + META_DATA_SIZE;
		byte[] imageBytes = new byte[data.Length - bytePositon];
		System.Buffer.BlockCopy(data, bytePositon, imageBytes, 0, data.Length-bytePositon);
	
		Texture2D tex = new Texture2D(width, height, TextureFormat.PVRTC_RGBA4, false, true);
	    tex.LoadRawTextureData(imageBytes);
	    tex.Apply();

	    return tex;
    }
}
