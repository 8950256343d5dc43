/*
 * Shared, mutable tween defaults: one easing type and two durations.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIUtils {
    public static DG.Tweening.Ease tweenType = DG.Tweening.Ease.Linear;
    public static float duration = 0.37f;
    public static float guideDuration2 = 0.3f;
}
