/*
 * Keeps one full-screen layer node per UILevel and places elements on top of their level's node.
 * When UIAdapter exists, Common is its Interactive node and every other layer is created as a
 * sibling of it. After each new layer is added, SortLayers reorders the siblings: levels below
 * Common go first in ascending order, and levels above Common go last in ascending order. Layers
 * are created lazily on first request and cached in mLayers.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI 层级管理：每个 UILevel 一个铺满画布的层节点（Common 层就是 UIAdapter 放页面的节点），
/// 层按 UILevel 的数值从下到上排列。ShowElement 把动画、弹窗等元素放到对应层的最上面。
/// </summary>
public class UIManager : MonoSingleton<UIManager>
{
    private readonly Dictionary<UILevel, Transform> mLayers = new Dictionary<UILevel, Transform>();

    /// <summary>
    /// 把元素放到 level 层的最上面
    /// </summary>
    public void ShowElement(Transform element, UILevel level)
    {
        if (element == null)
        {
            return;
        }
        // Passing false keeps the element's local layout instead of preserving its world position
        // under the new parent.
        element.SetParent(GetLayer(level), false);
        element.SetAsLastSibling();
    }

    /// <summary>
    /// 取 level 对应的层节点，没有就创建
    /// </summary>
    public Transform GetLayer(UILevel level)
    {
        // When UIAdapter is missing, Common gets a layer of its own like any other level.
        Transform common = UIAdapter.Instance != null ? UIAdapter.Instance.Interactive : null;
        if (level == UILevel.Common && common != null)
        {
            return common;
        }
        Transform layer;
        // A destroyed layer compares equal to null in Unity, so it is rebuilt instead of being
        // returned.
        if (mLayers.TryGetValue(level, out layer) && layer != null)
        {
            return layer;
        }

        // New layers must share a parent with Common, because ordering works only through sibling
        // index.
        Transform root = common != null && common.parent != null ? common.parent : transform;
        GameObject go = new GameObject(level.ToString(), typeof(RectTransform));
        RectTransform rt = go.GetComponent<RectTransform>();
        rt.SetParent(root, false);
        // Anchors spanning 0..1 with zero offsets make the layer stretch to fill its parent.
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.offsetMin = Vector2.zero;
        rt.offsetMax = Vector2.zero;
        mLayers[level] = rt;
        SortLayers(common);
        return rt;
    }

    /// <summary>
    /// Common 以下的层放到页面层下面，Common 以上的按数值依次放到最上面
    /// </summary>
    private void SortLayers(Transform common)
    {
        var levels = new List<UILevel>(mLayers.Keys);
        levels.Sort();
        // Going from high to low and moving each to the front leaves the lowest level first. For
        // example, levels A < B < Common end up as A, B, Common.
        for (int i = levels.Count - 1; i >= 0; i--)
        {
            Transform layer = mLayers[levels[i]];
            if (layer != null && levels[i] < UILevel.Common)
            {
                layer.SetAsFirstSibling();
            }
        }
        // Going from low to high and moving each to the back leaves the highest level last. Common
        // itself is never moved, so it stays between the two groups.
        for (int i = 0; i < levels.Count; i++)
        {
            Transform layer = mLayers[levels[i]];
            if (layer != null && levels[i] > UILevel.Common)
            {
                layer.SetAsLastSibling();
            }
        }
    }
}
