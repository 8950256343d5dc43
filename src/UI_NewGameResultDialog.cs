/*
 * Shows the end-of-round result: a winner picture, one rank row per player and a countdown to the
 * next round. InitUI wires the quit and retry buttons and, when the passed data carries an
 * LGameOverVO, fills the view from its gameInfo. The countdown runs on a TimeControler added to
 * this GameObject. When it finishes, the dialog destroys itself, and OnDestroy stops the timer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;


public class UI_NewGameResultDialogData : UIPanelData
{
    /// <summary>
    /// This is the source of every displayed result; when it is null, InitUI only wires the
    /// buttons.
    /// </summary>
    public LGameOverVO OverVo;
}

/// <summary>
/// UI_NewGameResultDialog
/// </summary>
public class UI_NewGameResultDialog : UIPanel
{
    private TimeControler CurTimerResponse;
    public const string NAME = "UI_NewGameResultDialog";

    public Transform PlayerList;
    public Button QuitButton;
    public Button ReyButton;
    public Transform Bg;
    public Text NextCountText;
    public Image Winder;

    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_NewGameResultDialogData ?? new UI_NewGameResultDialogData();
        QuitButton.onClick.AddListener(OnQuitButtonClick);
        ReyButton.onClick.AddListener(OnReyButtonClick);
        Bg.ScaleByScreenOrientation();
        if (mData != null && mData.OverVo != null)
        {
            SetPlayerData(mData.OverVo.gameInfo);
        }
    }

    private void SetPlayerData(LGameOverInfo gameInfo)
    {
        if (gameInfo != null)
        {
            // Picks the sprite by winner: 1 selects the shengli_pingmin image, and any other value
            // selects the shengli_zombie one.
            Winder.sprite = ResLoader.Load<Sprite>("UI/Game/Running/AB/" + ((gameInfo.winner == 1) ? "shengli_pingmin" : "shengli_zombie"), false);
            // Integer division turns milliseconds into whole seconds, e.g. 4500 ms gives 4, and
            // anything under 1000 gives 0.
            CountDownTime((int)(gameInfo.nextGameWaitDurationMs / 1000L));
            foreach (var playerData in gameInfo.detail)
            {
                // Rows are added to PlayerList without clearing it first.
                UI_NewGameResultRankItem.Create(PlayerList, playerData);
            }
        }
    }

    public void CountDownTime(int totalTime)
    {
        // The timer component is added once and reused on later calls.
        if (CurTimerResponse == null)
        {
            CurTimerResponse = gameObject.AddComponent<TimeControler>();
        }

        // StopCountDown is called before each InitTotalSecond, so a repeated call restarts the
        // same component.
        CurTimerResponse.StopCountDown();
        // UpdateCountDown receives the time as a string on each tick, and CountDownFinish runs at
        // the end.
        CurTimerResponse.InitTotalSecond(totalTime, UpdateCountDown, CountDownFinish, 1);
    }

    private void UpdateCountDown(string time)
    {
        // The label is overwritten with the received time followed by a fixed suffix.
        NextCountText.text = time + "s后开始下一局";
    }

    private void CountDownFinish()
    {
        UnityEngine.Object.Destroy(gameObject);
    }

    void OnReyButtonClick()
    {
        // The retry button only calls ShowWaiting(false) on this panel.
        this.ShowWaiting(false);
    }

    void OnQuitButtonClick()
    {
        BaseNewGamePanel.QuitNewGame();
    }

    protected override void OnResume(IUIData uiData = null)
    {

    }

    protected override void RegisterUIEvent()
    {
        
    }

    protected override void OnUpdate()
    {
    }

    protected override void OnBackBtnClick()
    {
    }

    protected void OnDestroy()
    {
        // Unity's bool conversion is false when the component was never added or is already
        // destroyed.
        if (CurTimerResponse)
        {
            CurTimerResponse.StopCountDown();
        }
    }

    protected override void ClearUIComponents()
    {
        PlayerList = null;
        QuitButton = null;
        ReyButton = null;
    }

    private UI_NewGameResultDialogData mPrivateData = null;
    public UI_NewGameResultDialogData mData
    { 
        get
        {
            return mPrivateData ?? (mPrivateData = new UI_NewGameResultDialogData());
        }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }
}
