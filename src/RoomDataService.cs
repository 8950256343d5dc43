/*
 * Keeps the client-side state of one minesweeping room and turns server events into updates of it.
 * Assigning RoomData rebuilds the six-slot user list and the userId dictionary, which
 * QuickGetUserWithOpenId reads before it falls back to a list search. Round, map and result
 * handlers write into the same MineRoomData that the query methods read, and several of them
 * dereference it unchecked, so RoomData has to be set first. Outgoing requests go through the
 * NetMain singleton: one HTTP post for matching, and the rest as typed messages built by
 * WSMsgFactory with JSON bodies.
 */
using BestHTTP;
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoomDataService : IMapDataOperation, IBaseDataOperation, IRoomDataOperation
{
    private MineRoomData roomData;
    public MineRoomData RoomData
    {
        get { return roomData; }
        // Setting a room clears the dictionary first, so no users from the old room survive; a
        // non-null room must have at least one user, or an ArgumentNullException is thrown after
        // the field has been assigned.
        set
        {
            roomData = value;
            userDic.Clear();
            if (value != null)
            {
                if (IsNullOrEmpty(value.GetUsers()))
                {
                    throw new ArgumentNullException("User is empty");
                }
                // Passing false makes SyncUserHandle fill a new list instead of clearing the one
                // GetUsers returns, since the input here is roomData.room itself.
                this.SyncUserHandle(roomData.room, false);
            }
        }
    }

    public bool IsQueued
    {
        // A seated player is never queued; otherwise the current user is looked up among the
        // room's visitors and their lineUp flag is returned, or false when they are not found.
        get
        {
            UserData user = QuickGetUserWithOpenId(MineData.Me.userId);
            if (user != null)
                return false;
            var format = roomData.room.visitor.Find((viewer) => { return viewer.userId.Equals(MineData.Me.userId); });
            return format != null && format.lineUp;
        }
    }

    public bool IsPlayer
    {
        get { return GetUserDataWithId(MineData.Me.userId) != null; }
    }

    public UserData GetUserDataWithId(int id)
    {
        // The null-conditional calls make a missing room or user list return null instead of
        // throwing.
        return roomData?.GetUsers()?.Find((user) => {
            return id.Equals(user.userId);
        });
    }

    private void InitUserDic(List<UserData> users)
    {
        // Only users with a non-zero userId are keyed, and two users with the same userId make
        // Dictionary.Add throw an ArgumentException.
        userDic.Clear();
        foreach (UserData user in users)
        {
            if (user.IsOpenIdValid)
            {
                userDic.Add(user.userId, user);
            }
        }
    }

    #region 数据缓存
    /// <summary>
    /// Maps userId to UserData for fast lookup; InitUserDic rebuilds it from the incoming users,
    /// and the RoomData setter and Release empty it.
    /// </summary>
    private Dictionary<int, UserData> userDic = new Dictionary<int, UserData>();
    #endregion

    private UserData GetUserWithOpenId(int id)
    {
        // This linear fallback reads RoomData without a null check, so it needs a room to be set.
        List<UserData> users = RoomData.GetUsers();
        if (users != null && users.Count > 0)
        {
            return users.Find(user => user.userId.Equals(id));
        }
        return null;
    }

    public static bool IsNullOrEmpty<T>(List<T> list)
    {
        return (list == null) || !(list.Count > 0);
    }

    public CellData MarkHandle(MarkData mark)
    {
        // Returns null without changes when the mark, room or map is missing; the map is indexed
        // as map[x][y].
        if (mark != null && roomData != null && roomData.map != null)
        {
            CellData cellData = roomData.map[mark.location.x][mark.location.y];
            // The mark list is created on first use and each call appends to it, so one cell can
            // hold marks from several users, and the cell becomes a user-marked cell.
            if (cellData.users == null)
                cellData.users = new List<MarkData>();
            cellData.users.Add(mark);
            cellData.type = MineData.RoundMarkType.MarkUser;
            return cellData;
        }
        return null;
    }

    public UserData QuickGetUserWithOpenId(int openId)
    {
        // A dictionary hit comes first; on a miss, including placeholder seats, which are never
        // keyed, the lookup falls back to searching the room's list.
        if (userDic != null && userDic.ContainsKey(openId))
        {
            return userDic[openId];
        }
        return GetUserWithOpenId(openId);
    }

    public void RequestMatchRoom(OnRequestDelegate onRequestFinished)
    {
        MonoSingleton<NetMain>.Instance.Send(AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_MINE_MATCH_ROOM_URI,
            HttpMsgFactory.JoinRoomMsg(0L, 1, 0L),
            new OnRequestFinishedDelegate((req, resp) => {
                // A failed request or a response without an integer data.roomId gives roomId 0.
                int roomId = 0;
                if (resp != null && resp.IsSuccess)
                {
                    try
                    {
                        roomId = int.Parse(LitJson.JsonMapper.ToObject(resp.DataAsText)["data"]["roomId"].ToString());
                    }
                    catch (Exception)
                    {
                        // roomId stays 0, as the comment above says
                    }
                }
                // The callback runs on every completion, success or not, so 0 is the only failure
                // signal callers get.
                onRequestFinished(roomId);
            }), false, 20, HTTPMethods.Post, true);
    }

    public void RequestReqisterUser(UserData user)
    {
        // Serializes the whole UserData with LitJson and posts it to the save-user endpoint; the
        // response is ignored.
        string body_json = LitJson.JsonMapper.ToJson(user).ToString();
        NorrovelWebUtils.PostRequest((req, res) =>
        {
            return;
        }, "api/gameSaveUserInfo", body_json, "https://api.example/");
    }

    public void SendJoinRoomMessage(int roomId)
    {
        SendDefaultMessage("JOIN_ROOM_REQUEST", roomId);
    }

    public void SendRoomInfoMessage(int roomId)
    {
        SendDefaultMessage("ROOM_INFO_REQUEST", roomId);
    }

    public void SendPingMessage(int roomId)
    {
    }

    public void SendMarkMessage(MarkData mark)
    {
        // Stamps the current user's id onto the caller's mark object before serializing, so the
        // object is changed for the caller too.
        mark.userId = MineData.Me.userId;
        MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("MARK_REQUEST", LitJson.JsonMapper.ToJson(mark)));
    }

    #region default message
    private void SendDefaultMessage(string type, int roomId)
    {
        // Every default message carries only its type and an empty JSON object as its body.
        MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg(type, "{}"));
    }

    private DefaultMessage InstanceDefaultMessage(string type, int roomId, MineGameType gameId = MineGameType.MineSweeping)
    {
        return new DefaultMessage(type, new ExtendData((int)gameId, roomId), DefaultData.TestInstance());
    }
    #endregion

    public List<ResultUserData> SortRoundResultUsers(RoundResultData data)
    {
        List<ResultUserData> users = data.users;
        if (users != null && users.Count > 0)
        {
            // Orders results by position, larger first: positions 0, 3 and 1 come out as 3, 1, 0.
            // The list inside data is sorted in place and returned.
            users.Sort((data1, data2) => {
                return data1.position < data2.position ? 1 : -1;
            });
        }
        return users;
    }

    public void RoundResultScoreHandle(RoundResultData data, RoundResultScoreDelegate scoreDelegate)
    {
        RoomData.status = MineData.GameState.RoundStart;
        List<UserData> ranks = new List<UserData>();

        // 排序一下，重要
        List<ResultUserData> resultUsers = SortRoundResultUsers(data);
        // ranks follows the sorted result order, so it holds the matched room users by descending
        // position, each with its score overwritten from the result; results with no matching user
        // are only logged and left out of ranks.
        foreach (ResultUserData result in resultUsers)
        {
            UserData user = QuickGetUserWithOpenId(result.userId);
            if (user != null)
            {
                user.score = result.score;
                ranks.Add(user);
            }
            else
            {
                NorrovelDebug.InfoNavy("没有匹配到，用户ID：" + result.userId + roomData.room.users);
            }
        }
        // The delegate gets every result, matched or not, plus the room users that matched.
        scoreDelegate(resultUsers, ranks);
    }

    public void Release()
    {
        // Calls Reset on the existing roomData instead of dropping the reference, so the same
        // object stays in place.
        if (roomData != null)
        {
            roomData.Reset();
        }
        if (userDic != null)
        {
            userDic.Clear();
        }
    }

    public void Open(string openId)
    {

    }

    public void SendSyncPlayerMessage(int openId)
    {
        SendDefaultMessage("SYNC_USERS_REQUEST", MineData.RoomId);
    }

    public RoomUsersData SyncUserHandle(RoomUsersData usersData, bool duplicate = true)
    {
        // Missing data returns null and leaves the room, the list and the dictionary untouched.
        if (usersData == null || usersData.users == null)
        {
            return null;
        }

        List<UserData> users;
        // With duplicate false a new list is built; otherwise the list GetUsers returns is reused
        // and cleared, or created when it is null.
        if (!duplicate)
        {
            users = new List<UserData>();
        }
        else
        {
            users = RoomData.GetUsers();
            if (users == null)
            {
                users = new List<UserData>();
            }
            else
            {
                users.Clear();
            }
        }

        // 为了容错，先初始化6个用户，这样无论传过来的位置怎样都不会影响索引值
        if (usersData.users.Count != 6)
        {
            // With any count other than six, the list starts as six placeholders at positions 0–5,
            // and each incoming user replaces the slot with its position; for example, users at
            // positions 1 and 4 give [none, u1, none, none, u4, none]. Users with positions
            // outside 0–5 are dropped, and a later user with the same position replaces the
            // earlier one.
            for (int i = 0; i < 6; i++)
            {
                users.Add(UserData.InstanceNoneUser(i));
            }
            int userPosition;
            for (int i = 0, j = usersData.users.Count; i < j; i++)
            {
                UserData userData = usersData.users[i];
                userPosition = userData.position;
                int index = users.FindIndex(tmpUser => tmpUser.position == userPosition);
                if (index >= 0)
                {
                    users[index] = userData;
                }
            }
        }
        else
        {
            // Exactly six incoming users are taken in their received order, without checking
            // positions.
            users.AddRange(usersData.users);
        }

        // The dictionary is built from the incoming users, not from the padded list, so
        // placeholders never enter it.
        InitUserDic(usersData.users);

        // Both users and visitors on the room are replaced, and the room itself is returned.
        roomData.room.users = users;
        roomData.room.visitor = usersData.visitor;
        return roomData.room;
    }

    public MineRoomData RoundStartRoomHandle(RoundStartData roundStartData)
    {
        // Copies the round number, countdown, remaining mines and lastRound from the server
        // message and returns the same room instance; this needs a room to be set.
        this.roomData.round = roundStartData.round;
        roomData.countDown.roundStart = roundStartData.countdown;
        roomData.residualMines = roundStartData.residualMines;
        roomData.lastRound = roundStartData.lastRound;
        roomData.status = MineData.GameState.RoundStart;
        return roomData;
    }

    public void RoundStartMapHandle(RoundStartData roundStartData, OnCellDataLoopDelegate loopDelegate)
    {
        if (roundStartData.steps != null && roundStartData.steps.Count > 0)
        {
            foreach (RoundCellData step in roundStartData.steps)
            {
                MarkLocation loca = step.location;
                CellData cell = step.ConvertCellData();
                if (roomData != null && roomData.map != null)
                {
                    // The map is written only when one exists, but the delegate still runs for
                    // every step with the converted cell and its coordinates.
                    roomData.map[loca.x][loca.y] = cell;
                }
                loopDelegate(cell, loca.x, loca.y);
            }
        }
    }

    public MineRoomData UpdateMapDatas(List<List<CellData>> map, bool clickable = false)
    {
        if (this.roomData != null)
        {
            // Replaces the map reference; clickable defaults to false, so a call without it
            // disables clicks for the round. Returns null when there is no room.
            this.roomData.map = map;
            this.roomData.roundClickable = clickable;
        }
        return this.roomData;
    }

    public bool RoundClickable()
    {
        // No room reads as not clickable.
        if (this.roomData == null)
            return false;
        return this.roomData.roundClickable;
    }

    public void SetRoundClickable(bool clickable)
    {
        // Unlike RoundClickable, this needs a room to be set.
        this.roomData.roundClickable = clickable;
    }

    public void SendLeaveRoomMessage(int roomId)
    {
        SendDefaultMessage("LEAVE_ROOM_REQUEST", roomId);
    }

    public void OnGameOverHandle(GameRankResultData resultData)
    {
        // Game over returns the room to Preparing and stores the countdown until the next game
        // starts.
        roomData.status = MineData.GameState.Preparing;
        roomData.countDown.gameStart = resultData.countdown;
    }

    public MineRoomData OnGameStartHandle()
    {
        roomData.status = MineData.GameState.RoundStart;
        return roomData;
    }

    public List<List<CellData>> ResetMapData()
    {
        if (this.roomData != null)
        {
            // Clears the marks and hides every cell in place, reusing the same lists, and returns
            // that map; returns null when there is no room.
            List<List<CellData>> map = this.roomData.map;
            foreach (List<CellData> cellDatas in map)
            {
                foreach (CellData cell in cellDatas)
                {
                    if (cell.users != null)
                    {
                        cell.users.Clear();
                    }
                    cell.type = MineData.RoundMarkType.Hide;
                    cell.value = 0;
                }
            }
            return map;
        }
        return null;
    }

    public UserData GetMaxScore()
    {
        // Sorts the user list through UserData.CompareTo, highest score first, and returns its
        // first entry, so at least one user must exist.
        List<UserData> users = RoomData.GetUsers();
        users.Sort();
        return users[0];
    }

    public void SendSwitchRoleMessage(MineData.Role role, int position)
    {
        var roleReq = new SwitchRoleRequestReq();
        // The role is sent as its integer enum value, along with the target seat position.
        roleReq.role = (int)role;
        roleReq.position = position;
        MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("SWITCH_ROLE_REQUEST", LitJson.JsonMapper.ToJson(roleReq)));
    }

    /// <summary>
    /// 发送切换排队或者观战的message
    /// </summary>
    public void SendLineUpMessage(bool lineUP)
    {
        var lineUpReq = new SwitchLineUpRequestReq();
        lineUpReq.lineUp = lineUP;
        MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("SWITCH_LINE_UP_REQUEST", LitJson.JsonMapper.ToJson(lineUpReq)));
    }

    public void SendRematchMessage()
    {
        // The message is sent only while a room is loaded, and it uses that room's roomId.
        if (roomData != null)
        {
            SendDefaultMessage("REMATCH_REQUEST", roomData.roomId);
        }
    }

    public void RematchHandle(int roomId)
    {
        // A rematch only drops local room state through Release.
        Release();
    }
}
