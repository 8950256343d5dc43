/*
 * A Unity UI element that edits an avatar bone value with one slider, or with a pair of linked
 * sliders when the item's data has sub-sliders. UpdateValue reads the current bone values from the
 * controller into the sliders. Drags are forwarded through LSliderValueChanged and
 * RSliderValueChanged. Pointer-down records start values, and pointer-up turns start and current
 * values into a before/after pair of history records for OnPointerUpAction. When the toggle is on
 * in pair mode, a drag on one slider moves the other by the same amount, and the dragged slider is
 * held back at the partner's bounds. Data is dereferenced by the pointer handlers, so UpdateValue
 * must run before any drag.
 */
using Avatar;
using UnityEngine;
using UnityEngine.UI;
using Avatar.Model;
using System;
using System.Collections.Generic;
using Core.Tool;

public class UI_AvatarMiddleSliderElement : MonoBehaviour
{
    public enum SliderSide
    {
        Left = 0,
        Right = 1
    }

    private static string PATH = "Prefab/UIPrefab/Element/UI_AvatarMiddleSliderElement";

    public Action<SliderOperateHistoryData, SliderOperateHistoryData> OnPointerUpAction
    {
        get
        {
            return _onPointerUpAction;
        }
        set
        {
            // Unsubscribing before resubscribing keeps each handler attached once, however many
            // times the property is assigned.
            LeftSlider.OnPointerUpAction -= SliderOnPointerUpAction;
            LeftSlider.OnPointerDownAction -= SliderOnPointerDownAction;
            RightSlider.OnPointerUpAction -= SliderOnPointerUpAction;
            RightSlider.OnPointerDownAction -= SliderOnPointerDownAction;
            _onPointerUpAction = value;
            LeftSlider.OnPointerUpAction += SliderOnPointerUpAction;
            LeftSlider.OnPointerDownAction += SliderOnPointerDownAction;
            RightSlider.OnPointerUpAction += SliderOnPointerUpAction;
            RightSlider.OnPointerDownAction += SliderOnPointerDownAction;
        }
    }

    private Action<SliderOperateHistoryData, SliderOperateHistoryData> _onPointerUpAction;

    public Action<UI_AvatarSlider, float> LSliderValueChanged;
    public Action<UI_AvatarSlider, float> RSliderValueChanged;

    [SerializeField]
    public UI_AvatarSlider LeftSlider;
    [SerializeField]
    public UI_AvatarSlider RightSlider;
    /// <summary>
    /// Set only by the controller overload of UpdateValue; it chooses single or paired behaviour in
    /// every handler.
    /// </summary>
    private bool IsDoubleSlider;
    private UI_AvatarSliderItemData Data;

    [SerializeField]
    public Toggle toggle;//true为合并滑动，false滑动分离

    /// <summary>
    /// Builds the before/after history pair when a drag ends. In pair mode, both records hold
    /// values for both sliders, so the untouched slider's StartValue and current value are paired
    /// with the dragged slider's start and current.
    /// </summary>
    private void SliderOnPointerUpAction(float start, float current, NorrovelAvatarSlider slider)
    {
        // Single mode records the left slider only, against the item's own NetData.
        if (!IsDoubleSlider)
        {
            SliderOperateHistoryData left = SingleCreate(start, LeftSlider, Data, Data.NetData);
            SliderOperateHistoryData right = SingleCreate(current, LeftSlider, Data, Data.NetData);

            OnPointerUpAction?.CanInvoke()?.Invoke(left, right);
            return;
        }

        // The sliders are identified by the names assigned in Awake.
        if(slider.name.Equals(LeftSlider.Slider.name))
        {
            SliderOperateHistoryData left = DoubleCreate(start, RightSlider.Slider.StartValue, LeftSlider, RightSlider, Data);
            SliderOperateHistoryData right = DoubleCreate(current, RightSlider.Slider.value, LeftSlider, RightSlider, Data);

            OnPointerUpAction?.CanInvoke()?.Invoke(left, right);
        }
        else
        {
            SliderOperateHistoryData left = DoubleCreate(LeftSlider.Slider.StartValue, start, LeftSlider, RightSlider, Data);
            SliderOperateHistoryData right = DoubleCreate(LeftSlider.Slider.value, current, LeftSlider, RightSlider, Data);

            OnPointerUpAction?.CanInvoke()?.Invoke(left, right);
        }
    }

    /// <summary>
    /// Pressing one slider captures the start value of the opposite slider. In linked mode,
    /// OnWillChangeValue may move that slider, and the pointer-up record needs its baseline.
    /// </summary>
    private void SliderOnPointerDownAction(float start, float current, NorrovelAvatarSlider slider)
    {
        if(IsDoubleSlider)
        {
            SliderSide side = slider.name.Equals(LeftSlider.Slider.name) ? SliderSide.Right : SliderSide.Left;
            InitStartValue(side);
        }
    }

    //初始化开始值，用于后续比较
    public void InitStartValue(SliderSide sliderSide)
    {
        if (sliderSide == SliderSide.Left)
            LeftSlider.Slider.InitStartValue();
        else if (sliderSide == SliderSide.Right)
            RightSlider.Slider.InitStartValue();
    }

    /// <summary>
    /// Wraps one revoke entry, with the value converted by the slider's RealValue, into a Bone
    /// operation keyed by netData.keyType.
    /// </summary>
    SliderOperateHistoryData SingleCreate(float value, UI_AvatarSlider slider, UI_AvatarSliderItemData itemData, HeadSliderMaterialData netData)
    {
        List<SliderRevokeData> list = new List<SliderRevokeData>();
        SliderRevokeData item = new SliderRevokeData(itemData, netData, slider.RealValue(value));
        list.Add(item);

        return new SliderOperateHistoryData(OperateHistoryData.OpType.Bone, netData.keyType, list);
    }


    /// <summary>
    /// Requires subSlideList to hold at least two entries: index 0 pairs with the left slider and
    /// index 1 with the right.
    /// </summary>
    SliderOperateHistoryData DoubleCreate(float lValue, float rValue, UI_AvatarSlider lSlider, UI_AvatarSlider rSlider, UI_AvatarSliderItemData itemData)
    {
        HeadSliderMaterialData left = itemData.NetData.subSlideList[0];
        HeadSliderMaterialData right = itemData.NetData.subSlideList[1];

        List<SliderRevokeData> list = new List<SliderRevokeData>();
        SliderRevokeData itemOne = new SliderRevokeData(itemData, left, lSlider.RealValue(lValue));
        SliderRevokeData itemTwo = new SliderRevokeData(itemData, right, rSlider.RealValue(rValue));
        list.Add(itemOne);
        list.Add(itemTwo);
        return new SliderOperateHistoryData(OperateHistoryData.OpType.Bone, itemData.NetData.keyType, list);
    }

    //以下合并滑动功能

    //是否合并滑动
    private bool SlideTogether => toggle.isOn && IsDoubleSlider;

    /// <summary>
    /// Giving each inner slider a distinct name lets the pointer handlers tell them apart by string
    /// comparison. The right slider starts hidden until pair-mode data arrives.
    /// </summary>
    private void Awake()
    {
        LeftSlider.Show();
        LeftSlider.Slider.name = this.LeftSlider.ToString();
        RightSlider.Hide();
        RightSlider.Slider.name = this.RightSlider.ToString();
        toggle.onValueChanged.AddListener(ToggleSwitch);
        OnSliderWillChangeValue();
    }

    public void Init()
    {

    }

    public static UI_AvatarMiddleSliderElement Create()
    {
        // Instantiates the prefab at PATH and returns its component; the prefab must carry this
        // component.
        UI_AvatarMiddleSliderElement element = ResLoader.LoadAndCreat(PATH).GetComponent<UI_AvatarMiddleSliderElement>();
        element.Init();
        return element;
    }

    /// <summary>
    /// Pushes an externally supplied value into one slider and resets its start value. In pair mode
    /// the target is chosen by reference equality with subSlideList[0]; any other data object goes
    /// to the right slider.
    /// </summary>
    public void UpdateValue(HeadSliderMaterialData data, float value, bool showFlowView = true)
    {
        if (IsDoubleSlider == false)
        {
            LeftSlider.Setup(data.minValue, data.maxValue, value, value, -100, 100, showFlowView, "");
            InitStartValue(SliderSide.Left);
            return;
        }
        if (data == Data.NetData.subSlideList[0])
        {
            LeftSlider.Setup(data.minValue, data.maxValue, value, value, -100, 100, showFlowView, data.name);
            InitStartValue(SliderSide.Left);
        }
        else
        {
            RightSlider.Setup(data.minValue, data.maxValue, value, value, -100, 100, showFlowView, data.name);
            InitStartValue(SliderSide.Right);
        }
    }

    /// <summary>
    /// Data is stored even when it or the controller is null; in that case the sliders are left
    /// unchanged.
    /// </summary>
    public void UpdateValue(AvatarCharacterControl controller, UI_AvatarSliderItemData data, bool reset = false)
    {
        Data = data;

        if (data?.NetData != null && controller != null)
        {
            if (data.NetData.ContainSubSliders == false)
            {
                IsDoubleSlider = false;
                toggle.Hide();
                float value = AvatarHelper.BoneValue(controller, data.NetData.keyType);
                // Delegates are immutable, so this captures the current LSliderValueChanged. A
                // later reassignment of that field does not reach the left slider until this
                // method runs again.
                LeftSlider.onSliderValueChanged = LSliderValueChanged;
                LeftSlider.UpdateValue(data.NetData, value);
                InitStartValue(SliderSide.Left);

                RightSlider.Hide();
                // Clearing the right callback stops a hidden slider from reporting values in
                // single mode.
                RightSlider.onSliderValueChanged = null;
            }
            else
            {
                IsDoubleSlider = true;
                toggle.Show();
                HeadSliderMaterialData lNetData = data.NetData.subSlideList[0];
                float lValue = AvatarHelper.BoneValue(controller, lNetData.keyType);
                // Pair mode routes both sliders through OnSliderValueChanged rather than capturing
                // the outer delegates, so later reassignments take effect.
                LeftSlider.onSliderValueChanged = OnSliderValueChanged;
                // With reset, the will-change hook is suppressed while loading, so the linked-drag
                // logic does not shift the partner slider. The start value is then recaptured.
                // Without reset, start values are left as they were.
                if (reset)
                    LeftSlider.Slider.IgnoreWillChangeCallback = true;
                LeftSlider.UpdateValue(lNetData, lValue, lNetData.name);
                if (reset)
                {
                    LeftSlider.Slider.IgnoreWillChangeCallback = false;
                    InitStartValue(SliderSide.Left);
                }

                RightSlider.Show();
                HeadSliderMaterialData rNetData = data.NetData.subSlideList[1];
                float rValue = AvatarHelper.BoneValue(controller, rNetData.keyType);
                RightSlider.onSliderValueChanged = OnSliderValueChanged;
                if (reset)
                    RightSlider.Slider.IgnoreWillChangeCallback = true;
                RightSlider.UpdateValue(rNetData, rValue, rNetData.name);
                if (reset)
                {
                    RightSlider.Slider.IgnoreWillChangeCallback = false;
                    InitStartValue(SliderSide.Right);
                }
            }
        }
    }

    /// <summary>
    /// Sends the change to the delegate that matches the slider that moved.
    /// </summary>
    private void OnSliderValueChanged(UI_AvatarSlider slider, float value)
    {
        if (SlideTogether == false)
        {
            if (slider == LeftSlider)
            {
                LSliderValueChanged?.CanInvoke()?.Invoke(slider, value);
            }
            else if (slider == RightSlider)
            {
                RSliderValueChanged?.CanInvoke()?.Invoke(slider, value);
            }
        }
        else
        {
            if (slider == LeftSlider)
            {
                LSliderValueChanged?.CanInvoke()?.Invoke(slider, value);
            }
            else if (slider == RightSlider)
            {
                RSliderValueChanged?.CanInvoke()?.Invoke(slider, value);
            }
        }
    }


    /// <summary>
    /// Installs the linked-drag hook on both sliders; each lambda passes itself as the dragged
    /// slider and the other as the controlled one.
    /// </summary>
    void OnSliderWillChangeValue()
    {
        LeftSlider.onWillChangeValue = (input) =>
        {
            return OnWillChangeValue(LeftSlider, RightSlider, input);
        };
        RightSlider.onWillChangeValue = (input) =>
        {
            return OnWillChangeValue(RightSlider, LeftSlider, input);
        };
    }

    /// <summary>
    /// Returns the value the dragged slider should take, and shifts the partner by the same delta.
    /// Example with max 100: the drag moves from 50 to input 70, so UIDiff is 20. The partner is at
    /// 90, so 90+20=110 exceeds max, and the result is 70-(110-100)=60. If the partner already sits
    /// at 100, the result is the current 50, so the dragged slider does not move.
    /// </summary>
    private float OnWillChangeValue(UI_AvatarSlider dragSlider, UI_AvatarSlider controledSlider, float input)
    {
        /*
         * 举例，滑动拉伸是从90到10，那么input就是10, ctrledCur也是10;
         * 被拉伸的sliderValue从71到1，那么ctrledCur是11，UIDiff是-80;
         * 此时max是100，11-80 < max，不会出现往外拉伸的情况
         * 当sliderValue被拉到90的时候，ctrledCur为20，UIDiff为-9;
         * 此时max是100，90-9 = 1，超出最大值了，
         * 显示上Slide被拉扯的Value此时应该为98.关键是updateUI
         * 之后sliderValue又会因为changed回掉改回原来的值，因此返回input-(curve-max)
         * 此时input是90，curve-max是11, 返回input-(curve-max)是79;
         * */

        if (SlideTogether == false)
            return input;

        float result = input;
        float ctrledCur = controledSlider.Slider.value;
        float UIDiff = input - dragSlider.Slider.value;

        // The upper clamp applies only while dragging upward, and the lower clamp only while
        // dragging downward. Moving away from a bound is never held back.
        if (ctrledCur + UIDiff > controledSlider.Slider.maxValue)
        {
            if (dragSlider.Slider.value < input)
            {
                if(ctrledCur == controledSlider.Slider.maxValue)
                {
                    result = dragSlider.Slider.value;
                }
                else
                {
                    result = input - (ctrledCur + UIDiff - controledSlider.Slider.maxValue);
                }
            }
        }
        else if (ctrledCur + UIDiff < controledSlider.Slider.minValue && dragSlider.Slider.value > input)
        {
            if (ctrledCur == controledSlider.Slider.minValue)
            {
                result = dragSlider.Slider.value;
            }
            else
            {
                result = input - (ctrledCur + UIDiff - controledSlider.Slider.minValue);
            }
        }

        // Runs whether or not the result was clamped; the partner always receives the unclamped
        // delta.
        ChangeControledSlider(controledSlider, ctrledCur, UIDiff);
        return result;
    }

    /// <summary>
    /// Applies the delta to the partner without triggering its own will-change hook, which would
    /// recurse back here. It then reports the value returned by UpdateValueWithOutCallback through
    /// that slider's delegate.
    /// </summary>
    private void ChangeControledSlider(UI_AvatarSlider controledSlider, float ctrledCur, float UIDiff)
    {
        if (ctrledCur + UIDiff > controledSlider.Slider.maxValue && ctrledCur + UIDiff < controledSlider.Slider.minValue)
            return;

        ctrledCur += UIDiff;
        float value = controledSlider.UpdateValueWithOutCallback(ctrledCur);
        if (controledSlider == RightSlider)
        {
            RSliderValueChanged?.CanInvoke()?.Invoke(controledSlider, value);
        }
        else
        {
            LSliderValueChanged?.CanInvoke()?.Invoke(controledSlider, value);
        }
    }

    /// <summary>
    /// Registered in Awake but empty; linked mode reads toggle.isOn directly through SlideTogether
    /// on each drag.
    /// </summary>
    private void ToggleSwitch(bool isOn)
    {
    }
}
