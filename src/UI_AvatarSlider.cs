/*
 * Shows a whole-number slider for one avatar bone value and converts between the slider's integer
 * UI range and a real value range in both directions. Setup or UpdateValue stores both ranges,
 * places a marker at the default value and sets the starting position without raising
 * onSliderValueChanged. After that, each slider change goes through OnValueChanged. It updates the
 * number label, briefly shows a flow view, reports the real value and redraws a line from the
 * default marker to the current value. The _stopCallback flag is shared by Setup,
 * UpdateValueWithOutCallback and OnValueChanged, and lets exactly one change pass without
 * notifying listeners.
 */
using Core.Tool;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wraps a NorrovelAvatarSlider whose UI range is whole numbers between uiMin and uiMax, and maps
/// that range linearly onto a real bone-value range.
/// </summary>
public class UI_AvatarSlider : MonoBehaviour
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_AvatarSlider";

    public Action<UI_AvatarSlider, float> onSliderValueChanged;

    Action<float, float, NorrovelAvatarSlider> _onPointerUpAction;
    /// <summary>
    /// Assigning a handler replaces the one assigned before on Slider instead of adding a second,
    /// because the old delegate is unsubscribed first. Assigning null only removes it. Slider must
    /// be set before the first assignment.
    /// </summary>
    public Action<float, float, NorrovelAvatarSlider> OnPointerUpAction
    {
        get
        {
            return _onPointerUpAction;
        }
        set
        {
            Slider.OnPointerUpAction -= _onPointerUpAction;
            _onPointerUpAction = value;
            Slider.OnPointerUpAction += _onPointerUpAction;
        }
    }

    Action<float, float, NorrovelAvatarSlider> _onPointerDownAction;
    /// <summary>
    /// Uses the same replace-on-assign wiring as OnPointerUpAction, for pointer-down.
    /// </summary>
    public Action<float, float, NorrovelAvatarSlider> OnPointerDownAction
    {
        get
        {
            return _onPointerDownAction;
        }
        set
        {
            Slider.OnPointerDownAction -= _onPointerDownAction;
            _onPointerDownAction = value;
            Slider.OnPointerDownAction += _onPointerDownAction;
        }
    }

    Func<float, float> _onWillChangeValue;
    /// <summary>
    /// The value is stored here and handed straight to Slider, so the slider itself calls it.
    /// </summary>
    public Func<float, float> onWillChangeValue
    {
        get
        {
            return _onWillChangeValue;
        }
        set
        {
            _onWillChangeValue = value;
            Slider.onWillChangeValue = _onWillChangeValue;
        }
    }

    public float StartUIValue
    {
        get
        {
            return Slider.StartValue;
        }
    }

    public void Init()
    {
    }

    /// <summary>
    /// Instantiates the prefab at PATH and returns its UI_AvatarSlider component; call Setup or
    /// UpdateValue before use.
    /// </summary>
    public static UI_AvatarSlider Create()
    {
        var ui = ResLoader.LoadAndCreat(PATH).GetComponent<UI_AvatarSlider>();
        ui.Init();
        return ui;
    }

    void SetName(string name)
    {
        // A null or empty name hides the label.
        if (string.IsNullOrEmpty(name))
        {
            Name.text = "";
            Name.Hide();
        }
        else
        {
            Name.text = name;
            Name.Show();
        }
    }

    /// <summary>
    /// (min, max, default, current, uiMin, uiMax) | minValue maxValue - current -> uiMin uiMax
    /// </summary>
    public float Setup(float minValue, float maxValue, float defaultValue, float currentValue,
        int uiMin, int uiMax, bool showFlowView = true, string name = "")
    {
        SetName(name);
        _showFlowView = showFlowView;
        // A reversed range is swapped so the clamping and division below work with min <= max.
        if (minValue > maxValue)
        {
            var m = minValue;
            minValue = maxValue;
            maxValue = m;
        }

        // The listener is removed before the range and value change, so those assignments do not
        // run OnValueChanged. It is added back at the end only when the range is usable.
        Slider.onValueChanged.RemoveListener(OnValueChanged);

        _realMinValue = minValue;
        _realMaxValue = maxValue;
        _uiMin = uiMin;
        _uiMax = uiMax;

        Slider.minValue = _uiMin;
        Slider.maxValue = _uiMax;
        Slider.wholeNumbers = true;

        // Default and current values are clamped into [min, max].
        if (defaultValue < minValue)
        {
            defaultValue = minValue;
        }
        if (defaultValue > maxValue)
        {
            defaultValue = maxValue;
        }

        if (currentValue < minValue)
        {
            currentValue = minValue;
        }
        if (currentValue > maxValue)
        {
            currentValue = maxValue;
        }
        _defaultValue = defaultValue;

        var hasValue = true;
        var minValueUI = 0f;
        var defaultValueUI = 0;
        // A range no wider than EPSINON cannot be divided by, so the slider counts as having no
        // value. minValueUI is the default's share of the range (0..1), and defaultValueUI maps
        // the current value onto the UI range, rounded up. Example: range 0..2, default 1, current
        // 0.5 and UI -100..100 give minValueUI 0.5 and defaultValueUI ceil(0.25 * 200 - 100) =
        // -50.
        if (Math.Abs(maxValue - minValue) > AvatarPinchSetting.EPSINON)
        {
            minValueUI = (defaultValue - minValue) / (maxValue - minValue);
            defaultValueUI = (int)(Mathf.Ceil((currentValue - minValue) / (maxValue - minValue) * (uiMax - uiMin) + uiMin));
            // Hard cap of 100, applied before the clamp to uiMax below.
            if (defaultValueUI > 100)
            {
                defaultValueUI = 100;
            }
        }
        else
        {
            hasValue = false;
        }

        // Moves the default marker relative to the slider's centre: share 0.5 lands at 0, and
        // share 0 lands at minus half the slider width.
        FromPointer.LocalPositionX((Slider.rectTransform().sizeDelta.x) * (minValueUI - 0.5f));

        if (defaultValueUI > uiMax)
        {
            defaultValueUI = uiMax;
        }

        if (defaultValueUI < uiMin)
        {
            defaultValueUI = uiMin;
        }

        Slider.value = defaultValueUI;
        // Set just before the direct OnValueChanged call, so that call updates the visuals but
        // consumes the flag instead of raising onSliderValueChanged. With no usable range the flag
        // stays set and the listener is not added back, so slider movements do not reach
        // OnValueChanged.
        _stopCallback = true;
        if (hasValue)
        {
            Line.Show();
            FromPointer.Show();
            OnValueChanged(defaultValueUI);
            Slider.onValueChanged.AddListener(OnValueChanged);
        }
        else
        {
            FromPointer.Hide();
            Line.Hide();
        }
        // Returns the clamped UI position, which is also the slider's value.
        return defaultValueUI;
    }

    bool _stopCallback = false;
    /// <summary>
    /// Feeds Setup from a bone's data with a fixed UI range of -100..100. Null data only clears
    /// Data.
    /// </summary>
    public void UpdateValue(HeadSliderMaterialData data, float defaultValue, string name = "")
    {
        Data = data;
        if (null != data)
        {
            var value = Singleton<AvatarModelService>.Instance.Setting.BoneValue(data.key);
            var defaultBoneValue = AvatarPinchSetting.BoneInitValue;

            // A defaultValue equal to the bone's initial value is replaced. For face width and the
            // eye angles it becomes the bone's current value when that differs from the initial
            // value, otherwise 0. For every other part it becomes the midpoint of the data range,
            // e.g. 0.5 for 0..1.
            if (Math.Abs(defaultValue - defaultBoneValue) <= AvatarPinchSetting.EPSINON)
            {
                if (data.keyType == AvatarPart.FaceWidth 
                    || data.keyType == AvatarPart.EyeAngle 
                    || data.keyType == AvatarPart.LEyeAngle 
                    || data.keyType == AvatarPart.REyeAngle)
                {
                    if (Math.Abs(value - defaultBoneValue) > AvatarPinchSetting.EPSINON)
                    {
                        defaultValue = value;
                    }
                    else
                    {
                        defaultValue = 0;
                    }
                }
                else
                {
                    defaultValue = (data.minValue + data.maxValue) * 0.5f;
                }
            }

            // A bone still at its initial value starts at the chosen default instead.
            if (Math.Abs(value - defaultBoneValue) <= AvatarPinchSetting.EPSINON)
            {
                value = defaultValue;
            }

            Setup(data.minValue, data.maxValue, defaultValue, value, -100, 100, true, name);
        }
    }

    private bool _showFlowView = true;
    private Coroutine HideFlowViewCoroutine;
    public void OnValueChanged(float v)
    {
        // Cancels any pending hide, so the one-second timer restarts on every change.
        if (null != HideFlowViewCoroutine)
        {
            StopCoroutine(HideFlowViewCoroutine);
        }

        // _showFlowView suppresses the flow view for one call only and is reset to true right
        // after, so Setup with showFlowView false hides it just for the initial update.
        if (_showFlowView)
        {
            FlowView.Show();
        }
        _showFlowView = true;
        // The label shows the UI value, not the real value.
        SliderText.text = v.ToString();

        var realValue = 0f;
        if (_uiMax - _uiMin != 0)
        {
            realValue = RealValue(v);
        }

        // _stopCallback skips exactly one notification and is cleared here.
        if (!_stopCallback)
        {
            onSliderValueChanged.CanInvoke()?.Invoke(this, realValue);
        }
        else
        {
            _stopCallback = false;
        }

        // StartCoroutine needs an active, enabled object; otherwise the flow view is hidden at
        // once.
        if (this.isActiveAndEnabled)
        {
            HideFlowViewCoroutine = StartCoroutine(HideFlowView());
        }
        else
        {
            FlowView.Hide();
        }
        SetLine(realValue);
    }

    /// <summary>
    /// Moves the slider without raising onSliderValueChanged on the next OnValueChanged, and keeps
    /// the slider's will-change hook off during the assignment. It then returns the real value for
    /// uiValue as passed, using RealValue.
    /// </summary>
    public float UpdateValueWithOutCallback(float uiValue)
    {
        _stopCallback = true;
        Slider.IgnoreWillChangeCallback = true;
        Slider.value = uiValue;
        Slider.IgnoreWillChangeCallback = false;
        return RealValue(uiValue);
    }

    //realValue (realMin, realMax) -> (uiMin, uiMax)
    public float UIValue(float realValue)
    {
        // Inverse of RealValue; a collapsed real range returns 0. Example: real range 0..2 and UI
        // range -100..100 turn real 1.5 into 0.75 * 200 - 100 = 50.
        if (Math.Abs(_realMaxValue - _realMinValue) < AvatarPinchSetting.EPSINON)
        {
            return 0f;
        }
        return (realValue - _realMinValue) / (_realMaxValue - _realMinValue) * (_uiMax - _uiMin) + _uiMin;
    }

    //uiValue (uiMin, uiMax) -> (realMin, realMax)
    public float RealValue(float uiValue)
    {
        // Linear map back: with those ranges, UI 50 gives 150 / 200 * 2 + 0 = 1.5. A zero-width UI
        // range returns 0.
        if (_uiMax - _uiMin == 0)
        {
            return 0;
        }
        return ((1f * (uiValue - _uiMin)) / (_uiMax - _uiMin) * (_realMaxValue - _realMinValue) + _realMinValue);
    }

    [SerializeField]
    public Image FromPointer;
    [SerializeField]
    public Image Line;
    [SerializeField]
    public Image FlowView;
    [SerializeField]
    public NorrovelAvatarSlider Slider;
    [SerializeField]
    public Text SliderText;
    [SerializeField]
    public Transform SliderHandle;
    [SerializeField]
    public Text Name;

    float _realMinValue;
    float _realMaxValue;
    /// <summary>
    /// Clamped default from Setup; SetLine measures the line from it.
    /// </summary>
    float _defaultValue;
    int _uiMin;
    int _uiMax;
    /// <summary>
    /// Last data passed to UpdateValue, null included.
    /// </summary>
    public HeadSliderMaterialData Data;

    private IEnumerator HideFlowView()
    {
        yield return new WaitForSeconds(1.0f);
        FlowView.Hide();
    }

    /// <summary>
    /// Draws the line from the default marker to the current real value. The offset is the value's
    /// distance from _defaultValue as a share of the real range, times the slider width. The line
    /// is centred halfway along that offset and is |offset| wide. Example: width 400, range 0..2,
    /// default 1 and value 1.5 give offset 100, so the line sits 50 right of FromPointer and is 100
    /// wide. A lower value puts it on the left.
    /// </summary>
    private void SetLine(float value)
    {
        var width = Slider.rectTransform().sizeDelta.x;
        var offsetRate = 0f;
        if (Math.Abs(_realMaxValue - _realMinValue) > AvatarPinchSetting.EPSINON)
        {
            offsetRate = (value - _defaultValue) / (_realMaxValue - _realMinValue);
        }
        var offset = 0f;
        offset = offsetRate * width;
        Line.LocalPositionX(FromPointer.GetLocalPosition().x + offset * 0.5f);
        Line.rectTransform().sizeDelta = new Vector2(Math.Abs(offset), Line.rectTransform().sizeDelta.y);
    }
}
