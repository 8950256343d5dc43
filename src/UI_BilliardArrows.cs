/*
 * Shows an arrow overlay on the root UI canvas that follows a world Transform, re-projected every
 * frame. Create loads the prefab, parents it to the canvas and hides it. SetTarget shows and
 * places it, and IsShowArrows(false) hides it and drops the target, which stops the Update
 * tracking.
 */
using UnityEngine;

public class UI_BilliardArrows : MonoBehaviour
{
    private static string PATH = "Prefab/Game/Billiard/AB/UI_BilliardArrows";

    private Transform curTarget;

    private void Init()
    {
        transform.localScale = Vector3.one;
        IsShowArrows(false);
    }

    /// <summary>
    /// 设置绑定的target
    /// </summary>
    public void SetTarget(Transform target)
    {
        curTarget = target;

        IsShowArrows(true);

        // Placed at once so the arrow is not drawn at a stale spot until the next Update; target
        // must not be null.
        var final = Util.WorldToUIPoint(UIAdapter.RootCanvas, curTarget.position);
        final.y += 0.12f;
        transform.position = final;
    }

    private void Update()
    {
        if (gameObject.activeSelf && curTarget != null)
        {
            var final = Util.WorldToUIPoint(UIAdapter.RootCanvas, curTarget.position);
            final.y += 0.12f;
            transform.position = final;
        }
    }

    public void IsShowArrows(bool isShow) 
    {
        gameObject.SetActive(isShow);

        if (!isShow)
        {
            curTarget = null;
        }
    }

    public static UI_BilliardArrows Create()
    {
        var res = ResLoader.LoadAndCreat(PATH, false).GetComponent<UI_BilliardArrows>();
        res.transform.SetParent(UIAdapter.RootCanvas.transform, worldPositionStays: false);
        res.Init();
        return res;
    }
}
