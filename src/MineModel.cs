/*
 * Routes each server message, keyed by a header string, to the matching case in CallbackHandle.
 * Each case parses the JSON, updates shared state such as RoomStatus or the BaseModel group and
 * room ids, raises UI events through MsgMgr, and passes typed data to the registered
 * MineRoomMediator. Most cases call the mediator directly, so it must register through
 * MineMessageHandler first; the mediator does this in its Awake. Group messages answer the server
 * with follow-up requests through NetMain. CheckLastRoom asks the HTTP server to rejoin the last
 * room and closes the play panel when that fails.
 */
using UnityEngine;
using LitJson;
using BestHTTP;

public class MineModel : Singleton<MineModel>, INetModel
{
    private MineModel() { }

    /// <summary>
    /// Only one mediator is held; a later registration replaces the earlier one.
    /// </summary>
    MineRoomMediator _mineRoomMediator;

    #region Controll
    /// <summary>
    /// Taken from the room status on ROOM_INFO, set to RoundStart on GAME_START, and reset to
    /// Preparing on GAME_OVER.
    /// </summary>
    public MineData.GameState RoomStatus;
    public void MineMessageHandler(MineRoomMediator mediator)
    {
        _mineRoomMediator = mediator;
    }

   
    private void SocketReConnect()
    {
        if (_mineRoomMediator)
            _mineRoomMediator.OnOpenSocketFinished();
    }


    /// <summary>
    /// Turns a JsonData subtree back into text and maps it to T. This lets a case convert a nested
    /// field such as rawData["map"] as well as the whole body.
    /// </summary>
    private T JsonToObject<T>(JsonData data)
    {
        return JsonMapper.ToObject<T>(data.ToJson());
    }

    public void CallbackHandle(string head, string json)
    {
        // Parsed once for every header; some cases also map the raw text straight into a response
        // type.
        JsonData rawData = JsonMapper.ToObject(json);

        switch (head)
        {
            case "GAME_READY":
                MsgMgr.SendMessage(UIEventID.GAME_READY);
                break;
            case "GROUP_INFO":
                GroupInfoRes groupInfoRes = JsonMapper.ToObject<GroupInfoRes>(json);
                // The group id is stored before the event is broadcast, so JOIN_GROUP and
                // LEAVE_GROUP can later request info for this group.
                Singleton<BaseModel>.Instance.groupId = groupInfoRes.groupId;
                MsgMgr.SendMessage(UIEventID.SetFriendBattlePlayers, new object[] { groupInfoRes });
                break;
            case "JOIN_GROUP_FAIL":
                MsgMgr.SendMessage(UIEventID.JOIN_GROUP_FAIL);
                break;
            case "ROOM_INFO":
                MineRoomData room = JsonToObject<MineRoomData>(rawData);
                // RoomStatus is updated before listeners are notified, so they read the new
                // status.
                RoomStatus = room.status;
                MsgMgr.SendMessage(UIEventID.CreateGame, new object[] { room });
                // The UI event is still sent when no mediator is registered; only the mediator
                // call is skipped.
                if (_mineRoomMediator)
                {
                    _mineRoomMediator.OnRoonInfoMessage(room);
                }
                break;
            case "JOIN_ROOM":
                // The user is forwarded only when a mediator exists and the body has a userInfo
                // object.
                if (_mineRoomMediator && rawData != null && rawData["userInfo"] != null)
                {
                    UserData userDataM = JsonToObject<UserData>(rawData["userInfo"]);
                    if (userDataM != null)
                       _mineRoomMediator.OnJoinRoomMessage(userDataM);
                }
                break;
            case "LEAVE_ROOM":

                if (rawData != null)
                {
                    // Unlike JOIN_ROOM, the whole body is mapped to UserData, not a nested field.
                    UserData userDataL = JsonToObject<UserData>(rawData);
                    if (userDataL != null)
                        _mineRoomMediator.OnLeaveRoomMessage(userDataL);
                }

                break;
            case "SYNC_USERS":
                _mineRoomMediator.OnSyncUsersMessage(JsonToObject<RoomUsersData2>(rawData));
                break;
            case "GAME_START":
                // Set before the GameStart event, so listeners already see a running round.
                RoomStatus = MineData.GameState.RoundStart;
    
                MsgMgr.SendMessage(UIEventID.GameStart);
                // The map field is a list of rows, each a list of CellData.
                _mineRoomMediator.OnGameStartMessage(JsonToObject<System.Collections.Generic.List<System.Collections.Generic.List<CellData>>>(rawData["map"]));
                break;
            case "MARK":
                _mineRoomMediator.OnMarkMessage(JsonToObject<MarkData>(rawData));
                
                break;

            case "ROUND_START":
                
                RoundStartData roundStartData = JsonToObject<RoundStartData>(rawData);
           
                _mineRoomMediator.OnRoundStartMessage(roundStartData);
                // The countdown is divided by 1000 for the UI event, for example 15000 becomes 15.
                MsgMgr.SendMessage(UIEventID.RoundStart, roundStartData.countdown / 1000);
                break;

            case "ROUND_RESULT":
                
                _mineRoomMediator.OnRoundResultMessage(JsonToObject<RoundResultData>(rawData));
                
                break;
            case "GAME_OVER":
                // Reset before the mediator gets the ranking, so the room counts as preparing
                // again while results show.
                RoomStatus = MineData.GameState.Preparing;
                _mineRoomMediator.OnGameOverMessage(JsonToObject<GameRankResultData>(rawData));
                // The same body is read twice: as ranking data for the mediator and as GameOverRes
                // for the UI event.
                GameOverRes gameOverRes = JsonMapper.ToObject<GameOverRes>(json);
                MsgMgr.SendMessage(UIEventID.GameOver, gameOverRes);

                break;
            case "CONTINUE_WAITING":
      
                    // A fixed 10000 is passed, which the mediator divides down to 10.
                    _mineRoomMediator.OnContinueWaitingMessage(10000);
        
                break;
            case "LEAVE_ROOM_FORCE":
            
                    _mineRoomMediator.OnLeaveRoomForceMessage();
            
                break;
            case "SWITCH_ROLE":
                
                    _mineRoomMediator.OnSwitchRoleMessage(JsonToObject<UserData>(rawData));
                    SwitchRoleRes switchRoleRes = JsonMapper.ToObject<SwitchRoleRes>(json);
                // The tip shows only when the switch is for the local user and the new role is
                // Viewer (2).
                if (switchRoleRes.userId == Singleton<BaseModel>.instance.userId && switchRoleRes.role == (int)MineData.Role.Viewer)
                {
                    MessageBoxExtension.ShowTip("已为您切换⾄观战", 30, 1.5f);
                }
                break;
            case "SWITCH_LINE_UP":
                
                    _mineRoomMediator.OnSwitchLineUpMessage((int)rawData["userId"], (bool)rawData["lineUp"]);
                    // The tip shows only when the switch is for the local user and lineUp is true.
                    if ((int)rawData["userId"] == Singleton<BaseModel>.instance.userId && (bool)rawData["lineUp"])
                    {
                        MessageBoxExtension.ShowTip("已为您切换⾄排队", 30, 1.5f);
                    }
        
                break;
            case "REMATCH":
                int roomId = (int)rawData["roomId"];
                // A rematch pointing at the current BaseModel room id is ignored; only a different
                // room is forwarded.
                if (roomId != Singleton<BaseModel>.instance.roomId)
                {
                    _mineRoomMediator.OnRematchMessage(roomId);
                }
                break;

            case "GAME_MSG":
                if (_mineRoomMediator)
                {
                    _mineRoomMediator.OnReceiveGameMessage(JsonToObject<GameMsgRes>(rawData));
                }
                break;

            case "JOIN_GROUP":
                JoinGroupRes joinGroupRes = JsonMapper.ToObject<JoinGroupRes>(json);
                // Both JOIN_GROUP and LEAVE_GROUP respond the same way: they request fresh info
                // for the group id stored by GROUP_INFO.
                GroupInfoRequestReq groupInfoRequestReq = new GroupInfoRequestReq();
                groupInfoRequestReq.groupId = (int)Singleton<BaseModel>.Instance.groupId;
                string dataJson = JsonMapper.ToJson(groupInfoRequestReq);
                MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("GROUP_INFO_REQUEST", dataJson));
                break;

            case "LEAVE_GROUP":
                LeaveGroupRes leaveGroupRes = JsonMapper.ToObject<LeaveGroupRes>(json);
                GroupInfoRequestReq groupInfoRequestReq1 = new GroupInfoRequestReq();
                groupInfoRequestReq1.groupId = (int)Singleton<BaseModel>.Instance.groupId;
                string dataJson1 = JsonMapper.ToJson(groupInfoRequestReq1);
                MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("GROUP_INFO_REQUEST", dataJson1));
                break;

            case "GROUP_MATCH":
                GroupMatchRes groupMatchRes = JsonMapper.ToObject<GroupMatchRes>(json);
                // The room id must be stored first, because the join request below reads it back
                // from BaseModel.
                Singleton<BaseModel>.Instance.roomId = groupMatchRes.roomId;
                JoinRoomReq joinRoomReq = new JoinRoomReq();
                joinRoomReq.userId = Singleton<BaseModel>.Instance.userId;
                joinRoomReq.roomId = Singleton<BaseModel>.Instance.roomId;
                // Three requests go out in order: join the matched room, request its info, then
                // request the game start.
                MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("JOIN_ROOM_REQUEST", JsonMapper.ToJson(joinRoomReq)));
                MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("ROOM_INFO_REQUEST", "{}"));
                MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("GAME_START_REQUEST", "{}"));
                break;
        }
    }
    public void CheckLastRoom()
    {
        // Posts an empty body. A success code with a payload only logs it; any other code, or a
        // null payload, closes the play panel if it is open.
        MonoSingleton<NetMain>.Instance.Send("", AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_JOIN_LAST_ROOM,
            (JsonData lastRoomJson, int code) =>
            {
                if (code == (int)CDError.Succeed && lastRoomJson != null)
                {
                    Debug.Log("join last room : " + lastRoomJson.ToJson());
                }
                else
                {
                    UI_MinePlayPanel uI_Mine = UIAdapter.GetUI<UI_MinePlayPanel>();

                    if (uI_Mine != null) {
                        uI_Mine.OnCloseGame();
                   
                    }
                }
                
            },
            HTTPMethods.Post, true, 20);

     
      
    }
    /// <summary>
    /// Takes no action for any message type.
    /// </summary>
    public void NewCallbackHandle(NewTcpMsgType type, string data)
    {
    }
    #endregion

 
}
