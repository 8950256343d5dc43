/*
 * Pulls a RectTransform's top edge down by 60 units on iPhone X screens so content clears the
 * notch; null objects, other devices and objects without a RectTransform are left as they are.
 */
using UnityEngine;

/// <summary>
/// 刘海屏适配：界面顶部让出状态栏的高度（和 UIAdapter 给 iPhoneX 标题栏加高 60 一致）。
/// </summary>
public class UIViewAdapter : Singleton<UIViewAdapter>
{
    /// <summary>
    /// 刘海高度
    /// </summary>
    private const float LIUHAI_HEIGHT = 60;

    public void onAddLiuhaipingAdaptation(GameObject go)
    {
        if (go == null || !UnityCallOtherPlatform.isIphoneX())
        {
            return;
        }
        RectTransform rt = go.GetComponent<RectTransform>();
        if (rt == null)
        {
            return;
        }
        // 上边缘向下让出刘海高度
        Vector2 offsetMax = rt.offsetMax;
        offsetMax.y -= LIUHAI_HEIGHT;
        rt.offsetMax = offsetMax;
    }
}
