/*
 * GetObjectFromPool reuses a hidden object from the named pool's stack or instantiates the pool's
 * prefab; either way it marks the object as taken through its PoolObject and activates it.
 * ReturnObjectToPool marks the object as pooled, hides it, and parents it under this singleton. A
 * pool's stack is created on the first return, so until something is returned every request
 * instantiates. The isPooled flag keeps one object from being stacked twice.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI 列表项对象池（按 PoolNames 分池）。每个池的预制体由 poolInfo 配置；
/// 没配置的池用 mDefaultPrefabPaths 里的预制体路径。取出的对象带 PoolObject 组件记录所属的池，
/// 归还时挂回池节点下并隐藏，所以归还会让对象离开原来的父节点。
/// </summary>
public class SimpleObjectPool : MonoSingleton<SimpleObjectPool>
{
    public PoolInfo[] poolInfo;

    /// <summary>
    /// 场景里没有配置时各个池用的预制体。
    /// </summary>
    private static readonly Dictionary<PoolNames, string> mDefaultPrefabPaths = new Dictionary<PoolNames, string>
    {
        { PoolNames.InterestListItem, "Prefab/UIPrefab/Element/UI_InterestElement" },
    };

    private readonly Dictionary<PoolNames, Stack<GameObject>> mPool = new Dictionary<PoolNames, Stack<GameObject>>();

    public GameObject GetObjectFromPool(PoolNames poolName)
    {
        Stack<GameObject> stack;
        if (mPool.TryGetValue(poolName, out stack))
        {
            while (stack.Count > 0)
            {
                GameObject pooled = stack.Pop();
                // Objects destroyed while pooled compare equal to null and are dropped.
                if (pooled == null)
                {
                    continue;
                }
                // Every object in a stack passed the PoolObject check in ReturnObjectToPool, so
                // GetComponent finds one here.
                pooled.GetComponent<PoolObject>().isPooled = false;
                pooled.SetActive(true);
                return pooled;
            }
        }

        GameObject prefab = GetPrefab(poolName);
        if (prefab == null)
        {
            Debug.LogError("对象池没有配置预制体: " + poolName);
            return null;
        }
        // The object is instantiated without a parent, so the caller places it. Copying the name
        // drops Unity's "(Clone)" suffix.
        GameObject go = Instantiate(prefab);
        go.name = prefab.name;
        PoolObject poolObject = go.GetComponent<PoolObject>();
        if (poolObject == null)
        {
            // A PoolObject already on the prefab is reused; otherwise one is added so
            // ReturnObjectToPool can read the pool name.
            poolObject = go.AddComponent<PoolObject>();
        }
        poolObject.poolName = poolName;
        poolObject.isPooled = false;
        go.SetActive(true);
        return go;
    }

    public T GetObjectFromPool<T>(PoolNames poolName) where T : Component
    {
        GameObject go = GetObjectFromPool(poolName);
        // Returns null when the object has no T component.
        return go == null ? null : go.GetComponent<T>();
    }

    public void ReturnObjectToPool(GameObject go)
    {
        PoolObject poolObject = go.GetComponent<PoolObject>();
        if (poolObject == null)
        {
            // 不是从池里取出的对象，直接销毁
            go.transform.SetParent(null, false);
            Destroy(go);
            return;
        }
        if (poolObject.isPooled)
        {
            // An object that is already pooled is ignored, so returning it twice does not stack it
            // twice.
            return;
        }
        Stack<GameObject> stack;
        if (!mPool.TryGetValue(poolObject.poolName, out stack))
        {
            stack = new Stack<GameObject>();
            mPool.Add(poolObject.poolName, stack);
        }
        poolObject.isPooled = true;
        go.SetActive(false);
        // Passing false keeps the local position, rotation and scale, so a reused item comes back
        // with the values it had when it was returned.
        go.transform.SetParent(transform, false);
        stack.Push(go);
    }

    private GameObject GetPrefab(PoolNames poolName)
    {
        if (poolInfo != null)
        {
            for (int i = 0; i < poolInfo.Length; i++)
            {
                // The first entry with this name and a prefab set wins; entries with no prefab are
                // passed over in favour of the default path.
                if (poolInfo[i].poolName == poolName && poolInfo[i].prefab != null)
                {
                    return poolInfo[i].prefab;
                }
            }
        }
        string path;
        if (mDefaultPrefabPaths.TryGetValue(poolName, out path))
        {
            // The prefab is not loaded with isCache, so each new instantiation loads it again
            // through ResLoader.
            return ResLoader.Load<GameObject>(path);
        }
        return null;
    }
}
