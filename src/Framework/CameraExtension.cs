/*
 * Renders a camera once into a temporary render texture, optionally passes that image through a
 * material, and copies the pixels into a new Texture2D. Both public entry points share one private
 * routine that differs only in the texture format of the result. The camera's target and the
 * active render texture are restored, and every temporary texture is released before returning, so
 * the caller owns only the returned texture.
 */
using UnityEngine;

/// <summary>
/// 相机截图：把相机渲染到临时 RenderTexture，再读回一张 Texture2D。
/// </summary>
public static class CameraExtension
{
    /// <summary>
    /// 截取相机画面中 rect 的部分（不透明，RGB24）；给了 material 时先经过它处理。
    /// </summary>
    public static Texture2D CaptureCamera(this Camera camera, Rect rect, Material material = null)
    {
        return Capture(camera, rect, material, TextureFormat.RGB24);
    }

    /// <summary>
    /// 带透明通道的截图（RGBA32），material 用来处理透明背景。
    /// </summary>
    public static Texture2D CaptureCamera2(this Camera camera, Rect rect, Material material)
    {
        return Capture(camera, rect, material, TextureFormat.RGBA32);
    }

    private static Texture2D Capture(Camera camera, Rect rect, Material material, TextureFormat format)
    {
        // Width and height are truncated toward zero, so a 100.7 x 50.9 rect gives a 100 x 50
        // capture. Only the rect's size is used; its x and y are ignored.
        int width = (int)rect.width;
        int height = (int)rect.height;
        // The 24-bit depth buffer lets the camera render with depth testing; the blit target below
        // needs none.
        RenderTexture rt = RenderTexture.GetTemporary(width, height, 24, RenderTextureFormat.ARGB32);
        RenderTexture prevTarget = camera.targetTexture;
        camera.targetTexture = rt;
        camera.Render();
        // Restoring targetTexture right after Render leaves the camera drawing to its earlier
        // target on later frames.
        camera.targetTexture = prevTarget;

        RenderTexture source = rt;
        RenderTexture processed = null;
        if (material != null)
        {
            processed = RenderTexture.GetTemporary(width, height, 0, RenderTextureFormat.ARGB32);
            Graphics.Blit(rt, processed, material);
            source = processed;
        }

        RenderTexture prevActive = RenderTexture.active;
        RenderTexture.active = source;
        Texture2D texture = new Texture2D(width, height, format, false);
        // ReadPixels copies from RenderTexture.active, which is why source was made active first.
        // Apply uploads the copied pixels so the texture can be drawn.
        texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        texture.Apply();
        RenderTexture.active = prevActive;

        RenderTexture.ReleaseTemporary(rt);
        if (processed != null)
        {
            RenderTexture.ReleaseTemporary(processed);
        }
        return texture;
    }
}
