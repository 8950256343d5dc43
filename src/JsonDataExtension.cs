/*
 * Adds key checks and typed value reads to LitJson objects.
 */
using System;
using LitJson;

public static class JsonDataExtension
{
    public static bool HasKey(this JsonData json, string key)
    {
        var dic = (System.Collections.IDictionary)json;
        if (dic == null)
            return false;
        return dic.Contains(key);
    }

    public static T TryParse<T>(this JsonData json, string key)
    {
        if (json.HasKey(key))
        {
            // Converts the value's text form; for example, 5 becomes "5", then int 5. A missing
            // key yields default(T).
            return (T)Convert.ChangeType(json[key] == null ? null : json[key].ToString(), typeof(T));
        }
        return default(T);
    }
}
