/*
 * Shows and hides a view by setting the required CanvasGroup's alpha instead of activating the
 * GameObject. InitComponent applies the notch adaptation and starts the view hidden. The
 * CanvasGroup property calls GetComponent on every access.
 */
using UnityEngine;

/// <summary>
/// UI层基类
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class UIViewBase : MonoBehaviour
{
    public CanvasGroup CanvasGroup
    {
        get
        {
            return GetComponent<CanvasGroup>();
        }
    }

    public virtual void InitUI(IUIData uiData = null)
    {
    }

    public virtual void InitComponent()
    {
        UIViewAdapter.Instance.onAddLiuhaipingAdaptation(this.gameObject);
        CanvasGroup.alpha = 0;
    }

    public virtual void Refresh()
    {
    }

    public virtual void Show()
    {
        CanvasGroup.alpha = 1;
    }

    public virtual void Hide()
    {
        CanvasGroup.alpha = 0;
    }

    public virtual void Destroy()
    {
        GameObject.DestroyImmediate(this.gameObject);
    }
}
