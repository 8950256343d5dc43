/*
 * String helpers for empty checks, number parsing with fallbacks, and single replacement.
 */
using System.Globalization;

/// <summary>
/// string 的扩展方法。转换失败时返回给定的默认值，不抛异常。
/// </summary>
public static class StringExtention
{
    public static bool IsNullOrEmpty(this string str)
    {
        return string.IsNullOrEmpty(str);
    }

    public static bool IsNotNullAndEmpty(this string str)
    {
        return !string.IsNullOrEmpty(str);
    }

    public static int ToInt(this string str, int defaultValue = 0)
    {
        int value;
        // Null, empty, non-numeric or out-of-range text, such as "3000000000" for int, returns
        // defaultValue. The int and long versions parse with the current culture.
        return int.TryParse(str, out value) ? value : defaultValue;
    }

    public static long ToInt64(this string str, long defaultValue = 0)
    {
        long value;
        return long.TryParse(str, out value) ? value : defaultValue;
    }

    public static float ToFloat(this string str, float defaultValue = 0f)
    {
        float value;
        // The invariant culture makes "1.5" read as 1.5 even where the comma is the decimal mark.
        return float.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    /// <summary>
    /// 只替换第一次出现的 oldValue；找不到就原样返回。
    /// </summary>
    public static string ReplaceFirst(this string str, string oldValue, string newValue)
    {
        // Ordinal comparison matches exact characters regardless of culture, so
        // "a-b-c".ReplaceFirst("-", "+") gives "a+b-c".
        int index = str.IndexOf(oldValue, System.StringComparison.Ordinal);
        if (index < 0)
        {
            return str;
        }
        return str.Substring(0, index) + newValue + str.Substring(index + oldValue.Length);
    }
}
