/*
 * String extensions that parse a long or an int and fall back to a caller-given default instead of
 * throwing.
 */
using UnityEngine;
using UnityEngine.Networking;
public static class ParseExtensions
{
    /// <summary>
    /// 如果value是一个long，parse并返回
    /// </summary>
    /// <param name="value"></param>
    /// <param name="defaultLongValue">如果不是一个long，默认返回什么，注意此处不能给null</param>
    /// <returns></returns>
    public static long ParseLong(this string value, long defaultLongValue = 0)
    {
        // TryParse fails on null, non-numeric or out-of-range text, so "abc" or null return the
        // default.
        if (!long.TryParse(value, out long n))
        {
            return defaultLongValue;
        }
        return n;
    }

    /// <summary>
    /// 如果value是一个int，parse并返回
    /// </summary>
    /// <param name="value"></param>
    /// <param name="defaultIntegerValue"></param>
    /// <returns></returns>
    public static int ParseInt(this string value, int defaultIntegerValue = 0)
    {
        // Overflow also falls back: "3000000000" exceeds the int range and returns the default,
        // which is 0 unless one is given.
        if (!int.TryParse(value, out int n))
        {
            return defaultIntegerValue;
        }
        return n;
    }
}
