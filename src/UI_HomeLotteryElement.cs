/*
 * Shows a sign-in lottery popup where any of nine card buttons sends one draw request to the
 * server. A successful reply hides the chosen card, moves a revealed card into its place, fills in
 * the prize title and description, and starts a once-per-second countdown to the next draw. A
 * shared BaseModel.IsLottery flag is raised while the panel is open and cleared by either close
 * button. Create loads the prefab and runs Init before returning the component.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using LitJson;
using Core.Tool;

/// <summary>
/// 签到抽奖
/// </summary>
public class UI_HomeLotteryElement : MonoBehaviour
{
    /// <summary>
    /// Resource path of the prefab that Create instantiates.
    /// </summary>
    private static string PATH = "Prefab/Home/UI_HomeLotteryElement";

    /// <summary>
    /// 面板关闭后的回调事件
    /// </summary>
    public Action FinishLottery;

    [SerializeField]
    public Button LotteryButton7;

    [SerializeField]
    public Button LotteryButton8;

    [SerializeField]
    public Button LotteryButton6;

    [SerializeField]
    public Button LotteryButton5;

    [SerializeField]
    public Button LotteryButton4;

    [SerializeField]
    public Button YESButton;

    [SerializeField]
    public Button LotteryButton2;

    [SerializeField]
    public Button LotteryButton1;

    [SerializeField]
    public Button LotteryButton0;

    [SerializeField]
    public Button LotteryButton3;

    /// <summary>
    /// A single revealed card is moved to the position of whichever card was tapped; there is not
    /// one per slot.
    /// </summary>
    [SerializeField]
    public Button ClickedLotteryButton;

    [SerializeField]
    public Animator LotteryContent;

    [SerializeField]
    public Text SecondText;

    [SerializeField]

    public Text TitleText;

    [SerializeField]
    public Text DescText;

    [SerializeField]
    public Text HourText;

    [SerializeField]
    public Text MinuteText;

    [SerializeField]
    public Button CloseBGButton;

    /// <summary>
    /// Blocks a second draw while a request is in flight. It is set before the request and cleared
    /// in the callback whether the request succeeded or not.
    /// </summary>
    private bool _isLottery = false;

    /// <summary>
    /// Seconds left until the next draw. It is copied from the server reply and decremented once
    /// per second by Timer, and values at or below zero show 00:00:00.
    /// </summary>
    private long _nextCollarTime = 0;

    /// <summary>
    /// 定时器时间
    /// </summary>
    private WaitForSeconds _waitForSeconds;

    private void Init()
    {
        //抽奖中状态，为了出弹窗后关闭首页的定时任务
        Singleton<BaseModel>.Instance.IsLottery = true;

        // Every card routes to the same handler and passes itself, so the result can be placed
        // where the player tapped.
        LotteryButton0.onClick.AddListener(() =>
        {
            OnLotteryButtonClick(LotteryButton0);
        });
        LotteryButton1.onClick.AddListener(() =>
        {
            OnLotteryButtonClick(LotteryButton1);
        });
        LotteryButton2.onClick.AddListener(() =>
        {
            OnLotteryButtonClick(LotteryButton2);
        });
        LotteryButton3.onClick.AddListener(() =>
        {
            OnLotteryButtonClick(LotteryButton3);
        });
        LotteryButton4.onClick.AddListener(() =>
        {
            OnLotteryButtonClick(LotteryButton4);
        });
        LotteryButton5.onClick.AddListener(() =>
        {
            OnLotteryButtonClick(LotteryButton5);
        });
        LotteryButton6.onClick.AddListener(() =>
        {
            OnLotteryButtonClick(LotteryButton6);
        });
        LotteryButton7.onClick.AddListener(() =>
        {
            OnLotteryButtonClick(LotteryButton7);
        });
        LotteryButton8.onClick.AddListener(() =>
        {
            OnLotteryButtonClick(LotteryButton8);
        });
        YESButton.onClick.AddListener(OnYESButtonClick);
        CloseBGButton.onClick.AddListener(OnCloseLottery);

        // One cached WaitForSeconds is reused by every tick of Timer, so no new one is allocated
        // each second.
        _waitForSeconds = new WaitForSeconds(1f);
    }


    //打开抽奖弹窗
    public static UI_HomeLotteryElement Create()
    {
        GameObject go = ResLoader.LoadAndCreat(PATH);
        UI_HomeLotteryElement lottery = go.GetComponent<UI_HomeLotteryElement>();
        lottery.Init();
        return lottery;
    }

    void Start()
    {
        Init();
    }

    //抽奖
    private void OnLotteryButtonClick(Button currBtn)
    {
        if (_isLottery)
        {
            return;
        }

        _isLottery = true;

        // The waiting overlay stays up until the server callback runs, on both success and
        // failure.
        MessageBoxExtension.ShowWaiting(this, false);

        Lottery((model) =>
        {
            MessageBoxExtension.HideWaiting(this);
            // A null model means the request failed or returned no body. In that case only the
            // overlay is hidden and the guard reset, so the player can tap again.
            if (model != null)
            {
                currBtn.Hide();
                ClickedLotteryButton.transform.position = currBtn.transform.position;
                ClickedLotteryButton.Show();
                ShowResult(model);
                // This trigger name must match a parameter in the animator controller for the
                // result view to appear.
                LotteryContent.SetTrigger("ShowResult");

                //因为首页右上角有领奖瓶，也需要实时更新（关闭面板后更新）
                Singleton<UserModelCtrl>.Instance.FetchUserData();
            }

            _isLottery = false;
        });
    }

    //前往首页抽奖
    void OnYESButtonClick()
    {
        StopTimer();

        //关闭抽奖状态
        Singleton<BaseModel>.Instance.IsLottery = false;

        // Destroy takes effect at the end of the frame, so StopTimer runs first to halt the
        // countdown immediately.
        Destroy(this.gameObject);
    }

    //关闭抽奖面板
    void OnCloseLottery()
    {
        StopTimer();

        //关闭抽奖状态
        Singleton<BaseModel>.Instance.IsLottery = false;

        Destroy(this.gameObject);
    }

    //展示领取结果
    private void ShowResult(LotteryModel model)
    {
        TitleText.text = model.title;
        DescText.text = model.desc;

        // Stopping before starting keeps a single Timer running even if results arrive more than
        // once. StopAllCoroutines halts every coroutine on this component, not just Timer.
        _nextCollarTime = model.nextCollarTime;
        StopTimer();
        StartTimer();

        // Fires once per successful draw, after the texts and countdown are set, not when the
        // panel is closed.
        FinishLottery?.Invoke();
    }

    /// <summary>
    /// 抽取优惠券
    /// </summary>
    /// <param name="callback"></param>
    private void Lottery(Action<LotteryModel> callback)
    {
        var url = AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_LOTTERY;

        // Fixed request body; the same activity code is sent on every draw.
        var para = "{\"activityCode\":\"collar_coin\"}";

        MonoSingleton<NetMain>.Instance.Send(para, url, (result, code) =>
        {
            // Only code 0 with a body produces a model. Code 0 without a body and any non-zero
            // code both report null to the caller.
            if (code == 0)
            {
                if (result != null)
                {
                    LotteryModel model = JsonMapper.ToObject<LotteryModel>(result.ToJson());
                    callback?.InvokeSafe(model);
                }
                else
                {
                    callback?.CanInvoke()?.Invoke(null);
                }
            }
            else
            {
                if (result != null)
                {
                    // On failure the response head is parsed for a business message, which is
                    // shown as a brief tip when it is not empty.
                    HttpUtils.HttpFormatHead rsp = new HttpUtils.HttpFormatHead(result);
                    if (!string.IsNullOrEmpty(rsp.bizMessage))
                    {
                        MessageBoxExtension.ShowTip(rsp.bizMessage, 30, 1.5f);
                    }
                }

                callback?.CanInvoke()?.Invoke(null);
            }
        }, BestHTTP.HTTPMethods.Post, true, 20);
    }

    /// <summary>
    /// 开始倒计时
    /// </summary>
    private void StartTimer()
    {
        StartCoroutine(Timer());
    }

    /// <summary>
    /// 停止倒计时
    /// </summary>
    private void StopTimer()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    /// <returns></returns>
    IEnumerator Timer()
    {
        //先开始显示这一秒
        UpdateTime();
        // Runs until StopTimer or destruction. The count keeps falling past zero, which UpdateTime
        // renders as 00:00:00.
        while (true)
        {
            yield return _waitForSeconds;

            _nextCollarTime--;
            UpdateTime();
        }
    }

    /// <summary>
    /// 更新倒计时
    /// </summary>
    private void UpdateTime()
    {
        if (_nextCollarTime > 0)
        {
            // Whole days are computed only to be subtracted and are never displayed, so hours stay
            // in 0–23. For 90061 seconds: day 1, remainder 3661, hour 1, minute floor(61.02 − 60)
            // = 1, seconds 3661 − 60 − 3600 = 1, shown as 01:01:01.
            float day = Mathf.FloorToInt(_nextCollarTime / 86400f);
            float last_hour = _nextCollarTime - day * 86400;
            float hour = Mathf.FloorToInt(last_hour / 3600);
            float minute = Mathf.FloorToInt(last_hour / 60 - hour * 60);
            float seconds = Mathf.FloorToInt(last_hour - minute * 60 - hour * 3600);

            HourText.text = hour.ToString("00");
            MinuteText.text = minute.ToString("00");
            SecondText.text = seconds.ToString("00");
        }
        else
        {
            HourText.text = "00";
            MinuteText.text = "00";
            SecondText.text = "00";
        }
    }
}
