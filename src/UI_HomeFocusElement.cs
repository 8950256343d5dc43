/*
 * Drives a home-page panel of three focus slots and a reward button with a countdown. UpdateFocus
 * is the entry point: it stores the focus list and fake flag, fills the slots, then restarts the
 * countdown from the new time. Init wires the button listeners once, and a HomePage message
 * refills the slots from the last stored list. A per-second coroutine counts the stored time down
 * and swaps the countdown for the reward button when it reaches zero; in fake mode, reward clicks
 * and clicks on fake slots do nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using XLua;
using Object = UnityEngine.Object;

[Hotfix]
public class UI_HomeFocusElement : MonoBehaviour
{
    private static string PATH = "Prefab/Home/UI_HomeFocusElement";
    
    [SerializeField] public Button GetRewardButton;
    [SerializeField] public UI_HomeFocusItemElement HomeFocusItemElement0;
    [SerializeField] public UI_HomeFocusItemElement HomeFocusItemElement1;
    [SerializeField] public UI_HomeFocusItemElement HomeFocusItemElement2;
    [SerializeField] public RectTransform CountDownContent;
    [SerializeField] public Text HourText;
    [SerializeField] public Text MinuteText;
    [SerializeField] public Text SecondText;
    [SerializeField] public Image CountDownBgImage;

    private List<UI_HomeFocusItemElement> _focusItemElements;
    private List<FocusModel> _focusModels;
    /// <summary>
    /// Seconds left before the reward can be collected; Timer decrements it in place, so only
    /// UpdateFocus resets it.
    /// </summary>
    private long _nextCollarTime;
    private bool _isFake;
    private bool _isInit;

    private WaitForSeconds _waitForSeconds;

    public Action ShowLottery;

    public void Init()
    {
        if (HomeFocusItemElement0 == null || HomeFocusItemElement1 == null || HomeFocusItemElement2 == null)
        {
            return;
        }
        
        // The flag makes Init idempotent, since both Create and Start call it; without it each
        // call would add another set of click listeners.
        if (!_isInit)
        {
            _isInit = true;
            _waitForSeconds = new WaitForSeconds(1f);
            _focusItemElements = new List<UI_HomeFocusItemElement>() {HomeFocusItemElement0, HomeFocusItemElement1, HomeFocusItemElement2};
            GetRewardButton.onClick.AddListener(OnGetRewardButtonClick);
            // Each lambda reads the slot's serialized index at click time, so a slot maps to the
            // focus model at that index, not to its list position.
            HomeFocusItemElement0.FocusButton.onClick.AddListener(() =>
            {
                OnFocusButtonClick(HomeFocusItemElement0.index);
            });
            HomeFocusItemElement1.FocusButton.onClick.AddListener(() =>
            {
                OnFocusButtonClick(HomeFocusItemElement1.index);
            });
            HomeFocusItemElement2.FocusButton.onClick.AddListener(() =>
            {
                OnFocusButtonClick(HomeFocusItemElement2.index);
            });
            HomeFocusItemElement0.gameObject.SetActive(true);
            HomeFocusItemElement1.gameObject.SetActive(true);
            HomeFocusItemElement2.gameObject.SetActive(true);
        }
    }

    public static UI_HomeFocusElement Create()
    {
        var element = ResLoader.LoadAndCreat(PATH).GetComponent<UI_HomeFocusElement>();
        element.Init();
        return element;
    }
    
    void Start()
    {
        Init();
        MsgMgr.AddListener(UIEventID.HomePage, ReloadData);
    }

    private void OnDestroy()
    {
        MsgMgr.RemoveListener(UIEventID.HomePage, ReloadData);
    }

    private void ReloadData(EventMessage message)
    {
        UpdateFocusList();
    }

    private void OnGetRewardButtonClick()
    {
        if (_isFake)
        {
            return;
        }
        Debug.Log("点击领取金币");
        ShowLottery?.Invoke();
    }

    private void OnFocusButtonClick(int index)
    {
        Debug.Log("聚焦索引 ： " + index);
        // Clicks can arrive before UpdateFocus has stored a list, or for a slot whose index is
        // past the end of a shorter list.
        if (_focusModels == null)
        {
            return;
        }
        if (index < 0 || index >= _focusModels.Count)
        {
            return;
        }
        var model = _focusModels[index];
        if (!model.IsFake)
        {
            UIAdapter.JumpByScheme(model.redirectUrl, true, false, true);
        }
    }

    private void UpdateFocusList()
    {
        if (_focusModels == null)
        {
            return;
        }
        // Models beyond the three slots are ignored, and slots beyond the models are hidden below;
        // for example, two models leave slot 2 inactive.
        for (int i = 0; i < _focusModels.Count; i++)
        {
            if (i < _focusItemElements.Count)
            {
                var model = _focusModels[i];

                var element = _focusItemElements[i];
                element.gameObject.SetActive(true);
                LoadImage(model, i);
                element.FocusText.text = model.name;
            }
        }

        if (_focusItemElements.Count > _focusModels.Count)
        {
            for (int i = _focusModels.Count; i < _focusItemElements.Count; i++)
            {
                _focusItemElements[i].gameObject.SetActive(false);
            }
        }
    }

    private void LoadImage(FocusModel model, int index)
    {
        if (index >= _focusItemElements.Count)
        {
            return;
        }

        var itemElement = _focusItemElements[index];
        if (model.IsFake)
        {
            itemElement.FocusImage.sprite = null;
        }
        else
        {
            // The callback captures this slot, so a late load still lands on the right image; a
            // null result keeps the previous sprite.
            this.Load(model.iconUrl, (x) =>
            {
                if (x != null)
                {
                    itemElement.FocusImage.sprite = x.ToSprite();
                }
            },  LRUCacheGCLevel.Low);
        }
    }
    
    private void UpdateReward()
    {
        // The background image is shown only in fake mode, where both the reward button and the
        // countdown are hidden.
        if (CountDownBgImage != null)
        {
            CountDownBgImage.rectTransform.gameObject.SetActive(_isFake);
        }

        if (_isFake)
        {
            if (GetRewardButton != null)
            {
                GetRewardButton.gameObject.SetActive(!_isFake);
            }
            if (CountDownContent != null)
            {
                CountDownContent.gameObject.SetActive(!_isFake);
            }
        }
        else
        {
            if (_nextCollarTime > 0)
            {
                HideGetReward();
                StartTimer();
            }
            else
            {
                ShowGetReward();
            }
        }
    }
    
    private void StartTimer()
    {
        // Unity cannot start a coroutine on an inactive object; in that case the countdown neither
        // ticks nor refreshes its text until the next UpdateFocus call made while active.
        if (isActiveAndEnabled)
        {
            StartCoroutine(Timer());
        }
    }
    
    private void StopTimer()
    {
        StopAllCoroutines();
    }

    private void ShowGetReward()
    {
        GetRewardButton.gameObject.SetActive(true);
        CountDownContent.gameObject.SetActive(false);
    }
    
    private void HideGetReward()
    {
        GetRewardButton.gameObject.SetActive(false);
        CountDownContent.gameObject.SetActive(true);
    }

    private IEnumerator Timer()
    {
        // Shows the starting value at once, then ticks once per second; at 1 it decrements to 0,
        // displays 00:00:00 for a second, and only then shows the reward button.
        UpdateTime();
        yield return _waitForSeconds;
        while (true)
        {
            if (_nextCollarTime <= 0)
            {
                ShowGetReward();
                yield break;
            }
            else
            {
                _nextCollarTime -= 1;
                UpdateTime();
                yield return _waitForSeconds;
            }
        }
    }

    private void UpdateTime()
    {
        if (_nextCollarTime > 0)
        {
            var day = Mathf.FloorToInt(_nextCollarTime / 86400f);
            // Whole days are dropped and never shown. For 90061 seconds: day 1, left 3661, hour 1,
            // minute 61 - 60 = 1, second 3661 - 60 - 3600 = 1, shown as 01:01:01.
            var left = _nextCollarTime - day * 86400;
            var hour = Mathf.FloorToInt(left / 3600);
            var minute = Mathf.FloorToInt(left / 60 - hour * 60);
            var second = Mathf.FloorToInt(left - minute * 60 - hour * 3600);
            HourText.text = hour.ToString("00");
            MinuteText.text = minute.ToString("00");
            SecondText.text = second.ToString("00");
        }
        else
        {
            HourText.text = "00";
            MinuteText.text = "00";
            SecondText.text = "00";
        }

    }

    public void UpdateFocus(HomeModel homeModel)
    {
        _isFake = homeModel.IsFake;
        _focusModels = homeModel.focusList;
        UpdateFocusList();
        // Stopping before the new time is stored keeps the earlier coroutine from ticking
        // alongside a new one and decrementing twice per second.
        StopTimer();
        _nextCollarTime = homeModel.nextCollarTime;
        UpdateReward();
    }
}
