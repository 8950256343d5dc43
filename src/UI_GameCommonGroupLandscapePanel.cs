/*
 * Runs a landscape lobby where a group of players gathers before a game starts. InitUI lays out
 * either the two-seat or the multi-seat view, then opens the socket. A successful connection sends
 * CONNECT, and the CONNECT_SUCCESS event then joins a room, joins a group or creates one. Each
 * group update from the server rebuilds the seat icons and the start-button state. Panel data is
 * shared through mData, which holds the room info, the icon lists and the invite flags. Closing
 * leaves the group and the voice channel, shuts the game server connection, and skips back through
 * the page stack.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using LitJson;

public class UI_GameCommonGroupLandscapePanel : UIPanel {

    /// <summary>
    /// The getter creates empty panel data on first read, so callers never get null. The setter
    /// stores the value both as the base panel's mUIData and in the private field.
    /// </summary>
    public UI_GameCommonGroupPanelData mData
    {
        get{

            return mPrivateData ?? (mPrivateData = new UI_GameCommonGroupPanelData());

        }
        set
        {

            mUIData = value;
            mPrivateData = value;

        }
    }


    private UI_GameCommonGroupPanelData mPrivateData;

    /// <summary>
    /// Set once a CreateGame event arrives.
    /// </summary>
    private bool _gotoPlaying;
    public const string NAME = "UI_GameCommonGroupLandscapePanel";

    #region UI委托事件
    [SerializeField]
    public Button CloseBtn;
    [SerializeField]
    public Text TitleText;

    [SerializeField]
    public RectTransform BattleContent;
    [SerializeField]
    public RectTransform Double;
    [SerializeField]
    public RectTransform FirstPos;
    [SerializeField]
    public Image VS;
    [SerializeField]
    public Text VsWait;

    [SerializeField]
    public RectTransform SecondPos;
    [SerializeField]
    public RectTransform More;
    [SerializeField]
    public Image MySelf;
    [SerializeField]
    public Text VsWaitMore;
    [SerializeField]
    public RectTransform MoreGroup;

    [SerializeField]
    public Image BottomContent;
    [SerializeField]
    public Text LookBattle;

    [SerializeField]
    public RectTransform DownParent;

    [SerializeField]
    public RectTransform OnlineGroup;
    [SerializeField]
    public Button OnLinePlayerBtn;
    [SerializeField]
    public Text OnLinePlayerBtnText;

    [SerializeField]
    public Button StartGrayBtn;
    [SerializeField]
    public Button StartBtn;
    [SerializeField]
    public Button FriendBtn;
    [SerializeField]
    public Toggle OnLineToggle;

    [SerializeField]
    public RectTransform Content;
    [SerializeField]
    public RectTransform TitleContent;

    #endregion


    #region (UP/Down) Main Logic
    /// <summary>
    /// The order matters here: seat count and layout are fixed before the socket opens, so the
    /// seats exist before any group update arrives.
    /// </summary>
    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_GameCommonGroupPanelData ?? new UI_GameCommonGroupPanelData();

        CloseBtn.onClick.AddListener(OnCloseBtnClick);
        StartBtn.onClick.AddListener(OnStartBtnClick);
        StartGrayBtn.onClick.AddListener(OnStartBtnGrayClick);
        FriendBtn.onClick.AddListener(OnFriendBtnClick);

        OnLineToggle.onValueChanged.AddListener(OnToggleValueChanged);
        // Any gameId above the table length gets the fallback title. Otherwise the table is read
        // at gameId - 1, so gameId 3 with five names reads GameName[2].
        TitleText.text = Singleton<BaseModel>.Instance.gameId > ConstData.GameName.Length ?
            "未定义游戏名字" : ConstData.GameName[Singleton<BaseModel>.Instance.gameId - 1];


        // Only these three games use the multi-seat layout; every other game gets the two-seat VS
        // layout.
        switch ((GameId)Singleton<BaseModel>.Instance.gameId)
        {
            case GameId.Billiard:
            case GameId.MineSweeping:
            case GameId.Running:
                mData.IsMultiplayer = true;
                break;
            default:
                mData.IsMultiplayer = false;
                break;
        }

        SetBattleState(mData.IsMultiplayer);
        AppUtils.SetLandscape();
        Content.ScaleByScreenOrientation();
        TitleContent.ScaleByScreenOrientation();
        // On success the friend-join CONNECT message is sent; on failure HandleFailed closes the
        // panel.
        NetMain.Instance.Hand(CreateSocketSucceedFriendJoin, HandleFailed);
        ChatRoomCtrlImpl.Instance.init();
    }

    /// <summary>
    /// Shows the error as a tip and logs it, then leaves the group as if the player had closed the
    /// panel.
    /// </summary>
    private void HandleFailed(string error)
    {
        MessageBoxExtension.ShowTip(error, 30, 1.5f);
        Debug.LogError("连接失败 ： " + error);
        onClosePanel();

    }

    protected override void OnResume(IUIData uiData = null)
    {
    }

    /// <summary>
    /// 设置房间人数
    /// </summary>
    /// <param name="isMultiplayer"></param>
    public void SetBattleState(bool isMultiplayer)
    {
        // In multi-seat mode, extra seats are cloned per game: Billiard 3, MineSweeping 5, Running
        // 4. A multiplayer game outside these cases gets no extra seats.
        mData.IsMultiplayer = isMultiplayer;
        if (isMultiplayer)
        {
            More.gameObject.SetActive(true);
            Double.gameObject.SetActive(false);

            switch ((GameId)Singleton<BaseModel>.Instance.gameId)
            {
                case GameId.Billiard:
                    CreateAllPlayerPos(3);
                    break;

                case GameId.MineSweeping:
                    CreateAllPlayerPos(5);
                    break;

                case GameId.Running:
                    CreateAllPlayerPos(4);
                    break;
            }
        }

        else
        {
            More.gameObject.SetActive(false);
            Double.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 创建好友位置
    /// </summary>
    /// <param name="totale"></param>
    private void CreateAllPlayerPos(int totale)
    {
        // The first child of MoreGroup is the template, and it is cloned totale - 1 times. With
        // totale 3, PosImg1 and PosImg2 are added next to it, giving three seats. Calling this
        // again would add more clones on top of the existing ones.
        GameObject mPosImg = MoreGroup.GetChild(0).gameObject;
        for (int i = 0; i < totale; i++)
        {
            if (i > 0)
            {
                GameObject g = UnityEngine.Object.Instantiate(mPosImg);
                g.name = "PosImg" + i;
                // Passing false keeps the clone's local layout values rather than its world
                // position.
                g.transform.SetParent(MoreGroup.transform, false);
            }
        }
    }

    /// <summary>
    /// 设置发起邀请的私聊好友
    /// </summary>
    /// <param name="user"></param>
    public void IMEnter(UserVO user)
    {
        // Read by SetFriendBattlePlayers, which sends this user a game invite on the first room
        // update.
        mData.CurUser = user;
    }

    #endregion




    #region Event Handle
    /// <summary>
    /// Each listener added here is removed in OnDestroy; the two lists must stay matched.
    /// </summary>
    protected override void RegisterUIEvent()
    {
        MsgMgr.AddListener(UIEventID.SetFriendBattlePlayers, SetFriendBattlePlayers);
        MsgMgr.AddListener(UIEventID.CreateGame, CreateBilliard);
        MsgMgr.AddListener(UIEventID.JOIN_GROUP_FAIL, JoinGroupFail);
        MsgMgr.AddListener(UIEventID.CONNECT_SUCCESS, ConnectSuccess);
    }

    private void OnGroupINfo(EventMessage msg)
    {

    }

    protected override void OnUpdate()
    {
    }

    private void OnDestroy()
    {
        MsgMgr.RemoveListener(UIEventID.SetFriendBattlePlayers, SetFriendBattlePlayers);
        MsgMgr.RemoveListener(UIEventID.CreateGame, CreateBilliard);
        MsgMgr.RemoveListener(UIEventID.JOIN_GROUP_FAIL, JoinGroupFail);
        MsgMgr.RemoveListener(UIEventID.CONNECT_SUCCESS, ConnectSuccess);
    }

    private void JoinGroupFail(EventMessage msg)
    {
        onClosePanel();
    }

    private void SetFriendBattlePlayers(EventMessage msg)
    {
        // This local shadows the mData property, so the panel data is reached through this.mData.
        GroupInfoRes mData = (GroupInfoRes)msg.Params[0];
        // HasSend is set inside SendGameMsg, so later room updates do not invite the same user
        // again.
        if (this.mData.CurUser != null && !this.mData.HasSend)
        {
            SendGameMsg();
        }
        //保存对局房间信息 以便以后使用
        this.mData.RoomInfo = mData;

        List<UsersData> Friends = new List<UsersData>();
        List<UsersData> Observes = new List<UsersData>();
        // Users are split by position: the first roomSizeMax are players and the rest are
        // observers. With roomSizeMax 2 and five users, two go to Friends and three to Observes.
        for (int i = 0; i < mData.users.Count; i++)
        {
            if (i < mData.roomSizeMax)
            {
                Friends.Add(mData.users[i]);
            }
            else
            {
                Observes.Add(mData.users[i]);
            }
        }
        InitFriendAndObserve(Friends, Observes);
    }
    #endregion

    #region 初始化组件

    /// <summary>
    /// 初始化玩家列表和观察者列表，从msg中读取数据
    /// </summary>
    public void InitFriendAndObserve(List<UsersData> friends = null, List<UsersData> Observes = null)
    {
        // Only the player list is passed on; the observer list is not used here.
        InitFriend(friends);
    }

    /// <summary>
    /// 初始话好友
    /// </summary>
    public void InitFriend(List<UsersData> friends = null)
    {
        // Every empty seat gets an invite handler first. Seats filled later in this method keep
        // the handler, except SecondPos in two-seat mode.
        if (mData.IsMultiplayer)
        {
            for (int k = 0; k < MoreGroup.childCount; k++)
            {
                EventTriggerListener.Get(MoreGroup.GetChild(k).gameObject).onClick = OnFriendBtnClick;
            }
        }
        else
        {
            EventTriggerListener.Get(FirstPos.gameObject).onClick = OnFriendBtnClick;
            EventTriggerListener.Get(SecondPos.gameObject).onClick = OnFriendBtnClick;
        }
        // Old icons are deleted before the list is rebuilt, so repeated room updates do not stack
        // icons on the seats.
        for (int k = 0; k < mData.FriendList.Count; k++)
        {
            mData.FriendList[k].DeleteIconElement();
        }
        mData.FriendList.Clear();

        if (mData.IsMultiplayer)
        {
            for (int k = 0; k < MoreGroup.childCount; k++)
            {
                MoreGroup.GetChild(k).GetChild(0).Show();
            }
            // The wait label shows while fewer than two players are present.
            VsWaitMore.gameObject.SetActive(friends.Count < 2);
        }
        else
        {
            FirstPos.GetChild(0).Show();
            SecondPos.GetChild(0).Show();
            VS.gameObject.SetActive(friends.Count >= 2);
            VsWait.gameObject.SetActive(friends.Count < 2);
        }

        // While the online-match toggle is on, OnToggleValueChanged owns the start buttons, so
        // they are left alone here. This branch reads RoomInfo directly, so it relies on
        // SetFriendBattlePlayers having stored it first.
        if (!OnLineToggle.isOn)
        {
            bool isOk = mData.RoomInfo.roomSizeMin <= friends.Count;
            StartBtn.gameObject.SetActive(isOk);
            StartGrayBtn.gameObject.SetActive(!isOk);
        }

        for (int k = 0; k < friends.Count; k++)
        {
            if (mData.IsMultiplayer)
            {
                Transform parent = null;
                // In multi-seat mode the first player sits on MySelf, and player k sits on
                // MoreGroup child k - 1, whose placeholder is hidden. With three players, the
                // seats are MySelf, child 0 and child 1.
                if (k == 0)
                {
                    parent = MySelf.transform;
                }
                else
                {
                    parent = MoreGroup.GetChild(k - 1);
                    MoreGroup.GetChild(k - 1).GetChild(0).Hide();

                }
                UI_GameGroupIconElement c = UI_GameGroupIconElement.Create(friends[k], parent, false);
                c.transform.rectTransform().sizeDelta = new Vector2(112, 112);
                c.NameText.fontSize = 24;
                mData.FriendList.Add(c);
            }
            else
            {
                // Once a second player is present, the second seat no longer opens the invite
                // panel.
                if (k > 0)
                {
                    EventTriggerListener.Get(SecondPos.gameObject).onClick = null;
                }
                // Player 0 takes FirstPos; every later player is placed on SecondPos, which has
                // room for one player.
                UI_GameGroupIconElement c = UI_GameGroupIconElement.Create(friends[k], k == 0 ? FirstPos : SecondPos, false);
                c.transform.rectTransform().sizeDelta = new Vector2(160, 160);
                c.NameText.fontSize = 36;
                mData.FriendList.Add(c);
                if (k == 0)
                {
                    FirstPos.GetChild(0).Hide();
                }
                else
                {
                    SecondPos.GetChild(0).Hide();
                }
            }
        }
    }

    /// <summary>
    /// 初始话观战
    /// </summary>
    public void InitObserve(List<UsersData> Observes = null)
    {
        // A null or empty list hides the spectator label and leaves any existing observer icons in
        // place.
        if (Observes == null || Observes.Count == 0)
        {
            LookBattle.Hide();
            return;
        }
        LookBattle.Show();
        for (int k = 0; k < mData.ObserveList.Count; k++)
        {
            mData.ObserveList[k].DeleteIconElement();
        }
        mData.ObserveList.Clear();
        for (int k = 0; k < Observes.Count; k++)
        {
            UI_GameGroupIconElement p = UI_GameGroupIconElement.Create(Observes[k], DownParent, false);
            p.transform.rectTransform().sizeDelta = new Vector2(52, 52);
            mData.ObserveList.Add(p);
        }
        // The label shows how many observer icons were just created.
        LookBattle.text = "观战席(" + mData.ObserveList.Count + ")";
    }

    #endregion


    #region 按钮点击事件
    #region 开始游戏按钮
    private void OnStartBtnGrayClick()
    {
        MessageBoxExtension.ShowTip("人数不足，无法开始……", 30, 1.5f);
    }
    #endregion

    #region 开始游戏按钮
    private void OnStartBtnClick()
    {
        // Nothing happens until the first group update has stored the room info.
        if (mData.RoomInfo == null)
        {
            return;
        }

        // With the online toggle on, the start button sends a match request instead of starting
        // with the current group.
        if (OnLineToggle.isOn)
        {
            OnOnLinePlayerBtnClick();
            return;
        }

        // The count of placed icons, which equals the number of seated players, is checked against
        // the room's minimum before the start request is sent.
        if (mData.FriendList.Count >= mData.RoomInfo.roomSizeMin)
        {
            var groupData = new GameStartClientVo() { groupId = (int)Singleton<BaseModel>.Instance.groupId };
            NetMain.Instance.Send(WSMsgFactory.NetMsg(NewTcpMsgType.GROUP_GAME_START_REQUEST, JsonMapper.ToJson(groupData)));
        }
        else
        {
            MessageBoxExtension.ShowTip("还没有好友加入", 30, 1.5f);
        }
    }

    #endregion

    #region 邀请好友按钮
    private void OnFriendBtnClick()
    {
        // roomId is fixed at 0 because the invite targets the group, not a room.
        var shareModel = new ShareInfoModel();
        shareModel.gId = Singleton<BaseModel>.Instance.gameId;
        shareModel.groupId = Singleton<BaseModel>.Instance.groupId;
        shareModel.roomId = 0;
        shareModel.gameType = Singleton<BaseModel>.Instance.gameType;
        var data = new UI_CommonSharePannelData()
        {
            sharePosition = SharePosition.GAME,
            infoModel = shareModel
        };
        var panel = UIAdapter.GetUI<UI_GameLCommonSharePannel>(data);
        AlertExtension.Dialog(panel, alphaDuration: 1);
    }
    #endregion

    #endregion


    #region 面板基础操作逻辑
    protected override void InitHeader()
    {
        UIAdapter.UpdateHeader(PanelCfg,
        () => OnBackBtnClick(),
        () => OnMoreBtnClick(),
        true);
    }


    protected override void OnBackBtnClick()
    {
        OnCloseBtnClick();
    }
    /// <summary>
    /// Resets the canvas group to fully visible and clickable when the panel is hidden.
    /// </summary>
    protected override void OnHide()
    {
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
    }

    protected override void OnShow()
    {
        base.OnShow();
    }
    private void OnCloseBtnClick()
    {
        var Data = new UI_GameCommonDialogData();
        if (mData.RoomInfo != null)
        {
            // The title depends on whether more than two users are in the room. If no room info
            // has arrived yet, the dialog opens with the title left unset.
            Data.title = mData.RoomInfo.users.Count > 2 ? "游戏即将开始，是否退出该房间？ " : "正在等待好友，是否关闭该房间？";
        }
        Data.leftBtnText = "取消";
        Data.rightBtnText = "确认退出";
        var panel = UIAdapter.GetUI<UI_GameCommonDialog>(Data);
        AlertExtension.Dialog(panel, alphaDuration: 1);
        panel.CancelClickCall = () =>
        {

        };
        // Only confirming the dialog leaves; cancelling does nothing.
        panel.SureClickCall = () =>
        {
            onClosePanel();
        };
    }


    /// <summary>
    /// The leave-group request is queued before the game server connection is shut down. The page
    /// then jumps back by SkipNumber entries.
    /// </summary>
    private void onClosePanel()
    {
        MessageBoxExtension.ShowTip("离开约战", 30, 1.5f);
        UnityCallOtherPlatform.leaveChannel();
        var leaveMsg = new LeaveGroupRequestReq { groupId = Singleton<BaseModel>.Instance.groupId };
        var data = WSMsgFactory.NetMsg(NewTcpMsgType.LEAVE_GROUP_REQUEST, JsonMapper.ToJson(leaveMsg));
        NetMain.Instance.Send(data);
        Singleton<BaseModel>.Instance.HasInGame = false;
        MonoSingleton<NetMain>.Instance.ShutDownGameServer();

        UIAdapter.BackSkipTo(GetBackPageData(), mData.SkipNumber);
    }
    #endregion

    private void OnToggleValueChanged(bool isON)
    {
        Debug.Log("====================" + isON.ToString());
        // Before the first room update RoomInfo is null, and the group counts as not ready.
        bool isOk = (mData.RoomInfo != null && mData.RoomInfo.roomSizeMin <= mData.RoomInfo.users.Count);
        // The start button shows when the group is full enough or online matching is on; otherwise
        // the gray button shows.
        StartBtn.gameObject.SetActive(isOk | isON);
        StartGrayBtn.gameObject.SetActive(!isOk && !isON);
    }

    /// <summary>
    /// Asks the server to match the current group with online players.
    /// </summary>
    private void OnOnLinePlayerBtnClick()
    {
        GroupMatchRequestReq data = new GroupMatchRequestReq() { groupId = (int)Singleton<BaseModel>.Instance.groupId };

        string messageString = JsonMapper.ToJson(data);
        NetMain.Instance.Send(WSMsgFactory.NetMsg(NewTcpMsgType.GROUP_MATCH_REQUEST, messageString));
    }

    #region 加入房间操作
    /// <summary>
    /// 快速加入
    /// </summary>
    private void CreateSocketSucceedQuickJoin()
    {
        // Joins the room stored in BaseModel by its roomId, together with the user's id.
        string messageString = JsonMapper.ToJson(new JoinRoomReq() { userId = Singleton<BaseModel>.Instance.userId, roomId = (int)Singleton<BaseModel>.Instance.roomId });
        NetMain.Instance.Send(WSMsgFactory.NetMsg(NewTcpMsgType.JOIN_ROOM_REQUEST, messageString));
    }

    /// <summary>
    /// 好友对战加入
    /// </summary>
    private void CreateSocketSucceedFriendJoin()
    {
        // The CONNECT payload is built by hand as JSON carrying the token and the client version.
        var messageString = "{\"token\":\"" + Singleton<BaseModel>.Instance.norrovelUserId + "\",\"v\":\"" + Singleton<BaseModel>.Instance.version + "\"}";
        NetMain.Instance.Send(new BaseMsg(
          NewTcpMsgType.CONNECT, Singleton<BaseModel>.Instance.gameId, "", messageString));
    }

    public void ConnectSuccess(EventMessage msg)
    {
        // The checks go in priority order: an existing room id wins, then an existing group id,
        // and with neither a new group is created.
        if (Singleton<BaseModel>.Instance.roomId > 0)
        {
            CreateSocketSucceedQuickJoin();
            return;
        }
        if (Singleton<BaseModel>.Instance.groupId > 0)
        {
            Singleton<BaseModel>.Instance.isLastRoomOrGroup = false;
            var data = new JoinGroupRequestReq()
            {
                groupId = (int)Singleton<BaseModel>.Instance.groupId
            };
            NetMain.Instance.Send(WSMsgFactory.NetMsg(NewTcpMsgType.JOIN_GROUP_REQUEST, JsonMapper.ToJson(data)));
        }
        else
        {

            string messageString = "{}";
            NetMain.Instance.Send(WSMsgFactory.NetMsg(NewTcpMsgType.CREATE_GROUP_REQUEST, messageString));
        }
    }
    #endregion

    /// <summary>
    /// The IM panel is disposed for every game, and _gotoPlaying is set for every game. Only
    /// Running fetches game info, loads the duplicate scene, and then jumps to the loading-map
    /// page.
    /// </summary>
    private void CreateBilliard(EventMessage msg)
    {
        UIAdapter.Dispose(UI_IMFrameworkPanel.NAME);
        switch ((GameId)Singleton<BaseModel>.Instance.gameId)
        {
            case GameId.Running:
                Singleton<HomeHallModel>.Instance.FetchGameInfo(8, (data) =>
                {
                    MonoSingleton<LoadSceneHelper>.Instance.Load(SceneName.GameDuplicate, () =>
                    {

                        UIAdapter.JumpToPage(UI_LoadingMapPanel.NAME, false);
                    });
                });
                break;
        }
        _gotoPlaying = true;
    }

    private void SendGameMsg()
    {
        // The flag is set before sending so that a repeated room update cannot trigger a second
        // invite.
        mData.HasSend = true;
        // Builds a game-type chat message to the invited user's IM id, carrying the current game,
        // group and game type.
        var data = MonoSingleton<NetDataLogin>.Instance.CreateChatData(mData.CurUser.imId, ChatType.Game);
        var baseInfo = data.CurBaseInfo as GameInfo;
        baseInfo.CurGameId = Singleton<BaseModel>.Instance.gameId;
        baseInfo.CurGroupId = Singleton<BaseModel>.Instance.groupId;
        baseInfo.CurGameType = Singleton<BaseModel>.Instance.gameType;
        // Blacklisted users are not sent the invite; it is only cached and shown locally.
        if (Singleton<FriendModel>.Instance.BlackUserListed.Contains(mData.CurUser.id))
        {
            Singleton<SessionMessageModel>.Instance.SendMessage(data, isSend: false);
        }
        else
        {
            Singleton<SessionMessageModel>.Instance.SendMessage(data, isSend: true);
        }
    }

    /// <summary>
    /// Drops the serialized references when the base panel clears its components.
    /// </summary>
    protected override void ClearUIComponents()
    {
        CloseBtn = null;
        TitleText = null;

        BattleContent = null;
        Double = null;
        FirstPos = null;
        VS = null;
        VsWait = null;
        SecondPos = null;
        More = null;
        MySelf = null;
        VsWaitMore = null;
        MoreGroup = null;

        BottomContent = null;
        LookBattle = null;

        DownParent = null;

        OnlineGroup = null;
        OnLinePlayerBtn = null;
        OnLinePlayerBtnText = null;
        StartGrayBtn = null;
        StartBtn = null;
        FriendBtn = null;
    }

}
