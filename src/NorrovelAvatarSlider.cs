/*
 * Slider that reports its value at the start and end of each press and lets a callback rewrite any
 * value before it is applied.
 */
using Core.Tool;
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 进度条组件
/// </summary>
public class NorrovelAvatarSlider : Slider
{
    public event Action<float, float, NorrovelAvatarSlider> OnPointerUpAction;
    public event Action<float, float, NorrovelAvatarSlider> OnPointerDownAction;
    public float StartValue;//用于计算滑动范围

    public bool IgnoreWillChangeCallback = false;
    public Func<float, float> onWillChangeValue;

    public void InitStartValue(float v)
    {
        StartValue = v;
    }

    public void InitStartValue()
    {
        StartValue = value;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        // The start is captured before base handling moves the handle, so the down event sees the
        // value from before the press.
        StartValue = this.value;
        this.OnPointerDownAction?.CanInvoke().Invoke(StartValue, value, this);
        base.OnPointerDown(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        // Fires after the final value is set, passing the start and end of the drag, such as 0.2
        // and 0.7, and then the end becomes the next start.
        this.OnPointerUpAction?.CanInvoke().Invoke(StartValue, value, this);
        StartValue = value;
    }

    protected override void Set(float input, bool sendCallback = true)
    {
        if(IgnoreWillChangeCallback)
        {
            base.Set(input, sendCallback);
            return;
        }
        // Without a handler the input passes through unchanged; a handler can return a different
        // value, such as a clamped one, and that is what base.Set applies.
        var newInput = onWillChangeValue?.Invoke(input) ?? input;
        base.Set(newInput, sendCallback);
    }
}
