/*
 * Drives a match scene's HUD: buttons, timers, the player list, a message log and socket
 * reconnection, all keyed to an integer game state. InitUI must run first, because it wires the
 * buttons, builds the ViewStateReceiver and has the subclass create playGameMsgModel.
 * ChangeGameState checks whether a scene switch is due, stores the state in currentGameState and
 * toggles widgets. The timer callbacks read that state to pick what to draw. Reconnect, the
 * Reconnection coroutine, ReconnectSucc and OnDestroy share _replyCount and reconnectionCoroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class BaseNewGameSceneUI : MonoBehaviour, IBaseSceneUI, IViewState
{
    /// <summary>
    /// Must be assigned by the subclass in InitAddGameManager; InitUI and OnDestroy call into it
    /// without a null check.
    /// </summary>
    protected NewGameBaseControl playGameMsgModel;
    /// <summary>
    /// Countdown timer, added as a component on first use by CountDownTime and reused afterwards;
    /// CurUpTimerResponse does the same for the count-up.
    /// </summary>
    private TimeControler CurTimerResponse;
    private TimeControler CurUpTimerResponse;
    /// <summary>
    /// Written by ChangeGameState after CheckSceneState has run, and read by UpdateCountDown and
    /// UpdateCountUp on every tick.
    /// </summary>
    protected int currentGameState;
    private float HeartbeatTime;
    private float HeartbeatInterval = 0.2f;
    protected int roomSizeMin = 1;
    protected int roomSizeMax;
    private GameQuit GameQuitButton;
    protected ViewStateReceiver ViewStateReceiver;
    private Coroutine reconnectionCoroutine;
    /// <summary>
    /// Reconnect attempts already made; cleared on success or after _reConnectMaxCount attempts
    /// have failed.
    /// </summary>
    private int _replyCount;
    private int _reConnectMaxCount = 5;

    public RectTransform AdapterLayer;
    public GameObject LoadingBg;
    public RectTransform TopLeft;
    public GameObject QuitArea;
    public Button SettingButton;
    public Button PlayTimeText;
    public Button PlayInfoButton;
    public Button SkillButton;
    public GameObject ReadyCountDownBig;
    public Image ReadyCountDown;
    public Button WaitingTimeButton;
    public Text WaitingTimeText;
    public Text ExpectWaitingTimeText;
    public Text CountTimeText;
    public Transform MsgList;
    [SerializeField]
    public GroupArea GroupArea;
    [SerializeField]
    public ScrollRect MsgScrollView;

    private BaseNewGameSceneUIData mPrivateData;

    /// <summary>
    /// Never returns null: a missing instance is created on read, so a read after OnDestroy clears
    /// it yields a fresh empty object.
    /// </summary>
    public BaseNewGameSceneUIData mData
    {
        get
        {
            if (mPrivateData == null)
            {
                mPrivateData = new BaseNewGameSceneUIData();
            }
            return mPrivateData;
        }
        set
        {
            mPrivateData = value;
        }
    }

    protected abstract void InitAddGameManager();

    protected abstract void ShowBattleInfo();

    protected abstract void ChildSetUserList(List<UIPlayerModel> allPlayers);

    public abstract void ChangeRole(long userId, int role);

    public void InitUI(IUIData uiData = null)
    {
        // A null argument or one of another type falls back to fresh default data.
        mData = uiData as BaseNewGameSceneUIData ?? new BaseNewGameSceneUIData();
        ViewStateReceiver = new ViewStateReceiver();
        SettingButton.onClick.AddListener(OnSettingButtonClick);
        WaitingTimeButton.onClick.AddListener(OnSettingButtonClick);
        PlayInfoButton.onClick.AddListener(OnPlayInfoButtonClick);
        InitAddGameManager();
        // Must follow InitAddGameManager, which is where the subclass assigns playGameMsgModel.
        playGameMsgModel.RegisterUIEvent();
        GameQuitButton = GameQuit.Create(OnSettingButtonClick);
        GameQuitButton.Show();
        // On notched devices the quit button adapts and the top-left group is moved 30 units
        // right.
        if (UnityCallOtherPlatform.hasNotchInDevice())
        {
            GameQuitButton.NotchAdapter();
            TopLeft.rectTransform().anchoredPosition = new Vector2(30f, 0f);
        }
    }

    public ViewStateReceiver GetStateReceiver()
    {
        return ViewStateReceiver;
    }

    private void OnPlayInfoButtonClick()
    {
        MsgMgr.SendMessage(GameEventID.SnowballFightIsShowHUD, false);
        ShowBattleInfo();
    }

    private void OnSettingButtonClick()
    {
        UI_NewGameCommonDialog dialog = UIAdapter.GetUI<UI_NewGameCommonDialog>(null, true);
        dialog.DialogTop(1f);
        // The game is exited only if the dialog is confirmed; closing it any other way leaves the
        // game running.
        dialog.SureClickCall = () =>
        {
            Singleton<GameMananger>.Instance.ExitGame();
        };
    }

    protected void OnDestroy()
    {
        mData = null;
        playGameMsgModel.OnDestroy();
        GameQuitButton.DestroyGameObjGracefully();
        GetStateReceiver().OnStateChange(this, global::ViewStateReceiver.State.DESTROY);
        // Stopping a running reconnect attempt also closes its socket tip, so the tip does not
        // outlive the scene.
        if (reconnectionCoroutine != null)
        {
            StopCoroutine(reconnectionCoroutine);
            UIAdapter.Instance.ShowSocketTips(SocketTipType.CloseTips, null);
        }
    }

    public void ChangeGameState(int state, int roomType)
    {
        CheckSceneState(state, roomType);
        currentGameState = state;
        switch (state)
        {
            // States other than -1, 1, 2 and 3 only update currentGameState and leave every widget
            // as it is.
            case -1:
                MessageBoxExtension.ShowTip("房间已关闭", 30, 1.5f);
                Singleton<GameMananger>.Instance.ExitGame();
                break;
            case 1:
                // When gameType is 2, state 1 keeps the waiting button hidden, and CheckSceneState
                // shows GroupArea in its place.
                if (Singleton<BaseModel>.Instance.gameType == 2)
                {
                    WaitingTimeButton.Hide();
                }
                else
                {
                    WaitingTimeButton.Show();
                }
                ReadyCountDownBig.Hide();
                PlayTimeText.Hide();
                PlayInfoButton.Hide();
                MsgList.DestroyAllChild();
                break;
            case 2:
                WaitingTimeButton.Hide();
                ReadyCountDownBig.Show();
                PlayTimeText.Hide();
                PlayInfoButton.Hide();
                MsgList.DestroyAllChild();
                break;
            case 3:
                WaitingTimeButton.Hide();
                ReadyCountDownBig.Hide();
                PlayTimeText.Show();
                PlayInfoButton.Show();
                MsgList.DestroyAllChild();
                break;
        }
    }

    private void CheckSceneState(int state, int roomType)
    {
        // Three cases request a switch: ReadyScene with state 3, ReadyScene with a changed room
        // type and room id, or GameScene with state 1 or 2. For example, GameScene with state 2
        // triggers ReadyToChangeScene(2).
        bool changeScene = false;
        GameMananger gameManager = Singleton<GameMananger>.Instance;
        BaseModel baseModel = Singleton<BaseModel>.Instance;
        if (gameManager.CurrentGameScene == GameScenes.ReadyScene && state == 3)
        {
            changeScene = true;
        }
        if (gameManager.CurrentGameScene == GameScenes.ReadyScene && roomType != baseModel.gameType && baseModel.roomId != gameManager.CurrentRoomId)
        {
            changeScene = true;
            // Recording the room id means the same room cannot meet this test a second time.
            gameManager.CurrentRoomId = baseModel.roomId;
        }
        if (gameManager.CurrentGameScene == GameScenes.GameScene && (state == 1 || state == 2))
        {
            changeScene = true;
        }
        if (changeScene)
        {
            MsgMgr.SendMessage(UIEventID.SceneLoadingEnd);
            gameManager.ReadyToChangeScene(state);
        }
        // Overwritten only after the comparison above, so that check compares against the previous
        // room type.
        baseModel.gameType = roomType;
        if (state == 1 && baseModel.gameType == 2)
        {
            GroupArea.Show();
            return;
        }
        GroupArea.Hide();
    }

    public void GetExpectTime(int status, int expectTime, int startTime, int gameType)
    {
        if (expectTime <= 0)
        {
            ExpectWaitingTimeText.text = "预计匹配时间 --:--";
        }
        else
        {
            TimeSpan span = new TimeSpan(0, 0, expectTime);
            // Seconds are not zero-padded here, so 125 seconds displays as "2:5".
            ExpectWaitingTimeText.text = "预计匹配时间 " + span.Minutes + ":" + span.Seconds;
        }
        int currentType = Singleton<BaseModel>.Instance.gameType;
        // The count-up starts outside state 1, or when a known room type differs from gameType.
        // UpdateCountUp only writes text while in state 1.
        if (currentGameState != 1 || (currentType > 0 && currentType != gameType))
        {
            CountUpTime(startTime);
        }
    }

    public void CountDownTime(int totalTime)
    {
        if (CurTimerResponse == null)
        {
            CurTimerResponse = gameObject.AddComponent<TimeControler>();
        }
        // Stopping first means callbacks from an earlier countdown cannot fire alongside the new
        // one.
        CurTimerResponse.StopCountDown();
        CurTimerResponse.InitTotalSecond(totalTime, UpdateCountDown, CountDownFinish, 1);
    }

    private void CountUpTime(int startTime)
    {
        if (CurUpTimerResponse == null)
        {
            CurUpTimerResponse = gameObject.AddComponent<TimeControler>();
        }
        CurUpTimerResponse.StopCountDown();
        CurUpTimerResponse.InitUpSecond(startTime, UpdateCountUp, CountDownFinish, false, 1);
    }

    private void CountDownFinish()
    {
    }

    private void UpdateCountUp(string time)
    {
        if (currentGameState == 1)
        {
            WaitingTimeText.text = "正在等待其他玩家 " + time;
        }
    }

    private void UpdateCountDown(string time)
    {
        switch (currentGameState)
        {
            case -1:
                Singleton<GameMananger>.Instance.ExitGame();
                break;
            case 2:
                // The tick string is parsed as whole seconds. Values 5 to 1 load the sprite of
                // that name, and at 1 GameStart swaps in the start image 0.9 seconds later.
                if (int.Parse(time) <= 5 && int.Parse(time) > 0)
                {
                    ReadyCountDown.sprite = ResLoader.Load<Sprite>("UI/Game/PublicNewGame/AB/" + time, false);
                }
                if (int.Parse(time) == 1)
                {
                    StartCoroutine(GameStart());
                }
                break;
            case 3:
                // For example, "125" becomes 2 minutes 5 seconds and shows as "2:05".
                TimeSpan span = new TimeSpan(0, 0, int.Parse(time));
                CountTimeText.text = span.Minutes + ":" + (span.Seconds < 10 ? "0" + span.Seconds : span.Seconds.ToString());
                break;
        }
    }

    public void ShowFrameWaiting(bool onlyWait)
    {
        // With onlyWait set, only the generic waiting indicator is shown and the full loading
        // background is left alone.
        if (onlyWait)
        {
            this.ShowWaiting(false);
            return;
        }
        LoadingBg.SetActive(true);
    }

    public void HideFrameWaiting(bool onlyWait)
    {
        if (onlyWait)
        {
            this.HideWaiting();
            return;
        }
        LoadingBg.SetActive(false);
        // Elapsed time is frames times frame length. For example, 600 frames at 50 ms gives 30000
        // ms; with gamingMS at 180000 the countdown restarts at 180 - 30 = 150 seconds.
        int elapsedMS = ModelHandle.GetInstance().CurrentFrameIndex() * ModelHandle.GetInstance().GetCurrentGameConfig().frameMS;
        CountDownTime(ModelHandle.GetInstance().GetCurrentGameConfig().gamingMS / 1000 - elapsedMS / 1000);
    }

    private IEnumerator GameStart()
    {
        yield return new WaitForSeconds(0.9f);
        ReadyCountDown.sprite = ResLoader.Load<Sprite>("UI/Game/PublicNewGame/AB/youxikaishi", false);
    }

    public void SetUserList(UIPlayerModel self, List<UIPlayerModel> allPlayers)
    {
        // Both arguments are ignored; GroupArea refreshes from its own data.
        GroupArea.UpdateUI();
    }

    public void RemovePlayer(long userId)
    {
        // Remove, add and status sync all rebuild the whole list from ModelHandle and ignore their
        // own arguments.
        ChildSetUserList(ModelHandle.GetInstance().GetAllUIPlayersData());
    }

    public void AddOnePlayer(Player data)
    {
        ChildSetUserList(ModelHandle.GetInstance().GetAllUIPlayersData());
    }

    public void SyncUserState(long userId, int status)
    {
        ChildSetUserList(ModelHandle.GetInstance().GetAllUIPlayersData());
    }

    public void ReceiveGameMsg(string msg)
    {
        ResLoader.LoadAndCreat("Prefab/UIPrefab/Element/MsgText", MsgList, false, false).GetComponent<Text>().text = msg;
        StartCoroutine(ScrollToBottom());
    }

    private IEnumerator ScrollToBottom()
    {
        // Waiting for the end of the frame lets layout include the new line before the view snaps
        // to the bottom, which is normalized position 0.
        yield return new WaitForEndOfFrame();
        MsgScrollView.verticalNormalizedPosition = 0f;
    }

    public void GameOver(GameOver overVo)
    {
        // Only the countdown is stopped; a running count-up keeps ticking.
        if (CurTimerResponse != null)
        {
            CurTimerResponse.StopCountDown();
        }
        SkillButton.Hide();
    }

    public void JoinRoomFail()
    {
        MessageBoxExtension.ShowTip("房间已关闭", 30, 1.5f);
        // Unlike state -1 in ChangeGameState, this path calls CloseGame rather than ExitGame.
        Singleton<GameMananger>.Instance.CloseGame();
    }

    public void RoomSizeData(int roomSizeMin, int roomSizeMax)
    {
        this.roomSizeMin = roomSizeMin;
        this.roomSizeMax = roomSizeMax;
    }

    private void OnApplicationFocus(bool hasFocus)
    {
    }

    public void Release()
    {
        Destroy(gameObject);
    }

    private IEnumerator Reconnection()
    {
        // Each run makes one attempt; a further attempt happens only if Reconnect is called again.
        // For example, _replyCount 4 shows attempt 5 of 5, and the next call, now at 5, takes the
        // failure branch.
        if (_replyCount < _reConnectMaxCount)
        {
            this.ShowSocketTips(SocketTipType.Reconnecting, new SocketTipsData
            {
                reconnetTimes = _replyCount + 1,
                reconnetCount = _reConnectMaxCount
            });
            yield return new WaitForSeconds(3f);
            _replyCount++;
            ModelHandle.GetInstance().RePlayInitUdp();
            // Waits one frame after rebuilding UDP before asking the model to reconnect the
            // socket.
            yield return null;
            playGameMsgModel.SocketReConnect();
        }
        else
        {
            this.ShowSocketTips(SocketTipType.ReconnectFail, null);
            playGameMsgModel.GameNetDisconnect(null);
            // Resetting the count and the handle lets a later Reconnect start again from the first
            // attempt.
            _replyCount = 0;
            reconnectionCoroutine = null;
        }
    }

    public void Reconnect(int reSetCount = -1)
    {
        // A negative value keeps the current attempt count; zero or more replaces it.
        if (reSetCount >= 0)
        {
            _replyCount = reSetCount;
        }
        if (reconnectionCoroutine != null)
        {
            // Stopping the old coroutine keeps at most one attempt running at a time.
            StopCoroutine(reconnectionCoroutine);
        }
        reconnectionCoroutine = StartCoroutine(Reconnection());
    }

    public void ReconnectSucc()
    {
        if (reconnectionCoroutine != null)
        {
            StopCoroutine(reconnectionCoroutine);
        }
        reconnectionCoroutine = null;
        _replyCount = 0;
        this.ShowSocketTips(SocketTipType.ReconnectSucc, null);
    }
}
