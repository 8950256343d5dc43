/*
 * Defines a pool entry that loads its prefab from Resources when constructed, and an abstract
 * MonoBehaviour base whose Init, OnShow and OnHide return the pool object for chaining.
 */
using System;
using UnityEngine;
using XLua;
using DG.Tweening;

public struct ComplexObjPoolItem
{
    public ComplexPoolObjectType Type;
    public string Path;
    public GameObject GameObject;

    [DoNotGen]
    public ComplexObjPoolItem(ComplexPoolObjectType type, string path)
    {
        Type = type;
        Path = path;
        // Resources.Load returns null if no GameObject asset exists at path.
        GameObject = Resources.Load<GameObject>(path);
    }
}

public abstract class IObjPool : MonoBehaviour
{
    public abstract IObjPool Init(params object[] value);

    public abstract IObjPool OnShow(params object[] value);

    public abstract IObjPool OnHide(params object[] value);
}
