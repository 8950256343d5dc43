/*
 * A thin static layer that finds panels by name among the direct children of UIAdapter's
 * Interactive node. Because a panel's object is named after its type, GetUI<T> works on panels
 * opened either through UIAdapter or here. ShowUI creates a missing panel through UIAdapter and
 * then shows it and moves it to the front of its siblings. Destroying a panel that is UIAdapter's
 * current page goes through BackToPage, so the page stack stays consistent; any other panel is
 * closed directly.
 */
using UnityEngine;

/// <summary>
/// 按界面类型 / 名称直接显示、隐藏、取得、销毁界面，不经过 UIAdapter 的页面栈
/// （大厅与个人形象页之间的滑动切换、权限页、表情页用它）。
/// 界面和 UIAdapter 打开的是同一批：UIAdapter 把界面放在 Interactive 下，以界面名命名。
/// </summary>
public static class UIMgr
{
    /// <summary>
    /// 取已经打开的界面，没有时返回 null
    /// </summary>
    public static T GetUI<T>() where T : UIPanel
    {
        // The lookup uses the type name, so it only finds panels whose object is named exactly
        // after their class.
        return FindPanel(typeof(T).Name) as T;
    }

    /// <summary>
    /// 显示界面，没打开过就先创建
    /// </summary>
    public static T ShowUI<T>() where T : UIPanel
    {
        T panel = GetUI<T>();
        if (panel == null)
        {
            panel = UIAdapter.GetUI<T>(null, true);
        }
        if (panel != null)
        {
            panel.Show();
            // Moving it to the front of Interactive's children draws it above the other panels.
            panel.transform.SetAsLastSibling();
        }
        return panel;
    }

    public static void HideUI<T>() where T : UIPanel
    {
        T panel = GetUI<T>();
        if (panel != null)
        {
            panel.Hide();
        }
    }

    public static void HideUI(string panelName)
    {
        UIPanel panel = FindPanel(panelName);
        if (panel != null)
        {
            panel.Hide();
        }
    }

    /// <summary>
    /// 销毁界面；它是 UIAdapter 当前的页面时按返回处理（回到下面的页面）
    /// </summary>
    public static void DestoryUI(string panelName)
    {
        UIPanel panel = FindPanel(panelName);
        if (panel == null)
        {
            return;
        }
        // Closing the current page directly would leave UIAdapter pointing at a missing page, so
        // it goes back instead.
        if (UIAdapter.Instance != null && UIAdapter.Instance.CurrentPage == panel)
        {
            UIAdapter.BackToPage(null, true);
        }
        else
        {
            panel.Close(true);
        }
    }

    private static UIPanel FindPanel(string panelName)
    {
        // Without an adapter, a root node or a name there is nothing to search, so every caller
        // sees null.
        if (UIAdapter.Instance == null || UIAdapter.Instance.Interactive == null || string.IsNullOrEmpty(panelName))
        {
            return null;
        }
        // Transform.Find with a plain name searches only direct children, so nested panels are not
        // found.
        Transform trans = UIAdapter.Instance.Interactive.Find(panelName);
        return trans == null ? null : trans.GetComponent<UIPanel>();
    }
}
