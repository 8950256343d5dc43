/*
 * Singleton model that sits between the UDP frame-sync client and the game UI. It registers itself
 * as every listener of an AdvanceUdpClient and turns server messages into room, player and coin
 * state. It publishes results through a MutableDataObservable under NewGameNetCode and
 * NewGameUICode values. Load info triggers an HTTP fetch of the running config. After that,
 * per-frame callbacks advance _frameIndex, run scheduled frame actions (coin refills and the
 * monster pick), report positions for the AI and write frame logs. Most state methods read
 * _runningGameConfig, so they expect the config to be parsed first. ClearAndQuit resets everything
 * and drops the singleton.
 */
using Game2.NetCore;
using Game2.NetCore.Interface;
using Game2.Utils;
using DG.Tweening;
using Google.Protobuf.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using static ActionInfo.Types;
using static Player.Types;

public class ModelHandle : INetFrameMsgListener, INetCommonMsgListener, INetRoomMsgListener, INetworkStateListener,IConnectListener
{

    /// <summary>
    /// Publishing channel for every result; observers receive an int code together with a payload.
    /// </summary>
    private MutableDataObservable _dataObservable;

    private RoomInfo _roomInfo;
    /// <summary>
    /// UI view of the room players keyed by user id, rebuilt from _roomInfo by ChangUIPlayersData.
    /// </summary>
    private Dictionary<long, UIPlayerModel> _uiPlayersList = new Dictionary<long, UIPlayerModel>();
    /// <summary>
    /// Coins currently on the map, keyed by coin id.
    /// </summary>
    private Dictionary<long, GolodInifo> _showGoldList = new Dictionary<long, GolodInifo>();
    /// <summary>
    /// Actions scheduled for a given frame, checked once per network frame. Entries stay here until
    /// ParseConfigData or ClearAndQuit clears the list.
    /// </summary>
    private List<FrameEventAction> _futureFrameActionList = new List<FrameEventAction>();
    /// <summary>
    /// Messages queued for the first frame; they are published and cleared when frame 0 arrives,
    /// and also cleared by ChangUIPlayersData.
    /// </summary>
    private List<string> firstMsg = new List<string>();
    /// <summary>
    /// -1 means no frame has arrived yet; ClearGameState and OnGameOver set it back to -1.
    /// </summary>
    private int _frameIndex = -1;
    private bool _isScale = false;
    /// <summary>
    /// Last scale value seen, compared on every frame to detect a change.
    /// </summary>
    private float _scaleTime = 1f;
    private static ModelHandle _instance;
    private AdvanceUdpClient _manager;
    private RunningGameConfig _runningGameConfig;
    /// <summary>
    /// Next coin id. Ids keep counting up across CreateCoin calls until ClearGameState resets the
    /// counter to 0.
    /// </summary>
    private int _lastUseGoldNumIndex = 0;
    /// <summary>
    /// True while the network-wait indicator is shown.
    /// </summary>
    private bool _isShowWaiting = false;
    private AIRunawayRoom _aiRunawayRoom;
    public static ModelHandle GetInstance()
    {
        if (_instance == null)
        {
            _instance = new ModelHandle();
        }
        return _instance;
    }

    public ModelHandle()
    {
        InitClientWrapper();
        InitDataObservable();
    }
    private void InitDataObservable()
    {
        _dataObservable = new MutableDataObservable();
    }
    /// <summary>
    /// Creates a NetCore object with the DontDestoryOnLoad component and an AdvanceUdpClient that
    /// reports every message kind to this instance. It starts the client on a new UdpClient and
    /// adds an InterpolationController.
    /// </summary>
    private void InitClientWrapper()
    {
        var gameObject = new GameObject("NetCore");
        gameObject.AddComponent<DontDestoryOnLoad>();
        _manager = gameObject.AddComponent<AdvanceUdpClient>();
        _manager.FrameMsgListener = this;
        _manager.CommonMsgListener = this;
        _manager.RoomMsgListener = this;
        _manager.NetworkStateListener = this;
        _manager.ConnectListener = this;
        _manager.Play(new UdpClient(null));
        gameObject.AddComponent<InterpolationController>();
    }
    public void RePlayInitUdp()
    {

        if (_manager != null)
        {
            _manager.Play(null);
        }
    }
    /// <summary>
    /// Seconds between network frames. It reads 0 and ignores writes when no client exists;
    /// ParseConfigData sets it from the config.
    /// </summary>
    public float FrameIntervalTime
    {
        get
        {
            if (_manager != null)
            {
                return _manager.IntervalTime;
            }
            return 0;
        }
        set
        {
            if (_manager != null)
            {
                _manager.IntervalTime = value;
            }
        }
    }
    
    public MutableDataObservable GetDataObservable()
    {
        return _dataObservable;
    }
    /// <summary>
    /// Detaches this instance from all five client callbacks, so no further server messages are
    /// handled here.
    /// </summary>
    public void RemoveNetListener()
    {
        _manager.FrameMsgListener = null;
        _manager.CommonMsgListener = null;
        _manager.RoomMsgListener = null;
        _manager.NetworkStateListener = null;
        _manager.ConnectListener = null;
    }
    public void ClearAndQuit()
    {
        GetDataObservable().Clear();
        GetCurrentShowGoldList().Clear();
        _runningGameConfig = null;
        _futureFrameActionList.Clear();
        _roomInfo = null;
        _uiPlayersList.Clear();
        if (_manager != null)
        {
            _manager.Stop();
        }
        // From here on, GetInstance creates a fresh ModelHandle with its own NetCore object; this
        // old instance still destroys its client below.
        _instance = null;
        if (_manager != null)
        {
            GameObject.Destroy(_manager.gameObject);
        }

    }
    /// <summary>
    /// speedUp goes straight to the client with the loading message. OnLoadInfo passes false when
    /// no frame has been reached yet.
    /// </summary>
    public bool SendFrameLoadingData(NorrovelInt32 msg,bool speedUp = true)
    {
        NorrovelDebug.InfoLightblue("发送 " + NewGameNetCode.LOADING_FINISH_REQUEST + " :" + msg);
        return _manager.SendLoading(msg, speedUp);
    }

    /// <summary>
    /// The code enum is sent as its int value, and the client's send result is returned.
    /// </summary>
    public bool SendData<E>(NewGameNetCode type, E msg)
    {
        return _manager.Send((int)type, msg);
    }

    public bool SendData(NewGameNetCode type)
    {
        return _manager.Send((int)type);
    }

    private FrameEventEx _singleFrameEventEx;
    /// <summary>
    /// Called by the client on each logic frame. Three logic frames share one network frame:
    /// netLogicNum cycles 1, 2, 3 (for example, logicFrameNum 4 gives 4 % 3 + 1 = 2). The
    /// per-network-frame work in SendSpecialMsgEvent runs only on 1. Player moves from the frame
    /// are copied into _roomInfo before observers are notified.
    /// </summary>
    public void OnFrameByLogic(float scaleTime, int frameNum,int logicFrameNum, FrameEvent frameEvent)
    {
        int netLogicNum = (logicFrameNum % 3 + 1); 
        SendSpecialMsgEvent(scaleTime, frameNum,netLogicNum);
        ChangeFrameState(frameEvent);
        // One FrameEventEx is reused for every frame, so observers get the same object with new
        // values on each call.
        if (_singleFrameEventEx == null)
        {
            _singleFrameEventEx = new FrameEventEx();
        }
        _singleFrameEventEx.FrameEvent = frameEvent;
        _singleFrameEventEx.ScaleTime = scaleTime;
        _singleFrameEventEx.NetFrameNum = frameNum;
        _singleFrameEventEx.LogicFrameNum = logicFrameNum;
        _singleFrameEventEx.NetLogicNum = netLogicNum;

        GetDataObservable().SetValue((int)NewGameNetCode.UPDATE_BY_NET_BROADCAST, _singleFrameEventEx);
    }

    private void SendSpecialMsgEvent(float scaleTime, int frameNum,int netInLogicNum)
    {
        // Frame 0 at its first logic step marks the start of frame sync: FRAME_START is sent and
        // queued first-frame messages are published.
        if (frameNum == 0 && netInLogicNum == 1)
        {
            NorrovelDebug.InfoGreen("帧同步开始，第一帧");
            MsgMgr.SendMessage(UIEventID.FRAME_START);
            foreach (var item in firstMsg)
            {
                GetDataObservable().SetValue((int)NewGameUICode.GAME_MSG, item);
            }
            firstMsg.Clear();
        }
        // A frame arriving ends any network wait that OnWaitFrameByNet showed.
        if (_isShowWaiting)
        {
            MsgMgr.SendMessage(UIEventID.HIDE_WAITING, true);
            _isShowWaiting = false;
        }

        // Only a change of scale moves the indicator, with 5 as the threshold. For example, going
        // from 1 to 6 shows it and sets _isScale, going from 6 to 2 hides it, and staying at 6
        // sends nothing.
        if (_scaleTime != scaleTime && scaleTime < 5f)
        {
            MsgMgr.SendMessage(UIEventID.HIDE_WAITING, false);
            _isScale = false;
        }
        if (_scaleTime != scaleTime && scaleTime >= 5f)
        {
            MsgMgr.SendMessage(UIEventID.SHOW_WAITING, false);
            _isScale = true;
        }

        _frameIndex = frameNum;
        _scaleTime = scaleTime;
        // Runs once per network frame: countdown, AI report, scheduled actions and the frame log
        // for this index.
        if (netInLogicNum <= 1)
        {
            CheckRoleTime();
            SendData2Ai();
            CheckCurrentFrameAction();
            Singleton<RecordFrameLog>.Instance.InitPreFrameLog(_frameIndex, this._runningGameConfig.frameMS);
        }
    }

    /// <summary>
    /// Before the monster frame, sends the seconds left once per second's worth of frames. For
    /// example, frameMS 50 gives ms = 20; with showVampireDelayFrame 600 at frame 100, 100 % 20 is
    /// 0, so (600 - 100) / 20 = 25 seconds are sent.
    /// </summary>
    private void CheckRoleTime()
    {
        if(_frameIndex < _runningGameConfig.showVampireDelayFrame)
        {
            var ms = 1000 / _runningGameConfig.frameMS;
            if (_frameIndex % ms == 0)
            {
                MsgMgr.SendMessage(UIEventID.ShowVampire_time, (_runningGameConfig.showVampireDelayFrame - _frameIndex) / ms);
            }
        }
        
    }

    /// <summary>
    /// Shows the waiting view only on the first call of a wait; later calls just keep the flag set
    /// until the next frame clears it.
    /// </summary>
    public void OnWaitFrameByNet(int type)
    {
        if (!_isShowWaiting)
        {
            MsgMgr.SendMessage(UIEventID.SHOW_WAITING, true);
        }
        _isShowWaiting = true;
    }
    /// <summary>
    /// The StatusRes payload is empty; observers use the CONNECT_SUCCESS code to rejoin the room.
    /// </summary>
    public void OnConnectSuccess()
    {
        var tip = new StatusRes();
        GetDataObservable().SetValue((int)NewGameNetCode.CONNECT_SUCCESS, tip);
    }

    /// <summary>
    /// Both error callbacks show the tip and publish it under their own code, so ErrorTip observers
    /// can tell them apart.
    /// </summary>
    public void OnErrorFail(ErrorTip errorTip)
    {
        GameErrorTips.ErrorTips(errorTip);
        GetDataObservable().SetValue((int)NewGameNetCode.ERROR_FAIL, errorTip);
    }
 
    public void OnSystemBreak(ErrorTip errorTip)
    {
        GameErrorTips.ErrorTips(errorTip);
        GetDataObservable().SetValue((int)NewGameNetCode.SYS_BREAK, errorTip);
    }
    public void OnSystemNotice(NorrovelString norrovelString)
    {
        MessageBoxExtension.ShowTip(norrovelString.Data, 30, 1.5f);
        GetDataObservable().SetValue((int)NewGameNetCode.SYS_NOTICE, norrovelString);
    }
 

    /// <summary>
    /// Updates or appends the player in _roomInfo, rebuilds the UI players, then publishes that
    /// player's new UI model.
    /// </summary>
    public void OnJoinRoom(Player player)
    {
        NorrovelDebug.InfoGreen("接收消息  OnJoinRoom :" + player);
        ChangeUserState(player);
        ChangUIPlayersData();
        GetDataObservable().SetValue((int)NewGameNetCode.JOIN_ROOM, GetUIUserDataById(player.UserId));
    }
    public void OnRoomInfo(RoomInfo roomInfo)
    {

        NorrovelDebug.InfoGreen("接收消息  ROOMINFO :" + roomInfo);
        SetRoomInfo(roomInfo);
        ChangUIPlayersData();
        GetDataObservable().SetValue((int)NewGameNetCode.ROOM_INFO, roomInfo);
    }
    public void OnLeaveRoomInfo(NorrovelInt64 norrovelInt64)
    {
        RemovePlayer(norrovelInt64);
        ChangUIPlayersData();
        GetDataObservable().SetValue((int)NewGameNetCode.LEAVE_ROOM, norrovelInt64);
    }
    public void OnGameReady(NorrovelInt32 norrovelInt32)
    {
        ChangeRoomState((int)RoomState.GameReady);
        GetDataObservable().SetValue((int)NewGameNetCode.GAME_READY, norrovelInt32);
    }
    public void OnGameStart(RoomInfo roomInfo)
    {
        NorrovelDebug.InfoGreen("接收消息  GAME_START :" + roomInfo);
        SetRoomInfo(roomInfo);
        ChangUIPlayersData();
        GetDataObservable().SetValue((int)NewGameNetCode.GAME_START, roomInfo);
    }
    public void OnGameOver(GameOver gameover)
    {
        _frameIndex = -1;
        GetDataObservable().SetValue((int)NewGameNetCode.GAME_OVER, gameover);
        Singleton<RecordFrameLog>.Instance.WriteRecordFile();
    }
    public void OnPrepareMove(ModelPlayerInfo modelPlayerInfo) {
        NorrovelDebug.InfoGreen("接收消息  PREPARE_MOVE :" + modelPlayerInfo);
        GetDataObservable().SetValue((int)NewGameNetCode.PREPARE_MOVE, modelPlayerInfo);
    }
    public void OnPlayerStatusChange(SyncPlayerConnectStatus player)
    {
        ChangeUIPlayersOnlineState(player.UserId, player.Status);
    }
    public void OnReceiveGameMsg(NorrovelString norrovelString)
    {
        GetDataObservable().SetValue((int)NewGameUICode.GAME_MSG, norrovelString.Data);
    }



    /// <summary>
    /// Decides whether a load info message resumes the current room or needs a full reload. If both
    /// the stored and the new status are GameStart or GameRuning, a GameStart reply resends frame
    /// loading with the current index, with speed-up off when no frame has run yet. A running
    /// status sends preloading finished instead. If both statuses are GameReady or GameInit and the
    /// game type matches BaseModel, only preloading finished is sent. Every other case clears state
    /// and fetches the config.
    /// </summary>
    public void OnLoadInfo(RoomInfo loadinfo)
    {
        NorrovelDebug.InfoGreen("接收消息  LOAD_INFO :" + loadinfo);
        if (_roomInfo != null && (_roomInfo.Status == (int)RoomState.GameStart || _roomInfo.Status == (int)RoomState.GameRuning))
        {
            if (loadinfo.Status == (int)RoomState.GameStart || loadinfo.Status == (int)RoomState.GameRuning)
            {
                if (loadinfo.Status == (int)RoomState.GameStart)
                {
                    int frameIndex = CurrentFrameIndex();
                    if (frameIndex < 0)
                    {
                        SendFrameLoadingData(new NorrovelInt32(), false);
                    }
                    else
                    {
                        SendFrameLoadingData(new NorrovelInt32() { Data = frameIndex },true);
                    }
                    
                }
                else
                {
                    SendData(NewGameNetCode.PRE_LOADING_FINISH_REQUEST);
                }

                return;
            }
        }

        if (_roomInfo != null && (_roomInfo.Status == (int)RoomState.GameReady || _roomInfo.Status == (int)RoomState.GameInit)) {
            if (loadinfo.Status == (int)RoomState.GameReady || loadinfo.Status == (int)RoomState.GameInit)
            {
                if (Singleton<BaseModel>.Instance.gameType == loadinfo.Type)
                {
                    SendData(NewGameNetCode.PRE_LOADING_FINISH_REQUEST);
                    return;
                }
            }
        }
        ClearGameState();
        GetHttpConfigData(loadinfo);
    }

    /// <summary>
    /// Hides both waiting indicators and restores normal time scale so a new load starts clean; the
    /// coin id counter also restarts at 0.
    /// </summary>
    private void ClearGameState()
    {
        Debug.Log("ClearGameState");
        MsgMgr.SendMessage(UIEventID.SceneLoadingEnd);
        MsgMgr.SendMessage(UIEventID.HIDE_WAITING, true);
        MsgMgr.SendMessage(UIEventID.HIDE_WAITING, false);
        Time.timeScale = 1f;
        _isScale = false;
        _scaleTime = 1f;
        _frameIndex = -1;
        _lastUseGoldNumIndex = 0;
    }

    /// <summary>
    /// Runs once per second's worth of frames, like CheckRoleTime, and builds a full room snapshot
    /// for the AI report. Coin coordinates are sent as integers scaled by 1,000,000, so 1.5 becomes
    /// 1500000, and the cast drops any smaller fraction.
    /// </summary>
    private void SendData2Ai()
    {
        var ms = 1000 / _runningGameConfig.frameMS;
        if (_frameIndex % ms == 0)
        {
            _aiRunawayRoom = new AIRunawayRoom();
            foreach (var item in RuningGameManager.GetInstance().BasePlayerList)
            {
                AIRunawayPlayer aiRunawayPlayer = new AIRunawayPlayer();
                aiRunawayPlayer.UserId = item.PlayerData.UserId;
                aiRunawayPlayer.IndexId = item.PlayerData.IndexId;
                aiRunawayPlayer.Status = item.PlayerData.Status;
                aiRunawayPlayer.Role = (AIRunawayPlayer.Types.RoleType)item.PlayerData.Role;
                aiRunawayPlayer.Position.AddRange(item.Vector3ToList(item.transform.position));
                _aiRunawayRoom.Players.Add(aiRunawayPlayer);
            }
            foreach (var item in _showGoldList)
            {
                AIRunawayCoin aiRunawayCoin = new AIRunawayCoin();
                aiRunawayCoin.Id = item.Value.id;
                aiRunawayCoin.Amount = item.Value.amount;
                aiRunawayCoin.Position.Add((int)(item.Value.position[0] * 1000000f));
                aiRunawayCoin.Position.Add((int)(item.Value.position[1] * 1000000f));
                aiRunawayCoin.Position.Add((int)(item.Value.position[2] * 1000000f));
                _aiRunawayRoom.Coins.Add(aiRunawayCoin);
            }
            _aiRunawayRoom.Id = GetCurrentAllData().Id;
            _aiRunawayRoom.Status = GetCurrentAllData().Status;
            SendData(NewGameNetCode.AI_RUNAWAY_ROOM_REPORT, _aiRunawayRoom);
        }
    }

    /// <summary>
    /// Never returns null: an empty RoomInfo is created on first use, so callers can read it before
    /// any room message arrives.
    /// </summary>
    public RoomInfo GetCurrentAllData()
    {
        if (_roomInfo == null)
        {
            _roomInfo = new RoomInfo();
        }
        return _roomInfo;
    }

    /// <summary>
    /// Returns null when the user id is not in the UI player list.
    /// </summary>
    public UIPlayerModel GetUIUserDataById(long userId)
    {
        UIPlayerModel uiPlayer;
        _uiPlayersList.TryGetValue(userId, out uiPlayer);
        return uiPlayer;
    }

    public UIPlayerModel GetMySelfUIData()
    {
        return GetUIUserDataById(Singleton<BaseModel>.Instance.userId);
    }

    /// <summary>
    /// Builds a new list from the dictionary values on each call.
    /// </summary>
    public List<UIPlayerModel> GetAllUIPlayersData()
    {
        var list = new List<UIPlayerModel>();
        foreach (var item in _uiPlayersList)
        {
            list.Add(item.Value);
        }
        return list;
    }

    /// <summary>
    /// AddGold carries a coin id as target; Kill turns the target into a monster credited to the
    /// source. Other event types are ignored.
    /// </summary>
    public void AttackOrPickCoin(SignificantInfo.Types.SignificantEventType type, int sourceId, int targetId)
    {
        if (type == SignificantInfo.Types.SignificantEventType.AddGold)
        {
            OnPickCoin(sourceId, targetId);
        }
        else if (type == SignificantInfo.Types.SignificantEventType.Kill)
        {
            ChangeUIPlayersRoleState(targetId, sourceId, true);
        }
    }

    /// <summary>
    /// Unknown users are ignored; a known user gets the new status and an ONLINE_ACTION publish.
    /// </summary>
    private void ChangeUIPlayersOnlineState(long userId, int status)
    {
        var uiPlayer = GetUIUserDataById(userId);
        if (uiPlayer != null)
        {
            uiPlayer.Status = status;
            DictionaryExtension.AddOrReplace(_uiPlayersList, userId, uiPlayer);
            GetDataObservable().SetValue((int)NewGameUICode.ONLINE_ACTION, uiPlayer);
        }
    }

    /// <summary>
    /// Marks the target as monster (or normal when monster is false), records the catcher,
    /// publishes ATTACK_ACTION and reports the kill to the server. A sourceId of 0 means there is
    /// no catcher, as in the scheduled monster pick, so no kill count or message follows.
    /// </summary>
    private void ChangeUIPlayersRoleState(long targetId, int sourceId = 0, bool monster = true)
    {
        var target = GetUIUserDataById(targetId);
        target.Role = monster ? Player.Types.RoleType.Monster : Player.Types.RoleType.Normal;
        target.AttackerUserId = sourceId;
        DictionaryExtension.AddOrReplace(_uiPlayersList, targetId, target);
        GetDataObservable().SetValue((int)NewGameUICode.ATTACK_ACTION, target);

        var info = new SignificantInfo();
        info.EventType = SignificantInfo.Types.SignificantEventType.Kill;
        info.UsersId = sourceId;
        info.TargetList.Add(targetId);
        SendData(NewGameNetCode.ATTACK_REQUEST, info);
        if (sourceId == 0)
        {
            return;
        }
        var source = GetUIUserDataById(sourceId);
        source.KillCount = source.KillCount + 1;
        string tip = source.NickName + "抓住了" + target.NickName;
        GetDataObservable().SetValue((int)NewGameUICode.GAME_MSG, tip);
    }

    /// <summary>
    /// Runs every action scheduled for the current frame. ADD_COIN_ACTION adds one coin.
    /// CREATE_MONSTER_ACTION picks a player index from a seed built from the room id plus the
    /// config index, bounded by the player count. It turns that player into the monster, sends a
    /// countdown of 0 and lays out the initial coins.
    /// </summary>
    private void CheckCurrentFrameAction()
    {
        foreach (var action in _futureFrameActionList)
        {
            if (action.DoActionFrame != _frameIndex)
            {
                continue;
            }
            switch (action.EventCode)
            {
                case FrameEventCode.ADD_COIN_ACTION:
                    CreateCoin(1);
                    break;
                case FrameEventCode.CREATE_MONSTER_ACTION:
                    int index = RandomDataUtil.ProduceNextRandomBySeed((int)Singleton<BaseModel>.Instance.roomId + _runningGameConfig.index, _uiPlayersList.Count);
                    ChangeUIPlayersRoleState(_uiPlayersList.Keys.ElementAt(index), 0, true);
                    MsgMgr.SendMessage(UIEventID.ShowVampire_time, 0);
                    InitGoldListData();
                    break;
            }
        }
    }

    /// <summary>
    /// Unknown coin ids are ignored, so a second pick of the same coin does nothing.
    /// </summary>
    private void OnPickCoin(int sourceId, int coinId)
    {
        if (!_showGoldList.ContainsKey(coinId))
        {
            return;
        }
        var gold = _showGoldList[coinId];
        _showGoldList.Remove(coinId);
        var uiPlayer = GetUIUserDataById(sourceId);
        uiPlayer.CoinCount += gold.amount;
        string tip = uiPlayer.NickName + "捡到" + gold.amount + "金币";
        // Only the local player's own pickup is published as PICKUP_COIN_ACTION; the text message
        // goes out for every pickup.
        if (sourceId == Singleton<BaseModel>.Instance.userId)
        {
            GetDataObservable().SetValue((int)NewGameUICode.PICKUP_COIN_ACTION, gold);
        }
        GetDataObservable().SetValue((int)NewGameUICode.GAME_MSG, tip);

        var info = new SignificantInfo();
        info.EventType = SignificantInfo.Types.SignificantEventType.AddGold;
        info.UsersId = sourceId;
        info.TargetList.Add(coinId);
        SendData(NewGameNetCode.PICKUP_COIN_REQUEST, info);
        // Schedules a replacement coin coinRefreshIntervalFrame frames ahead. For example, a coin
        // picked at frame 200 with interval 100 leads to CreateCoin(1) at frame 300.
        _futureFrameActionList.Add(new FrameEventAction(CurrentFrameIndex() + GetCurrentGameConfig().coinRefreshIntervalFrame, FrameEventCode.ADD_COIN_ACTION));
        Singleton<RecordFrameLog>.Instance.RecordGoldInfo(false, gold, ChangeType.PickCoin, sourceId);
    }

    /// <summary>
    /// Stores the room with sorted players, copies the room and map ids into BaseModel and takes
    /// the player limits from the config, so the config must already be set.
    /// </summary>
    private void SetRoomInfo(RoomInfo roomInfo)
    {
        _roomInfo = roomInfo;
        SortPlayerList(_roomInfo);
        Singleton<BaseModel>.Instance.roomId = roomInfo.Id;
        Singleton<BaseModel>.Instance.mapId = GetCurrentGameConfig().mapId;
        Singleton<BaseModel>.Instance.readyMapId = GetCurrentGameConfig().preMapId;
        _roomInfo.MinCount = GetCurrentGameConfig().min;
        _roomInfo.MaxCount = GetCurrentGameConfig().max;
    }

    /// <summary>
    /// Sorts by IndexId ascending and writes the result back into the same repeated field.
    /// </summary>
    private void SortPlayerList(RoomInfo roomInfo)
    {
        if (roomInfo == null || roomInfo.PlayerList == null)
        {
            return;
        }
        var list = roomInfo.PlayerList.ToList();
        list.Sort((player, player1) =>
        {
            if (player.IndexId < player1.IndexId)
            {
                return -1;
            }
            if (player.IndexId == player1.IndexId)
            {
                return 0;
            }
            return 1;
        });
        roomInfo.PlayerList.Clear();
        roomInfo.PlayerList.AddRange(list);
    }

    /// <summary>
    /// Rebuilds every UI player from the room list, discarding the previous UI models. Start
    /// position and rotation come from the config lists by index modulo their length: with 5
    /// players and 4 positions, the fifth player reuses position 0. Players whose role is None
    /// start as Normal.
    /// </summary>
    private void ChangUIPlayersData()
    {
        _uiPlayersList.Clear();
        firstMsg.Clear();
        int count = GetCurrentAllData().PlayerList.Count;
        for (int i = 0; i < count; i++)
        {
            var uiPlayer = AutoCopy(GetCurrentAllData().PlayerList[i]);
            uiPlayer.InitPosition = GetCurrentGameConfig().playerPositions[i % GetCurrentGameConfig().playerPositions.Count];
            uiPlayer.InitRotation = GetCurrentGameConfig().playerRotations[i % GetCurrentGameConfig().playerRotations.Count];
            if (uiPlayer.Role == Player.Types.RoleType.None)
            {
                uiPlayer.Role = Player.Types.RoleType.Normal;
            }
            _uiPlayersList.Add(uiPlayer.UserId, uiPlayer);
        }
    }

    /// <summary>
    /// Uses reflection to copy every readable and writable property declared on Player from parent
    /// onto the new model. The copy is shallow, so reference-typed values are shared with the
    /// message.
    /// </summary>
    private static UIPlayerModel AutoCopy(Player parent)
    {
        var uiPlayer = new UIPlayerModel();
        foreach (PropertyInfo property in typeof(Player).GetProperties())
        {
            if (property.CanRead && property.CanWrite)
            {
                property.SetValue(uiPlayer, property.GetValue(parent, null), null);
            }
        }
        return uiPlayer;
    }

    private void ChangeRoomState(int state)
    {
        GetCurrentAllData().Status = state;
    }

    public int CurrentFrameIndex()
    {
        return _frameIndex;
    }

    /// <summary>
    /// Removes the first player with the given user id. Returning right after Remove stops the loop
    /// from continuing over the changed list.
    /// </summary>
    private void RemovePlayer(NorrovelInt64 msg)
    {
        var roomInfo = GetCurrentAllData();
        foreach (var player in roomInfo.PlayerList)
        {
            if (player.UserId == msg.Data)
            {
                roomInfo.PlayerList.Remove(player);
                return;
            }
        }
    }

    /// <summary>
    /// Copies each frame message's action and move onto every room player with the same IndexId; a
    /// null event or message list is skipped.
    /// </summary>
    private void ChangeFrameState(FrameEvent msg)
    {
        if (msg == null || msg.FrameMsg == null)
        {
            return;
        }
        var roomInfo = GetCurrentAllData();
        foreach (var frameMsg in msg.FrameMsg)
        {
            foreach (var player in roomInfo.PlayerList)
            {
                if (player.IndexId == frameMsg.IndexId)
                {
                    player.ActionInfo = frameMsg.ActionInfo;
                    player.MoveInfo = frameMsg.MoveInfo;
                }
            }
        }
    }

    /// <summary>
    /// An existing player gets the new action, move, role and status; an unknown player is
    /// appended.
    /// </summary>
    private void ChangeUserState(Player msg)
    {
        if (msg == null)
        {
            return;
        }
        var roomInfo = GetCurrentAllData();
        foreach (var player in roomInfo.PlayerList)
        {
            if (player.UserId == msg.UserId)
            {
                player.ActionInfo = msg.ActionInfo;
                player.MoveInfo = msg.MoveInfo;
                player.Role = msg.Role;
                player.Status = msg.Status;
                return;
            }
        }
        roomInfo.PlayerList.Add(msg);
    }

    /// <summary>
    /// Stores the room id before the request. On a null config, an ON_SEND_ERROR with code 3 is
    /// published and no state is set.
    /// </summary>
    private void GetHttpConfigData(RoomInfo info)
    {
        Singleton<BaseModel>.Instance.roomId = info.Id;
        Singleton<GameConfigHttp>.Instance.GetGameConfig((RunningGameConfig data) =>
        {
            if (data == null)
            {
                GetDataObservable().SetValue((int)NewGameUICode.ON_SEND_ERROR, new ErrorTip() { Code = 3, Reason = "服务器数据异常" });
                return;
            }
            ParseConfigData(data, info);
        });
    }

    /// <summary>
    /// The config must be stored before SetRoomInfo and ChangUIPlayersData, which read it. frameMS
    /// 50 gives a 0.05 s interval, and 0 or less falls back to 0.055 s. The old schedule is
    /// dropped, and the monster action is scheduled at showVampireDelayFrame.
    /// </summary>
    private void ParseConfigData(RunningGameConfig data, RoomInfo roomInfo)
    {
        _runningGameConfig = data;
        SetRoomInfo(roomInfo);
        ChangUIPlayersData();
        FrameIntervalTime = _runningGameConfig.frameMS > 0 ? _runningGameConfig.frameMS / 1000f : 0.055f;
        GetDataObservable().SetValue((int)NewGameNetCode.LOAD_INFO, roomInfo);
        _futureFrameActionList.Clear();
        _futureFrameActionList.Add(new FrameEventAction(GetCurrentGameConfig().showVampireDelayFrame, FrameEventCode.CREATE_MONSTER_ACTION));
        Singleton<RecordFrameLog>.Instance.InitRecordLog(_runningGameConfig.frameLog, roomInfo.Id, _runningGameConfig.index, _runningGameConfig.mapId);
    }

    private void InitGoldListData()
    {
        _showGoldList.Clear();
        CreateCoin(GetCurrentGameConfig().initGoldNums);
    }

    public RunningGameConfig GetCurrentGameConfig()
    {
        return _runningGameConfig;
    }

    public List<GolodInifo> GetCurrentShowGoldList()
    {
        var list = new List<GolodInifo>();
        foreach (var item in _showGoldList)
        {
            list.Add(item.Value);
        }
        return list;
    }

    /// <summary>
    /// Creates coinCount coins with consecutive ids starting at _lastUseGoldNumIndex. Amount and
    /// position cycle through the config lists: with the counter at 5 and 3 amounts, coin 5 takes
    /// goldNums[2]. Only coins made while the counter is 0 are logged as the initial batch.
    /// </summary>
    private void CreateCoin(int coinCount)
    {
        GolodInifo gold = null;
        for (int i = _lastUseGoldNumIndex; i < _lastUseGoldNumIndex + coinCount; i++)
        {
            gold = new GolodInifo();
            gold.id = i;
            gold.amount = GetCurrentGameConfig().goldNums[i % GetCurrentGameConfig().goldNums.Count];
            gold.position = GetCurrentGameConfig().goldPositions[i % GetCurrentGameConfig().goldPositions.Count];
            gold.rotation = Util.Vector3ToList(Vector3.zero);
            DictionaryExtension.AddOrReplace(_showGoldList, i, gold);
            GetDataObservable().SetValue((int)NewGameUICode.ADD_GOLD_COIN, gold);
            Singleton<RecordFrameLog>.Instance.RecordGoldInfo(_lastUseGoldNumIndex == 0, gold, ChangeType.AddCoin, 0);
        }
        _lastUseGoldNumIndex += coinCount;
    }

    /// <summary>
    /// True while the last scale value seen was 5 or more.
    /// </summary>
    public bool IsScale()
    {
        return _isScale;
    }

    /// <summary>
    /// Last scale value seen; 1 after ClearGameState.
    /// </summary>
    public float ScaleSpeed()
    {
        return _scaleTime;
    }

    /// <summary>
    /// Connection codes are wrapped in NorrovelInt32 and published under UI codes;
    /// NewGameBaseControl reacts to a disconnect only when the code is 1.
    /// </summary>
    public void OnDisconnect(int code)
    {
        GetDataObservable().SetValue((int)NewGameUICode.ON_DISCONNECT, new NorrovelInt32() { Data = code });
    }

    public void OnConnect(int code)
    {
        GetDataObservable().SetValue((int)NewGameUICode.ON_CONNECT, new NorrovelInt32() { Data = code });
    }

    /// <summary>
    /// Send errors are published as an ErrorTip with the UdpError value as the code.
    /// </summary>
    public void OnError(UdpError code, string reason)
    {
        GetDataObservable().SetValue((int)NewGameUICode.ON_SEND_ERROR, new ErrorTip() { Code = (int)code, Reason = reason });
    }

    public void OnClosed()
    {
    }

    public void OnStart()
    {
    }
}
