/*
 * Runs the pre-game group lobby for the current game: it wires the buttons, connects through
 * NetMain, and on success either joins a room, joins a group or creates one, depending on the ids
 * held in BaseModel. Each SetFriendBattlePlayers event carries a GroupInfoRes, which is split into
 * seated players and observers and redrawn as icon elements. The icons sit either in the two-seat
 * layout (Double) or in the multi-seat layout (More). The start button sends a game start or a
 * group match request, depending on the online toggle, and a CreateGame event jumps to the play
 * page for that game. State is shared through mData (RoomInfo, FriendList, ObserveList, CurUser,
 * HasSend) and the BaseModel singleton. Closing always goes through onClosePanel, which sends the
 * leave request, shuts down the game server and navigates back.
 */
using DG.Tweening;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 约战UI界面
/// </summary>
public class UI_GameCommonGroupPanel : UIPanel
{
    #region 成员变量
    /// <summary>
    /// 窗体登记Key
    /// </summary>
    public const string NAME = "UI_GameCommonGroupPanel";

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
    public Text VsWaitMore;
    [SerializeField]
    public RectTransform SecondPos;
    [SerializeField]
    public RectTransform More;
    [SerializeField]
    public RectTransform OnlineGroup;
    [SerializeField]
    public Image MySelf;
    [SerializeField]
    public RectTransform MoreGroup;

    [SerializeField]
    public Text LookBattle;
    [SerializeField]
    public RectTransform DownParent;
    [SerializeField]
    public Image BottomContent;
    [SerializeField]
    public Button OnLinePlayerBtn;
    [SerializeField]
    public Toggle OnLineToggle;
    [SerializeField]
    public Text OnLinePlayerBtnText;
    [SerializeField]
    public Button StartBtn;
    [SerializeField]
    public Button StartGrayBtn;
    [SerializeField]
    public Button FriendBtn;
    /// <summary>
    /// UI组件管理类数据
    /// </summary>
    private UI_GameCommonGroupPanelData mPrivateData = null;

    /// <summary>
    /// 跳转标记
    /// </summary>
    private bool _gotoPlaying = false;

    /// <summary>
    /// 持有强类型数据
    /// </summary>
    public UI_GameCommonGroupPanelData mData
    {
        get
        {
            // Lazily creates an empty data object on first read, but only the setter also updates
            // the base mUIData, so a value made here is not registered with the base panel.
            return mPrivateData = mPrivateData ?? new UI_GameCommonGroupPanelData();
        }

        set
        {
            // Keeps the base panel's mUIData and the typed field pointing at the same object.
            mUIData = value;
            mPrivateData = value;
        }
    }

    #endregion 成员变量

    #region 窗体业务逻辑处理方法
    /// <summary>
    /// 初始化信息
    /// </summary>
    /// <param name="uiData"></param>
    protected override void InitUI(IUIData uiData = null)
    {
        // Falls back to a fresh data object when uiData is null or of another type, and assigns
        // through the setter so mUIData is updated too.
        mData = uiData as UI_GameCommonGroupPanelData ?? new UI_GameCommonGroupPanelData();

        #region 注册按钮事件
        CloseBtn.onClick.AddListener(OnCloseBtnClick);
        StartBtn.onClick.AddListener(OnStartBtnClick);
        StartGrayBtn.onClick.AddListener(OnStartBtnGrayClick);
        FriendBtn.onClick.AddListener(OnFriendBtnClick);
        OnLineToggle.onValueChanged.AddListener(OnToggleValueChanged);
        #endregion

        #region 组局准备
        // Passes CreateSocketSucceedFriendJoin and HandleFailed to NetMain.Hand; the first picks
        // the join or create request, and the second closes the panel.
        MonoSingleton<NetMain>.Instance.Hand(CreateSocketSucceedFriendJoin, HandleFailed);
        Singleton<ChatRoomCtrlImpl>.Instance.init();
        // gameId is used as a 1-based index into ConstData.GameName, so gameId 2 reads
        // GameName[1]; any id above the array length shows the placeholder title instead.
        TitleText.text = Singleton<BaseModel>.Instance.gameId > ConstData.GameName.Length ?
            "未定义游戏名字" : ConstData.GameName[Singleton<BaseModel>.Instance.gameId - 1];
        // Only MineSweeping and Billiard use the multi-seat layout; Gobang also hides the online
        // matching group.
        switch ((GameId)Singleton<BaseModel>.Instance.gameId)
        {
            case GameId.MineSweeping:
            case GameId.Billiard:
                mData.IsMultiplayer = true;
                break;
            case GameId.Gobang:
                OnlineGroup.Hide(); //五子棋不做匹配 
                mData.IsMultiplayer = false;
                break;
            default:
                mData.IsMultiplayer = false;
                break;
        }
        // Must run before any group info arrives, because InitFriend binds clicks and places icons
        // on the MoreGroup slots cloned here.
        SetBattleState(mData.IsMultiplayer);
        // On iPhone X class devices the title bar is set to height 176 and the bottom content is
        // moved up by 68 units.
        if (Singleton<GameCfg>.Instance.IsIphoneXDevice)
        {
            TitleText.transform.parent.rectTransform().SetSizeHeight(176);
            var pos = BottomContent.rectTransform().anchoredPosition;
            pos.y += 68;
            BottomContent.rectTransform().anchoredPosition = pos;
        }
        #endregion
        // Cleared again in onClosePanel when the player leaves.
        Singleton<BaseModel>.Instance.HasInGame = true;
    }

    /// <summary>
    /// Shows the error and then runs the full leave path, including the LEAVE_GROUP_REQUEST and the
    /// back navigation.
    /// </summary>
    private void HandleFailed(string error)
    {
        error.ShowTip(30,1.5f);
        Debug.LogError("连接失败 ： " + error);
        onClosePanel();
    }

    protected override void OnResume(IUIData uiData = null)
    {
    }

    public void SetBattleState(bool isMultiplayer)
    {
        mData.IsMultiplayer = isMultiplayer;
        if (isMultiplayer)
        {
            More.gameObject.SetActive(true);
            Double.gameObject.SetActive(false);
            switch ((GameId)Singleton<BaseModel>.Instance.gameId)
            {
                case GameId.MineSweeping:
                    // Produces five seat slots under MoreGroup: the existing template plus four
                    // clones.
                    CreateAllPlayerPos(5);
                    break;
                case GameId.Billiard:
                    CreateAllPlayerPos(3);
                    break;
                default:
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
    /// 3为台球最大人数 5为扫雷最大人数
    /// </summary>
    /// <param name="totale"></param>
    private void CreateAllPlayerPos(int totale)
    {
        // Child 0 is the template and counts as the first slot, so clones start at a = 1; for
        // example, totale 3 gives the template plus PosImg1 and PosImg2. Existing clones are never
        // removed, so a second call adds more.
        var posImg = MoreGroup.GetChild(0).gameObject;
        for (int a = 0; a < totale; a++)
        {
            if (a > 0)
            {
                GameObject cell = GameObject.Instantiate(posImg);
                cell.name = "PosImg" + a;
                cell.transform.SetParent(MoreGroup.transform, false);
            }
        }
    }

    /// <summary>
    /// The stored user gets a one-time game invite chat message when the next group info arrives
    /// (see SetFriendBattlePlayers).
    /// </summary>
    public void IMEnter(UserVO user)
    {
        mData.CurUser = user;
    }

    /// <summary>
    /// 注册界面关注的消息
    /// </summary>
    protected override void RegisterUIEvent()
    {
        // Each listener added here is removed in OnDestroy; the two lists must stay paired.
        MsgMgr.AddListener(UIEventID.SetFriendBattlePlayers, SetFriendBattlePlayers);    //显示勾选玩家
        MsgMgr.AddListener(UIEventID.CreateGame, CreateBilliard);
        MsgMgr.AddListener(UIEventID.JOIN_GROUP_FAIL, JoinGroupFail);
    }

    private void OnGroupINfo(EventMessage msg)
    {
    }

    protected override void OnUpdate()
    {
    }

    private void OnDestroy()
    {
        MsgMgr.RemoveListener(UIEventID.SetFriendBattlePlayers, SetFriendBattlePlayers);    //显示勾选玩家
        MsgMgr.RemoveListener(UIEventID.CreateGame, CreateBilliard);
        MsgMgr.RemoveListener(UIEventID.JOIN_GROUP_FAIL, JoinGroupFail);
    }

    private void JoinGroupFail(EventMessage msg)
    {
        onClosePanel();
    }

    /// <summary>
    /// 根据房间信息 显示当前玩家
    /// </summary>
    /// <param name="msg"></param>
    private void SetFriendBattlePlayers(EventMessage msg)
    {
        GroupInfoRes groupInfoRes = (GroupInfoRes)msg.Params[0];
        // HasSend is set inside SendGameMsg, so the invite goes out only once per data object, on
        // the first group info after CurUser is set.
        if (mData.CurUser != null && !mData.HasSend)
        {
            SendGameMsg();
        }
        mData.RoomInfo = groupInfoRes;
        List<UsersData> friends = new List<UsersData>();
        List<UsersData> observes = new List<UsersData>();

        // Users are split by list position: the first roomSizeMax users are seated and the rest
        // watch. For example, roomSizeMax 2 with 5 users gives 2 players and 3 observers.
        for (int a = 0; a < groupInfoRes.users.Count; a++)
        {
            if (a < groupInfoRes.roomSizeMax) friends.Add(groupInfoRes.users[a]);
            else observes.Add(groupInfoRes.users[a]);
        }
        InitFriendAndObserve(friends, observes);
    }

    /// <summary>
    /// 初始化组局玩家 和观众数据
    /// </summary>
    /// <param name="friends"></param>
    /// <param name="Observes"></param>
    public void InitFriendAndObserve(List<UsersData> friends = null, List<UsersData> Observes = null)
    {
        InitFriend(friends);
        InitObserve(Observes);
    }

    /// <summary>
    /// 初始化组局玩家
    /// </summary>
    /// <param name="friends"></param>
    public void InitFriend(List<UsersData> friends = null)
    {
        // Every seat starts with the invite handler; in two-seat mode the handler is removed once
        // a second player fills the seat.
        if (mData.IsMultiplayer)
        {
            for (int i = 0; i < MoreGroup.childCount; i++)
            {
                EventTriggerListener.Get(MoreGroup.GetChild(i).gameObject).onClick = OnFriendBtnClick;
            }
        }
        else
        {
            EventTriggerListener.Get(SecondPos.gameObject).onClick = OnFriendBtnClick;
        }
        // 1. 清理数据
        for (int a = 0; a < mData.FriendList.Count; a++)
        {
            mData.FriendList[a].DeleteIconElement();
        }
        mData.FriendList.Clear();

        // 2. 装备数据
        if (mData.IsMultiplayer)
        {
            // Shows the empty-seat placeholder (child 0) in every slot; the loop below hides it in
            // each slot that receives a player.
            for (int i = 0; i < MoreGroup.childCount; i++)
            {
                MoreGroup.GetChild(i).GetChild(0).Show();
            }
            // The waiting label stays visible while fewer than two players are seated.
            VsWaitMore.gameObject.SetActive(friends.Count < 2);
        }
        else
        {
            FirstPos.GetChild(0).Show();
            SecondPos.GetChild(0).Show();
            VS.gameObject.SetActive(friends.Count >= 2);
            VsWait.gameObject.SetActive(friends.Count < 2);
        }
        // With the online toggle off, start is enabled only when the seated count reaches
        // roomSizeMin; with it on, the buttons are left as OnToggleValueChanged set them.
        if (!OnLineToggle.isOn)
        {
            bool isOk = mData.RoomInfo.roomSizeMin <= friends.Count;
            StartBtn.gameObject.SetActive(isOk);
            StartGrayBtn.gameObject.SetActive(!isOk);
        }

        // In multi-seat mode, player 0 goes to the large MySelf spot and player a goes to
        // MoreGroup child a-1. For example, 3 players fill MySelf, slot 0 and slot 1.
        for (int a = 0; a < friends.Count; a++)
        {
            if (mData.IsMultiplayer)
            {
                Transform pos;
                if (a == 0)
                    pos = MySelf.transform;
                else
                    pos = MoreGroup.GetChild(a - 1);
                UI_GameGroupIconElement element = UI_GameGroupIconElement.Create(friends[a], pos, false);
                if (a == 0)
                {
                    element.transform.rectTransform().sizeDelta = new Vector2(160, 160);
                    element.NameText.fontSize = 36;
                }
                else
                {
                    element.transform.rectTransform().sizeDelta = new Vector2(112, 112);
                    element.NameText.fontSize = 24;
                    MoreGroup.GetChild(a - 1).GetChild(0).Hide();
                }
                mData.FriendList.Add(element);
            }
            else
            {
                // Once a second player is present, the second seat stops opening the invite
                // dialog.
                if (a > 0) EventTriggerListener.Get(SecondPos.gameObject).onClick = null;
                UI_GameGroupIconElement element = UI_GameGroupIconElement.Create(friends[a], a == 0 ? FirstPos : SecondPos, false);
                element.transform.rectTransform().sizeDelta = new Vector2(160, 160);
                element.NameText.fontSize = 36;
                mData.FriendList.Add(element);
                if (a == 0)
                    FirstPos.GetChild(0).Hide();
                else
                    SecondPos.GetChild(0).Hide();
            }
        }
        // Rebuilds the layout of the More container after its icons change.
        this.RefreshLayout(More.transform);//刷新位置
    }

    /// <summary>
    /// 初始化观众
    /// </summary>
    /// <param name="Observes"></param>
    public void InitObserve(List<UsersData> Observes = null)
    {
        if (mData.ObserveList != null)
        {
            for (int a = 0; a < mData.ObserveList.Count; a++)
            {
                mData.ObserveList[a].DeleteIconElement();
            }
            mData.ObserveList.Clear();
        }
        // With no observers the label is hidden and the cleared list stays empty.
        if (Observes == null || Observes.Count == 0) { LookBattle.Hide(); return; }

        for (int a = 0; a < Observes.Count; a++)
        {
            UI_GameGroupIconElement element = UI_GameGroupIconElement.Create(Observes[a], DownParent, false);
            // Observer icons are shown small (52 by 52) under DownParent.
            element.transform.rectTransform().sizeDelta = new Vector2(52, 52);
            mData.ObserveList.Add(element);
        }

        LookBattle.Show();
        // For example, three observers show the label 观战席(3).
        LookBattle.text = $"观战席({mData.ObserveList.Count})";
    }

    /// <summary>
    /// 点击准备置灰按钮事件
    /// </summary>
    private void OnStartBtnGrayClick()
    {
        "人数不足，无法开始……".ShowTip(30,1.5f);
    }

    /// <summary>
    /// 点击准备按钮事件
    /// </summary>
    private void OnStartBtnClick()
    {
        // With the online toggle on, the start button asks for matching instead of starting the
        // game.
        if (OnLineToggle.isOn)
        {
            OnOnLinePlayerBtnClick();
        }
        else
        {
            // Rechecks the seated count against roomSizeMin before sending GAME_START_REQUEST for
            // the current groupId.
            if (mData.FriendList.Count >= mData.RoomInfo.roomSizeMin)
            {
                GameStartClientVo gameStartReq = new GameStartClientVo
                {
                    groupId = (int)Singleton<BaseModel>.Instance.groupId,
                };

                MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("GAME_START_REQUEST", JsonMapper.ToJson(gameStartReq)));
            }
            else
            {
                "还没有好友加入".ShowTip(30,1.5f);
            }
        }

    }

    /// <summary>
    /// 点击邀请好友按钮事件
    /// </summary>
    private void OnFriendBtnClick()
    {
        // The invite refers to the group only, so roomId is 0; the share panel is opened as a
        // dialog at the GAME share position.
        ShareInfoModel shareData = new ShareInfoModel()
        {
            gId = Singleton<BaseModel>.Instance.gameId,
            groupId = Singleton<BaseModel>.Instance.groupId,
            roomId = 0,
            gameType = Singleton<BaseModel>.Instance.gameType
        };
        UI_CommonSharePannel commonSharePannel = UIAdapter.GetUI<UI_CommonSharePannel>(new UI_CommonSharePannelData() { sharePosition = SharePosition.GAME, infoModel = shareData });
        commonSharePannel.Dialog();
    }

    /// <summary>
    /// 初始化title
    /// </summary>
    protected override void InitHeader()
    {
        // The header's back button is routed to OnBackBtnClick, which shows the same confirm
        // dialog as the close button.
        UIAdapter.UpdateHeader(PanelCfg, this.OnBackBtnClick, OnMoreBtnClick, true);
    }

    /// <summary>
    /// 点击back按钮事件
    /// </summary>
    protected override void OnBackBtnClick()
    {
        OnCloseBtnClick();
    }

    protected override void OnHide()
    {
        // Restores full opacity and input blocking on the canvas group when the panel is hidden.
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
    }

    /// <summary>
    /// 点击Close按钮
    /// </summary>
    private void OnCloseBtnClick()
    {
        // More than two users in the room selects the "game starting" wording; a null RoomInfo
        // makes the comparison false and selects the waiting wording.
        string title = mData.RoomInfo?.users.Count > 2 ? "游戏即将开始，是否退出该房间？ " : "正在等待好友，是否关闭该房间？";
        UI_GameCommonDialog gameCommonDialog = UIAdapter.GetUI<UI_GameCommonDialog>(new UI_GameCommonDialogData()
        {
            title = title,
            leftBtnText = "取消",
            rightBtnText = "确认退出",
        });
        gameCommonDialog.Dialog();
        gameCommonDialog.CancelClickCall = () => { };
        // Only the confirm button leaves the group; cancel just closes the dialog.
        gameCommonDialog.SureClickCall = () =>
        {
            onClosePanel();
        };
    }

    /// <summary>
    /// 离开游戏，退出界面
    /// </summary>
    private void onClosePanel()
    {
        "离开约战".ShowTip(30, 1.5f);
        // Leaves the channel, then sends the leave request while the connection is still up,
        // clears HasInGame, and only then shuts down the game server.
        UnityCallOtherPlatform.leaveChannel();
        // 发送房间离开请求
        LeaveGroupRequestReq req = new LeaveGroupRequestReq();
        req.groupId = Singleton<BaseModel>.Instance.groupId;
        MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("LEAVE_GROUP_REQUEST", JsonMapper.ToJson(req)));
        Singleton<BaseModel>.Instance.HasInGame = false;
        MonoSingleton<NetMain>.Instance.ShutDownGameServer();
        //返回界面
        UIAdapter.BackSkipTo(GetBackPageData(), mData.SkipNumber, true, true);
    }

    /// <summary>
    /// ToggleValue值的变化
    /// </summary>
    /// <param name="isON"></param>
    private void OnToggleValueChanged(bool isON)
    {
        Debug.Log("====================" + isON);
        // Before the first group info arrives RoomInfo is null, and the group counts as not ready.
        bool isOk = mData.RoomInfo != null && mData.RoomInfo.roomSizeMin <= mData.RoomInfo.users.Count;
        // Start shows when the group is ready or matching is on; the gray button shows only when
        // neither holds. For example, roomSizeMin 2 with 1 user shows gray with the toggle off and
        // start with it on.
        StartBtn.gameObject.SetActive(isOk | isON);
        StartGrayBtn.gameObject.SetActive(!isOk && !isON);
    }

    private void OnOnLinePlayerBtnClick()
    {
        // Asks the server to match the current group, identified by groupId.
        string msg = JsonMapper.ToJson(new GroupMatchRequestReq()
        {
            groupId = (int)Singleton<BaseModel>.Instance.groupId
        });
        MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("GROUP_MATCH_REQUEST", msg));
    }

    /// <summary>
    /// 连接成功，快速加入房间
    /// </summary>
    private void CreateSocketSucceedQuickJoin()
    {
        // When the flag is set, room info for the existing room is requested and the flag is
        // cleared; otherwise the room is joined by roomId.
        if (Singleton<BaseModel>.Instance.isLastRoomOrGroup)
        {
            MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("ROOM_INFO_REQUEST", "{}"));
            Singleton<BaseModel>.Instance.isLastRoomOrGroup = false;
        }
        else
        {
            var joinRoomReq = new JoinRoomReq
            {
                userId = Singleton<BaseModel>.Instance.userId,
                roomId = (int)Singleton<BaseModel>.Instance.roomId
            };
            MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("JOIN_ROOM_REQUEST", JsonMapper.ToJson(joinRoomReq)));
        }
    }

    /// <summary>
    /// 连接成功，加入好友约战
    /// </summary>
    private void CreateSocketSucceedFriendJoin()
    {
        // Priority is roomId, then groupId, then creating a new group when neither id is positive.
        if (Singleton<BaseModel>.Instance.roomId > 0)
        {
            CreateSocketSucceedQuickJoin();
        }
        else if (Singleton<BaseModel>.Instance.groupId > 0)
        {
            // Clears the flag so that a later quick join does not request room info for an old
            // room.
            Singleton<BaseModel>.Instance.isLastRoomOrGroup = false;
            var joinGroupReq = new JoinGroupRequestReq
            {
                groupId = (int)Singleton<BaseModel>.Instance.groupId
            };
            MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("JOIN_GROUP_REQUEST", JsonMapper.ToJson(joinGroupReq)));
        }
        else
        {
            MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("CREATE_GROUP_REQUEST", "{}"));
        }
    }

    /// <summary>
    /// 跳转到PlayingPanel界面（四个游戏的房间）
    /// </summary>
    /// <param name="msg"></param>
    private void CreateBilliard(EventMessage msg)
    {
        // Disposes the IM framework panel before jumping to the play page.
        UIAdapter.Dispose("UI_IMFrameworkPanel");//关闭最外层聊天界面
        switch ((GameId)Singleton<BaseModel>.Instance.gameId)
        {
            case GameId.Billiard:
                // Billiard, Gobang and Jungle read Params[0] as a RoomInfoRes; the MineSweeping
                // case does not use the message.
                BilliardMapManager.CreateBilliardGame((RoomInfoRes)msg.Params[0]);
                break;
            case GameId.MineSweeping:
                UIAdapter.JumpToPage("UI_MinePlayPanel");
                break;
            case GameId.Gobang:
                var panel = UIAdapter.JumpToPage("UI_CommonPlayingPanel") as UI_CommonPlayingPanel;
                panel.UpdatePlayersAndObservers(Singleton<GobangModel>.Instance.GetAllPlayer(), Singleton<GobangModel>.Instance.GetAllObservers());
                var roomInfo = (RoomInfoRes)msg.Params[0];
                panel.SetGameStatus(roomInfo);
                break;
            case GameId.Jungle:
                var panel2 = UIAdapter.JumpToPage("UI_CommonPlayingPanel") as UI_CommonPlayingPanel;
                panel2.UpdatePlayersAndObservers(Singleton<Game.Beast.JungleModel>.Instance.GetAllPlayer(), Singleton<Game.Beast.JungleModel>.Instance.GetAllObservers());
                var roomInfo2 = (RoomInfoRes)msg.Params[0];
                panel2.SetGameStatus(roomInfo2);
                break;
        }
        _gotoPlaying = true;
    }

    /// <summary>
    /// 发送消息
    /// </summary>
    private void SendGameMsg()
    {
        // Set before sending, so that further group info events skip SendGameMsg.
        mData.HasSend = true;
        // Builds game chat data addressed to the invited user's imId, then fills its GameInfo with
        // the game id, group id, game type and gameFromType 2.
        var tinmdata = MonoSingleton<NetDataLogin>.Instance.CreateChatData(mData.CurUser.imId, ChatType.Game);
        (tinmdata.CurBaseInfo as GameInfo).CurGameId = Singleton<BaseModel>.Instance.gameId;
        (tinmdata.CurBaseInfo as GameInfo).CurGroupId = Singleton<BaseModel>.Instance.groupId;
        (tinmdata.CurBaseInfo as GameInfo).CurGameType = Singleton<BaseModel>.Instance.gameType;
        (tinmdata.CurBaseInfo as GameInfo).gameFromType = 2;
        // Users in BlackUserListed get false as the second SendMessage argument; all others get
        // true.
        if (Singleton<FriendModel>.Instance.BlackUserListed.Contains(mData.CurUser.id))
            Singleton<SessionMessageModel>.Instance.SendMessage(tinmdata, false, false);
        else
            Singleton<SessionMessageModel>.Instance.SendMessage(tinmdata, true, false);
    }

    /// <summary>
    /// 释放资源时，置空变量
    /// </summary>
    protected override void ClearUIComponents()
    {
        // Drops the serialized references when the panel's resources are released.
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
        MoreGroup = null;

        LookBattle = null;
        DownParent = null;

        BottomContent = null;
        OnLinePlayerBtn = null;
        OnLinePlayerBtnText = null;
        StartBtn = null;
        FriendBtn = null;

    }
    #endregion 窗体业务逻辑处理方法

}
