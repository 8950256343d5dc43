using System;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class UI_CommonPlayingPanel : UIPanel
{
    private UI_GameChatElement _chatElement;
    private ChatComponent      _chatComponent;

    #region UI

    [SerializeField] public Image           TopParent;
    [SerializeField] public Image           Top;
    [SerializeField] public Image           BallIcon;
    [SerializeField] public Text            TimeText;
    [SerializeField] public RectTransform   GamePos;
    [SerializeField] public Button          CloseScrollViewBtn;
    [SerializeField] public Image           BottomParent;
    [SerializeField] public Image           Bottom;
    
    [SerializeField] public GameObject      IconPos;
    [SerializeField] public Transform       ChatPanel;
    [SerializeField] public Transform       RankPanel;
    
    [SerializeField] public Button          Pos1Btn;
    [SerializeField] public Transform       PlayGameArea;
    [SerializeField] public Button          PhysicsBtn;

    public const string NAME = "UI_CommonPlayingPanel";

    protected override void ClearUIComponents()
    {
        TopParent                = null;
        Top                      = null;
        BallIcon                 = null;
        TimeText                 = null;
        GamePos                  = null;
        CloseScrollViewBtn       = null;
        BottomParent             = null;
        Bottom                   = null;
        IconPos                  = null;
        Pos1Btn                  = null;
        PhysicsBtn               = null;
}

    #endregion

    private UI_GameButtonBarElement _gameButtonBarElement;

    private MonoBehaviour currentPlayingGame;
    private int withdrawTimes = 0;
    private bool isFindSelf = false;

    private UI_CommonPlayingPanelData mPrivateData;

    public UI_CommonPlayingPanelData mData
    {
        get => mPrivateData ?? (mPrivateData = new UI_CommonPlayingPanelData());
        set
        {
            mUIData      = value;
            mPrivateData = value;
        }
    }

    protected override void InitUI(IUIData uiData = null)
    {
        MessageBoxExtension.HideWaiting(this);
        Singleton<BaseModel>.Instance.HasInGame = true;
        mData = uiData as UI_CommonPlayingPanelData ?? new UI_CommonPlayingPanelData();

        CloseScrollViewBtn.onClick.AddListener(OnCllickCloseScrollViewBtn);
        PhysicsBtn.gameObject.SetActive(false);
        TimeText.text = "";
        BallIcon.gameObject.SetActive(false);

        var i = 0;

        _chatElement = UI_GameChatElement.Create(ChatPanel);
        _chatElement.OnReceiveAudioToken = () => { UpdateAudioSetting(); };
        ChatComponent.Instance.SetAnimationHierarchy(transform);
        _chatComponent = _chatElement.GetComponent<ChatComponent>();

        _gameButtonBarElement = UI_GameButtonBarElement.Create(transform);
        _gameButtonBarElement.WatchBtn.onClick.AddListener(OnClickWatchBtn);
        _gameButtonBarElement.QueueBtn.onClick.AddListener(OnClickCancelBtn);
        _gameButtonBarElement.CancelBtn.onClick.AddListener(OnClickCancelBtn);
        _gameButtonBarElement.LookAtBtn.onClick.AddListener(OnClickCancelBtn);
        _gameButtonBarElement.CloseBtn.onClick.AddListener(OnBackBtnClick);


        switch ((GameId) Singleton<BaseModel>.Instance.gameId)
        {
            case GameId.MineSweeping:
            {
                i                                                                = 6;
                IconPos.GetComponent<HorizontalLayoutGroup>().spacing = 30;
            }
                break;
            case GameId.Jungle:
            {
                var tempSprite =
                    ResLoader.Load<Sprite>("UI/Game/Beast/AB/Game_Doshouqi_Animalsmall");
                Image test = new GameObject().AddComponent<Image>();
                test.sprite                = tempSprite;
                test.rectTransform.localPosition = new Vector3(18, 0);
                test.SetNativeSize();
                test.transform.SetParent(_gameButtonBarElement.GameInfo.transform, false);
                i                                                                = 2;
                IconPos.GetComponent<HorizontalLayoutGroup>().spacing = 485;
            }
                break;
            case GameId.Billiard:
            {
                IconPos.GetComponent<HorizontalLayoutGroup>().spacing = 44;
                BallIcon.transform.parent.SetParent(_gameButtonBarElement.GameInfo.transform, false);
                PlayGameArea.GetComponent<Image>().enabled = false;
                i                                                     = 4;
            }
                break;
            default:
            {
                i                                                                = 2;
                IconPos.GetComponent<HorizontalLayoutGroup>().spacing = 485;
            }
                break;
        }

        for (int j = 0; j < i; j++)
        {
            if (j == 0)
                mData.PosTranList.Add(Pos1Btn.transform);
            else
            {
                var tempTrans = Instantiate(Pos1Btn).transform;
                tempTrans.SetParent(IconPos.transform);
                tempTrans.localScale = Vector3.one;
                mData.PosTranList.Add(tempTrans);
            }

            mData.PosTranList[j].name = "" + j;
            EventTriggerListener.Get(mData.PosTranList[j].gameObject).onClickParam =
                OnClickShareBtn;
        }

        SetLineUpImage();

        //监听重连接
        MonoSingleton<NetMain>.Instance.ReconnectionEvent += SocketReConnect;
    }

    protected override void OnHide()
    {
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
    }

    /// <summary>
    /// 判断是否聚焦回来
    /// </summary>
    /// <param name="hasFocus"></param>
    void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus)
        {
            Singleton<BilliardModel>.Instance.CheckLastRoom();
        }
    }

    /// <summary>
    /// Socket重连时请求服务器刷新了
    /// </summary>
    void SocketReConnect()
    {
        MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("ROOM_INFO_REQUEST", "{}"));
    }
    
    /// <summary>
    /// 物理
    /// </summary>
    void OnPhysicsBtnCllick()
    {
        UIAdapter.JumpToPage("PhysicsEditPanel");
    }

    protected override void RegisterUIEvent()
    {
        MsgMgr.AddListener(UIEventID.RoundStart, RoundStart);
        MsgMgr.AddListener(UIEventID.SetPlayerAndObservers, SetPlayerAndObservers);
        MsgMgr.AddListener(UIEventID.RoundResult, RoundResult);
        MsgMgr.AddListener(UIEventID.GameOver, GameOver);
        MsgMgr.AddListener(UIEventID.GameStart, GameStart);
        MsgMgr.AddListener(UIEventID.CreateGame, OnRoomInfo);
        MsgMgr.AddListener(UIEventID.LogOut, LogOut);
    }

    void LogOut(EventMessage msg)
    {
        onCloseGame();
    }

    protected override void OnUpdate()
    {
    }


    void OnDestroy()
    {
        MonoSingleton<NetMain>.Instance.ReconnectionEvent -= SocketReConnect;
        MsgMgr.RemoveListener(UIEventID.RoundStart, RoundStart);
        MsgMgr.RemoveListener(UIEventID.SetPlayerAndObservers, SetPlayerAndObservers);
        MsgMgr.RemoveListener(UIEventID.RoundResult, RoundResult);
        MsgMgr.RemoveListener(UIEventID.GameOver, GameOver);
        MsgMgr.RemoveListener(UIEventID.GameStart, GameStart);
        MsgMgr.RemoveListener(UIEventID.CreateGame, OnRoomInfo);
        MsgMgr.RemoveListener(UIEventID.LogOut, LogOut);
        MonoSingleton<PlayGiftLogic>.Instance.DestroyGift();
    }

    private void OnRoomInfo(EventMessage msg)
    {
        var info        = (RoomInfoRes) msg.Params[0];
        if (!mData.IsStart || info.status == 1)
        {
            switch ((GameId) Singleton<BaseModel>.Instance.gameId)
            {
                case GameId.Jungle:
                    UpdatePlayersAndObservers(Singleton<Game.Beast.JungleModel>.Instance.GetAllPlayer(),
                        Singleton<Game.Beast.JungleModel>.Instance.GetAllObservers());
                    break;
                case GameId.Gobang:
                    UpdatePlayersAndObservers(Singleton<GobangModel>.Instance.GetAllPlayer(),
                        Singleton<GobangModel>.Instance.GetAllObservers());
                    break;
                case GameId.Billiard:
                    mData.UpdateSceneCallBack?.InvokeGracefully();
                    UpdatePlayersAndObservers(Singleton<BilliardModel>.Instance.GetAllPlayer(),
                        Singleton<BilliardModel>.Instance.GetAllObservers());
                    break;
            }
        }

        SetGameStatus(info);
    }

    public void ClearCounDown()
    {
        if (mData.CurCountDownUI != null) mData.CurCountDownUI.IsShowCountDownUI(false);
        if (mData.CurTimer != null) mData.CurTimer.StopCountDown();
    }

    private void GameOver(EventMessage msg)
    {
        if (mData.CurCountDownUI != null) mData.CurCountDownUI.IsShowCountDownUI(false);
        if (mData.CurTimer != null) mData.CurTimer.StopCountDown();

        mData.IsStart = false;

        if (currentPlayingGame)
        {
            switch ((GameId) Singleton<BaseModel>.Instance.gameId)
            {
                case GameId.Gobang:
                    (currentPlayingGame as UI_GobangPlayingElement).OnGameOver();
                    break;
            }
        }

        UI_GameCommonOverElement.Create(PlayGameArea,
            () =>
            {
                var data = new UI_CommonGameLevelAniPanelData()
                {
                    msg = msg
                };
                UIAdapter.JumpToPage("UI_CommonGameLevelAniPanel", false, data, false, false);
            }, 3);
    }

    protected override void OnResume(IUIData uiData = null)
    {
        if (uiData != null)
        {
            if (uiData is UI_CommonGameLevelAniPanelData)
            {
                UI_CommonRankPanel.Create(RankPanel).GameRankInfo((uiData as UI_CommonGameLevelAniPanelData).msg,
                    mData.RolePos);
                if (currentPlayingGame != null)
                {
                    PlayGameArea.DestroyAllChild();
                }
            }
        }
    }

    private void GameStart(EventMessage msg)
    {
        mData.IsStart = true;
        UI_GameCommonStartElement.Create(PlayGameArea, 3);
        if (currentPlayingGame != null)
        {
            PlayGameArea.DestroyAllChild();
        }

        var commonDialog = UIAdapter.GetUI<UI_GameCommonDialog>();
        if (commonDialog != null && commonDialog.gameObject != null)
        {
            Destroy(commonDialog.gameObject);
        }
    }

    private void SetPlayerAndObservers(EventMessage msg)
    {
        UpdatePlayersAndObservers((Dictionary<string, UsersData>) msg.Params[0],
            (Dictionary<string, VisitorData>) msg.Params[1]);
    }

    public void UpdatePlayersAndObservers(Dictionary<string, UsersData> players = null,
        Dictionary<string, VisitorData> Observes = null)
    {
        UpdatePlayers(players);
        UpdateObserver(Observes);
        SetLineUpImage();
    }

    public void SetGameStatus(RoomInfoRes info)
    {
        var match = PlayGameArea.GetComponentInChildren<UI_GameCommonMatchElement>();
        if (info.status == 1)
        {
            if (match == null)
            {
                UI_GameCommonMatchElement.Create(PlayGameArea, info.ready);
            }

            mData.IsStart = false;
        }
        else
        {
            mData.IsStart = true;
            if (match != null && match.gameObject != null)
            {
                Destroy(match.gameObject);
            }

            if (((GameId) Singleton<BaseModel>.Instance.gameId) == GameId.Billiard)
            {
                mData?.UpdateSceneCallBack?.InvokeGracefully();
                if (info.currentUserId > 0 && BilliardMapManager.Instance != null)
                    BilliardMapManager.Instance.SetShotPlayer(info.currentUserId, info.remainOperateTime / 1000);
            }
        }
    }

    public void UpdatePlayers(Dictionary<string, UsersData> players = null)
    {
        if (mData.IsStart == false)
        {
            for (int i = 0; i < mData.PlayersIconList.Count; i++)
            {
                mData.PlayersIconList[i].DeleteIconElement();
            }

            mData.PlayersIconList.Clear();

            for (int i = 0; i < mData.PosTranList.Count; i++)
            {
                mData.PosTranList[i].GetComponent<Image>().enabled   = true;
                mData.PosTranList[i].GetComponent<Button>().enabled = true;
            }

            isFindSelf = false;

            int highestScaorePos = -1;
            int oldHighestScaost = -1;
            foreach (var play in players.Values)
            {
                mData.PlayersIconList.Add(UI_CommonIconElement.Create(play, mData.PosTranList[play.position],
                    play.score,
                    true));
                mData.PosTranList[play.position].GetComponent<Image>().enabled = false;
                mData.PosTranList[play.position].GetComponent<Button>().enabled = false;
                if (play.score > 0)
                {
                    if (play.score > oldHighestScaost)
                    {
                        oldHighestScaost = play.score;
                        highestScaorePos = mData.PlayersIconList.Count - 1;
                    }
                }

                if (Singleton<BaseModel>.Instance.userId == play.userId)
                {
                    mData.RolePos = play.position;
                    isFindSelf    = true;
                    withdrawTimes = play.withdrawTimes;
                }
            }

            if (highestScaorePos > -1)
            {
                mData.PlayersIconList[highestScaorePos].IsShowFirstImg(true);
            }

            if (!isFindSelf)
                mData.RolePos = 0;
        }
        else
        {
            foreach (var play in players.Values)
            {
                for (int i = 0; i < mData.PlayersIconList.Count; i++)
                {
                    if (play.userId == mData.PlayersIconList[i].CurPlayer.userId)
                    {
                        mData.PlayersIconList[i].SetScore(play.score);
                    }
                }
            }
        }
    }

    public void UpdateObserver(Dictionary<string, VisitorData> Observes = null)
    {
        for (int i = 0; i < mData.ObserversIconList.Count; i++)
        {
            mData.ObserversIconList[i].DeleteIconElement();
        }

        mData.ObserversIconList.Clear();

        foreach (var play in Observes.Values)
        {
            mData.ObserversIconList.Add(UI_CommonIconElement.Create(play, _gameButtonBarElement.Content, 0,
                false));
        }
    }

    private void RoundResult(EventMessage msg)
    {
        switch ((GameId) Singleton<BaseModel>.Instance.gameId)
        {
            case GameId.Gobang:
                if (currentPlayingGame)
                    (currentPlayingGame as UI_GobangPlayingElement).OnRoundResult((PieceData) msg.Params[0]);
                break;
            case GameId.Jungle:
                if (currentPlayingGame)
                    (currentPlayingGame as UI_BeastElement).OnRoundResult((PieceData) msg.Params[0]);
                break;
            case GameId.Billiard:
            {
                var maxIndex = -1;
                var max      = -1;
                for (int i = 0; i < mData.PlayersIconList.Count; i++)
                {
                    var icon = mData.PlayersIconList[i];
                    icon.IsShowFirstImg(false);
                    var userId = icon.CurPlayer.userId;
                    var value  = Singleton<BilliardModel>.Instance.GetAllPlayer()[userId.ToString()];
                    icon.SetScore(value.score);
                    if (value.value > 0)
                        UI_BilliardScoreElement.Create(value.value, transform.parent, icon.transform);
                    value.value = 0;

                    if (icon.Score > 0) //如果选出来比较大的分数大于0才设置其头像颜色
                    {
                        if (icon.Score > max)
                        {
                            max      = icon.Score;
                            maxIndex = i;
                        }
                    }
                }

                if (maxIndex > -1)
                {
                    mData.PlayersIconList[maxIndex].IsShowFirstImg(true);
                }
            }

                break;
        }
    }

    public void StartCountDown(int totalTime)
    {
        if (mData.CurTimer == null)
        {
            mData.CurTimer = gameObject.AddComponent<TimeControler>();
        }
        mData.CurTimer.StopCountDown();
        mData.CurTimer.InitTotalSecond(totalTime, UpdateCountDown, CountDownFinish, 1);
    }

    private void UpdateCountDown(string str)
    {
        try
        {
            if (string.IsNullOrEmpty(str)) return;
            if (mData?.PlayersIconList == null) return;

            for (int i = 0; i < mData.PlayersIconList.Count; i++)
            {
                if (mData.CurUserId == mData.PlayersIconList[i].CurPlayer.userId)
                {
                    if (mData.CurCountDownUI != null)
                        mData.CurCountDownUI.IsShowCountDownUI(false);
                    mData.CurCountDownUI = mData.PlayersIconList[i];
                    break;
                }
            }

            int.TryParse(str, out int time);
            if (mData?.CurCountDownUI == null) return;
            mData.CurCountDownUI.ShowCountDownUI(mData.CountDownTotaleTime, time);
            if (time == 15 && mData.CurUserId == Singleton<BaseModel>.Instance.userId)
            {
                MessageBoxExtension.ShowTip("轮到你了", 30, 1.5f);
            }
        }
        catch (Exception e)
        {
            NorrovelDebug.InfoRed($"UpdateCountDown:{e.Message}");
        }
    }

    private void CountDownFinish()
    {
        MsgMgr.SendMessage(UIEventID.PlayingCountDownOver);
    }

    bool IsSelfPlaying()
    {
        if (mData.CurUserId != Singleton<BaseModel>.Instance.userId) return false;
        return true;
    }

    private void OnClickWatchBtn()
    {
        _gameButtonBarElement.ActiveView();
        SetLineUpImage();
    }

    public void OnReadyBackClick()
    {
        OnBackBtnClick();
    }

    protected override void OnBackBtnClick()
    {
        var ui = UIAdapter.GetUI<UI_GameCommonDialog>(
            new UI_GameCommonDialogData()
            {
                title = mData.IsStart ? "是否确定要离开当前游戏房间？ " : "正在寻找对⼿，是否退出该房间？ ",
                leftBtnText = "取消",
                rightBtnText = "确认退出"
            }, true);
        AlertExtension.Dialog(ui, 1f);
        ui.CancelClickCall = () => { };
        ui.SureClickCall   = () => { onCloseGame(); };
    }

    public void onCloseGame()
    {
        LRUCacheManager.ClearImageCache(LRUCacheGCLevel.Low);
        Avatar.AvatarAnimEvent.OnAnimComplete();
        MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("LEAVE_ROOM_REQUEST", "{}"));
        UnityCallOtherPlatform.leaveChannel();
        Debug.Log("请求离开怼球球房间");
        if (BilliardMapManager.Instance)
        {
            BilliardMapManager.Instance.DeleteBilliardMapManger();
        }

        Singleton<BaseModel>.Instance.HasInGame    = false;
        Singleton<BaseModel>.Instance.roomId  = 0;
        Singleton<BaseModel>.Instance.gameTeamId  = "";
        Singleton<BaseModel>.Instance.gameId  = 0;
        Singleton<BaseModel>.Instance.gameType  = 0;
        Singleton<BaseModel>.Instance.groupId = 0;
        MonoSingleton<NetMain>.Instance.ShutDownGameServer();
        MessageBoxExtension.ShowTip("您已离开游戏房间！", 30, 1.5f);
        UI_IMAnimationPreviewElement.ExitGameDestroy();
        UIAdapter.Dispose("UI_IMFrameworkPanel");
        UIAdapter.JumpToPage("UI_IMFrameworkPanel", true);
        Singleton<HomeHallModel>.Instance.ClearGameList();
        MonoSingleton<UIABManager>.Instance.DisposeCache(false);
    }

    private void OnClickShareBtn(PointerEventData eventData)
    {
        UsersData self = null;
        switch ((GameId) Singleton<BaseModel>.Instance.gameId)
        {
            case GameId.Gobang:
                self = Singleton<GobangModel>.Instance.GetMyselfInPlayers();
                break;
            case GameId.Jungle:
                self = Singleton<Game.Beast.JungleModel>.Instance.GetMyselfInPlayers();
                break;
            case GameId.Billiard:
                self = Singleton<BilliardModel>.Instance.GetMyselfInPlayers();
                break;
        }

        if (self != null)
        {
            var model = new ShareInfoModel();
            model.gId          = Singleton<BaseModel>.Instance.gameId;
            model.groupId      = Singleton<BaseModel>.Instance.groupId;
            model.roomId       = (int) Singleton<BaseModel>.Instance.roomId;
            model.gameType     = Singleton<BaseModel>.Instance.gameType;
            var sharePanel = UIAdapter
                .GetUI<UI_CommonSharePannel>(
                    new UI_CommonSharePannelData
                    {
                        sharePosition = SharePosition.GAME,
                        infoModel     = model
                    }, true);
            AlertExtension.Dialog(sharePanel, 1f);
        }
        else
        {
            var req = new SwitchRoleRequestReq();
            req.role     = 1;
            req.position = int.Parse(eventData.pointerEnter.name);
            MonoSingleton<NetMain>.Instance.Send(
                WSMsgFactory.NetMsg("SWITCH_ROLE_REQUEST", JsonMapper.ToJson(req)));
        }
    }

    private void UpdateAudioSetting()
    {
        if (!Singleton<BaseModel>.Instance.HasInGame)
            return;

        for (int i = 0; i < mData.ObserversIconList.Count; i++)
        {
            if (mData.ObserversIconList[i].CurVisitor.userId == Singleton<BaseModel>.Instance.userId)
            {
#if UNITY_IOS || UNITY_ANDROID
                if (mData.ObserversIconList[i].CurVisitor.speak == 1)
                {
                    UnityCallOtherPlatform.joinChannelForIos(Singleton<BaseModel>.Instance.roomId.ToString(),
                        Singleton<BaseModel>.Instance.audioToken);
                }
                else
                {
                    UnityCallOtherPlatform.leaveChannel();
                }
#endif
                break;
            }
        }
    }

    void SetLineUpImage()
    {
        bool isObservers = false;
        for (int i = 0; i < mData.ObserversIconList.Count; i++)
        {
            var visi = mData.ObserversIconList[i].CurVisitor;
            if (visi.userId == Singleton<BaseModel>.Instance.userId)
            {
                if (mData.IsStart == false)
                {
                    _gameButtonBarElement.SwitchButton(true, false, false);
                }
                else
                {
                    _gameButtonBarElement.SwitchButton(!visi.lineUp, visi.lineUp, false);
                }

                _gameButtonBarElement.StateImg.gameObject.SetActive(true);
                isObservers = true;
                break;
            }
        }

        if (isObservers == false)
        {
            _gameButtonBarElement.StateImg.gameObject.SetActive(false);
            if (mData.IsStart == false)
            {
                _gameButtonBarElement.SwitchButton(false, false, true);
            }
            else
            {
                _gameButtonBarElement.SwitchButton(false, false, false);
            }
        }

        _gameButtonBarElement.WatchBtn.GetComponent<Image>().sprite = mData.ObserversIconList.Count > 0
            ? ResLoader.Load<Sprite>(UI_GameButtonBarElement.lookedPath)
            : ResLoader.Load<Sprite>(UI_GameButtonBarElement.lookPath);

        mData.IsObservers = isObservers;
        _chatComponent.UpdataRole(isObservers);
    }

    private void OnClickCancelBtn()
    {
        if (mData.IsStart)
        {
            for (int i = 0; i < mData.ObserversIconList.Count; i++)
            {
                var visi = mData.ObserversIconList[i].CurVisitor;
                if (visi.userId == Singleton<BaseModel>.Instance.userId)
                {
                    var req = new SwitchLineUpRequestReq();
                    req.lineUp = !visi.lineUp;
                    MonoSingleton<NetMain>.Instance.Send(
                        WSMsgFactory.NetMsg("SWITCH_LINE_UP_REQUEST", JsonMapper.ToJson(req)));
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < mData.PlayersIconList.Count; i++)
            {
                var visi = mData.PlayersIconList[i].CurPlayer;
                if (visi.userId == Singleton<BaseModel>.Instance.userId)
                {
                    var roleReq = new SwitchRoleRequestReq();
                    roleReq.role     = 2;
                    roleReq.position = visi.position;
                    MonoSingleton<NetMain>.Instance.Send(
                        WSMsgFactory.NetMsg("SWITCH_ROLE_REQUEST", JsonMapper.ToJson(roleReq)));
                    return;
                }
            }

            for (int i = 0; i < mData.ObserversIconList.Count; i++)
            {
                if (mData.ObserversIconList[i].CurVisitor.userId == Singleton<BaseModel>.Instance.userId)
                {
                    var roleReq = new SwitchRoleRequestReq();
                    roleReq.role     = 1;
                    roleReq.position = GetPositionIndex();
                    MonoSingleton<NetMain>.Instance.Send(
                        WSMsgFactory.NetMsg("SWITCH_ROLE_REQUEST", JsonMapper.ToJson(roleReq)));
                    return;
                }
            }
        }
    }

    int GetPositionIndex()
    {
        var info = new List<bool>();
        if ((GameId) Singleton<BaseModel>.Instance.gameId == GameId.Billiard)
        {
            for (int i = 0; i < 4; i++)
            {
                info.Add(false);
            }
        }
        else
        {
            for (int i = 0; i < mData.PosTranList.Count; i++)
            {
                info.Add(false);
            }
        }

        for (int i = 0; i < mData.PlayersIconList.Count; i++)
        {
            var position = mData.PlayersIconList[i].CurPlayer.position;
            if (position >= 0 && position < info.Count)
                info[position] = true;
        }

        for (int i = 0; i < info.Count; i++)
        {
            if (!info[i])
                return i;
        }

        return 0;
    }

    void OnCllickCloseScrollViewBtn()
    {
        _gameButtonBarElement.ScrollView.SetActive(false);
    }

    public void AgainEnter(long playerId, int time)
    {
        mData.CurUserId = playerId;
        mData.CountDownTotaleTime = time;
        StartCountDown(mData.CountDownTotaleTime);
    }

    private void RoundStart(EventMessage msg)
    {
        mData.CurUserId = (long) msg.Params[0];
        mData.CountDownTotaleTime = (int) msg.Params[1];
        mData.UpdateSceneCallBack?.InvokeGracefully();
        SetLineUpImage();

        switch ((GameId) Singleton<BaseModel>.Instance.gameId)
        {
            case GameId.Gobang:
            {
                if (currentPlayingGame == null)
                {
                    currentPlayingGame = UI_GobangPlayingElement.Create(
                        PlayGameArea,
                        (long) msg.Params[0], withdrawTimes, isFindSelf);
                }

                (currentPlayingGame as UI_GobangPlayingElement).OnRoundStart(mData.CurUserId);
            }
                break;
            case GameId.Jungle:
            {
                if (currentPlayingGame == null)
                {
                    Debug.Log("<color=red>UI_BeastElement.Create</color>");
                    currentPlayingGame = UI_BeastElement.Create(
                        PlayGameArea,
                        (long) msg.Params[0]);
                }

                if (currentPlayingGame != null)
                    (currentPlayingGame as UI_BeastElement).OnRoundStart(mData.CurUserId);
            }
                break;
            case GameId.Billiard:
            {
                for (int i = 1; i < mData.BilliardIconList.Count; i++)
                {
                    Destroy(mData.BilliardIconList[i].gameObject);
                }

                mData.BilliardIconList.Clear();
                BallIcon.gameObject.SetActive(false);
                for (int i = 0; i < Singleton<BilliardModel>.Instance.GetAllLeftBall().Count; i++)
                {
                    var data = Singleton<BilliardModel>.Instance.GetAllLeftBall()[i];
                    if (i == 0)
                    {
                        BallIcon.sprite = ResLoader.Load<Sprite>("UI/Game/Billiard/AB/qiu_" + data.color);
                        BallIcon.gameObject.SetActive(true);
                        mData.BilliardIconList.Add(BallIcon);

                        //剩余列表从1开始
                        for (int j = 1; j < data.count; j++)
                        {
                            var tempImage = Instantiate(mData.BilliardIconList[0]);
                            tempImage.sprite  = ResLoader.Load<Sprite>("UI/Game/Billiard/AB/qiu_" + data.color);
                            tempImage.transform.parent     = BallIcon.transform.parent;
                            tempImage.transform.localScale = Vector3.one;
                            mData.BilliardIconList.Add(tempImage);
                        }
                    }
                    else
                    {
                        for (int z = 0; z < data.count; z++)
                        {
                            var tempImage = Instantiate(mData.BilliardIconList[0]);
                            tempImage.sprite  = ResLoader.Load<Sprite>("UI/Game/Billiard/AB/qiu_" + data.color);
                            tempImage.transform.parent     = BallIcon.transform.parent;
                            tempImage.transform.localScale = Vector3.one;
                            mData.BilliardIconList.Add(tempImage);
                        }
                    }
                }
            }
                break;
        }

        StartCountDown(mData.CountDownTotaleTime);
    }

    /// <summary>
    ///  显示动画
    /// </summary>
    /// <param name="effectName"></param>
    private void ShowEffect(string effectName, Vector3 startPos, Vector3 endPos)
    {
        GameObject tempObj = ResLoader.LoadAndCreat("Animation/" + effectName);
        MonoSingleton<UIManager>.Instance.ShowElement(tempObj.transform, UILevel.AnimationOnPage);
        tempObj.transform.position = new Vector3(startPos.x, startPos.y, startPos.z - 1);
        tempObj.transform.localScale = Vector3.one * 100;
        tempObj.GetComponent<Animator>().enabled = false;
        tempObj.transform.DOMove(new Vector3(endPos.x, endPos.y, endPos.z - 1), 0.3f).onComplete =
            () => { tempObj.GetComponent<Animator>().enabled = true; };
    }
}
