/*
 * Chainable helpers that switch a selectable control's component on or off.
 */
using UnityEngine.UI;

/// <summary>
/// 按钮、开关等可交互控件的扩展方法。
/// </summary>
public static class SelectableExtension
{
    public static T Enable<T>(this T selectable) where T : Selectable
    {
        // This sets the component's enabled flag, which is separate from Selectable.interactable.
        selectable.enabled = true;
        return selectable;
    }

    public static T Disable<T>(this T selectable) where T : Selectable
    {
        selectable.enabled = false;
        return selectable;
    }
}
