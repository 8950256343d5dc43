/*
 * Extension methods that turn hex strings into colours, and that set a UI Graphic's colour or
 * alpha while returning the same graphic for chained calls.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 颜色相关的扩展方法。
/// </summary>
public static class ColorExtension
{
    /// <summary>
    /// "RRGGBB" 或 "RRGGBBAA"（可带 #）转成 Color；格式不对时返回黑色。
    /// </summary>
    public static Color HexToColor(this string hex)
    {
        if (string.IsNullOrEmpty(hex))
        {
            return Color.black;
        }
        hex = hex.TrimStart('#');
        uint value;
        // Any other length, or any non-hex character left after the leading '#' signs are trimmed,
        // falls back to black.
        if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
        {
            return Color.black;
        }
        if (hex.Length == 6)
        {
            // Six digits get a fully opaque alpha byte appended, so "FF8000" becomes 0xFF8000FF
            // and both lengths decode as RGBA below.
            value = (value << 8) | 0xFF;
        }
        return new Color(((value >> 24) & 0xFF) / 255f, ((value >> 16) & 0xFF) / 255f, ((value >> 8) & 0xFF) / 255f, (value & 0xFF) / 255f);
    }

    /// <summary>
    /// 只改颜色的透明度。
    /// </summary>
    public static T ColorAlpha<T>(this T graphic, float alpha) where T : Graphic
    {
        // Color is a struct, so a copy is changed and assigned back; graphic.color.a cannot be
        // written directly.
        Color color = graphic.color;
        color.a = alpha;
        graphic.color = color;
        return graphic;
    }

    public static T ChangeColor<T>(this T graphic, Color color) where T : Graphic
    {
        graphic.color = color;
        return graphic;
    }
}
