/*
 * Turns server messages for a game room into UI and game events sent through MsgMgr, and keeps a
 * local cache of the room's players, observers and round. NewCallbackHandle takes a typed
 * NewTcpMsgType and mostly forwards the parsed payload, writing map and group ids into
 * BaseModel.Instance. CallbackHandle takes a string head and maintains AllPlayersDic,
 * AllObserversDic and CurRound. Many of its cases send SYNC_USERS_REQUEST, and the SYNC_USERS
 * reply rebuilds both dictionaries and redraws the user list. Subclasses pass themselves as T and
 * supply OnReceiveRoomInfo and OnReceiveRoundStart, which CallbackHandle calls for ROOM_INFO and
 * ROUND_START.
 */
using System.Collections.Generic;
using LitJson;
using XLua;

/// <summary>
/// The constraint makes each subclass name itself as T, so Singleton&lt;T&gt; holds one instance of
/// that concrete model, which must also implement INetModel.
/// </summary>
public abstract class BaseGameModel<T> : Singleton<T> where T : BaseGameModel<T>, INetModel
{
    /// <summary>
    /// Set only by the ROOM_INFO case of CallbackHandle and read back through GetRound.
    /// </summary>
    public int CurRound;

    /// <summary>
    /// Keyed by UserIdKey of each userId. AddUsers rebuilds it, LEAVE_ROOM removes from it and
    /// ChangeUsersInfo edits its entries in place. The same instance is returned by GetAllPlayer
    /// and sent with SetPlayerAndObservers, so holders of it see later changes.
    /// </summary>
    private Dictionary<string,UsersData> AllPlayersDic = new Dictionary<string,UsersData>();//玩家字典表
    /// <summary>
    /// Same keying as AllPlayersDic. AddObservers rebuilds it, and LEAVE_ROOM and SWITCH_LINE_UP
    /// change single entries.
    /// </summary>
    private Dictionary<string,VisitorData> AllObserversDic = new Dictionary<string,VisitorData>();//观察者列表

    /// <summary>
    /// 新版TCP消息处理
    /// </summary>
    public void NewCallbackHandle(NewTcpMsgType type, string json)
    {
        // Each case parses json into its own type with JsonMapper. Message types without a case
        // are ignored, and a payload that does not parse throws out of this method.
        switch (type)
        {
            case NewTcpMsgType.SYS_BREAK:
                MsgMgr.SendMessage(UIEventID.SYS_BREAK);
                break;
            case NewTcpMsgType.ROOM_CLOSE:
                MsgMgr.SendMessage(UIEventID.ROOM_CLOSE);
                break;
            case NewTcpMsgType.CONNECT_SUCCESS:
                MsgMgr.SendMessage(UIEventID.CONNECT_SUCCESS);
                break;
            case NewTcpMsgType.CONNECT_FAIL:
                MsgMgr.SendMessage(UIEventID.CONNECT_FAIL);
                break;
            case NewTcpMsgType.GAME_READY:   //由服务器发的游戏准备完成消息
            {
                // Touch input is disabled before the UI gets GAME_READY, and is enabled again only
                // by GAME_START or ROOM_INFO.
                GameReadyVO readyVO = JsonMapper.ToObject<GameReadyVO>(json);
                MsgMgr.SendMessage(GameEventID.IsEnableEasyTouch,false);
                MsgMgr.SendMessage(UIEventID.GAME_READY, readyVO);
            }
                break;
            case NewTcpMsgType.SYNC_GAMING_TIME: 
                LGameRoomInfo roomInfo = JsonMapper.ToObject<LGameRoomInfo>(json);
                MsgMgr.SendMessage(UIEventID.SYNC_GAMING_TIME,roomInfo);//同步游戏进行中状态
                break;

            case NewTcpMsgType.GROUP_INFO:
                // Game ids below 8 read the payload as GroupInfoRes and only store groupId. Other
                // ids read it as LGameRoomInfoVO and also store mapId and readyMapId and create a
                // player per user.
                if (BaseModel.Instance.gameId < 8)//武汉新版不在此处理直接匹配流程
                {
                    GroupInfoRes res = JsonMapper.ToObject<GroupInfoRes>(json); //改为通用
                    BaseModel.Instance.groupId = res.groupId;
                    MsgMgr.SendMessage(UIEventID.SetFriendBattlePlayers, res);//进入房间分配玩家位置
                }
                else
                {
                    LGameRoomInfoVO roomInfoVo = JsonMapper.ToObject<LGameRoomInfoVO>(json);
                    BaseModel.Instance.groupId = roomInfoVo.groupId;

                    BaseModel.Instance.mapId = roomInfoVo.gameInfo.mapId;
                    BaseModel.Instance.readyMapId = roomInfoVo.gameInfo.preMapId;
                    // One CreatePlayer per user is sent before SetFriendBattlePlayers, so the
                    // players exist when seats are assigned.
                    for (int i = 0; i < roomInfoVo.users.Count; i++)
                    {
                        MsgMgr.SendMessage(GameEventID.CreatePlayer,  roomInfoVo.users[i]);
                    }
                    MsgMgr.SendMessage(UIEventID.SetFriendBattlePlayers, roomInfoVo);//进入房间分配玩家位置
                }
                break;
            
            case NewTcpMsgType.JOIN_GROUP_FAIL:
                MsgMgr.SendMessage(UIEventID.JOIN_GROUP_FAIL);//进入房间失败
                break;
            
            case NewTcpMsgType.GROUP_GAME_START_FAIL://好友对战启动游戏失败
                // A failed group game start reuses the JOIN_GROUP_FAIL UI event.
                MsgMgr.SendMessage(UIEventID.JOIN_GROUP_FAIL);
                break;
            
            case NewTcpMsgType.JOIN_GROUP:  //服务器发送加入好友对战房间成功的通知
                LGameJoinRoomVO newRes = JsonMapper.ToObject<LGameJoinRoomVO>(json);
                MsgMgr.SendMessage(UIEventID.JOIN_ROOM, newRes);
                MsgMgr.SendMessage(GameEventID.CreatePlayer,  newRes.userInfo);  
                break;
            case NewTcpMsgType.LEAVE_GROUP:  //更新房间状态
                LeaveGroupRes leaveGroupRes =  JsonMapper.ToObject<LeaveGroupRes>(json);
                MsgMgr.SendMessage(GameEventID.RemovePlayer,  leaveGroupRes.userId);
                break;
            case NewTcpMsgType.GAME_START:  //进入游戏
            {
                LGameRoomInfoVO newRoomInfoVo = JsonMapper.ToObject<LGameRoomInfoVO>(json);
                // The UI gets GameStart first, then every player is placed at the positions the
                // server sent, and only then is touch input enabled.
                MsgMgr.SendMessage(UIEventID.GameStart,newRoomInfoVo);
                // 对齐服务器 对所有房间玩家进行位置设置
                MsgMgr.SendMessage(GameEventID.SetAllPlayerPos,  newRoomInfoVo.users);
                MsgMgr.SendMessage(GameEventID.IsEnableEasyTouch,  true);
                // Coins are forwarded only when gameInfo carries them and the current gameId casts
                // to GameId.Running. Other games skip the gold refresh.
                if (newRoomInfoVo.gameInfo?.coins != null && (GameId) BaseModel.Instance.gameId == GameId.Running)
                {
                    MsgMgr.SendMessage(GameEventID.NewGameRefreshGold, newRoomInfoVo.gameInfo?.coins);
                }
                break;
            }
                //服务器断发消息，因时间到将玩家踢走
            case NewTcpMsgType.CONTINUE_WAITING:
                // The dialog is shown before its callbacks are set. They run only when a button is
                // clicked later.
                var dialog = UIAdapter.GetUI<UI_GameCommonDialog>(
                    new UI_GameCommonDialogData {
                        title = "暂未找到对手，是否重新等待? ",
                        leftBtnText = "返回首页",
                        rightBtnText = "继续等待"
                    });
                AlertExtension.Dialog(dialog, 1f);
                dialog.CancelClickCall = () =>
                {
                    // Only game ids 8 and 9 leave the game when the player picks "return home".
                    // Other ids take no action here.
                    switch (BaseModel.Instance.gameId)
                    {
                        case 8:
                            BaseNewGamePanel.QuitNewGame();
                            break;
                        case 9:
                            BaseNewGamePanel.QuitNewGame();
                            break;
                    }
                };
                // Choosing to wait tells the UI, resets the game score, and sends REMATCH_REQUEST
                // with an empty JSON object.
                dialog.SureClickCall = () => {
                    MsgMgr.SendMessage(UIEventID.REMATCH_REQUEST);//匹配失败
                    MsgMgr.SendMessage(GameEventID.ResetGame);//重置游戏比分
                    NetMain.Instance.Send(WSMsgFactory.NetMsg(NewTcpMsgType.REMATCH_REQUEST, "{}"));
                };
                break;
            case NewTcpMsgType.ROOM_INFO:   //改为通用
                LGameRoomInfoVO newMainRoomInfoVo = JsonMapper.ToObject<LGameRoomInfoVO>(json); 
                // gameInfo is read here and roomInfo further down without a null check, so a
                // ROOM_INFO payload must carry both.
                BaseModel.Instance.mapId = newMainRoomInfoVo.gameInfo.mapId;
                BaseModel.Instance.readyMapId = newMainRoomInfoVo.gameInfo.preMapId;
                // CreateGame comes before touch is enabled and before CreatePlayer is sent for
                // each user, so the game page and map exist before the players are added.
                MsgMgr.SendMessage(UIEventID.CreateGame, newMainRoomInfoVo);//创建游戏页面和读取地图
                MsgMgr.SendMessage(GameEventID.IsEnableEasyTouch,  true);
                for (int i = 0; i < newMainRoomInfoVo.users.Count; i++)
                {
                    MsgMgr.SendMessage(GameEventID.CreatePlayer,  newMainRoomInfoVo.users[i]);//根据人数创建玩家
                }
                if (newMainRoomInfoVo.gameInfo?.coins != null && (GameId) BaseModel.Instance.gameId == GameId.Running)
                {
                    MsgMgr.SendMessage(GameEventID.NewGameRefreshGold, newMainRoomInfoVo.gameInfo?.coins);
                }
                //获取房间状态
                MsgMgr.SendMessage(GameEventID.RoomState, newMainRoomInfoVo.roomInfo.status);//同步初始化游戏场景
                break;
            case NewTcpMsgType.JOIN_ROOM: //服务器回复加入房间成功通知
                LGameJoinRoomVO joinRoomVo = JsonMapper.ToObject<LGameJoinRoomVO>(json);
                MsgMgr.SendMessage(GameEventID.CreatePlayer,  joinRoomVo.userInfo);  
                MsgMgr.SendMessage(UIEventID.JOIN_ROOM, joinRoomVo);
                break;
            
            case NewTcpMsgType.JOIN_ROOM_FAIL://匹配失败通知
                MsgMgr.SendMessage(UIEventID.JOIN_ROOM_FAIL);
                break;
            
            case NewTcpMsgType.LEAVE_ROOM: //服务器回复玩家离开房间
                LeaveRoomRes leaveRoomRes = JsonMapper.ToObject<LeaveRoomRes>(json);
                MsgMgr.SendMessage(GameEventID.RemovePlayer,  leaveRoomRes.userId);
                break;
            
            case NewTcpMsgType.GAME_OVER:  //服务器发送的回放通知
                var newGameOver = JsonMapper.ToObject<LGameOverVO>(json);
                // The score is reset and touch disabled before the UI receives GameOver with the
                // parsed result.
                MsgMgr.SendMessage(GameEventID.ResetGame);//对齐服务器 重置游戏比分
                MsgMgr.SendMessage(GameEventID.IsEnableEasyTouch,  false);
                MsgMgr.SendMessage(UIEventID.GameOver,  newGameOver);
                break;
            case NewTcpMsgType.SYNC_USER_CONNECT_STATUS: //服务器发送用户连接状态变化通知
                NewGamePlayerBaseData playerBaseData = JsonMapper.ToObject<NewGamePlayerBaseData>(json);
                MsgMgr.SendMessage(UIEventID.SyncUserState, playerBaseData);
                break;
            case NewTcpMsgType.BATTLE_INFO: //武汉房间对战详情通知
                var battleInfo = JsonMapper.ToObject<LGameRoomInfoVO>(json);
                MsgMgr.SendMessage(UIEventID.BATTLE_INFO,  battleInfo.users);  
                break;
            case NewTcpMsgType.SF_BATTLE_INFO: //SF房间对战详情通知
                var sfBattleInfo = JsonMapper.ToObject<LSnowBattleInfoVO>(json);
                MsgMgr.SendMessage(UIEventID.SF_BATTLE_INFO,  sfBattleInfo);
                break;
            case NewTcpMsgType.MSG_BROADCAST: //武汉比赛广播消息
                // The broadcast has no typed model. It is parsed into untyped JSON data and only
                // its "content" field is cast to string and forwarded.
                var roomMsgInfo = JsonMapper.ToObject(json);
                MsgMgr.SendMessage(UIEventID.RunningGameMsg,  (string)roomMsgInfo["content"]); 
                break;
        }
    }

    /// <summary>
    /// 初始化当前房间的玩家数据
    /// </summary>
    public abstract void OnReceiveRoomInfo<E>(List<E> map,string json);

    /// <summary>
    /// 房间内的游戏开始
    /// </summary>
    public abstract void OnReceiveRoundStart(string json);

    /// <summary>
    /// Dispatch for messages named by a string head. Heads without a case are ignored.
    /// FIRE_THE_HOLE_BROADCAST, GAME_MSG and FIRE_THE_HOLE are matched but do nothing.
    /// </summary>
    public void CallbackHandle(string head, string json)
    {
        switch (head)
        {  
            case "GAME_READY":
                MsgMgr.SendMessage(UIEventID.GAME_READY);
                break;
            case "GROUP_INFO"://获取组队信息
                GroupInfoRes resGroupInfo = JsonMapper.ToObject<GroupInfoRes>(json);
                BaseModel.Instance.groupId = resGroupInfo.groupId;
                MsgMgr.SendMessage(UIEventID.SetFriendBattlePlayers, resGroupInfo);//进入房间分配玩家位置
                break;
            case "JOIN_GROUP_FAIL":
                MsgMgr.SendMessage(UIEventID.JOIN_GROUP_FAIL);//进入房间失败
                break;
            case "ROOM_INFO"://进入房间
                RoomInfoRes resInfo = JsonMapper.ToObject<RoomInfoRes>(json);
                // The subclass hook runs first with the map list and the raw json. Then the round
                // is stored, both caches are replaced from room.users and room.visitor, and only
                // then is CreateGame sent.
                OnReceiveRoomInfo(resInfo.map, json);//接受主界面加载内容
                CurRound = resInfo.round;
                AddUsers(resInfo.room.users);//保存所有玩家数据
                AddObservers(resInfo.room.visitor);//保存观察者数据
                MsgMgr.SendMessage(UIEventID.CreateGame, resInfo);//创建游戏页面和读取地图
                break;
            case "JOIN_ROOM"://通知当前玩家已连接房间
                // The user sync is requested before the payload is read, so the SYNC_USERS reply
                // refreshes the cache whether or not json holds a user.
                MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("SYNC_USERS_REQUEST", "{}"));
                if (json != null)
                {
                    UserData resData = JsonMapper.ToObject<UserData>(json);
                    if (resData != null)
                    {
                        // A user's figure is preloaded only when json is non-null and parses to a
                        // non-null UserData.
                        Singleton<FigureDownloadService>.Instance.PreDown(resData.userId, true);    //预加载玩家图片，下载并存到本地
                    }
                }
                break;
            case "LEAVE_ROOM"://退出房间
                LeaveRoomRes leaveRoomRes = JsonMapper.ToObject<LeaveRoomRes>(json);
                // Role 1 removes the user from the players and role 2 from the observers. Any
                // other role changes neither cache, but the figure preload is still stopped.
                if (leaveRoomRes.role == 1)
                {
                    AllPlayersDic.Remove(UserIdKey(leaveRoomRes.userId));//删除房间玩家数据
                }
                else if (leaveRoomRes.role == 2)
                {
                    AllObserversDic.Remove(UserIdKey(leaveRoomRes.userId));
                }
                Singleton<FigureDownloadService>.Instance.StopPreDown(leaveRoomRes.userId);//停止当前玩家预加载
                // The user list is redrawn only while the playing panel reports the game has not
                // started. During a game the removal stays in the cache without a redraw.
                if (!UIAdapter.GetUI<UI_CommonPlayingPanel>().mData.IsStart)//判断游戏是否开始
                {
                    MsgMgr.SendMessage(UIEventID.SetPlayerAndObservers, AllPlayersDic, AllObserversDic);//重新加载页面用户信息
                }
                break;
            case "ROUND_START":
                OnReceiveRoundStart(json);//进入8局对战
                break;
            case "FIRE_THE_HOLE_BROADCAST":
                break;

            case "SYNC_ROTATION_BROADCAST":
                var res = JsonMapper.ToObject<SyncRotationBroadcastRes>(json);
                MsgMgr.SendMessage(UIEventID.SetOtherPlayerDir, res);
                break;
            //轮结果
            case "ROUND_RESULT":
                RoundResultRes roundResultRes = JsonMapper.ToObject<RoundResultRes>(json);
                // Only value, position and score are copied onto players already in the cache. The
                // UI is then told that the round ended.
                ChangeUsersInfo(roundResultRes.users);

                MsgMgr.SendMessage(UIEventID.RoundResult);
                
                break;
            case "GAME_OVER":
                GameOverRes gameOverRes = JsonMapper.ToObject<GameOverRes>(json);
                MsgMgr.SendMessage(UIEventID.GameOver, gameOverRes);
                // After GameOver the user list is requested again, so SYNC_USERS can rebuild the
                // caches.
                MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("SYNC_USERS_REQUEST", "{}"));
                break;
            case "SWITCH_ROLE":
                SwitchRoleRes switchRoleRes = JsonMapper.ToObject<SwitchRoleRes>(json);
                MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("SYNC_USERS_REQUEST", "{}"));
                // The tip shows only when the switched user is the local user and the new role is
                // 2, the same value LEAVE_ROOM treats as an observer.
                if (switchRoleRes.userId == BaseModel.Instance.userId && switchRoleRes.role == 2)//玩家自动切换为观察者
                {
                    MessageBoxExtension.ShowTip("已为您切换⾄观战", 30, 1.5f);
                }
                break;
            case "CONTINUE_WAITING":
                MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("SYNC_USERS_REQUEST", "{}"));
                var dialog = UIAdapter.GetUI<UI_GameCommonDialog>(
                    new UI_GameCommonDialogData {
                        title = "暂未找到对手，是否重新等待? ",
                        leftBtnText = "返回首页",
                        rightBtnText = "继续等待"
                    });
                AlertExtension.Dialog(dialog, 1f);
                dialog.CancelClickCall = () =>
                {
                    // Here "return home" closes the game through the playing panel, unlike the
                    // typed handler, which picks by game id.
                    UIAdapter.GetUI<UI_CommonPlayingPanel>().onCloseGame();
                };
                dialog.SureClickCall = () => {
                    MsgMgr.SendMessage(UIEventID.REMATCH_REQUEST);
                    MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("REMATCH_REQUEST", "{}"));
                };
                break;
            case "GAME_MSG":
                break;
            case "FIRE_THE_HOLE":
                break;
            case "REMATCH":
                RematchRes rematchRes = JsonMapper.ToObject<RematchRes>(json);
                JoinRoomReq joinRoomReq = new JoinRoomReq();
                joinRoomReq.userId = BaseModel.Instance.userId;
                // The new roomId is stored in BaseModel before the join is sent. JOIN_ROOM_REQUEST
                // goes before ROOM_INFO_REQUEST, so the room info is requested for the room just
                // joined.
                joinRoomReq.roomId = rematchRes.roomId;
                BaseModel.Instance.roomId = rematchRes.roomId;
                MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("JOIN_ROOM_REQUEST",
                    JsonMapper.ToJson(joinRoomReq)));
                MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("ROOM_INFO_REQUEST", "{}"));
                break;
            case "SWITCH_LINE_UP":
                SwitchLineUpRes switchLineUpRes =
                    JsonMapper.ToObject<SwitchLineUpRes>(json);
                // lineUp is updated only for users cached as observers. Any other user is left to
                // the SYNC_USERS reply requested next.
                if (AllObserversDic.ContainsKey(UserIdKey(switchLineUpRes.userId)))
                {
                    AllObserversDic[UserIdKey(switchLineUpRes.userId)].lineUp = switchLineUpRes.lineUp;
                }
                
                MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("SYNC_USERS_REQUEST", "{}"));
                // The tip shows only when the local user was moved into the queue, with lineUp
                // true.
                if (switchLineUpRes.userId == BaseModel.Instance.userId && switchLineUpRes.lineUp)
                {
                    MessageBoxExtension.ShowTip("已为您切换⾄排队", 30, 1.5f);
                }
                break;
            case "SYNC_USERS"://其他玩家点击头像 请求个人信息后的通知
                // Both caches are replaced wholesale from this reply, and the live dictionaries
                // are sent for redrawing the page.
                SyncUsersRes syncUsersRes = JsonMapper.ToObject<SyncUsersRes>(json);
                AddUsers(syncUsersRes.users);//更新房间玩家数据
                AddObservers(syncUsersRes.visitors);//保存观察者数据
                MsgMgr.SendMessage(UIEventID.SetPlayerAndObservers, AllPlayersDic,AllObserversDic);//返回正常大厅指令，重新加载页面用户信息
                break;
            case "JOIN_GROUP":
                // The parsed response is not used. The group info request takes groupId from
                // BaseModel, which the GROUP_INFO case sets when the reply arrives, and casts it
                // to int.
                JoinGroupRes joinGroupRes = JsonMapper.ToObject<JoinGroupRes>(json);
                var groupId = new GroupInfoRequestReq
                {
                    groupId = (int) BaseModel.Instance.groupId
                };
                string resJson1 = JsonMapper.ToJson(groupId);
                NetMain.Instance.Send(WSMsgFactory.NetMsg("GROUP_INFO_REQUEST",resJson1));
                break;
            case "LEAVE_GROUP"://退出房间
                // Leaving a group triggers the same group info request as JOIN_GROUP, so the seat
                // list is rebuilt from the server's reply.
                LeaveGroupRes leaveGroupRes = JsonMapper.ToObject<LeaveGroupRes>(json);
                var groupId1 = new GroupInfoRequestReq
                {
                    groupId = (int) BaseModel.Instance.groupId
                };
                string resJson = JsonMapper.ToJson(groupId1);
                NetMain.Instance.Send(WSMsgFactory.NetMsg("GROUP_INFO_REQUEST",resJson));
                break;
        }
    }

    /// <summary>
    /// 更新所有玩家信息
    /// </summary>
    private void AddUsers(List<UsersData> curList)
    {
        // The cache is cleared before the list is added, so users missing from curList drop out. A
        // repeated userId keeps its first entry: ids 5, 7, 5 give keys "5" and "7", with the first
        // 5's data.
        AllPlayersDic.Clear();
        for (int i = 0; i < curList.Count; i++)
        {
            if (!AllPlayersDic.ContainsKey(UserIdKey(curList[i].userId))) AllPlayersDic.Add(UserIdKey(curList[i].userId),curList[i]);
        }
        GetAllPlayer();
    }
    
    private void AddUser(UsersData curUser)
    {
        // Adding a user that is already cached does nothing, so its existing data is kept.
        if (!AllPlayersDic.ContainsKey(UserIdKey(curUser.userId))) AllPlayersDic.Add(UserIdKey(curUser.userId),curUser);
    }
    
    private void RemoveUser(long userId)
    {
        // Removing an id that is not cached does nothing.
        if (AllPlayersDic.ContainsKey(UserIdKey(userId))) AllPlayersDic.Remove(UserIdKey(userId));
    }

    private void AddObservers(List<VisitorData> curList)
    {
        // Observers are rebuilt the same way as players: cleared first, and the first entry wins
        // for a repeated userId.
        AllObserversDic.Clear();
        for (int i = 0; i < curList.Count; i++)
        {
            if (!AllObserversDic.ContainsKey(UserIdKey(curList[i].userId))) AllObserversDic.Add(UserIdKey(curList[i].userId),curList[i]);
        }
    }

    /// <summary>
    /// 更新当前房间的玩家数据
    /// </summary>
    private void ChangeUsersInfo(List<UsersData> curList)
    {
        // Users in curList that are not cached are skipped, so a round result never adds players.
        // Fields other than value, position and score keep their cached values.
        for (int i = 0; i < curList.Count; i++)
        {
            UsersData data = curList[i];
            if (AllPlayersDic.ContainsKey(UserIdKey(data.userId)))
            {
                AllPlayersDic[UserIdKey(data.userId)].value = data.value;
                AllPlayersDic[UserIdKey(data.userId)].position = data.position;
                AllPlayersDic[UserIdKey(data.userId)].score = data.score;
            }
        }
    }

    public string UserIdKey(long userId)
    {
        // All cache lookups go through this key, so every dictionary uses the decimal text of the
        // id, for example 1024 becomes "1024".
        return userId.ToString();
    }
    
    /// <summary>
    /// 获取所有的房间玩家
    /// </summary>
    public Dictionary<string,UsersData> GetAllPlayer()
    {
        // Returns the live dictionary itself, so callers that change it change the cache.
        return AllPlayersDic;
    }
    
    /// <summary>
    /// 获取所有的观察者
    /// </summary>
    public Dictionary<string,VisitorData> GetAllObservers()
    {
        // Returns the live observer dictionary, shared in the same way as GetAllPlayer's.
        return AllObserversDic;
    }
    
    /// <summary>
    /// 获取当前第几局
    /// </summary>
    public int GetRound()
    {
        // Holds the round from the last ROOM_INFO, or 0 if none has arrived.
        return CurRound;
    }

    public UsersData GetMyselfInPlayers()
    {
        // Returns null when the local user is not cached as a player, for example while only
        // watching or before any user list has arrived.
        if (AllPlayersDic.ContainsKey(UserIdKey(BaseModel.Instance.userId)))
        {
            return AllPlayersDic[UserIdKey(BaseModel.Instance.userId)];
        }
        return null;
    }

    /// <summary>
    /// 请求和上次一样的房间
    /// </summary>
    public void CheckLastRoom()
    {
        // Posts an empty body to the join-last-room URL. A nonzero code or a null response sends
        // LogOut. On success nothing more is done here.
        MonoSingleton<NetMain>.Instance.Send("", AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_JOIN_LAST_ROOM, (lastRoomJson, code) =>
        {
            if (code != 0 || lastRoomJson == null)
            {
                MsgMgr.SendMessage(UIEventID.LogOut);
            }
        },BestHTTP.HTTPMethods.Post);
    }
}
