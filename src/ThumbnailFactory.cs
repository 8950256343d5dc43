/*
 * Resizes a texture on the GPU, reads the result back into a new Texture2D, writes it as JPG to
 * the given path and returns it.
 */
using System;
using System.IO;
using UnityEngine;

public class ThumbnailFactory : MonoBehaviour
{
    public static Texture2D CreateThumbnail(Texture2D source, String path, int newWidth, int newHeight)
    {
        // This also changes the caller's texture, and the change persists after return.
        source.filterMode = FilterMode.Trilinear;
        RenderTexture rt = RenderTexture.GetTemporary(newWidth, newHeight);
        rt.filterMode = FilterMode.Trilinear;
        RenderTexture.active = rt;
        Graphics.Blit(source, rt);
        var nTex = new Texture2D(newWidth, newHeight);
        // ReadPixels copies from the active render texture, so rt must stay active until here; it
        // is reset and released only after the copy and Apply.
        nTex.ReadPixels(new Rect(0, 0, newWidth, newHeight), 0, 0);
        nTex.Apply();
        RenderTexture.active = null;
        RenderTexture.ReleaseTemporary(rt);
        // 　将图片保存成本地文件
        var bytesThumbnail = nTex.EncodeToJPG();
        SaveToThumbnailFile(path, bytesThumbnail);
        return nTex;
    }

    static void SaveToThumbnailFile(String path, byte[] bytesThumbnail)
    {
        // A null or empty path skips saving, but the resized texture is still returned.
        if (string.IsNullOrEmpty(path))
            return;

        var dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }

        Stream sw = new FileStream(path, FileMode.OpenOrCreate);
        sw.Write(bytesThumbnail, 0, bytesThumbnail.Length);
        sw.Flush();
        sw.Close();
    }
}
