/*
 * Runs the landscape ready screen before a match. Init forces landscape and stores the game id in
 * BaseModel, then opens a loading dialog whose callback reveals and skins the buttons. When
 * entered from a scheme, that callback also replays the stored gameType as a quick (1) or friend
 * (2) click. Each click stores gameType and opens a connection, through ModelHandle for
 * SnowballFight or NetMain's Hand otherwise. ConnectSuccess then chooses to join, match, create a
 * room or join or create a group. Replies arrive as ModelHandle observers or as MsgMgr events
 * (non-SnowballFight only), and every failure, disconnect or notice ends in OnBackBtnClick, which
 * quits the game.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class UI_CommonReadyLandscapePanel : UIPanel, IViewState
{
    /// <summary>
    /// Set in InitUI and EnterFromScheme and cleared in OnClose. OnFinishLoaded reads it to decide
    /// whether to start automatically. Because InitUI sets it true, each fresh open starts the
    /// stored gameType once loading ends.
    /// </summary>
    private bool isEnterFromScheme = false;
    /// <summary>
    /// Invite target stored by IMEnter. While it is non-null, a game chat message goes to this user
    /// once a room is known, from SetFriendBattlePlayers or RoomInfo.
    /// </summary>
    private UserVO userInfo;

    /// <summary>
    /// Guards SendGameMsg so the invite goes out at most once. SendGameMsg sets it true and nothing
    /// in this class resets it.
    /// </summary>
    public bool HasSend = false;

    /// <summary>
    /// Looked up in OnFinishLoaded for the current game id. It supplies the story text and the rule
    /// text that OnRuleClick opens.
    /// </summary>
    HomeGameData GameData = null;
    
    #region UI组件

    [SerializeField] public Image Bg;
    [SerializeField] public Button FriendBtn;
    
    [SerializeField] public Text FriendBtnText;
    
    [SerializeField] public Button QuickBtn;
    
    [SerializeField] public Text QuickBtnText;

    [SerializeField] public RectTransform ButtonParent;
    [SerializeField] public RectTransform TitleContent;
    [SerializeField] public Button CloseBtn;
    [SerializeField] public Button Rule;

    [SerializeField] public Text StroyText;
    /// <summary>
    /// Overlay that also acts as an in-flight flag. While it is active, both start buttons ignore
    /// clicks, so a second connect cannot begin before the first one answers.
    /// </summary>
    [SerializeField] public GameObject Waiting;

    #endregion

    public const string NAME = "UI_CommonReadyLandscapePanel";

    UI_CommonReadyPanelData mPrivateData;

    ViewStateReceiver ViewStateReceiver;

    /// <summary>
    /// The getter creates empty data on first read. The setter also writes the base mUIData so both
    /// fields hold the same object.
    /// </summary>
    public UI_CommonReadyPanelData mData
    {
        get
        {
            var tmpData = mPrivateData;
            if (tmpData == null)
            {
                mPrivateData = tmpData = new UI_CommonReadyPanelData();
            }
            return tmpData;
        }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }

    /// <summary>
    /// mData must be assigned before SetGameType, which writes mData.CurGameType. SetGameType must
    /// run before RegisterResMsg, because UseUdpNet reads the stored gameId to decide whether
    /// MsgMgr listeners are added.
    /// </summary>
    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_CommonReadyPanelData ?? new UI_CommonReadyPanelData();
        FriendBtn.onClick.AddListener(OnFriendBtnClick);
        QuickBtn.onClick.AddListener(OnQuickBtnClick);
        CloseBtn.onClick.AddListener(OnBackBtnClick);
        Rule.onClick.AddListener(OnRuleClick);
        ViewStateReceiver = new ViewStateReceiver();
        AppUtils.SetLandscape();
        SetGameType(mData.CurGameType);
        ButtonParent.ScaleByScreenOrientation();
        CloseBtn.ScaleByScreenOrientation();
        Rule.ScaleByScreenOrientation();
        
        isEnterFromScheme = true;

        // Showing the overlay before the loading dialog blocks the start buttons until
        // OnFinishLoaded hides it.
        ShowPanelWaiting();
        StartCoroutine(CheckDownloadState());
        Rule.Hide();
        StroyText.ScaleByScreenOrientation();
        StroyText.Hide();
        
        RegisterResMsg();
    }

    /// <summary>
    /// 是否是JAVA游戏
    /// </summary>
    /// <returns></returns>
    bool UseUdpNet()
    {
        // True only for SnowballFight. It selects ModelHandle messages over NetMain/WSMsgFactory
        // messages in ConnectSuccess, and it controls MsgMgr registration and removal.
        return Singleton<BaseModel>.Instance.gameId == (int) GameId.SnowballFight;
    }

    void ShowPanelWaiting()
    {
        if (Waiting)
        {
            Waiting.SetActive(true);
        }
    }

    void HidePanelWaiting()
    {
        if (Waiting)
        {
            Waiting.SetActive(false);
        }
    }

    /// <summary>
    /// Waits one frame, then opens the loading dialog with NoScene and OnFinishLoaded as its finish
    /// callback.
    /// </summary>
    IEnumerator CheckDownloadState()
    {
        yield return null;
        {
            AlertExtension.Dialog(UIAdapter.GetUI<UI_LoadingMapPanel>(new UI_LoadingMapPanelData()
            {
                _GameScenes = GameScenes.NoScene,
                _finishLoadBack = OnFinishLoaded

            }), 1.0f);
        }
    }

    
    /// <summary>
    /// Any exception here, from sprite loading or the automatic start, quits through CloseAndQuit.
    /// </summary>
    void OnFinishLoaded()
    {
        try
        {
            ButtonParent.gameObject.SetActive(true);   
            // The overlay must be hidden before EnterFromScheme. The click handlers return early
            // while Waiting is active, so the automatic start would otherwise do nothing.
            HidePanelWaiting();
            if (isEnterFromScheme)
            {
                EnterFromScheme();
            }

            GameData = Singleton<HomeHallModel>.Instance.GetGameDataById((GameId)Singleton<BaseModel>.Instance.gameId);

            switch ((GameId) Singleton<BaseModel>.Instance.gameId)
            {
                //追赶跑
                case GameId.Running:
                    // Running reskins only when its GameData was found. SnowballFight reskins
                    // unconditionally, and every other id keeps the prefab sprites.
                    if (GameData != null)
                    {
                        Rule.Hide();
                        StroyText.Hide();
                       
                        StroyText.text = GameData.preDesc ?? "";
                        Rule.GetComponent<Image>().sprite = ResLoader.Load<Sprite>("UI/Game/Running/AB/Vampire/but_guize");
                        //setScene
                        Bg.sprite = ResLoader.Load<Sprite>("UI/Game/Running/AB/Vampire/bj");
                        FriendBtn.GetComponent<Image>().sprite = ResLoader.Load<Sprite>("UI/Game/Running/AB/Vampire/but_kuaisukaishi");
                        QuickBtn.GetComponent<Image>().sprite = ResLoader.Load<Sprite>("UI/Game/Running/AB/Vampire/but_zhunbeikaishi");
                        
                    }
                    break;
                case GameId.SnowballFight:
                    Rule.Hide();
                    StroyText.Hide();
                    Bg.sprite = ResLoader.Load<Sprite>("UI/Game/PublicNewGame/AB/readybg");
                    
                    FriendBtn.GetComponent<Image>().sprite = ResLoader.Load<Sprite>("UI/Game/SnowballFight/AB/but_yuezhan");
                    QuickBtn.GetComponent<Image>().sprite = ResLoader.Load<Sprite>("UI/Game/SnowballFight/AB/but_pipei");
                    break;
                default:
                    break;
            }
            // Resizes both buttons to their current sprite's pixel size for every game id, so
            // swapped sprites keep their own proportions.
            FriendBtn.GetComponent<Image>().SetNativeSize();
            QuickBtn.GetComponent<Image>().SetNativeSize();
            CloseBtn.GetComponent<Image>().sprite = ResLoader.Load<Sprite>("UI/Game/PublicNewGame/AB/but_fanhui");

        }
        catch (System.Exception)
        {
            CloseAndQuit();
        }
    }

    /// <summary>
    /// SnowballFight leaves through GameMananger.ExitGame. Every other game id uses
    /// BaseNewGamePanel.QuitNewGame.
    /// </summary>
    void CloseAndQuit()
    {
        if (Singleton<BaseModel>.Instance.gameId == (int) GameId.SnowballFight)
        {
            Singleton<GameMananger>.Instance.ExitGame();
        }
        else
        {
            BaseNewGamePanel.QuitNewGame();
        }
    }

    protected override void InitHeader()
    {
        UIAdapter.UpdateHeader(PanelCfg, OnBackBtnClick, OnMoreBtnClick);
    }

    void OnBackClick()
    {
    }

    /// <summary>
    /// Shared exit path for the close button and for every failure handler below. It clears both
    /// the panel overlay and the message-box waiting indicator before quitting.
    /// </summary>
    protected override void OnBackBtnClick()
    {
        HidePanelWaiting();
        MessageBoxExtension.ShowWaiting(this, false);
        CloseAndQuit();
    }

    protected override void RegisterUIEvent()
    {
    }

    /// <summary>
    /// Shows GameData.ruleDesc, so it depends on OnFinishLoaded having found GameData.
    /// </summary>
    void OnRuleClick()
    {
        
        //规则
        UI_GameRule.Create(transform, GameData.ruleDesc);

    }

    protected override void OnUpdate()
    {
        
    }

    void OnDestroy()
    {
        // Reports destruction to the receiver that InitUI created and GetStateReceiver exposes.
        GetStateReceiver().OnStateChange(this,ViewStateReceiver.State.DESTROY);
    }
  

    /// <summary>
    /// gameType 2 makes ConnectSuccess create a room or group instead of matching. The early
    /// returns leave gameType and the overlay unchanged.
    /// </summary>
    void OnFriendBtnClick()
    {
        if (!Util.NewAvailable)
        {
            MessageBoxExtension.ShowTip("没有连接网络", 30, 1.5f);
            return;
        }

        if (Waiting.active)
        {
            return;
        }

        Singleton<BaseModel>.Instance.gameType = 2;
        if (Singleton<BaseModel>.Instance.gameId == (int) GameId.SnowballFight)
        {
            ModelHandle.GetInstance()
            .SendData<Connect>(
            NewGameNetCode.CONNECT,
            new Connect 
            {
                Token = Singleton<BaseModel>.Instance.norrovelUserId,
                ConnectType = ConnectType.C1
            });
        }
        else
        {
            // On success, CreateSocketSucceedFriendJoin sends CONNECT. On failure, HandleFailed
            // backs out.
            MonoSingleton<NetMain>.Instance.Hand(CreateSocketSucceedFriendJoin, HandleFailed);
        }

        ShowPanelWaiting();
        
    }

    void CreateSocketSucceedFriendJoin()
    {
        // The CONNECT body is JSON built by concatenation from token and version, and it carries
        // no gid, unlike CreateSocketSucceed.
        MonoSingleton<NetMain>.Instance.Send(new BaseMsg(NewTcpMsgType.CONNECT, Singleton<BaseModel>.Instance.gameId, "",
                "{\"token\":\"" + Singleton<BaseModel>.Instance.norrovelUserId + "\",\"v\":\"" +
                Singleton<BaseModel>.Instance.version + "\"}"));
    }

    /// <summary>
    /// Mirrors OnFriendBtnClick, but stores gameType 1, which makes ConnectSuccess request
    /// matching.
    /// </summary>
    void OnQuickBtnClick()
    {
        if (!Util.NewAvailable)
        {
            MessageBoxExtension.ShowTip("没有连接网络", 30, 1.5f);
            return;
        }

        if (Waiting.active)
        {
            return;
        }

        Singleton<BaseModel>.Instance.gameType = 1;
        if (Singleton<BaseModel>.Instance.gameId == (int) GameId.SnowballFight)
        {
           ModelHandle.GetInstance()
            .SendData<Connect>(
            NewGameNetCode.CONNECT,
            new Connect 
            {
                Token = Singleton<BaseModel>.Instance.norrovelUserId,
                ConnectType = ConnectType.C1
            });
        }
        else
        {
            MonoSingleton<NetMain>.Instance.Hand(CreateSocketSucceed, HandleFailed);
        }

        ShowPanelWaiting();
    }

    /// <summary>
    /// Shows a tip, logs the error text, then quits through OnBackBtnClick.
    /// </summary>
    void HandleFailed(string error)
    {
        MessageBoxExtension.ShowTip("连接失败", 30, 1.5f);
        UnityEngine.Debug.LogError("连接失败 ： " + error);
        HidePanelWaiting();
        OnBackBtnClick();
    }

    /// <summary>
    /// Writes both the panel data and the global BaseModel.gameId. The rest of this class reads
    /// only the global value.
    /// </summary>
    public void SetGameType(GameId gameType)
    {
        mData.CurGameType = gameType;
        Singleton<BaseModel>.Instance.gameId = (int) gameType;
    }

    /// <summary>
    /// 战斗连接成功后的首次连接
    /// 如果battle重连，以battle作为连接依据
    /// </summary>
    void CreateSocketSucceed()
    {
        // Sends CONNECT only when the numeric gameId is at least SnowballFight's value, and adds
        // gid to the body. For smaller ids this callback sends nothing.
        if (Singleton<BaseModel>.Instance.gameId >= (int) GameId.SnowballFight)
        {
            MonoSingleton<NetMain>.Instance.Send(new BaseMsg(NewTcpMsgType.CONNECT, Singleton<BaseModel>.Instance.gameId,
                    "",
                    "{\"token\":\"" + Singleton<BaseModel>.Instance.norrovelUserId + "\",\"v\":\"" +
                    Singleton<BaseModel>.Instance.version + "\",\"gid\":\"" + Singleton<BaseModel>.Instance.gameId +
                    "\"}"));
        }
    }

    /// <summary>
    /// SysBreak, JoinRoomFail, ConnectFail and JoinGroupFail each ignore the message and back out.
    /// </summary>
    public void SysBreak(EventMessage msg)
    {
        OnBackBtnClick();
    }

    public void JoinRoomFail(EventMessage msg)
    {
        OnBackBtnClick();
    }

    void ConnectFail(EventMessage msg)
    {
        OnBackBtnClick();
    }

    void JoinGroupFail(EventMessage msg)
    {
        OnBackBtnClick();
    }
    
    

    /// <summary>
    /// Also called with null from UpdateStatus, so it must not read msg. A positive roomId always
    /// means joining that room, whatever gameType is. Example: roomId 0, gameType 2, not
    /// SnowballFight, groupId 5: isLastRoomOrGroup becomes false and JOIN_GROUP_REQUEST carries
    /// groupId 5.
    /// </summary>
    public void ConnectSuccess(EventMessage msg)
    {
        Debug.Log("ConnectSuccess");
        if (Singleton<BaseModel>.Instance.roomId > 0)
        {
            if (UseUdpNet())
            {
                var request = new JoinRoomRequest();
                request.Gid = Singleton<BaseModel>.Instance.gameId;
                request.RoomId = Singleton<BaseModel>.Instance.roomId;
                ModelHandle.GetInstance().SendData<JoinRoomRequest>(NewGameNetCode.JOIN_ROOM_REQUEST, request);
            }
            else
            {
                var joinRoomReq = new JoinRoomReq();
                joinRoomReq.userId = Singleton<BaseModel>.Instance.userId;
                // JoinRoomReq takes an int, so roomId is cast down here.
                joinRoomReq.roomId = (int) Singleton<BaseModel>.Instance.roomId;
                string roomJsonData = LitJson.JsonMapper.ToJson(joinRoomReq);

                MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg(NewTcpMsgType.JOIN_ROOM_REQUEST, roomJsonData));
            }
        }
        else
        {
            if (Singleton<BaseModel>.Instance.gameType == 1)
            {
                if (UseUdpNet())
                {
                    ModelHandle.GetInstance().SendData<NorrovelInt32>(
                        NewGameNetCode.MATCH_ROOM_REQUEST,
                        new NorrovelInt32 {Data = Singleton<BaseModel>.Instance.gameId});
                }
                else
                {
                    MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg(NewTcpMsgType.MATCH_ROOM_REQUEST, "{}"));
                }
            }
            else
            {
                if (UseUdpNet())
                {
                    ModelHandle.GetInstance().SendData<NorrovelInt32>(
                        NewGameNetCode.CREATE_ROOM_REQUEST,
                        new NorrovelInt32 {Data = Singleton<BaseModel>.Instance.gameId}
                    );
                }
                else
                {
                    if (Singleton<BaseModel>.Instance.groupId > 0)
                    {
                        Singleton<BaseModel>.Instance.isLastRoomOrGroup = false;
                        JoinGroupRequestReq joinGroupRequestReq = new JoinGroupRequestReq();
                        joinGroupRequestReq.groupId = (int) Singleton<BaseModel>.Instance.groupId;
                        MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg(NewTcpMsgType.JOIN_GROUP_REQUEST,
                            LitJson.JsonMapper.ToJson(joinGroupRequestReq)));
                    }
                    else
                    {
                        MonoSingleton<NetMain>.Instance.Send(
                            WSMsgFactory.NetMsg(NewTcpMsgType.CREATE_GROUP_REQUEST, "{}"));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Checks the network first. A gameType other than 1 or 2 starts nothing and leaves the buttons
    /// to the user.
    /// </summary>
    public void EnterFromScheme()
    {
        isEnterFromScheme = true;
        
        if (!Util.NewAvailable)
        {
            MessageBoxExtension.ShowTip("没有连接网络", 30, 1.5f);
            return;
        }

        if(Singleton<BaseModel>.Instance.gameType == 1)
        {
            OnQuickBtnClick();
        }
        else if(Singleton<BaseModel>.Instance.gameType == 2)
        {
            OnFriendBtnClick();
        }
    }

    /// <summary>
    /// Removes the MsgMgr listeners that RegisterResMsg added, under the same UseUdpNet test. The
    /// pairing holds only while gameId is unchanged since registration.
    /// </summary>
    protected override void OnClose()
    {
        base.OnClose();
        isEnterFromScheme = false;
        if (!UseUdpNet())
        {
            MsgMgr.RemoveListener(UIEventID.CreateGame, CreateGameType);
            MsgMgr.RemoveListener(UIEventID.CONNECT_SUCCESS, ConnectSuccess);
            MsgMgr.RemoveListener(UIEventID.SetFriendBattlePlayers, SetFriendBattlePlayers);
            MsgMgr.RemoveListener(UIEventID.CONNECT_FAIL, ConnectFail);
            MsgMgr.RemoveListener(UIEventID.JOIN_GROUP_FAIL, JoinGroupFail);
            MsgMgr.RemoveListener(UIEventID.JOIN_ROOM_FAIL, JoinRoomFail);
            MsgMgr.RemoveListener(UIEventID.SYS_BREAK, SysBreak);
        }
        MessageBoxExtension.HideWaiting(this);
    }

    /// <summary>
    /// msg.Params[0] must be an LGameRoomInfoVO. After GameDuplicate loads, a WAITING or READY room
    /// opens the ready scene and any other status opens the game scene.
    /// </summary>
    public void CreateGameType(EventMessage msg)
    {
        if (!UseUdpNet())
        {
            LGameRoomInfoVO tempRIR = (LGameRoomInfoVO) msg.Params[0];
            Debug.Log("~~~~~~~~~~~~~~~~~~~进入新游戏场景~~~~~~~~~~~~~~~~~~~~~~~~~~");
            MonoSingleton<LoadSceneHelper>.Instance.Load(SceneName.GameDuplicate, () =>
            {
                UIAdapter.Dispose(NameCollection.UI_IMFrameworkPanel);
                HidePanelWaiting();
                UI_LoadingMapPanelData loadingMapPanelData = new UI_LoadingMapPanelData();
                if (tempRIR.roomInfo.status == (int) RoomStatus.WAITING ||
                    tempRIR.roomInfo.status == (int) RoomStatus.READY)
                {
                    loadingMapPanelData._GameScenes = GameScenes.ReadyScene;
                }
                else
                {
                    loadingMapPanelData._GameScenes = GameScenes.GameScene;
                }

                AlertExtension.Dialog(UIAdapter.GetUI<UI_LoadingMapPanel>(loadingMapPanelData), 1.0f);
            });
        }
    }

    /// <summary>
    /// Sends a pending invite first, then loads GameDuplicate into the ready scene, but only when
    /// the current game is SnowballFight.
    /// </summary>
    private void SetFriendBattlePlayers(EventMessage msg)
    {
        if (userInfo != null && !HasSend)
        {
            SendGameMsg();
        }

        var gameId = (GameId) (Singleton<BaseModel>.Instance.gameId);

        if (gameId == GameId.SnowballFight)
        {
            Debug.Log("~~~~~~~~~~~~~~~~~~~进入新游戏场景~~~~~~~~~~~~~~~~~~~~~~~~~~");
            MonoSingleton<LoadSceneHelper>.Instance.Load(SceneName.GameDuplicate, () =>
            {
                UIAdapter.Dispose(NameCollection.UI_IMFrameworkPanel);
                HidePanelWaiting();
                AlertExtension.Dialog(UIAdapter.GetUI<UI_LoadingMapPanel>(new UI_LoadingMapPanelData()
                {
                    _GameScenes = GameScenes.ReadyScene
                }), 1.0f);
            });
        }
    }

    /// <summary>
    /// Stores the invite target. Nothing is sent until a room event arrives.
    /// </summary>
    public void IMEnter(UserVO userInfo)
    {
        this.userInfo = userInfo;
    }

    /// <summary>
    /// HasSend is set before building the message so repeat events cannot resend. Game id, room id
    /// and gameType come from BaseModel, so roomId must already be stored, as RoomInfo does before
    /// calling this.
    /// </summary>
    void SendGameMsg()
    {
        HasSend = true;
        var data = MonoSingleton<NetDataLogin>.Instance.CreateChatData(userInfo.imId, ChatType.Game);
        ((GameInfo) data.CurBaseInfo).CurGameId = Singleton<BaseModel>.Instance.gameId;
        ((GameInfo) data.CurBaseInfo).CurRoomId = Singleton<BaseModel>.Instance.roomId;
        ((GameInfo) data.CurBaseInfo).CurGameType = Singleton<BaseModel>.Instance.gameType;
        
        // A blacklisted recipient still gets the message, but through the overload given false as
        // its second argument.
        if (Singleton<FriendModel>.Instance.BlackUserListed.Contains(userInfo.id))
        {
            Singleton<SessionMessageModel>.Instance.SendMessage(data, false);
        }
        else
        {
            Singleton<SessionMessageModel>.Instance.SendMessage(data);
        }
    }

    public ViewStateReceiver GetStateReceiver()
    {
        return ViewStateReceiver;
    }

    #region java
    /// <summary>
    /// All five ModelHandle observers are added for every game. The MsgMgr listeners are added only
    /// when UseUdpNet is false.
    /// </summary>
    protected virtual void RegisterResMsg()
    {
        ModelHandle.GetInstance()
            .GetDataObservable()
            .AddObserver(this, new Subscriber<StatusRes>(UpdateStatus));

        ModelHandle.GetInstance()
            .GetDataObservable()
            .AddObserver(this, new Subscriber<ErrorTip>(OnERROR_FAIL));
        
        ModelHandle.GetInstance()
            .GetDataObservable()
            .AddObserver(this, new Subscriber<NorrovelString>(OnSysNotice));
        
        ModelHandle.GetInstance()
            .GetDataObservable()
            .AddObserver(this, new Subscriber<RoomInfo>(RoomInfo));
        
        ModelHandle.GetInstance()
            .GetDataObservable()
            .AddObserver(this, new Subscriber<NorrovelInt32>(OnNetStatus));

        if (!UseUdpNet())
        {
            MsgMgr.AddListener(UIEventID.CreateGame, CreateGameType);
            MsgMgr.AddListener(UIEventID.SetFriendBattlePlayers, SetFriendBattlePlayers);
            MsgMgr.AddListener(UIEventID.CONNECT_SUCCESS, ConnectSuccess);
            MsgMgr.AddListener(UIEventID.CONNECT_FAIL, ConnectFail);
            MsgMgr.AddListener(UIEventID.JOIN_GROUP_FAIL, JoinGroupFail);
            MsgMgr.AddListener(UIEventID.JOIN_ROOM_FAIL, JoinRoomFail);
            MsgMgr.AddListener(UIEventID.SYS_BREAK, SysBreak);
        }
    }

    /// <summary>
    /// Status type 2 counts as a successful connection and enters ConnectSuccess with no message.
    /// </summary>
    protected void UpdateStatus(int type, StatusRes a)
    {
        if (type == 2)
        {
            ConnectSuccess(null);
        }
    }

    /// <summary>
    /// Both the disconnect code and the connect code close the panel. Any other code is ignored.
    /// </summary>
    void OnNetStatus(int type, NorrovelInt32 a)
    {
        if (type == (int)NewGameUICode.ON_DISCONNECT || type == (int)NewGameUICode.ON_CONNECT)
        {
            OnBackBtnClick();
        }
    }

    /// <summary>
    /// A send error shows a server-connection tip before backing out. Every other error type backs
    /// out without a tip.
    /// </summary>
    protected void OnERROR_FAIL(int type, ErrorTip a)
    {
        if (type == (int)NewGameUICode.ON_SEND_ERROR)
        {
            MessageBoxExtension.ShowTip("服务器连接异常", 30, 1.5f);
            OnBackBtnClick();
        }
        else
        {
            OnBackBtnClick();
        }
    }

    protected void OnSysNotice(int type, NorrovelString a)
    {
        OnBackBtnClick();
    }

    /// <summary>
    /// Stores the room id before anything reads it. EnterGame then receives the room status.
    /// </summary>
    protected void RoomInfo(int type, RoomInfo a)
    {
        Singleton<BaseModel>.Instance.roomId = a.Id;
        // Room type 2 triggers the friend invite, which carries the roomId set above.
        if (a.Type == 2 && userInfo != null && !HasSend)
        {
            SendGameMsg();
         
        }
        Singleton<GameMananger>.Instance.EnterGame(a.Status);
    }
    #endregion
    /// <summary>
    /// Nulls only the background and the two start buttons with their texts. The other serialized
    /// references are left in place.
    /// </summary>
    protected override void ClearUIComponents()
    {
        Bg = null;

        FriendBtn = null;
        FriendBtnText = null;

        QuickBtn = null;
        QuickBtnText = null;
    }
}
