/*
 * Extension methods that set or read a component's Transform and a RectTransform's size, edge
 * offsets and anchored position. Each setter returns the object it was called on, so calls can be
 * chained. The generic setters return T, so a chain started on a concrete component keeps that
 * type, while the RectTransform setters return RectTransform. The recursive child search is shared
 * with SeekTrans, which fixes the comparison to ordinal.
 */
using System;
using UnityEngine;

/// <summary>
/// Transform / RectTransform 的扩展方法：链式设置位置旋转缩放、读写 RectTransform 的尺寸和边距、按名字递归查找子节点。
/// </summary>
public static class TransformExtension
{
    /// <summary>
    /// Returns the component rather than its Transform, so for example
    /// image.LocalPosition(p).LocalScale(s) still yields the Image and can keep chaining.
    /// </summary>
    public static T LocalPosition<T>(this T component, Vector3 localPosition) where T : Component
    {
        component.transform.localPosition = localPosition;
        return component;
    }

    public static T LocalPositionX<T>(this T component, float x) where T : Component
    {
        // Vector3 is a struct and localPosition is a property, so x is changed on a copy and the
        // whole vector is assigned back; y and z keep their current values.
        Vector3 position = component.transform.localPosition;
        position.x = x;
        component.transform.localPosition = position;
        return component;
    }

    public static Vector3 GetLocalPosition<T>(this T component) where T : Component
    {
        return component.transform.localPosition;
    }

    public static T Position<T>(this T component, Vector3 position) where T : Component
    {
        component.transform.position = position;
        return component;
    }

    public static T LocalRotation<T>(this T component, Quaternion localRotation) where T : Component
    {
        component.transform.localRotation = localRotation;
        return component;
    }

    public static Quaternion GetRotation<T>(this T component) where T : Component
    {
        return component.transform.rotation;
    }

    public static T LocalScale<T>(this T component, Vector3 localScale) where T : Component
    {
        component.transform.localScale = localScale;
        return component;
    }

    public static Vector3 GetScale<T>(this T component) where T : Component
    {
        // Returns the scale relative to the parent; GetWorldScale below gives the accumulated
        // world scale.
        return component.transform.localScale;
    }

    public static Vector3 GetWorldScale<T>(this T component) where T : Component
    {
        // lossyScale is only approximate when a parent is both rotated and unevenly scaled,
        // because skew cannot be expressed as a Vector3.
        return component.transform.lossyScale;
    }

    /// <summary>
    /// 在所有子孙节点里按名字找（深度优先，不含自己），找不到返回 null。
    /// </summary>
    public static Transform SeekTrans(this Transform transform, string name)
    {
        return FindChildRecursion(transform, name, StringComparison.Ordinal);
    }

    public static Transform FindChildRecursion(this Transform transform, string name, StringComparison comparison)
    {
        // Depth-first: a child's whole subtree is searched before its next sibling, so a match two
        // levels under the first child wins over a direct second child with the same name, and the
        // first match ends the search.
        foreach (Transform child in transform)
        {
            if (string.Equals(child.name, name, comparison))
            {
                return child;
            }
            Transform found = FindChildRecursion(child, name, comparison);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static float GetWidth(this RectTransform rect)
    {
        // Reads the laid-out rect, which is the real size even when the anchors stretch, unlike
        // sizeDelta.
        return rect.rect.width;
    }

    public static float GetHeight(this RectTransform rect)
    {
        return rect.rect.height;
    }

    public static RectTransform SetSizeWidth(this RectTransform rect, float width)
    {
        // sizeDelta is the size minus the anchor span, so this sets the actual width only when the
        // left and right anchors coincide; the height part is left as it is.
        rect.sizeDelta = new Vector2(width, rect.sizeDelta.y);
        return rect;
    }

    public static RectTransform SetSizeHeight(this RectTransform rect, float height)
    {
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, height);
        return rect;
    }

    public static RectTransform SetHeight(this RectTransform rect, float height)
    {
        return rect.SetSizeHeight(height);
    }

    public static RectTransform SetSizeDelta(this RectTransform rect, Vector2 sizeDelta)
    {
        rect.sizeDelta = sizeDelta;
        return rect;
    }

    /// <summary>
    /// 上边距：上边到锚点上沿的距离，向下为正（offsetMax.y = -top）。
    /// </summary>
    public static RectTransform SetTop(this RectTransform rect, float top)
    {
        // offsetMax is the top-right corner's offset from its anchors, positive upward, so a
        // margin of 10 is stored as -10 and places the edge 10 units below the anchor.
        rect.offsetMax = new Vector2(rect.offsetMax.x, -top);
        return rect;
    }

    /// <summary>
    /// 下边距：下边到锚点下沿的距离，向上为正（offsetMin.y = bottom）。
    /// </summary>
    public static RectTransform SetBottom(this RectTransform rect, float bottom)
    {
        rect.offsetMin = new Vector2(rect.offsetMin.x, bottom);
        return rect;
    }

    public static RectTransform SetLeft(this RectTransform rect, float left)
    {
        // offsetMin is measured from the bottom-left anchors, pointing inward, so left and bottom
        // margins need no sign change.
        rect.offsetMin = new Vector2(left, rect.offsetMin.y);
        return rect;
    }

    public static RectTransform SetRight(this RectTransform rect, float right)
    {
        // Same sign flip as SetTop, but on x: right = 10 gives offsetMax.x = -10, which puts the
        // right edge 10 units left of its anchor.
        rect.offsetMax = new Vector2(-right, rect.offsetMax.y);
        return rect;
    }

    public static RectTransform AnchorPosY(this RectTransform rect, float y)
    {
        // Only the vertical position relative to the anchors changes; anchoredPosition.x is kept.
        rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, y);
        return rect;
    }

    /// <summary>
    /// 只改本地坐标的 x、y，z 不变。
    /// </summary>
    public static RectTransform SetLocalPosition(this RectTransform rect, Vector2 position)
    {
        rect.localPosition = new Vector3(position.x, position.y, rect.localPosition.z);
        return rect;
    }
}
