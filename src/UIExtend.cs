/*
 * Extension helpers for UI and rendering. They fade a button's image and label and toggle it, and
 * they set material properties only when the property exists. One helper frees unused assets after
 * a texture swap. Another estimates a texture's memory from its format and size.
 */
using UnityEngine;
using UnityEngine.UI;

public static class UIExtend {

    public static void NorrovelEnable(this Button target,bool enable = true, float alpha = 1f) {
        var image = target.image;
        // Color is a struct, so the copy is changed and then assigned back; the alpha of
        // image.color cannot be set in place.
        var imageColor = image.color;
        imageColor.a = alpha;
        image.color = imageColor;

        // Only the first Text found on the button or its active children is faded.
        var txt = target.GetComponentInChildren<Text>();
        if (txt != null)
        {
            var txtColor = txt.color;
            txtColor.a = alpha;
            txt.color = txtColor;
        }

        if (enable)
            target.Enable();
        else
            target.Disable();
    }

    /// <summary>
    /// 设置材质贴图，替换掉旧贴图时清理未使用的资源
    /// </summary>
    public static void SetTextureWithGc(this Material material, string textureName, Texture texture) {
        if (material == null || string.IsNullOrEmpty(textureName))
        {
            return;
        }
        if (!material.HasProperty(textureName))
        {
            NorrovelDebug.WarningRed(material.shader.name + " shader中不存在属性" + textureName);
            return;
        }

        Texture oldTexture = material.GetTexture(textureName);
        material.SetTexture(textureName, texture);
        // The implicit bool of UnityEngine.Object treats a destroyed texture as missing. Unused
        // assets are unloaded only when a texture was actually replaced, because that unload call
        // is expensive.
        if (!oldTexture)
        {
            return;
        }
        Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// 为材质设置浮点数
    /// </summary>
    public static void SetFloatSafety(this Material material, string property, float value) {

        // Unlike SetTextureWithGc, a missing property is skipped with no warning.
        if (material == null || !material.HasProperty(property))
        {
            return;
        }

        material.SetFloat(property, value);
    }

    /// <summary>
    /// Sets a named color.
    /// </summary>
    /// <param name="material">材质</param>
    /// <param name="name">Property name, e.g. "_Color".</param>
    /// <param name="value">New color value.</param>
    public static void SetColorSafety(this Material material, string name, Color value){

        if (material == null || !material.HasProperty(name))
        {
            return;
        }

        material.SetColor(name, value);
    }

    public static long MemoryCount(this Texture2D texture2D) {
        // Only readable textures are priced by format, in bytes per pixel. RGB24 is 3, RGB565 and
        // RGBA4444 are 2, the 4-bit PVRTC and ETC formats are 0.5, and ETC2_RGBA8 and ASTC 4x4 are
        // 1. ASTC 5x5, 6x6 and 8x8 use 16-byte blocks over 25, 36 and 64 pixels. Example: a
        // 256x256 RGB24 texture gives 196608. Mipmaps are not counted.
        if (texture2D.isReadable) {
            switch (texture2D.format) {
                case TextureFormat.RGB24:
                    return (long)(texture2D.width * texture2D.height * 3d);
                case TextureFormat.RGB565:
                case TextureFormat.RGBA4444:
                    return (long)(texture2D.width * texture2D.height * 16d / 8d);
                case TextureFormat.PVRTC_RGB4:
                case TextureFormat.PVRTC_RGBA4:
                case TextureFormat.ETC_RGB4:
                case TextureFormat.ETC2_RGB:
                    return (long)(texture2D.width * texture2D.height * 0.5d);
                case TextureFormat.ETC2_RGBA8:
                case TextureFormat.ASTC_RGB_4x4:
                case TextureFormat.ASTC_RGBA_4x4:
                    return texture2D.width * texture2D.height;
                case TextureFormat.ASTC_RGB_5x5:
                case TextureFormat.ASTC_RGBA_5x5:
                    return (long)(texture2D.width * texture2D.height * 0.64d);
                case TextureFormat.ASTC_RGB_6x6:
                case TextureFormat.ASTC_RGBA_6x6:
                    return (long)(texture2D.width * texture2D.height * 0.445d);
                case TextureFormat.ASTC_RGB_8x8:
                case TextureFormat.ASTC_RGBA_8x8:
                    return (long)(texture2D.width * texture2D.height * 0.25d);
            }
        }
        // Unreadable textures and unlisted formats fall back to 4 bytes per pixel, so 512x512
        // gives 1048576.
        return texture2D.width * texture2D.height * 4;
    }

    /// <summary>
    /// Sets a named color.
    /// </summary>
    /// <param name="material">Material.</param>
    /// <param name="colorName">Property name, e.g. "_Color".</param>
    /// <param name="color">New color value.</param>
    public static void SetColorWithGc(this Material material, string colorName,Color color) {
        // Unlike SetColorSafety, there is no HasProperty check, so any name is passed straight to
        // SetColor.
        if (material == null) {
            return;
        }
        material.SetColor(colorName, color);
    }
}
