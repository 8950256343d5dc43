/*
 * Base controller that connects a game's scene UI to the network model. RegisterUIEvent subscribes
 * to MsgMgr events and, through RegisterResMsg, to payload types on the ModelHandle observable,
 * with the view as observer. The handlers check the int code and forward room state, player
 * changes, countdowns and game messages to the IBaseSceneUI view. Subclasses extend it through
 * FrameStartLogic, RoomInfoLogic and RegisterResMsg. OnDestroy removes the MsgMgr listeners that
 * RegisterUIEvent added.
 */
using System.Collections.Generic;

/// <summary>
///     游戏逻辑基类
/// </summary>
public class NewGameBaseControl
{
    protected IBaseSceneUI _gameView;

    public NewGameBaseControl(IBaseSceneUI gameView)
    {
        _gameView = gameView;
    }

    public void Init()
    {
    }

    /// <summary>
    /// Sends a CONNECT request carrying the user token from BaseModel and returns the client's send
    /// result.
    /// </summary>
    public bool SocketReConnect()
    {
        var connect = new Connect { Token = Singleton<BaseModel>.Instance.norrovelUserId, ConnectType = ConnectType.C1 };
        return ModelHandle.GetInstance().SendData(NewGameNetCode.CONNECT, connect);
    }

    #region 网络监听

    /// <summary>
    ///     注销消息监听
    /// </summary>
    public virtual void OnDestroy()
    {
        //游戏中的相关消息监听
        MsgMgr.RemoveListener(UIEventID.GameNetDisconnect, GameNetDisconnect);
        MsgMgr.RemoveListener(UIEventID.FRAME_START, OnFrameStart);
        MsgMgr.RemoveListener(UIEventID.SHOW_WAITING, ShowWaiting);
        MsgMgr.RemoveListener(UIEventID.HIDE_WAITING, HideWaiting);
        MsgMgr.RemoveListener(UIEventID.LogOut, LogOut);
    }

    public virtual void RegisterUIEvent()
    {
        //游戏中的相关消息监听
        MsgMgr.AddListener(UIEventID.GameNetDisconnect, GameNetDisconnect);
        MsgMgr.AddListener(UIEventID.FRAME_START, OnFrameStart);
        MsgMgr.AddListener(UIEventID.SHOW_WAITING, ShowWaiting);
        MsgMgr.AddListener(UIEventID.HIDE_WAITING, HideWaiting);
        MsgMgr.AddListener(UIEventID.LogOut, LogOut);

        RegisterResMsg();
    }

    /// <summary>
    /// Only the Running and SnowballFight games close on a disconnect event.
    /// </summary>
    public void GameNetDisconnect(EventMessage evt)
    {
        var gameId = Singleton<BaseModel>.Instance.gameId;
        if (gameId == (int)GameId.Running || gameId == (int)GameId.SnowballFight) GameMananger.Instance.CloseGame();
    }

    /// <summary>
    /// A null list is ignored; otherwise the view gets the local player's model along with the full
    /// list.
    /// </summary>
    protected void InitPlayer(List<UIPlayerModel> users)
    {
        if (users == null) return;
        _gameView.SetUserList(ModelHandle.GetInstance().GetMySelfUIData(), users);
    }

    private void OnFrameStart(EventMessage evt)
    {
        FrameStartLogic();
    }

    /// <summary>
    /// The first event parameter selects which indicator to hide: ModelHandle sends true for the
    /// network wait and false for the scale wait.
    /// </summary>
    private void HideWaiting(EventMessage evt)
    {
        _gameView.HideFrameWaiting((bool)evt.Params[0]);
    }

    private void ShowWaiting(EventMessage evt)
    {
        _gameView.ShowFrameWaiting((bool)evt.Params[0]);
    }

    private void LogOut(EventMessage evt)
    {
        GameMananger.Instance.CloseGame();
    }

    /// <summary>
    ///     FrameStart消息逻辑－各个子游戏覆写逻辑
    /// </summary>
    protected virtual void FrameStartLogic()
    {
    }

    /// <summary>
    /// Status 1 also shows the expected time. Status 3 counts down the game length from the config;
    /// other statuses use the room countdown. Milliseconds are cut to whole seconds, so 15500
    /// becomes 15. The player list is refreshed last.
    /// </summary>
    private void CheckRoomState(RoomInfo roomInfo)
    {
        if (roomInfo == null) return;
        if (roomInfo.Status == 1)
            _gameView.GetExpectTime(roomInfo.Status, roomInfo.ExpectTimeMs / 1000, roomInfo.CountDownMs / 1000,
                roomInfo.Type);
        _gameView.ChangeGameState(roomInfo.Status, roomInfo.Type);
        if (roomInfo.Status == 3)
            _gameView.CountDownTime(ModelHandle.GetInstance().GetCurrentGameConfig().gamingMS / 1000);
        else
            _gameView.CountDownTime(roomInfo.CountDownMs / 1000);

        InitPlayer(ModelHandle.GetInstance().GetAllUIPlayersData());
    }

    public void SendSkillButton()
    {
        MsgMgr.SendMessage(GameEventID.Attack);
    }

    public void BackToFocus()
    {
        MonoSingleton<NetMain>.Instance.BackToFocus();
    }

    public void UpDataByNet()
    {
    }


    /// <summary>
    /// Several payload types are published under more than one code, so each handler checks the
    /// code it receives. UIPlayerModel is subscribed twice, once for JOIN_ROOM and once for
    /// ONLINE_ACTION.
    /// </summary>
    protected virtual void RegisterResMsg()
    {
        //连接状态发生变化
        ModelHandle.GetInstance().GetDataObservable().AddObserver(_gameView, new Subscriber<StatusRes>(OnConnectSucc));
        //加入房间失败
        ModelHandle.GetInstance().GetDataObservable().AddObserver(_gameView, new Subscriber<ErrorTip>(OnError));
        //系统公告
        ModelHandle.GetInstance().GetDataObservable().AddObserver(_gameView, new Subscriber<NorrovelString>(OnSysNotice));
        //加入房间同步
        ModelHandle.GetInstance().GetDataObservable().AddObserver(_gameView, new Subscriber<UIPlayerModel>(JoinRoom));
        //战局状态,阶段时间
        ModelHandle.GetInstance().GetDataObservable()
            .AddObserver(_gameView, new Subscriber<RoomInfo>(UpdateRoomInfo));
        //离开房间 同步
        ModelHandle.GetInstance().GetDataObservable().AddObserver(_gameView, new Subscriber<NorrovelInt64>(LeaveRoom));
        //开始游戏（倒计时）
        ModelHandle.GetInstance().GetDataObservable()
            .AddObserver(_gameView, new Subscriber<NorrovelInt32>(OnGameReadyOrNetState));
        //玩家信息修改某个玩家的状态（离线，准备）
        ModelHandle.GetInstance().GetDataObservable()
            .AddObserver(_gameView, new Subscriber<UIPlayerModel>(OnUIPlayerModelChange));
        //游戏结束
        ModelHandle.GetInstance().GetDataObservable().AddObserver(_gameView, new Subscriber<GameOver>(OnGameOver));

        // String payloads carry game messages such as catch and coin-pickup notices.
        ModelHandle.GetInstance().GetDataObservable().AddObserver(_gameView, new Subscriber<string>(OnReceiveGameMsg));
    }

    /// <summary>
    ///     网络状态变化响应
    /// </summary>
    /// <param name="type"></param>
    /// <param name="a"></param>
    protected void OnConnectSucc(int type, StatusRes a)
    {
        // Once the connection is back, asks to rejoin the stored room and game, then tells the
        // view the reconnect succeeded.
        var joinRoomRequest = new JoinRoomRequest();
        joinRoomRequest.RoomId = Singleton<BaseModel>.Instance.roomId;
        joinRoomRequest.Gid = Singleton<BaseModel>.Instance.gameId;
        ModelHandle.GetInstance().SendData(NewGameNetCode.RECONNECT_REQUEST, joinRoomRequest);
        _gameView.ReconnectSucc();
    }

    /// <summary>
    ///     网络错误，加入房间失败
    /// </summary>
    /// <param name="type"></param>
    /// <param name="data"></param>
    protected void OnError(int type, ErrorTip data)
    {
        // ON_SEND_ERROR starts the reconnect view; every other ErrorTip code is shown as a failed
        // join.
        if (type == (int)NewGameUICode.ON_SEND_ERROR)
            _gameView.Reconnect(-1);
        else
            _gameView.JoinRoomFail();
    }

    /// <summary>
    ///     系统公告
    /// </summary>
    /// <param name="type"></param>
    /// <param name="a"></param>
    protected void OnSysNotice(int type, NorrovelString a)
    {
    }

    /// <summary>
    ///     加入房间
    /// </summary>
    /// <param name="type"></param>
    /// <param name="a"></param>
    protected void JoinRoom(int type, UIPlayerModel a)
    {
        // Only JOIN_ROOM adds a player; ONLINE_ACTION models are handled by OnUIPlayerModelChange.
        if (type == (int)NewGameNetCode.JOIN_ROOM)
        {
            _gameView.AddOnePlayer(a);
            RuningGameManager.GetInstance().CreatePlayer(a);
        }
    }

    /// <summary>
    ///     roomInfo
    /// </summary>
    /// <param name="type"></param>
    /// <param name="a"></param>
    protected void UpdateRoomInfo(int type, RoomInfo a)
    {
        // Handles every RoomInfo publish (room info, game start and load info) the same way: room
        // size, state and players first, then the subclass hook.
        _gameView.RoomSizeData(a.MinCount, a.MaxCount);
        CheckRoomState(a);
        RoomInfoLogic(type, a);
    }

    /// <summary>
    ///     RoomInfo房间信息－各个子游戏可以覆写其中逻辑
    ///     type为0时有人加入房间前的信息，为1000时说明游戏可以开始了）
    /// </summary>
    /// <param name="type"></param>
    /// <param name="a"></param>
    protected virtual void RoomInfoLogic(int type, RoomInfo a)
    {
        // Touch input is enabled for statuses 1 and 3; GAME_READY and game over disable it.
        if (a.Status == 1 || a.Status == 3)
            MsgMgr.SendMessage(GameEventID.IsEnableEasyTouch, true);
    }

    protected virtual void CreatePlayer(bool isFrameMode)
    {
    }

    /// <summary>
    ///     离开房间
    /// </summary>
    /// <param name="type"></param>
    /// <param name="a"></param>
    protected void LeaveRoom(int type, NorrovelInt64 a)
    {
        RuningGameManager.GetInstance().RemovePlayer((int)a.Data);
        _gameView.RemovePlayer(a.Data);
    }

    protected void OnGameReadyOrNetState(int type, NorrovelInt32 data)
    {
        switch (type)
        {
            //开始游戏
            case (int)NewGameNetCode.GAME_READY:
                // GAME_READY shows state 2 with a countdown in whole seconds and disables touch
                // input until a later room state enables it again.
                _gameView.ChangeGameState(2, ModelHandle.GetInstance().GetCurrentAllData().Type);
                _gameView.CountDownTime(data.Data / 1000);
                MsgMgr.SendMessage(GameEventID.IsEnableEasyTouch, false);
                break;
            //网络消息
            case (int)NewGameUICode.ON_DISCONNECT:
            {
                // Only disconnect code 1 starts the reconnect view; other codes are ignored.
                if (data.Data == 1)
                    _gameView.Reconnect(-1);
                break;
            }
            case (int)NewGameUICode.ON_CONNECT:
                _gameView.Reconnect(0);
                break;
        }
    }

    /// <summary>
    ///     UIPlayerModel相关的改变（用在某些操作影响某个玩家状态的情况下）
    /// </summary>
    /// <param name="type"></param>
    /// <param name="playerModel"></param>
    private void OnUIPlayerModelChange(int type, UIPlayerModel playerModel)
    {
        if (type == (int)NewGameUICode.ONLINE_ACTION) _gameView.SyncUserState(playerModel.UserId, playerModel.Status);
    }

    /// <summary>
    ///     游戏结束
    /// </summary>
    /// <param name="type"></param>
    /// <param name="data"></param>
    private void OnGameOver(int type, GameOver data)
    {
        // Game over hands the result to the view and disables touch input.
        _gameView.GameOver(data);
        MsgMgr.SendMessage(GameEventID.IsEnableEasyTouch, false);
    }

    private void OnReceiveGameMsg(int type, string mag)
    {
        if (type == (int)NewGameUICode.GAME_MSG)
        {
            // The player list is refreshed with each message, because ModelHandle updates kill and
            // coin counts before publishing catch and pickup messages.
            _gameView.ReceiveGameMsg(mag);
            InitPlayer(ModelHandle.GetInstance().GetAllUIPlayersData());
        }
    }
    #endregion
}
