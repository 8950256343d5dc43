/*
 * Drives the lobby and in-match screen of a room-based game, with subclasses supplying
 * game-manager setup, battle info, per-player rendering and role changes. InitUI wires the buttons
 * and then calls InitAddGameManager; the server-facing methods then push room size, the player
 * list, player status changes and integer state codes into the panel. The shared currentGameState
 * (0 open, 1 waiting, 2 ready countdown, 3 in play, -1 closed) decides which view is shown and
 * what each timer tick writes. Two TimeControler components are added to this GameObject on first
 * use, one counting down and one counting up. Leaving goes through QuitNewGame or JoinRoomFail,
 * which load the Game scene and then jump to the IM panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class BaseNewGamePanel : UIPanel,IBaseGameView
{
    public enum Status { Inside } //玩家在房间内
    /// <summary>
    /// Used by RegisterUIEvent and OnDestroy, so it must be assigned before either runs; nothing in
    /// this class assigns it.
    /// </summary>
    protected PlayBaseGameMsgModel playGameMsgModel = null; //游戏通用协议方法实体
    /// <summary>
    /// Countdown timer, added as a component by CountDownTime on first use and reused on later
    /// calls.
    /// </summary>
    TimeControler CurTimerResponse = null;
    /// <summary>
    /// Count-up timer for the matching clock, added by CountUpTime on first use.
    /// </summary>
    TimeControler CurUpTimerResponse = null;

    /// <summary>
    /// Holds the last code passed to ChangeGameState; the start button resets it to 0 when online
    /// matching begins.
    /// </summary>
    protected int currentGameState = 0;
    //发送心跳频率两次/秒
    private float HeartbeatInterval = 0.2f;
    //发送心跳时间
    private float HeartbeatTime = 0f;

    /// <summary>
    /// Holds the same list object that SetUserList received, not a copy, so AddOnePlayer and
    /// RemovePlayer change the caller's list too. It stays null until SetUserList runs.
    /// </summary>
    private List<NewGamePlayerBaseData> allPlayers;
    /// <summary>
    /// Default of 1 means one player is enough to start a group game until RoomSizeData overrides
    /// it.
    /// </summary>
    protected int roomSizeMin = 1;
    /// <summary>
    /// Left at 0, it disables the "room full" check in OnFriendBtnClick, which requires a positive
    /// maximum.
    /// </summary>
    protected int roomSizeMax;
    private GameQuit GameQuitButton;
    //安全区适配
    public RectTransform AdapterLayer;
    public RectTransform TopLeft;
    public GameObject QuitArea;
    public UnityEngine.UI.Button SettingButton;
    public UnityEngine.UI.Button PlayTimeText;
    public UnityEngine.UI.Button PlayInfoButton;
    public UnityEngine.UI.Button SkillButton;
    public GameObject ReadyCountDownBig;
    public UnityEngine.UI.Image ReadyCountDown;
    public UnityEngine.UI.Button WaitingTimeButton;
    public UnityEngine.UI.Text WaitingTimeText;
    public UnityEngine.UI.Text ExpectWaitingTimeText;
    public UnityEngine.UI.Text CountTimeText;
    public Transform MsgList;

    [SerializeField]
    public GameObject GroupArea;
    [SerializeField]
    public UnityEngine.UI.Button StartGrayBtn;
    [SerializeField]
    public UnityEngine.UI.Button StartBtn;
    [SerializeField]
    public UnityEngine.UI.Button FriendBtn;
    [SerializeField]
    public UnityEngine.UI.Button FriendBtn2;
    [SerializeField]
    public UnityEngine.UI.Toggle OnLineToggle;
    [SerializeField]
    public UnityEngine.UI.ScrollRect MsgScrollView;

    //数据模型
    private BaseNewGamePanelPanelData mPrivateData = null;
    /// <summary>
    /// The setter writes both the base mUIData and the private copy; the getter creates an empty
    /// data object on first read, so reads never return null.
    /// </summary>
    public BaseNewGamePanelPanelData mData
    {
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
        get
        {
            return mPrivateData ?? (mPrivateData = new BaseNewGamePanelPanelData());
        }
    }

    /// <summary>
    /// 初始化游戏
    /// </summary>
    protected abstract void InitAddGameManager();
    /// <summary>
    /// 显示游戏界面
    /// </summary>
    protected override void InitUI(IUIData uiData = null)
    {
        // Data of any other type, or null, is replaced with a fresh default instance.
        mData = uiData as BaseNewGamePanelPanelData ?? new BaseNewGamePanelPanelData();
        SettingButton.onClick.AddListener(OnSettingButtonClick);
        WaitingTimeButton.onClick.AddListener(OnSettingButtonClick);
        PlayInfoButton.onClick.AddListener(OnPlayInfoButtonClick);
        StartBtn.onClick.AddListener(OnStartBtnClick);
        StartGrayBtn.onClick.AddListener(OnStartBtnGrayClick);
        FriendBtn.onClick.AddListener(OnFriendBtnClick);
        FriendBtn2.onClick.AddListener(OnFriendBtnClick);
        OnLineToggle.onValueChanged.AddListener(OnToggleValueChanged);
        WaitingTimeButton.ScaleByScreenOrientation();
        // Runs after the listeners are attached, so subclass setup can rely on the buttons already
        // being wired.
        InitAddGameManager();
        GameQuitButton = GameQuit.Create(OnSettingButtonClick);
        GameQuitButton.Show();
        // On devices with a notch, the quit button is adapted and the top-left group is shifted 30
        // units right.
        if (UnityCallOtherPlatform.hasNotchInDevice())
        {
            GameQuitButton.NotchAdapter();
            TopLeft.rectTransform().anchoredPosition = new Vector2(30f, 0f);
        }
    }
    /// <summary>
    /// 战绩按钮
    /// </summary>
    private void OnPlayInfoButtonClick() {
        // Hides the HUD before the subclass shows its battle info screen.
        MsgMgr.SendMessage(GameEventID.SnowballFightIsShowHUD,false);
        ShowBattleInfo();
    }
    /// <summary>
    /// 显示战绩页面
    /// </summary>
    protected abstract void ShowBattleInfo();
    /// <summary>
    /// 显示页面
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();

        MsgMgr.SendMessage(UIEventID.SceneLoadingEnd);


    }

    /// <summary>
    /// 对战设置
    /// </summary>
    private void OnSettingButtonClick()
    {
        // Leaving is deferred to the dialog's confirm callback; closing the dialog any other way
        // keeps the player in the room.
        UI_NewGameCommonDialog dialog = UIAdapter.GetUI<UI_NewGameCommonDialog>(null, true);
        dialog.DialogTop();
        dialog.SureClickCall = () =>
        {
            QuitNewGame();
        };
    }

    /// <summary>
    /// 退出游戏返回大厅
    /// </summary>
    public static void QuitNewGame()
    {

        // Order matters: the game list is cleared and the leave request is sent while the game
        // connection is still up. The game server is only shut down in the scene-load callback,
        // after the Game scene has loaded.
        Singleton<HomeHallModel>.Instance.ClearGameList();

        MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg(NewTcpMsgType.LEAVE_ROOM_REQUEST, "{}"));

        LRUCacheManager.ClearImageCache(LRUCacheGCLevel.Low);
        MonoSingleton<LoadSceneHelper>.Instance.Load(SceneName.Game, () => {
            MonoSingleton<NetMain>.Instance.ShutDownGameServer();
            UIAdapter.Dispose(new string[] { "UI_IMFrameworkPanel" });
            UIAdapter.JumpToPage("UI_IMFrameworkPanel", true);
        });
    }

    /// <summary>
    /// 开始游戏按钮
    /// </summary>
    private void OnStartBtnClick()
    {
        // The toggle picks the mode: on sends a group match request (gameType 1); off starts a
        // group game directly (gameType 2) if enough players are present.
        if (OnLineToggle.isOn)
        {
            Singleton<BaseModel>.Instance.gameType = 1;//在线匹配
            currentGameState = 0;
            var json = LitJson.JsonMapper.ToJson(new GroupMatchRequestReq()
            {
                groupId = (int)Singleton<BaseModel>.Instance.groupId
            });
            MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg(NewTcpMsgType.GROUP_MATCH_REQUEST, json));
        }
        else
        {
            Singleton<BaseModel>.Instance.gameType = 2;//群内比赛
            // Relies on SetUserList having supplied allPlayers. With roomSizeMin 2 and one player,
            // a tip is shown instead of a start request.
            if (allPlayers.Count >= roomSizeMin)
            {
                GameStartClientVo req = new GameStartClientVo() { groupId = (int)Singleton<BaseModel>.Instance.groupId };
                MonoSingleton<NetMain>.Instance.Send(
WSMsgFactory.NetMsg(NewTcpMsgType.GROUP_GAME_START_REQUEST,
LitJson.JsonMapper.ToJson(req)));
            }
            else
            {
                MessageBoxExtension.ShowTip("还没有好友加入", 30, 1.5f);
            }
        }
    }
    /// <summary>
    /// 开始游戏灰色按钮
    /// </summary>
    private void OnStartBtnGrayClick()
    {
        MessageBoxExtension.ShowTip("人数不足，无法开始……", 30, 1.5f);
    }

    /// <summary>
    /// 注册界面
    /// </summary>
    protected override void RegisterUIEvent()
    {
        playGameMsgModel.RegisterUIEvent();
    }

    /// <summary>
    /// 邀请玩家
    /// </summary>
    private void OnFriendBtnClick()
    {
        // Example: roomSizeMax 4 with 4 players blocks the invite; with roomSizeMax 0 the check
        // never blocks.
        if (allPlayers.Count >= roomSizeMax && roomSizeMax > 0)
        {
            MessageBoxExtension.ShowTip("房间人数已满", 30, 1.5f);
            return;
        }

        ShareInfoModel infoModel = new ShareInfoModel();
        infoModel.gId = Singleton<BaseModel>.Instance.gameId;
        infoModel.groupId = Singleton<BaseModel>.Instance.groupId;
        // No specific room is shared; the invite carries only the game, the group and the current
        // gameType.
        infoModel.roomId = 0;
        infoModel.gameType = Singleton<BaseModel>.Instance.gameType;
        UI_CommonSharePannelData uI_CommonSharePannelData = new UI_CommonSharePannelData();//入参
        uI_CommonSharePannelData.sharePosition = SharePosition.GAME;
        uI_CommonSharePannelData.infoModel = infoModel;
        UI_GameLCommonSharePannel pannel = UIAdapter.GetUI<UI_GameLCommonSharePannel>(uI_CommonSharePannelData, true);
        pannel.Dialog();
    }

    /// <summary>
    /// 在线匹配切换事件
    /// </summary>
    private void OnToggleValueChanged(bool isON)
    {
        UnityEngine.Debug.Log("====================" + isON);
        // With roomSizeMin 2, one player and the toggle off, state is false, so the gray start
        // button and FriendBtn2 show. Turning the toggle on shows StartBtn and FriendBtn whatever
        // the count.
        bool state = roomSizeMin <= allPlayers.Count;
        StartBtn.gameObject.SetActive(state || isON);
        StartGrayBtn.gameObject.SetActive(!state && !isON);
        FriendBtn.gameObject.SetActive(state || isON);
        FriendBtn2.gameObject.SetActive(!state && !isON);
    }

    #region MVC数据触发

    /// <summary>
    /// 刷新界面
    /// </summary>
    protected override void OnUpdate()
    {

    }

    #endregion

    /// <summary>
    /// 关闭按钮界面
    /// </summary>
    protected override void OnBackBtnClick()
    {

    }

    /// <summary>
    /// 注销
    /// </summary>
    protected void OnDestroy()
    {
        mData = null;
        playGameMsgModel.OnDestroy();
        GameObjectExtension.DestroyGameObjGracefully<GameQuit>(GameQuitButton);
    }


    /// <summary>
    /// 状态改变
    /// </summary>
    /// <param name="state"></param>
    public void ChangeGameState(int state)
    {
        // The scene switch is decided from the new state first; the per-state widget visibility
        // below then applies to the current scene.
        ChangeScenes(state);
        currentGameState = state;
        switch (state)
        {
            //等待游戏开始
            case 1:
                // The matching-time button is shown only for online matching; a group game
                // (gameType 2) has no matching clock.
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
                break;
            //准备游戏结束
            case 2:
                WaitingTimeButton.Hide();
                ReadyCountDownBig.Show();
                PlayTimeText.Hide();
                PlayInfoButton.Hide();

                // Entering the ready countdown clears all open alert boxes and the previous game
                // log.
                AlertExtension.MsgBoxTrans.DestroyAllChild();//清空弹框
                MsgList.DestroyAllChild();//清空游戏日志
                break;
            //游戏开始
            case 3:
                WaitingTimeButton.Hide();
                ReadyCountDownBig.Hide();
                PlayTimeText.Show();
                PlayInfoButton.Show();
                break;
            //房间关闭
            case -1:
                // A closed room shows a tip and then goes through the same leave path as the quit
                // dialog.
                MessageBoxExtension.ShowTip("房间已关闭", 30, 1.5f);
                QuitNewGame();
                break;
            //房间开通
            case 0:
                break;
        }
    }
    /// <summary>
    /// 改变场景
    /// </summary>
    /// <param name="state"></param>
    protected void ChangeScenes(int state)
    {
        // From the ready scene only state 3 switches to the game scene; from the game scene states
        // 1 and 2 switch back. Each switch disposes the UI, hides the HUD and opens the
        // loading-map panel with the target scene.
        if (mData._GameScenes == GameScenes.ReadyScene)
        {
            if (state == 3)
            {
                UIAdapter.Dispose();
                MsgMgr.SendMessage(GameEventID.SnowballFightIsShowHUD, false);
                AlertExtension.Dialog(UIAdapter.GetUI<UI_LoadingMapPanel>(new UI_LoadingMapPanelData()
                {
                    _GameScenes = GameScenes.GameScene
                }, true), 1f);
            }
        }
        else if (mData._GameScenes == GameScenes.GameScene)
        {
            if (state == 1 || state == 2)
            {
                UIAdapter.Dispose();
                MsgMgr.SendMessage(GameEventID.SnowballFightIsShowHUD, false);

                AlertExtension.Dialog(UIAdapter.GetUI<UI_LoadingMapPanel>(new UI_LoadingMapPanelData()
                {
                    _GameScenes = GameScenes.ReadyScene
                }, true), 1f);
            }
        }

        // GroupArea is visible only while waiting in a group game; every other state or mode hides
        // it.
        if (state == 1 && Singleton<BaseModel>.Instance.gameType == 2)
            GroupArea.Show();
        else
            GroupArea.Hide();
    }
    /// <summary>
    /// 预测时间
    /// </summary>
    /// <param name="expectTime">秒</param>
    public void GetExpectTime(int status, int expectTime, int startTime,int gameType)
    {
        // A non-positive estimate shows a placeholder. Seconds are not zero-padded, so 75 shows as
        // 1:15 and 65 as 1:5.
        if (expectTime <= 0)
        {
            ExpectWaitingTimeText.text = "预计匹配时间 --:--";
        }
        else
        {
            TimeSpan span = new TimeSpan(0, 0, expectTime);
            ExpectWaitingTimeText.text = "预计匹配时间 " + span.Minutes + ":" + span.Seconds;
        }
        // && binds tighter than ||, so the count-up restarts when not waiting, or when a stored
        // gameType is set and differs from the message's. Example: state 1, stored 1, message 1
        // leaves the running clock alone.
        if (currentGameState != 1 || Singleton<BaseModel>.Instance.gameType>0 && Singleton<BaseModel>.Instance.gameType != gameType)
        {
            CountUpTime(startTime);
        }
    }

    /// <summary>
    /// 显示倒计时
    /// </summary>
    public void CountDownTime(int totalTime)
    {
        if (CurTimerResponse == null)
        {
            CurTimerResponse = this.gameObject.AddComponent<TimeControler>();
        }
        // Stopping first turns a repeat call into a restart rather than a second overlapping
        // countdown.
        CurTimerResponse.StopCountDown();
        CurTimerResponse.InitTotalSecond(totalTime, UpdateCountDown, CountDownFinish, 1);
    }

    /// <summary>
    /// 显示正计时
    /// </summary>
    private void CountUpTime(int startTime)
    {
        if (CurUpTimerResponse == null)
        {
            CurUpTimerResponse = this.gameObject.AddComponent<TimeControler>();
        }
        // As with the countdown, a repeat call restarts the existing timer from startTime.
        CurUpTimerResponse.StopCountDown();
        CurUpTimerResponse.InitUpSecond(startTime, UpdateCountUp, CountDownFinish, false, 1);
    }

    private void CountDownFinish()
    {

    }
    /// <summary>
    /// Count-up ticks only update the waiting text while in state 1; ticks in other states are
    /// dropped.
    /// </summary>
    private void UpdateCountUp(string time)
    {
        switch (currentGameState)
        {
            case 1:
                WaitingTimeText.text = "匹配中 " + time;
                break;
        }
    }
    /// <summary>
    /// UI事件
    /// </summary>
    private void UpdateCountDown(string time)
    {
        TimeSpan span;
        switch (currentGameState)
        {
            case 2:
                // The tick text is parsed as whole seconds. Values 5 down to 1 load the matching
                // numbered sprite. At 1 a coroutine swaps in the start sprite 0.9 s later, just
                // before the countdown ends.
                if(int.Parse(time)<=5 && int.Parse(time) > 0)
                {
                    ReadyCountDown.sprite = ResLoader.Load<Sprite>("UI/Game/PublicNewGame/AB/"+time);
                }
                if (int.Parse(time) == 1)
                {
                    StartCoroutine(GameStart());
                }
                break;
            case 3:
                // Formats remaining play time as m:ss; for example 125 becomes 2:05.
                span = new TimeSpan(0, 0, int.Parse(time));

                CountTimeText.text = span.Minutes + ":" + (span.Seconds < 10 ? "0" + span.Seconds : "" + span.Seconds);
                break;
            // The countdown is also used for room expiry; a tick in state -1 leaves the room.
            case -1:
                //房间已经过期，退出
                QuitNewGame();
                break;
            case 0:

                break;
        }
    }

    IEnumerator GameStart()
    {
        yield return new WaitForSeconds(0.9f);
        ReadyCountDown.sprite = ResLoader.Load<Sprite>("UI/Game/PublicNewGame/AB/" + "youxikaishi");
    }

    /// <summary>
    /// 刷新用户
    /// </summary>
    public void SetUserList(NewGamePlayerBaseData self, List<NewGamePlayerBaseData> allPlayers)
    {
        // The button refresh runs only for a group game with the toggle off; online matching keeps
        // the buttons that OnToggleValueChanged set. ChildSetUserList is not called here.
        this.allPlayers = allPlayers;
        if (!OnLineToggle.isOn && Singleton<BaseModel>.Instance.gameType == 2)
        {
            bool state = roomSizeMin <= allPlayers.Count;
            StartBtn.gameObject.SetActive(state);
            FriendBtn.gameObject.SetActive(state);
            StartGrayBtn.gameObject.SetActive(!state);
            FriendBtn2.gameObject.SetActive(!state);
        }
    }
    /// <summary>
    /// 刷新用户接口
    /// </summary>
    protected abstract void ChildSetUserList(List<NewGamePlayerBaseData> allPlayers);


    /// <summary>
    /// 移除用户
    /// </summary>
    public void RemovePlayer(long userId)
    {
        // Removals are ignored while a game is in progress (state 3).
        if (allPlayers != null && currentGameState != 3)
        {
            foreach (NewGamePlayerBaseData data in allPlayers)
            {
                if (data.userId == userId)
                {
                    allPlayers.Remove(data);
                    // Breaking right after Remove prevents the foreach from advancing over a
                    // modified list, which would throw.
                    break;
                }
            }

            // The subclass is refreshed even when no player matched the id.
            ChildSetUserList(allPlayers);
        }
    }
    /// <summary>
    /// 添加用户
    /// </summary>
    public void AddOnePlayer(NewGamePlayerBaseData data)
    {
        bool state = false;
        // Every entry with the same userId is replaced in place. The subclass is refreshed only
        // when the player is new, so a replacement alone does not redraw the list.
        for (int i = 0; i < allPlayers.Count; i++)
        {
            if (allPlayers[i].userId == data.userId)
            {
                allPlayers[i] = data;
                state = true;
            }
        }
        if (!state)
        {
            allPlayers.Add(data);
            ChildSetUserList(allPlayers);
        }
    }
    /// <summary>
    /// 改变用户状态
    /// </summary>
    public void SyncUserState(long userId, int status)
    {
        // Only the first matching player is updated. The subclass is refreshed even if the id is
        // not in the list.
        if (allPlayers != null)
        {
            foreach (NewGamePlayerBaseData data in allPlayers)
            {
                if (data.userId == userId)
                {
                    data.status = status;
                    break;
                }
            }

            ChildSetUserList(allPlayers);
        }
    }

    /// <summary>
    /// 添加游戏记录
    /// </summary>
    public void ReceiveGameMsg(string msg)
    {
        // Each message becomes a new text element under MsgList.
        GameObject go = ResLoader.LoadAndCreat("Prefab/UIPrefab/Element/MsgText", MsgList, false, false);
        go.GetComponent<UnityEngine.UI.Text>().text = msg;
        StartCoroutine(ScrollToBottom());
    }
    IEnumerator ScrollToBottom()
    {
        // Waits for the end of the frame so that layout includes the new entry before scrolling; a
        // normalized position of 0 is the bottom.
        yield return new WaitForEndOfFrame();
        MsgScrollView.verticalNormalizedPosition = 0;
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    public void GameOver(LGameOverVO overVo)
    {
        // Only the countdown is stopped; the count-up timer, if started, is left as it is.
        if (CurTimerResponse != null)
        {
            CurTimerResponse.StopCountDown();
        }
    }


    public abstract void ChangeRole(long userId, int role);

    /// <summary>
    /// Unlike QuitNewGame, sends no leave-room request and does not clear the game list before
    /// returning to the IM panel.
    /// </summary>
    public void JoinRoomFail()
    {
        MessageBoxExtension.ShowTip("房间已关闭", 30, 1.5f);
        LRUCacheManager.ClearImageCache(LRUCacheGCLevel.Low);
        MonoSingleton<LoadSceneHelper>.Instance.Load(SceneName.Game, () => {
            MonoSingleton<NetMain>.Instance.ShutDownGameServer();
            UIAdapter.Dispose();
            UIAdapter.JumpToPage("UI_IMFrameworkPanel", true);
        });
    }

    /// <summary>
    /// 最大/小房间人数
    /// </summary>

    public void RoomSizeData(int roomSizeMin, int roomSizeMax)
    {
        // These bounds feed the start check, the invite limit and the button visibility rules.
        this.roomSizeMin = roomSizeMin;
        this.roomSizeMax = roomSizeMax;
    }

    private void OnApplicationFocus(bool hasFocus)
    {
        
    }


    /// <summary>
    /// 清除UI组件
    /// </summary>
    protected override void ClearUIComponents()
    {
        // Only these three references are released; the other serialized widgets are kept.
        SettingButton = null;
        PlayInfoButton = null;
        SkillButton = null;
    }
}

/// <summary>
/// 布局数据模型
/// 
/// </summary>
public class UI_LoadingMapPanelData : UIPanelData
{
    /// <summary>
    /// Target scene for the loading panel; ChangeScenes always passes the scene opposite to the
    /// current one.
    /// </summary>
    public GameScenes _GameScenes;
    public Action _finishLoadBack;

}
