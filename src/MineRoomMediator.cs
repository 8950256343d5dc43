/*
 * Unity component that wires up the mine room screen and receives the room messages MineModel
 * forwards to it. Awake registers it with MineModel, subscribes to reconnection, and builds a map
 * presenter and a room presenter that share one RoomDataService. It also hooks the panel controls,
 * chat and button bar to those presenters. Each On…Message method passes data to one or both
 * presenters in a fixed order. Release undoes the reconnection subscription and releases both
 * presenters; OnDestroy calls it.
 */
using static MineData;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MineRoomMediator : MineBaseControl
{
    #region memder
    /// <summary>
    /// Set to null by Release, which also happens on destroy.
    /// </summary>
    MapPanelPresenter _mpp;
    RoomPanelPresenter _rpp;

    ChatComponent _chatComponent;
    public UI_GameChatElement _chatElement;
    UI_GameButtonBarElement _gameButtonBarElement;
   
    /// <summary>
    /// Becomes true on the first pause and is never reset here.
    /// </summary>
    bool _lastPause;
    /// <summary>
    /// Set when the app resumes after any earlier pause.
    /// </summary>
    bool _forceFocus;
    #endregion

    #region life function
    private void Awake()
    {
        // Registers before any message handling, so MineModel forwards messages to this instance.
        Singleton<MineModel>.Instance.MineMessageHandler(this);
        InstantiateScript();
        // Unsubscribed in Release; without that, a destroyed mediator would keep receiving
        // reconnect callbacks.
        MonoSingleton<NetMain>.Instance.ReconnectionEvent += SocketReConnect;
    }
    #endregion

    #region private
    private void SocketReConnect()
    {
        OnOpenSocketFinished();
    }
    private void InstantiateScript() {

        #region pannel
        // These child paths must exist: Find returns null for a missing path, and the GetComponent
        // call would then throw.
        var aps = transform.Find("Content/ActionPanel").GetComponent<ActionPanelControl>();
   
        var mpc = transform.Find("Content/MapPanel").GetComponent<MapPanelControl>();
        var ppc = transform.Find("Content/PlayerPanel").GetComponent<PlayerPanelControl>();
        var popupc = transform.Find("PopPanel").GetComponent<PopPanelControl>();
        #endregion

        #region service

        // One data service is shared, so the map and room presenters work on the same room state.
        var rds = new RoomDataService();

        _mpp = new MapPanelPresenter(mpc, rds);

        _rpp = new RoomPanelPresenter(ppc, aps, popupc, rds);

        // The controls get presenter references so user input can reach them.
        mpc.MapPanelPresenter = _mpp;
        mpc.RoomPanelPresenter = _rpp;
        
        ppc.RoomPanelPresenter = _rpp;

        aps.RoomPanelPresenter = _rpp;

        popupc.RoomPanelPresenter = _rpp;
        #endregion



        #region Chat
        {
            _chatElement = UI_GameChatElement.Create(transform.Find("Content/ChatPanel"));

            ChatComponent.Instance.SetAnimationHierarchy(this.transform);

            // Does nothing outside a game. Otherwise it finds the cached player entry for the
            // local user and sets the chat role by whether that user is a viewer.
            _chatElement.OnReceiveAudioToken = () =>
            {
                if (!Singleton<BaseModel>.Instance.HasInGame)
                    return;
                if (PlayerPanelControl._itemCaches != null)
                {
                    foreach (var userDataMine in PlayerPanelControl._itemCaches)
                    {
                        var item = userDataMine.userData.UserData;
                        if (item.userId == (int)Singleton<BaseModel>.Instance.userId)
                        {
                            this._chatComponent.UpdataRole(item.role == Role.Viewer);
                        }
                    }
                }
                
            };
            // Assigned after the callbacks are defined; they read the field only when invoked, by
            // which point it is set.
            _chatComponent = _chatElement.GetComponent<ChatComponent>();

            // Keeps the chat role in step when the player panel reports a role change.
            ppc.SetOnRoleChang(
                role =>
                {
                    this._chatComponent.UpdataRole(role == Role.Viewer);
                }
            );

        }
        #endregion

        #region Button
        {
            _gameButtonBarElement = UI_GameButtonBarElement.Create(transform);
            aps._gameButtonBarElement = _gameButtonBarElement;
            aps._mineCountTf = aps.transform.Find("ActionLayout/MineCount");
            // Moves the mine count under the button bar's GameInfo; false keeps its local layout
            // values instead of its world position.
            aps._mineCountTf.SetParent(_gameButtonBarElement.GameInfo.transform, false);
            
            aps._eyeIcon = _gameButtonBarElement.WatchBtn.GetComponent<Image>();
            _gameButtonBarElement.WatchBtn.onClick.AddListener(aps.OnClickEyeIconButton);
            _gameButtonBarElement.CloseBtn.onClick.AddListener(aps.OnClickBackButton);

            ppc.WatchStateBtn = _gameButtonBarElement.StateImg;
        }
        #endregion
    }
    #endregion

    #region override
    private void OnApplicationFocus(bool focus)
    {
    }
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            _lastPause = true;
        }
        else
        {
            if (_lastPause)
            {
                _forceFocus = true;
            }
        }
    }
    #endregion
    public void GoToMine()
    {
        _rpp.GoToMine();
    }
    public void OnOpenSocketFinished()
    {
        _rpp.OnOpenSocketFinished();
    }
    public void OnMarkMessage(MarkData user)
    {
        _mpp.OnMarkMessage(user);
        _rpp.OnMarkMessage(user);
    }
    public void OnRoonInfoMessage(MineRoomData room)
    {
        // Chat history is cleared only when the incoming room differs from MineData.RoomId.
        if (room.roomId != MineData.RoomId)
        {
            _chatComponent.clearScrollerContent();
        }
        
        // The room presenter is updated before the map presenter.
        _rpp.OnRoomInfoMessage(room);
        _mpp.OnRoomInfoMessage(room);
    }

    public void OnLeaveRoomMessage(UserData userData)
    {
        // Stops the avatar pre-download for the user who left.
        Singleton<FigureDownloadService>.Instance.StopPreDown(userData.userId);
        
            _rpp.OnLeaveRoomMesasge(userData);
       
    }
    public void OnSyncUsersMessage(RoomUsersData2 roomUsersData)
    {
        
            _rpp.OnSyncUserMessage(roomUsersData);
       
    }
    public void OnJoinRoomMessage(UserData userData) {
        //预下载他的头像
        Singleton<FigureDownloadService>.Instance.PreDown(userData.userId, true);
        _rpp.OnJoinRoomMessage(userData);

    }

    public void OnGameStartMessage(List<List<CellData>> list)
    {
         _rpp.OnGameStartMessage();
        _mpp.OnGameStartMessage(list);

    }
    public void OnGameOverMessage(GameRankResultData gameRankResultData)
    {
       
            _rpp.OnGameOverMessage(gameRankResultData);
       
      
            _mpp.OnGameOverMessage(gameRankResultData);
       
    }

    internal void OnContinueWaitingMessage(int countdown)
    {
        // Converts milliseconds to seconds, for example 10000 becomes 10.
        _rpp.OnContinueWaitingMessage(countdown / 1000);
    }

    public void OnRoundResultMessage(RoundResultData data)
    {

        _mpp.OnRoundResultMessage(data);
        _rpp.OnRoundResultMessage(data);
    }
    public void OnLeaveRoomForceMessage()
    {
        // A forced leave only raises QuitGame; the presenters are not told.
        MsgMgr.SendMessage(UIEventID.QuitGame);
    }
    public void OnSwitchRoleMessage(UserData userData)
    {
       

            // A role switch is handled by asking the room presenter to sync that user.
            _rpp.SendSyncUserMessage(userData.userId);
      
    }

    public void OnSwitchLineUpMessage(int id, bool lineUp)
    {
        _rpp.OnSwitchLineUpMessage(id, lineUp);
    }
    public void OnRoundStartMessage(RoundStartData roundStartData)
    {
        _rpp.OnRoundStartMessage(roundStartData);
        _mpp.OnRoundStartMesage(roundStartData);
    }


    /// <summary>
    /// Received game messages are ignored here.
    /// </summary>
    public void OnReceiveGameMessage(GameMsgRes msg)
    {
    }

    #region release
    /// <summary>
    /// Released on destroy rather than on disable, because Awake does not run again when a
    /// disabled object is re-enabled.
    /// </summary>
    private void OnDestroy()
    {
        Release();
    }

    public void Release()
    {

        // Removing a handler that was not added has no effect, and the null checks make a second
        // call harmless, so Release can run before OnDestroy.
        MonoSingleton<NetMain>.Instance.ReconnectionEvent -= SocketReConnect;
        if (_mpp != null) {
            _mpp.Release();
            _mpp = null;
        }
        if (_rpp != null) {
            _rpp.Release();
            _rpp = null;
        }
       
    }
    #endregion


    internal void OnRematchMessage(int roomId)
    {
        // The room presenter handles the rematch before the map presenter.
        _rpp.OnRematchMessage(roomId);
        _mpp.OnRematchMessage(roomId);
    }
}
