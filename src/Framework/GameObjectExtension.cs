/*
 * Chainable extension methods for GameObjects and components: activation, destruction, renaming,
 * sibling order, layer, scaling by screen orientation, and a pass-through to SpineEvent. Methods
 * that return their target can be strung together, as in item.Name("a").AsLastSibling().Show().
 * DestroyGameObjGracefully and DestroySelf check for null or already destroyed targets before
 * destroying.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// GameObject 和组件的链式扩展方法：显示/隐藏、销毁、改名、层级等，大多返回自身以便接着调用。
/// </summary>
public static class GameObjectExtension
{
    public static GameObject Show(this GameObject go)
    {
        go.SetActive(true);
        return go;
    }

    public static T Show<T>(this T component) where T : Component
    {
        component.gameObject.SetActive(true);
        return component;
    }

    public static GameObject Hide(this GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    public static T Hide<T>(this T component) where T : Component
    {
        component.gameObject.SetActive(false);
        return component;
    }

    /// <summary>
    /// 横屏时按屏幕短边和长边之比缩小（按竖屏设计的界面在横屏下保持原来的观感），竖屏时恢复原大小。
    /// </summary>
    public static T ScaleByScreenOrientation<T>(this T component) where T : Component
    {
        // In landscape the scale is height over width, so a 1920x1080 screen gives 1080/1920 =
        // 0.5625. Z stays 1, and any earlier scale is overwritten rather than multiplied.
        float scale = Screen.width > Screen.height ? (float)Screen.height / Screen.width : 1f;
        component.transform.localScale = new Vector3(scale, scale, 1f);
        return component;
    }

    /// <summary>
    /// 组件和它的 GameObject 都还在时销毁这个 GameObject。
    /// </summary>
    public static void DestroyGameObjGracefully<T>(this T component) where T : Component
    {
        // Unity's overloaded == makes a destroyed component compare equal to null, so a second
        // call does nothing.
        if (component != null && component.gameObject != null)
        {
            Object.Destroy(component.gameObject);
        }
    }

    /// <summary>
    /// 销毁对象本身（GameObject、组件或贴图等资源）。
    /// </summary>
    public static void DestroySelf<T>(this T obj) where T : Object
    {
        if (obj != null)
        {
            Object.Destroy(obj);
        }
    }

    public static GameObject DestroyAllChild(this GameObject go)
    {
        go.transform.DestroyAllChild();
        return go;
    }

    /// <summary>
    /// 销毁所有子节点（按 Unity 的规则在帧末真正销毁）。
    /// </summary>
    public static T DestroyAllChild<T>(this T component) where T : Component
    {
        Transform transform = component.transform;
        // Destroy is deferred, so childCount does not shrink during the loop and every index is
        // visited once. Code that reads childCount right after this call still sees the old
        // children until the frame ends.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(transform.GetChild(i).gameObject);
        }
        return component;
    }

    public static T AsLastSibling<T>(this T component) where T : Component
    {
        component.transform.SetAsLastSibling();
        return component;
    }

    public static T Name<T>(this T component, string name) where T : Component
    {
        component.gameObject.name = name;
        return component;
    }

    /// <summary>
    /// 给 Spine 动画对象加上 SpineEvent：动画事件（loop 时还有每次循环结束）回调 callback。
    /// </summary>
    public static void AddSpineEvent(this GameObject target, Action<GameObject, bool> callback, bool loop = false)
    {
        SpineEvent.AddSpineEvent(target, callback, loop);
    }

    /// <summary>
    /// 把对象和它所有子节点设到 layer 层。
    /// </summary>
    public static GameObject Layer(this GameObject go, int layer)
    {
        go.layer = layer;
        // The recursion reaches every descendant, not just the direct children.
        foreach (Transform child in go.transform)
        {
            child.gameObject.Layer(layer);
        }
        return go;
    }
}
