/*
 * Prepares a chosen game's resources, then relays the running game's room messages to its view.
 * LoadingMapCtrl fetches game info and sorts each GameResource into already local or still to
 * download. It downloads the missing ones, asking the view first when not on Wi-Fi, and records
 * every local path, loading config tables and setting asset-bundle paths as each resource lands;
 * the finished path map goes to ILoadingMapView. PlayBaseGameMsgModel reports loading finished to
 * the server, re-sends the connect message after each reconnection, and turns message-bus events
 * into calls on IBaseGameView. The remaining classes are plain data holders for mesh map layout,
 * colliders and attack messages.
 */
using Avatar.DownloadPlugin;
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

/// <summary>
/// Owns the state that the download callbacks share: the URL-to-resource lookup, the
/// resource-to-path result, the pending list and its byte total. CheckDownState resets all of them
/// at the start of each run.
/// </summary>
public class LoadingMapCtrl
{
    /// <summary>
    /// Files found not to be local during the check; StartDownloadZip walks this list.
    /// </summary>
    private List<LargeFileDownData> needDownData = new List<LargeFileDownData>();

    /// <summary>
    /// Maps each download URL back to its resource, so SaveDownloadedData can find the resource
    /// from a LargeFileDownData alone.
    /// </summary>
    private Dictionary<string, GameResource> allResourceUrl = new Dictionary<string, GameResource>();

    /// <summary>
    /// Result handed to the view: where each resource lives on disk, filled for local and
    /// downloaded files alike.
    /// </summary>
    private Dictionary<GameResource, string> mapLocalPath = new Dictionary<GameResource, string>();

    private ILoadingMapView loadingMapView;

    /// <summary>
    /// Sum of ContentLength over needDownData; it is shown in the confirm dialog and is the
    /// denominator of download progress.
    /// </summary>
    long needDownTotalSize;

    public LoadingMapCtrl(ILoadingMapView loadingMapView)
    {
        this.loadingMapView = loadingMapView;
    }

    public void Init(List<GameResource> allUrl)
    {
        // Game info only gates the check: a null result takes the failure path and its fields are
        // not read. An exception thrown while CheckDownState runs inside this callback also ends
        // in GameDataFail.
        HomeHallModel.Instance.FetchGameInfo(BaseModel.Instance.gameId, delegate (HomeGameData data)
        {
            //如果游戏信息获取不落，直接退出
            if (data == null) { GameDataFail(); return; }
            try
            {
                CheckDownState(allUrl);
            }
            catch (Exception)
            {
                GameDataFail();
            }
        });
    }

    //游戏信息获取失败
    void GameDataFail()
    {
        // Shows a short tip, logs it, then returns to the hall by disposing and reopening the
        // framework panel.
        MessageBoxExtension.ShowTip("获取游戏数据失败", 30, 1.5f);
        NorrovelDebug.InfoBlue("获取游戏数据失败");
        //回到大厅
        UIAdapter.Dispose("UI_IMFrameworkPanel");
        UIAdapter.JumpToPage("UI_IMFrameworkPanel");
    }

    /// <summary>
    /// Does nothing when no game is selected (gameId 0). Otherwise each resource's local check
    /// reports through a callback, and only the callback that finds the counter at Count - 1
    /// decides what comes next: with three resources the counter reads 0, 1, 2 and the third
    /// callback decides. An empty list produces no callback, so neither the view nor a download is
    /// reached.
    /// </summary>
    void CheckDownState(List<GameResource> allUrl)
    {
        //没有选择游戏
        if (BaseModel.Instance.gameId == 0)
        {
            return;
        }

        // Clearing first keeps a repeated run from carrying entries over; a leftover path would
        // make SaveDownloadedData's Dictionary.Add throw on a duplicate key.
        mapLocalPath.Clear();
        needDownData.Clear();
        allResourceUrl.Clear();
        needDownTotalSize = 0;

        //已请求的次数
        int callBackCount = 0;
        for (int i = 0; i < allUrl.Count; i++)
        {
            var downloadData = DownLoadDataExtend.GetDownLoadData((GameId)BaseModel.Instance.gameId, allUrl[i]);
            allResourceUrl.AddOrReplace(downloadData.Url, allUrl[i]);
            downloadData.CheckIsLocal(delegate (bool isLocal)
            {
                //如果不在本地
                if (!isLocal)
                {
                    needDownData.Add(downloadData);
                    // The full file size is added, whatever part of it may already exist on disk.
                    needDownTotalSize += downloadData.ContentLength;
                }
                else
                {
                    // Local files are recorded at once with their existing FilePath, so the path
                    // map is complete even when nothing is downloaded.
                    this.SaveDownloadedData(downloadData, downloadData.FilePath);
                }

                //当数据全部从本地获取完后 开始下载数据
                if (callBackCount >= allUrl.Count - 1)
                {
                    //判断是开始下载 还是直接打开游戏
                    if (needDownData.Count > 0)
                    {
                        if (Util.IsWifi)
                        {
                            StartDownloadZip();
                        }
                        else
                        {
                            // On mobile data the user is asked with the total byte count;
                            // downloading begins only if StartDownloadZip is called afterwards.
                            this.loadingMapView.OnShowSureDialog(needDownTotalSize);
                        }
                    }
                    else
                    {
                        // Nothing to download, so the complete path map goes straight to the view.
                        this.loadingMapView.OnAllDownloadFinish(this.mapLocalPath);
                    }
                }
                // The increment comes after the check, so the check compares the number of earlier
                // callbacks.
                callBackCount++;
            });
        }
    }
    
    //游戏资源下载前记得判断下下wifi4G的网络状况哦
    public void StartDownloadZip()
    {
        // Completed callbacks are counted here, and each downloaded file adds its full size to the
        // running total. A callback also counts when its download failed, and after any failure
        // the finish call is skipped.
        int callBackCount = 0;
        // Captured before any download starts; the finish check compares the callback counter
        // against it.
        int totalCount = needDownData.Count;
        long hasDownLoadSize = 0;
        bool hasFailed = false;

        foreach (var downloadData in needDownData)
        {
            // An empty path in the completion callback marks that file's download as failed.
            downloadData.CheckAndDownGameData("", delegate (string path, string extra)
            {
                if (!path.IsNullOrEmpty())
                {
                    // Adds the finished file's full size, so later progress reports start from
                    // this base.
                    hasDownLoadSize += downloadData.ContentLength;
                    this.SaveDownloadedData(downloadData, path);
                }
                else
                {
                    hasFailed = true;
                    this.GameDataFail();
                }

                if (callBackCount == totalCount - 1 && !hasFailed)
                {
                    this.loadingMapView.OnAllDownloadFinish(this.mapLocalPath);
                }
                callBackCount++;
            }, delegate (Avatar.DownloadPlugin.ResLocalState state) {
            }, delegate (long downSize, long totalSize)
            {
                // Progress is the bytes of finished files plus the current file's bytes so far,
                // over the total from the check. Example: files of 100 and 50 bytes; after the
                // first finishes, a report of 20 for the second shows 120 of 150.
                this.loadingMapView.OnProgressChange(downSize + hasDownLoadSize, needDownTotalSize);
            });
        }
    }

    /// <summary>
    /// Records a resource's path, then acts by resource type. Dictionary.Add throws if one resource
    /// is saved twice in a run, and the URL lookup throws if the URL was never registered by
    /// CheckDownState.
    /// </summary>
    void SaveDownloadedData(LargeFileDownData downloadData, string path)
    {
        var resource = allResourceUrl[downloadData.Url];
        mapLocalPath.Add(resource, path);
        //如果下载的是配置表文件;
        if (resource == GameResource.ReadyConfig)
        {
            var configInfos = new List<ConfigInfo>();
            // Only Running and SnowballFight have a config table; any other game leaves the list
            // empty and just logs.
            switch ((GameId)BaseModel.Instance.gameId)
            {
                case GameId.Running:
                    // The folder path gets a trailing "/" before the table name is appended by the
                    // loader.
                    configInfos.Add(new ConfigInfo(path + "/", "NewGameConfig", GameCache.Instance.NewGameConfigDataDic, typeof(NewGameConfig)));
                    break;
                case GameId.SnowballFight:
                    configInfos.Add(new ConfigInfo(path + "/", "SnowballFightConfig", GameCache.Instance.SnowballFightDataDic, typeof(SnowballFightConfig)));
                    break;
            }

            if (configInfos.Count > 0)
                GameCache.Instance.DynamicLoadingData(configInfos);
            else
                Debug.Log("<color=red>没有初始化" + (GameId)BaseModel.Instance.gameId + "类型游戏</color>");

        }
        //如果下载的动画配置文件
        if (resource == GameResource.AnimConfig)
        {
            var configInfos = new List<ConfigInfo>();
            // The animation table is the running one for every game.
            configInfos.Add(new ConfigInfo(path + "/", "RunningAnimationEventConfig", GameCache.Instance.RunningAnimationEventDataDic, typeof(RunningAnimationEventConfig)));
            GameCache.Instance.DynamicLoadingData(configInfos);
        }

        //如果下载的是公共AB
        if (resource == GameResource.GameUiPublic)
        {
            // true marks the public UI bundle path and false the game's own bundle path.
            ConstData.SetGameABLocalPath(path, true);
        }

        //如果下载的是游戏AB
        if (resource == GameResource.GameUI)
        {
            ConstData.SetGameABLocalPath(path, false);
        }


    }
}
/// <summary>
/// Routes server and UI events for a room into IBaseGameView and keeps the latest room info and the
/// local player. Listeners exist only between RegisterUIEvent and OnDestroy, which must stay
/// mirrored.
/// </summary>
public class  PlayBaseGameMsgModel 
{
    //游戏界面
    protected IBaseGameView _gameView;
    //房间信息
    public LGameRoomInfoVO RoomInfo;
    //玩家数据
    public NewGamePlayerBaseData MySelf;

    public PlayBaseGameMsgModel(IBaseGameView gameView)
    {
        _gameView = gameView;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Tells the server loading is done before subscribing to reconnects. Game info is used
        // only for the room size range; a null result leaves the view unchanged.
        NetMain.Instance.Send(
            WSMsgFactory.NetMsg(NewTcpMsgType.LOADING_FINISH_REQUEST, "{}"));
        NetMain.Instance.ReconnectionEvent += this.SocketReConnect;
        HomeHallModel.Instance.FetchGameInfo(BaseModel.Instance.gameId, delegate (HomeGameData data) {
            if (data == null) return;
            _gameView.RoomSizeData(data.min, data.max);
        });
    }
    /// <summary>
    /// 重连
    /// </summary>
    void SocketReConnect()
    {
        NorrovelDebug.WarningRed("重连成功 SocketReConnect");
        // Rebuilds the connect message with the user id as token plus version and game id,
        // concatenated into a JSON string.
        NetMain.Instance.Send(
                  new BaseMsg(NewTcpMsgType.CONNECT, BaseModel.Instance.gameId,
                  "",
                  "{\"token\":\"" + BaseModel.Instance.norrovelUserId + "\",\"v\":\"" + BaseModel.Instance.version + "\",\"gid\":\"" + BaseModel.Instance.gameId + "\"}"));
    }
    /// <summary>
    /// 注销
    /// </summary>
    public virtual void OnDestroy()
    {
        //socket重连
        NetMain.Instance.ReconnectionEvent -= SocketReConnect;
        // Removes exactly the pairs RegisterUIEvent adds, including CreateGameType under both
        // CreateGame and GameStart; an override that skips base leaves these listeners attached.
        MsgMgr.RemoveListener(UIEventID.CreateGame, CreateGameType);
        MsgMgr.RemoveListener(UIEventID.RunningGameMsg, RunningGameMsg);
        MsgMgr.RemoveListener(UIEventID.GameStart, CreateGameType);
        MsgMgr.RemoveListener(UIEventID.GameOver, OnGameOver);
        MsgMgr.RemoveListener(UIEventID.GAME_READY, OnGameReady);
        MsgMgr.RemoveListener(UIEventID.SyncUserState, OnSyncUserState);
        MsgMgr.RemoveListener(UIEventID.JOIN_ROOM, OnJoinRoom);
        MsgMgr.RemoveListener(UIEventID.SYNC_GAMING_TIME, CurrentGameTime);
        MsgMgr.RemoveListener(UIEventID.CONNECT_SUCCESS, ConnectSuccess);
        MsgMgr.RemoveListener(UIEventID.CONNECT_FAIL, ConnectFail);
        MsgMgr.RemoveListener(GameEventID.NewGameChangeRole, ChangeRole);
        MsgMgr.RemoveListener(UIEventID.BATTLE_INFO, OnGetBattleInfo);
        MsgMgr.RemoveListener(UIEventID.JOIN_ROOM_FAIL, JoinRoomFail);
        MsgMgr.RemoveListener(UIEventID.GameNetDisconnect, GameNetDisconnect);
        MsgMgr.RemoveListener(UIEventID.SetFriendBattlePlayers, GroupInfo);
        MsgMgr.RemoveListener(UIEventID.ROOM_CLOSE, RoomClose);
        MsgMgr.RemoveListener(GameEventID.RemovePlayer, RemovePlayerMsg);    
    }

    public virtual void RegisterUIEvent()
    {
        // CreateGame and GameStart share one handler, so a game start is treated as a fresh room
        // snapshot.
        MsgMgr.AddListener(UIEventID.CreateGame, CreateGameType);
        MsgMgr.AddListener(UIEventID.RunningGameMsg, RunningGameMsg);
        MsgMgr.AddListener(UIEventID.GameStart, CreateGameType);
        MsgMgr.AddListener(UIEventID.GameOver, OnGameOver);
        MsgMgr.AddListener(UIEventID.GAME_READY, OnGameReady);
        MsgMgr.AddListener(UIEventID.SyncUserState, OnSyncUserState);
        MsgMgr.AddListener(UIEventID.JOIN_ROOM, OnJoinRoom);
        MsgMgr.AddListener(UIEventID.SYNC_GAMING_TIME, CurrentGameTime);
        MsgMgr.AddListener(UIEventID.CONNECT_SUCCESS, ConnectSuccess);
        MsgMgr.AddListener(UIEventID.CONNECT_FAIL, ConnectFail);
        MsgMgr.AddListener(GameEventID.NewGameChangeRole, ChangeRole);
        MsgMgr.AddListener(UIEventID.BATTLE_INFO, OnGetBattleInfo);
        MsgMgr.AddListener(UIEventID.JOIN_ROOM_FAIL, JoinRoomFail);
        MsgMgr.AddListener(UIEventID.GameNetDisconnect, GameNetDisconnect);
        MsgMgr.AddListener(UIEventID.SetFriendBattlePlayers, GroupInfo);
        MsgMgr.AddListener(UIEventID.ROOM_CLOSE, RoomClose);
        MsgMgr.AddListener(GameEventID.RemovePlayer, RemovePlayerMsg);        
    }

    /// <summary>
    /// 游戏网络重连失败后回到大厅
    /// </summary>
    /// <param name="evt"></param>
    void GameNetDisconnect(EventMessage evt) 
    {
        // Both listed games leave through QuitNewGame; any other game ignores the disconnect.
        switch ((GameId)BaseModel.Instance.gameId)
        {
            case GameId.Running:
                BaseNewGamePanel.QuitNewGame();
                break;
            case GameId.SnowballFight:
                BaseNewGamePanel.QuitNewGame();
                break;
        }
    }

    /// <summary>
    /// 竞速组队
    /// </summary>
    /// <param name="evt"></param>
    protected virtual void GroupInfo(EventMessage evt)
    {
        // Params[0] is cast directly, so the event must carry this exact type or the cast throws
        // InvalidCastException.
        LGameRoomInfoVO vo = (LGameRoomInfoVO)evt.Params[0];
        _gameView.ChangeGameState(GameRoomStatus.ScrollReady);
        InitPlayer(vo.users);
    }

    /// <summary>
    /// 重连获取数据
    /// </summary>
    /// <param name="evt"></param>
    void OnGetBattleInfo(EventMessage evt)
    {
        List< NewGamePlayerBaseData> vo = (List< NewGamePlayerBaseData>)evt.Params[0];
        InitPlayer(vo);
    }

    void GroupStartFail(EventMessage evt)
    {
    }

    void JoinRoomFail(EventMessage evt)
    {
        _gameView.JoinRoomFail();
    }

    void RoomClose(EventMessage evt)
    {
        _gameView.JoinRoomFail();
    }

    void ChangeRole(EventMessage msg)
    {

    }

    void RemovePlayerMsg(EventMessage msg)
    {
        // Unboxing to long succeeds only if the event carries a boxed long.
        long userId = (long)msg.Params[0];
        _gameView.RemovePlayer(userId);

    }

    protected void BattleInfoRequest()
    {
        // Without a room (roomId 0 or less) no request is sent, and only the two listed games have
        // a battle-info request.
        if (BaseModel.Instance.roomId > 0)
        {
            switch ((GameId)BaseModel.Instance.gameId)
            {
                case GameId.Running:
                    NetMain.Instance.Send(
                        WSMsgFactory.NetMsg(NewTcpMsgType.BATTLE_INFO_REQUEST, "{}"));
                    break;
                case GameId.SnowballFight:
                    NetMain.Instance.Send(
                        WSMsgFactory.NetMsg(NewTcpMsgType.SF_BATTLE_INFO_REQUEST, "{}"));
                    break;
            }
        }

    }

    void CurrentGameTime(EventMessage evt)
    {
        LGameRoomInfo vo = (LGameRoomInfo)evt.Params[0];
        _gameView.ChangeGameState(vo.status);
        // The cast applies before the division, so milliseconds become whole seconds, truncated:
        // 4500 becomes 4.
        _gameView.CountDownTime((int)vo.countDownMS / 1000);
    }

    /// <summary>
    /// 初始化玩家
    /// </summary>
    /// <param name="users"></param>
    protected void InitPlayer(List< NewGamePlayerBaseData> users)
    {
        // A null list leaves the view untouched; if the local user is not in the list, player
        // stays null and the view still gets the full list.
        if (users == null)
            return;

         NewGamePlayerBaseData player = null;
        foreach ( NewGamePlayerBaseData user in users)
        {
            if (user.userId == BaseModel.Instance.userId)
            {
                player = user;
                break;
            }
        }
        _gameView.SetUserList(player, users);
    }

    void OnJoinRoom(EventMessage evt)
    {
        LGameJoinRoomVO vo = (LGameJoinRoomVO)evt.Params[0];
        _gameView.AddOnePlayer(vo.userInfo);
    }

    void OnSyncUserState(EventMessage evt)
    {
         NewGamePlayerBaseData vo = ( NewGamePlayerBaseData)evt.Params[0];
        _gameView.SyncUserState(vo.userId, vo.status);
    }

    void OnGameReady(EventMessage evt)
    {
        GameReadyVO vo = (GameReadyVO)evt.Params[0];
        // A ready flag of false sends the view back to ScrollReady rather than keeping it in
        // Ready.
        _gameView.ChangeGameState(vo.ready ?
            GameRoomStatus.Ready : GameRoomStatus.ScrollReady);
        _gameView.CountDownTime((int)vo.countDownMS / 1000);
    }

    void OnGameOver(EventMessage evt)
    {
        LGameOverVO vo = (LGameOverVO)evt.Params[0];
        _gameView.GameOver(vo);
    }

    void RunningGameMsg(EventMessage evt)
    {
        string msg = (string)evt.Params[0];
        _gameView.ReceiveGameMsg(msg);
    }
    /// <summary>
    /// Socket连接网络失败
    /// </summary>
    /// <param name="msg"></param>
    public void ConnectFail(EventMessage msg)
    {
        _gameView.JoinRoomFail();
    }
    /// <summary>
    /// Socket 连接成功
    /// </summary>
    /// <param name="msg"></param>
    public void ConnectSuccess(EventMessage msg)
    {

        // After the socket connects, room info is requested with an empty JSON body.
        NetMain.Instance.Send(WSMsgFactory.NetMsg(NewTcpMsgType.ROOM_INFO_REQUEST, "{}"));
    }

    /// <summary>
    /// 创建房间
    /// </summary>
    /// <param name="evt"></param>
    protected virtual void CreateGameType(EventMessage evt)
    {
        LGameRoomInfoVO vo = (LGameRoomInfoVO)evt.Params[0];

        // RoomInfo and MySelf are updated before the view is driven, so handlers reading them see
        // this snapshot.
        UpdateRoomInfo(vo);
        CheckRoomState(vo);
    }

    void CheckRoomState(LGameRoomInfoVO tempRir)
    {
        // A missing snapshot or room section stops here, before any view call.
        if (tempRir == null || tempRir.roomInfo == null) return;

        // Only the orderTime status reports the expected time, with both times cut to whole
        // seconds.
        if (tempRir.roomInfo.status == GameRoomStatus.orderTime)
        {

            _gameView.GetExpectTime(tempRir.roomInfo.status, (int)tempRir.roomInfo.expectMS / 1000, (int)tempRir.roomInfo.countDownMS / 1000, tempRir.roomInfo.roomType);
        }

        // A roomType of 0 or less keeps the previously stored gameType.
        if (tempRir.roomInfo.roomType > 0)
        {
            BaseModel.Instance.gameType = tempRir.roomInfo.roomType;
        }

        _gameView.ChangeGameState(tempRir.roomInfo.status);
        _gameView.CountDownTime((int)tempRir.roomInfo.countDownMS / 1000);
        InitPlayer(tempRir.users);
    }

    public void SendSkillButton()
    {
        // Broadcasts Attack with no parameters to whatever listens on the bus.
        MsgMgr.SendMessage(GameEventID.Attack);
    }

    public void BackToFocus()
    {
        NetMain.Instance.BackToFocus();
    }

    //刷新房间信息程序中多处引用 建议赋值单独封装
    public void UpdateRoomInfo(LGameRoomInfoVO roominfo)
    {
        // MySelf is replaced only when the local user is found, so otherwise it keeps its previous
        // value.
        RoomInfo = roominfo;
        foreach (NewGamePlayerBaseData user in roominfo.users)
        {
            if (user.userId == BaseModel.Instance.userId)
            {
                MySelf = user;
                break;
            }
        }
    }
}
public class MeshMapData
{
    /// <summary>
    /// Describes a mesh map: material and light names, placed prefabs and air walls.
    /// </summary>
    public List<string> MaterialBakerNameList = new List<string>();
    public List<string> LightPrefabList = new List<string>();
    public List<MeshPrefabData> PrefabList = new List<MeshPrefabData>();
    public List<MeshAirWallData> AirWallList = new List<MeshAirWallData>();
}

public class MeshAirWallData
{
    public string AirWallPrefab;
    /// <summary>
    /// Position, rotation and scale are held as strings, so any reader must parse them.
    /// </summary>
    public string Pos;
    public string Rot;
    public string Scale;
}

public class MeshPrefabData
{
    public string Pos;
    public string Rot;
    public string Scale;
    public string LayerName;
    public string PrefabName;
    public string ResPath;
    public string RootPath;
    /// <summary>
    /// Group number of the prefab; MeshMapGroup on a scene object carries a GroupID of the same
    /// type.
    /// </summary>
    public int GroupID;
    public List<MeshColliderData> ColliderList = new List<MeshColliderData>();
}
public class MeshColliderData
{
    public MeshColliderType Collider;
    /// <summary>
    /// Holds the fields of every collider shape together; which ones apply depends on the Collider
    /// type.
    /// </summary>
    public MeshColliderInfoAll ColliderInfo;
    public string GameObjectName;
    public string GameObjectPath;
}
public class MeshColliderInfoAll
{
    public bool IsTrigger;
    public string Center;
    public string Size;
    public float Radius;
    public float Height;
    public int Direction;
    public bool IsConvex;
}

/// <summary>
/// Component left on scene objects to tag their group, object id and whether they act as an air
/// wall.
/// </summary>
public class MeshMapGroup : MonoBehaviour
{
    public int  GroupID;
    public int  GameObjectID;
    public bool IsAirWall;
}
/// <summary>
/// Attack messages reuse NewGameTransformData's fields; only the attack request adds target user
/// ids.
/// </summary>
public class NewGameAttackBeginReq:NewGameTransformData
{

}
public class NewGameAttackBeginRes:NewGameTransformData
{
}
public class NewGameAttackReq:NewGameTransformData
{
    public List<long> targetUserIds;
}
