/*
 * Extension methods that reparent a MonoBehaviour's transform under one of two popup containers,
 * move it to the front and apply a uniform scale. Each container is found once by scene path with
 * GameObject.Find and cached in a static field. It is looked up again whenever the cached
 * reference compares equal to null, for example after the object is destroyed.
 */
using DG.Tweening;
using UnityEngine;
using XLua;

public static class AlertExtension
{

    private static Transform alertContainer;

    //顶层 盛宴界面外
    private static Transform TopContainer;

    public static Transform MsgBoxTrans
    {
        get
        {
            if (alertContainer != null) return alertContainer;

            // GameObject.Find returns null when no object matches this path, and reading
            // .transform then throws NullReferenceException.
            alertContainer = GameObject.Find("MsgBox/AlertContainer").transform;

            return alertContainer;
        }
    }

    public static Transform TopConTrans
    {
        get
        {
            if (TopContainer != null) return TopContainer;

            TopContainer = GameObject.Find("MsgBox/TopContainer").transform;

            return TopContainer;
        }
    }

    public static MonoBehaviour Dialog(this MonoBehaviour mono, float scale = 1f, float alphaDuration = 0f)
    {
        // Passing false keeps the local position, rotation and scale instead of preserving the
        // world transform.
        mono.transform.SetParent(MsgBoxTrans, false);
        mono.AsLastSibling();
        mono.LocalScale(new Vector3(scale, scale, scale));
        // 渐显: alpha 0 -> 1 over alphaDuration seconds
        if (alphaDuration > 0f)
        {
            var group = mono.GetComponent<CanvasGroup>();
            if (group == null) group = mono.gameObject.AddComponent<CanvasGroup>();
            // Alpha is forced to 0 first so the fade always starts fully transparent, even when an
            // existing CanvasGroup held another value.
            group.alpha = 0f;
            group.DOFade(1f, alphaDuration);
        }
        return mono;
    }

    public static void DialogTop(this MonoBehaviour mono, float scale = 1f)
    {
        mono.transform.SetParent(TopConTrans, false);
        mono.AsLastSibling();
        mono.LocalScale(new Vector3(scale, scale, scale));
    }
}
