using System;
using UnityEngine;

/// <summary>
/// 模型特效数据
/// </summary>
public class EffectInfoTemplate
{
    /// <summary>
    /// 类型
    /// </summary>
    public PoolObjectType Type;
    /// <summary>
    /// 特效Object
    /// </summary>
    public GameObject EffectObj;
    /// <summary>
    /// 同时拥有的个数
    /// </summary>
    public int Count;

    /// <summary>
    /// Count is how many copies of this effect may exist at once.
    /// </summary>
    public EffectInfoTemplate(PoolObjectType type, GameObject effectObj, int count)
    {
        this.Type = type;
        this.EffectObj = effectObj;
        this.Count = count;
    }
}
