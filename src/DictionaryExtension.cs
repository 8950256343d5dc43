/*
 * Adds chainable Dictionary helpers: TryAdd keeps an existing value and adds only new keys,
 * AddOrReplace always writes, and both return the same dictionary.
 */
using System.Collections.Generic;

public static class DictionaryExtension
{
    public static Dictionary<TKey, TValue> TryAdd<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key,
        TValue value)
    {
        if (!dict.ContainsKey(key))
        {
            dict.Add(key, value);
        }

        return dict;
    }

    public static Dictionary<TKey, TValue> AddOrReplace<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key,
        TValue value)
    {
        dict[key] = value;
        return dict;
    }
}
