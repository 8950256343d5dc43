/*
 * Image helpers: convert a file to Base64 and Base64 back to a texture, stamp a logo onto a copy
 * of a texture, pick the compressed format that ETCPVRManager decodes for the current platform,
 * and add an imageView2 resize query to remote image URLs based on page and device level.
 */
using System;
using System.IO;
using UnityEngine;
using XLua;

public static class ImageUtils
{
    public enum CropImagePage
    {
        AvatarEdit,
        AvatarPhoto,
        HomeList,
        HomeBanner,
        Header,
    }
    public static string ImgToBase64String(string path)
    {
        // Any failure, such as a missing file or a read error, is logged and returns an empty
        // string instead of throwing.
        try
        {
            FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
            byte[] bt = new byte[fileStream.Length];
            fileStream.Read(bt, 0, (int)fileStream.Length);
            fileStream.Close();
            return Convert.ToBase64String(bt);
        }
        catch (Exception e)
        {
            Debug.Log("ImgToBase64String 转换失败:" + e.Message);
        }
        return "";
    }

    public static Texture2D Base64ToTexture2d(string base64Str)
    {
        // LoadImage replaces the 200x200 size with the decoded image's own size. Double quotes are
        // removed first so a JSON-quoted string still decodes.
        Texture2D mTexture = new Texture2D(200, 200);
        var bt = Convert.FromBase64String(base64Str.Replace("\"", string.Empty));
        mTexture.LoadImage(bt);
        return mTexture;
    }

    public static Texture2D AddLogo(Texture2D image, Texture2D logo, int startPosition)
    {
        Texture2D texture = new Texture2D(image.width, image.height);
        Color[] pixesls = image.GetPixels();
        for (var i = 0; i < logo.width; i++)
        {
            for (var h = 0; h < logo.height; h++)
            {
                var pixes = logo.GetPixel(i, h);
                if (pixes.a != 0)
                {
                    // startPosition is a flat offset into the row-major pixel array, which starts
                    // at the bottom-left. With width 500 and startPosition 0, logo pixel (3,2)
                    // lands at index 1003. Only logo pixels with non-zero alpha overwrite, so the
                    // image shows through transparent logo areas.
                    pixesls[startPosition + texture.width * h + i] = pixes;
                }
            }
        }
        texture.SetPixels(0, 0, image.width, image.height, pixesls);
        texture.Apply();
        return texture;
    }

    public static TextureFormat TextureFormatWithPlatform()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return TextureFormat.ETC2_RGBA8;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return TextureFormat.PVRTC_RGBA4;
        }
        return TextureFormat.RGBA32;
    }

    public static string CropQiNiuImageUrl(this string url, CropImagePage page, DeviceLevel level = DeviceLevel.Middle)
    {
        if (string.IsNullOrEmpty(url))
        {
            return url;
        }
        // Compressed .ktx/.pvr assets and URLs that already carry an imageView2 parameter are
        // returned unchanged, so the query is never added twice.
        if (url.Contains(".ktx") || url.Contains(".pvr"))
        {
            return url;
        }
        if (url.Contains("imageView2/"))
        {
            return url;
        }
        int ls = 0;
        switch (page)
        {
            case CropImagePage.AvatarEdit:
                ls = 128;
                break;
            case CropImagePage.AvatarPhoto:
                ls = 256;
                break;
            case CropImagePage.HomeList:
                ls = 320;
                break;
            case CropImagePage.HomeBanner:
                ls = 512;
                break;
            case CropImagePage.Header:
                ls = 128;
                break;
            default:
                ls = 256;
                break;
        }
        switch (level)
        {
            case DeviceLevel.Low:
            case DeviceLevel.Middle:
                // For example, a HomeList URL "a.jpg" at Middle level becomes
                // "a.jpg?imageView2/0/w/320/h/320". High and Unknown devices get the original
                // full-size URL.
                return $"{url}?imageView2/0/w/{ls}/h/{ls}";
            case DeviceLevel.High:
            case DeviceLevel.Unknown:
            default:
                return url;
        }
    }

}
