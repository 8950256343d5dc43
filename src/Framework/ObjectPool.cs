/*
 * Each pool keeps its hidden objects in a stack and its shown objects in a list; Pop moves an
 * object from the stack to the list, and Push moves it back. New objects are instantiated from the
 * prefab under the registered parent and named after the prefab. Push also accepts objects that
 * never came from Pop, and they join the hidden stack.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 小游戏特效对象池（Singleton&lt;ObjectPool&gt;），按 PoolObjectType 分池。
/// Init 登记预制体和父节点并预先创建 count 个隐藏对象；Pop 取出并显示，池空时按预制体新建；
/// Push 隐藏并放回；GetTypeAllShowObject 返回当前显示中的对象的副本列表；Clean 销毁全部对象。
/// </summary>
public class ObjectPool : Singleton<ObjectPool>
{
    private class TypePool
    {
        public GameObject prefab;
        public Transform parent;
        public readonly Stack<GameObject> hidden = new Stack<GameObject>();
        public readonly List<GameObject> shown = new List<GameObject>();
    }

    private readonly Dictionary<PoolObjectType, TypePool> mPools = new Dictionary<PoolObjectType, TypePool>();

    public void Init(PoolObjectType type, GameObject prefab, Transform parent, int count)
    {
        TypePool pool;
        // Calling Init again for a type keeps its existing objects, uses the new prefab and parent
        // for later creations, and adds count more hidden objects.
        if (!mPools.TryGetValue(type, out pool))
        {
            pool = new TypePool();
            mPools.Add(type, pool);
        }
        pool.prefab = prefab;
        pool.parent = parent;
        for (int i = 0; i < count; i++)
        {
            GameObject go = Create(pool);
            if (go == null)
            {
                // A null prefab creates nothing, so the type is registered but empty and Pop
                // returns null for it.
                break;
            }
            go.SetActive(false);
            pool.hidden.Push(go);
        }
    }

    public GameObject Pop(PoolObjectType type)
    {
        TypePool pool;
        if (!mPools.TryGetValue(type, out pool))
        {
            Debug.LogError("特效池未初始化: " + type);
            return null;
        }
        GameObject go = null;
        // Destroyed objects left in the stack compare equal to null and are skipped, so Pop never
        // hands back a destroyed object.
        while (go == null && pool.hidden.Count > 0)
        {
            go = pool.hidden.Pop();
        }
        if (go == null)
        {
            go = Create(pool);
            if (go == null)
            {
                return null;
            }
        }
        go.SetActive(true);
        pool.shown.Add(go);
        return go;
    }

    public void Push(PoolObjectType type, GameObject go)
    {
        TypePool pool;
        if (go == null || !mPools.TryGetValue(type, out pool))
        {
            return;
        }
        pool.shown.Remove(go);
        go.SetActive(false);
        // The Contains check keeps a double Push from putting one object in the stack twice, which
        // would let two Pops return it. The check scans the whole stack.
        if (!pool.hidden.Contains(go))
        {
            pool.hidden.Push(go);
        }
    }

    public List<GameObject> GetTypeAllShowObject(PoolObjectType type)
    {
        TypePool pool;
        if (!mPools.TryGetValue(type, out pool))
        {
            return new List<GameObject>();
        }
        // Objects destroyed elsewhere are dropped here. Because a copy is returned, callers can
        // Push while looping over it.
        pool.shown.RemoveAll(go => go == null);
        return new List<GameObject>(pool.shown);
    }

    public void Clean()
    {
        foreach (TypePool pool in mPools.Values)
        {
            foreach (GameObject go in pool.hidden)
            {
                if (go != null)
                {
                    Object.Destroy(go);
                }
            }
            foreach (GameObject go in pool.shown)
            {
                if (go != null)
                {
                    Object.Destroy(go);
                }
            }
        }
        // After the table is cleared, every type must be Init-ed again before Pop will work. The
        // Destroy calls take effect at the end of the frame.
        mPools.Clear();
    }

    private static GameObject Create(TypePool pool)
    {
        if (pool.prefab == null)
        {
            return null;
        }
        // Without a parent, the instance goes to the scene root.
        GameObject go = pool.parent != null ? Object.Instantiate(pool.prefab, pool.parent) : Object.Instantiate(pool.prefab);
        go.name = pool.prefab.name;
        return go;
    }
}
