/*
 * Produces a processed copy of a user's image file. It decodes the file into an RGBA byte array
 * and reads a model texture and a mask from Resources as RGB arrays. All three go to
 * UnityCallOtherPlatform.WeakEyelidTexture, and the returned RGBA bytes are written as a PNG at
 * the source path with "(copy)" appended. An existing copy is returned at once, so the output
 * doubles as a cache, and failures return an empty string instead of a path.
 */
using UnityEngine;

public class WeakEyelidAPI
{
    public static readonly string POST_FIX = "(copy)";
    public static readonly string MODEL_PATH_A = "Texture/Avatar/A/Head/A_head_lm";
    public static readonly string MODEL_PATH_B = "Texture/Avatar/B/Head/B_head_lm";
    public static readonly string MASK_PATH_A = "Texture/Avatar/A/Head/eyelid_mask";
    public static readonly string MASK_PATH_B = "Texture/Avatar/B/Head/eyelid_mask";

    /// <summary>
    /// The converters index the pixel arrays by width and height, so a texture smaller than that
    /// throws and the catch returns ""; with the default 1024×1024 the RGBA buffer is 4,194,304
    /// bytes and each RGB buffer 3,145,728.
    /// </summary>
    public static string WeakEyelid(string user_path, string model_path, string mask_path, int width = 1024, int height = 1024)
    {
        if (System.IO.File.Exists(user_path + POST_FIX))
        {
            return user_path + POST_FIX;
        }

        try
        {
            Texture2D user = new Texture2D(width, height, TextureFormat.ARGB32, false);
            // LoadImage resizes the texture to the decoded image, so width and height here only
            // govern the indexing below.
            user.LoadImage(System.IO.File.ReadAllBytes(user_path));
            byte[] bytes_user = Pixels32ToBytes(user.GetPixels(), width, height);
            if (bytes_user.Length != width * height * 4)
            {
                Debug.LogError("Wrong user texture!:" + bytes_user.Length.ToString() + "bytes");
                return "";
            }

            user.DestroySelf();

            Texture2D model = Resources.Load<Texture2D>(model_path);
            byte[] bytes_model = PixelsToBytes(model.GetPixels(), width, height);
            if (bytes_model.Length != width * height * 3)
            {
                Debug.LogError("Wrong model texture!:" + bytes_model.Length.ToString() + "bytes");
                return "";
            }
            // The model variable is reused for the mask; both textures must be readable for
            // GetPixels.
            model = Resources.Load<Texture2D>(mask_path);
            byte[] bytes_mask = PixelsToBytes(model.GetPixels(), width, height);
            if (bytes_mask.Length != width * height * 3)
            {
                Debug.LogError("Wrong mask!:" + bytes_mask.Length.ToString() + "bytes");
                return "";
            }

            byte[] new_bytes = new byte[width * height * 4];
            // The returned array, not the preallocated one passed in, is what gets encoded.
            new_bytes = UnityCallOtherPlatform.WeakEyelidTexture(bytes_user, bytes_model, bytes_mask, new_bytes, width, height);

            Texture2D texture = new Texture2D(width, height, TextureFormat.ARGB32, false);
            texture.SetPixels(BytesToPixels(new_bytes, width, height));
            System.IO.File.WriteAllBytes(user_path + POST_FIX, texture.EncodeToPNG());

            texture.DestroySelf();

            texture = null;
            model = null;

            Resources.UnloadUnusedAssets();

            return user_path + POST_FIX;
        }
        catch (System.Exception)
        {
            return "";
        }
    }

    /// <summary>
    /// Packs RGB in row-major order, dropping alpha; each 0–1 channel is scaled by 255 and
    /// truncated, so 0.5 becomes 127.
    /// </summary>
    static byte[] PixelsToBytes(Color[] pixels, int width, int height)
    {

        byte[] rt = new byte[width * height * 3];
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                int index = width * y + x;
                int index_byte = index * 3;
                rt[index_byte]     = (byte)(pixels[index].r * 255);
                rt[index_byte + 1] = (byte)(pixels[index].g * 255);
                rt[index_byte + 2] = (byte)(pixels[index].b * 255);
            }
        }
        return rt;
    }
    
    /// <summary>
    /// Same layout with alpha as a fourth byte, so pixel (x=2, y=1) in a 1024-wide image is index
    /// 1026 and starts at byte 4104.
    /// </summary>
    static byte[] Pixels32ToBytes(Color[] pixels, int width, int height)
    {
        byte[] rt = new byte[width * height * 4];
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                int index = width * y + x;
                int index_byte = index * 4;
                rt[index_byte]     = (byte)(pixels[index].r * 255);
                rt[index_byte + 1] = (byte)(pixels[index].g * 255);
                rt[index_byte + 2] = (byte)(pixels[index].b * 255);
                rt[index_byte + 3] = (byte)(pixels[index].a * 255);
            }
        }
        return rt;
    }

    /// <summary>
    /// Reverses the four-byte packing by dividing each byte by 255, so 255 maps back to 1.0; it
    /// needs at least width×height×4 bytes.
    /// </summary>
    static Color[] BytesToPixels(byte[] bytes, int width, int height)
    {

        Color[] rt = new Color[width * height];
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                int index = width * y + x;
                int index_byte = index * 4;
                rt[index].r = bytes[index_byte] / 255.0f;
                rt[index].g = bytes[index_byte + 1] / 255.0f;
                rt[index].b = bytes[index_byte + 2] / 255.0f;
                rt[index].a = bytes[index_byte + 3] / 255.0f;
            }
        }
        return rt;
    }
}
