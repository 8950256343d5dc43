/*
 * GameObject extensions that reparent an object, reset its transform to the parent's origin,
 * optionally rename it, and set one layer on it and every descendant.
 */
using UnityEngine;

/// <summary>
/// 功能函数
/// </summary>
public static class FunctionUtil
{
    /// <summary>
    /// 重置游戏物体的组合属性
    /// </summary>
    public static void Reset(this GameObject go, GameObject parent = null)
    {
        // A null parent leaves the current parent in place rather than detaching the object.
        if (parent != null)
            go.transform.parent = parent.transform;
        go.transform.position = Vector3.zero;
        go.transform.rotation = Quaternion.identity;

        // The local assignments come last and override the world ones, so the end state is
        // identity relative to the parent.
        go.transform.localScale = Vector3.one;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 重置游戏物体的组合属性并并设置层级（包含所有子对象）
    /// </summary>
    public static void ResetAndLayer(this GameObject go, GameObject parent, Avatar.AvatarLayer layer)
    {
        if (go == null)
            return;
        go.Reset(parent);
        go.ResetLayer(layer);
    }

    public static void ResetLayer(this GameObject go, Avatar.AvatarLayer layer)
    {
        if (go == null)
            return;
        // The enum name must match a layer defined in the project, since NameToLayer returns -1
        // for an unknown name; the search below includes the object itself and inactive
        // descendants.
        var targetLayerId = LayerMask.NameToLayer(layer.ToString());
        var transList = go.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < transList.Length; i++)
        {
            var trans = transList[i];
            trans.gameObject.layer = targetLayerId;
        }
    }

    public static void Reset(this GameObject go, GameObject parent, string name)
    {
        go.Reset(parent);
        go.transform.name = name;
    }
}
