/*
 * Confirmation dialog that shows a title and two button labels from its data, can cancel itself
 * after a five-second countdown, and destroys itself when either button is clicked. InitUI and
 * OnResume both pass their data through mData into ShowData, which fills the texts and starts or
 * stops the countdown. A TimeControler component is added on first use and then reused. It sends
 * each tick to UpdateCountDown and the timeout to CountDownFinish. Opening sends ChangeUIPanel
 * with false, and OnDestroy sends it with true.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 钓鱼通用确认窗口
/// </summary>
public class UI_GameCommonDialog : UIPanel
{
    public const string NAME = "UI_GameCommonDialog";

    /// <summary>
    /// 提示文案
    /// </summary>
    [SerializeField]
    public Text Title;

    /// <summary>
    /// 左侧按钮
    /// </summary>
    [SerializeField]
    public Button CancelButton;

    /// <summary>
    /// 左侧文字
    /// </summary>
    [SerializeField]
    public Text CancelText;

    /// <summary>
    /// 右侧按钮
    /// </summary>
    [SerializeField]
    public Button SureButton;

    /// <summary>
    /// 右侧文字
    /// </summary>
    [SerializeField]
    public Text SureText;

    [SerializeField]
    public RectTransform DialogBg;

    public Action CancelClickCall;
    public Action SureClickCall;
    string leftBtnText;

    protected override void InitUI(IUIData uiData = null)
    {
        // Missing or wrongly typed data falls back to an empty data object, so ShowData never
        // reads a null mData.
        mData = uiData as UI_GameCommonDialogData ?? new UI_GameCommonDialogData();
        ShowData();
        MsgMgr.SendMessage(UIEventID.ChangeUIPanel, false);
        if(Singleton<BaseModel>.Instance.gameId >= 8)
        {
            DialogBg.ScaleByScreenOrientation();
        }
    }

    private void ShowData()
    {
        Title.text = mData.title;
        CancelText.text = mData.leftBtnText;
        SureText.text = mData.rightBtnText;
        // The original left label is cached so each countdown tick rebuilds the label from it
        // instead of appending to text already changed by earlier ticks.
        leftBtnText = mData.leftBtnText;

        if (mData.dissAfterTime)
        {
            StartCountDownResponse(5);
        }
        else if (CurTimerResponse != null)
        {
            CurTimerResponse.StopCountDown();
        }

        SureButton.GetComponent<Image>().sprite = ResLoader.Load<Sprite>("UI/Game/PublicOldGame/AB/im_game_bg_anniu", false);
        CancelButton.GetComponent<Image>().sprite = ResLoader.Load<Sprite>("UI/Game/PublicOldGame/AB/im_game_bg_anniu", false);
    }

    protected override void OnResume(IUIData uiData = null)
    {
        // A null or differently typed resume argument leaves the current data and texts unchanged.
        UI_GameCommonDialogData data = uiData as UI_GameCommonDialogData;
        if (data != null)
        {
            mData = data;
            ShowData();
        }
    }

    protected override void RegisterUIEvent()
    {
    }

    protected override void OnUpdate()
    {
    }

    /// <summary>
    /// The getter creates empty data on first read; the setter also stores the value in the base
    /// mUIData so both references stay the same.
    /// </summary>
    public UI_GameCommonDialogData mData
    {
        get
        {
            if (mPrivateData == null) mPrivateData = new UI_GameCommonDialogData();
            return mPrivateData;
        }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }
    private UI_GameCommonDialogData mPrivateData = null;

    private TimeControler CurTimerResponse;
    public void StartCountDownResponse(int totalTime)
    {
        if (CurTimerResponse == null)
        {
            CurTimerResponse = this.gameObject.AddComponent<TimeControler>();
        }

        // Stopping before re-initialising makes a repeated call restart the countdown instead of
        // running it alongside the previous one.
        CurTimerResponse.StopCountDown();
        CurTimerResponse.InitTotalSecond(totalTime, new Action<string>(UpdateCountDown), new Action(CountDownFinish), (int)TimeControlerBase.eTimeFomat.TIME_FOMAT_SECOND);
    }

    private void OnDestroy()
    {
        if(CurTimerResponse != null)
        {
            CurTimerResponse.StopCountDown();
        }
        MsgMgr.SendMessage(UIEventID.ChangeUIPanel, true);
    }

    /// <summary>
    /// A timeout runs the cancel callback, as a cancel click would.
    /// </summary>
    private void CountDownFinish()
    {
        CancelClickCall?.Invoke();
        Destroy(this.gameObject);
    }

    private void UpdateCountDown(string obj)
    {
        // For example, a left label of "Cancel" and a tick string of "3" show "Cancel(3)".
        CancelText.text = leftBtnText + "(" + obj + ")";
    }

    public void OnSureClick()
    {
        SureClickCall?.Invoke();
        Destroy(this.gameObject);
    }

    public void OnCancelClick()
    {
        CancelClickCall?.Invoke();
        Destroy(this.gameObject);
    }

    protected override void ClearUIComponents()
    {
        Title = null;
        CancelButton = null;
        CancelText = null;
        SureButton = null;
        SureText = null;
    }
}
