/*
 * Tells a tap from a hold using three fields. Pointer-down starts a timer and clears the
 * long-press flag. Update fires onLongPress once when the hold passes the threshold. Pointer-up or
 * pointer-exit stops the timer. Unity's click callback then fires onClick only if no long press
 * happened during that press.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 同一个控件上区分点击和长按：按下超过 durationThreshold 秒触发 onLongPress（只触发一次），
/// 松开前没到时间、且没有移出控件时触发 onClick。
/// </summary>
public class LongPressOrClickEventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IPointerClickHandler
{
    /// <summary>
    /// 长按判定时间
    /// </summary>
    public float durationThreshold = 0.5f;

    public UnityEvent onLongPress = new UnityEvent();

    public UnityEvent onClick = new UnityEvent();

    private bool isPointerDown;
    private bool longPressTriggered;
    private float timePressStarted;

    private void Update()
    {
        // The comparison is strict, and the flag stops a repeat while the pointer stays down.
        if (isPointerDown && !longPressTriggered && Time.time - timePressStarted > durationThreshold)
        {
            longPressTriggered = true;
            onLongPress.Invoke();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        timePressStarted = Time.time;
        isPointerDown = true;
        // Clearing the flag here makes each new press independent of the last one.
        longPressTriggered = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPointerDown = false;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Leaving the control stops the hold timer, so dragging off it can never produce a long
        // press.
        isPointerDown = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A disabled component still receives pointer callbacks, so the check blocks clicks while
        // disabled.
        if (!enabled)
        {
            return;
        }
        // 长按已经触发过的这次松开不再算点击
        if (!longPressTriggered)
        {
            onClick.Invoke();
        }
        // Reset so the next click is not suppressed by a stale flag.
        longPressTriggered = false;
    }
}
