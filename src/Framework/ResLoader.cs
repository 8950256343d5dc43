/*
 * The cache is one static dictionary keyed by the exact path string, and it keeps entries until
 * the process ends. Loads without isCache always go to UIABManager, even when the path is already
 * cached.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源加载入口。路径交给 UIABManager：UIABConfig 里登记了 AB 的路径从下载的 AssetBundle 里取，
/// 其它路径从 Resources 里取。isCache 为 true 时记住加载结果，同一路径下次直接返回。
/// LoadAndCreat 在加载后实例化一份。
/// </summary>
public static class ResLoader
{
    private static readonly Dictionary<string, Object> mCache = new Dictionary<string, Object>();

    public static T Load<T>(string path, bool isCache = false) where T : Object
    {
        Object cached;
        // An entry whose object was destroyed, or is not a T, is passed over; after a successful
        // reload it is overwritten.
        if (isCache && mCache.TryGetValue(path, out cached) && cached != null && cached is T)
        {
            return (T)cached;
        }
        T res = MonoSingleton<UIABManager>.Instance.Load<T>(path);
        // Null results are not cached, so a missing asset is looked up again on every call.
        if (isCache && res != null)
        {
            mCache[path] = res;
        }
        return res;
    }

    public static Object Load(string path, bool isCache = false)
    {
        return Load<Object>(path, isCache);
    }

    public static T LoadAndCreat<T>(string path, bool isCache = false) where T : Object
    {
        T prefab = Load<T>(path, isCache);
        if (prefab == null)
        {
            return null;
        }
        // Each call instantiates a new copy; isCache only reuses the loaded source asset.
        return Object.Instantiate(prefab);
    }

    public static GameObject LoadAndCreat(string path)
    {
        return LoadAndCreat<GameObject>(path);
    }

    public static GameObject LoadAndCreat(string path, bool isCache)
    {
        return LoadAndCreat<GameObject>(path, isCache);
    }

    /// <summary>
    /// 实例化后挂到 parent 下；isWorldStays 同 Transform.SetParent 的 worldPositionStays。
    /// </summary>
    public static GameObject LoadAndCreat(string path, Transform parent, bool isWorldStays = true, bool isCache = false)
    {
        GameObject go = LoadAndCreat<GameObject>(path, isCache);
        if (go != null && parent != null)
        {
            // The copy is created at the scene root and then moved. With isWorldStays true it
            // keeps its world position, rotation and scale rather than the prefab's local values.
            go.transform.SetParent(parent, isWorldStays);
        }
        return go;
    }
}
