// Stand-in for the game server of the games 8 and up (TCP: [int32 type][int16 headLen][head JSON][int32 bodyLen][body JSON], big-endian).
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    /// <summary>
    /// Rooms and groups of the running/chase game (8) and the snowball fight (9): CONNECT, match,
    /// join, groups, loading, ready, start, the in-game requests relayed to the room (REQUEST
    /// code + 1 is the broadcast), battle info, and the game over when the playing time is up.
    /// </summary>
    public class NewGameServer : TcpGameServerBase
    {
        // NewTcpMsgType codes
        public const int PING = 1, PONG = 2, CONNECT = 3, CONNECT_SUCCESS = 4, CONNECT_FAIL = 5;
        public const int MATCH_ROOM_REQUEST = 1001, REMATCH_REQUEST = 1002, JOIN_ROOM_REQUEST = 1003, JOIN_ROOM = 1004, JOIN_ROOM_FAIL = 1005,
            ROOM_INFO_REQUEST = 1006, ROOM_INFO = 1007, LEAVE_ROOM_REQUEST = 1008, LEAVE_ROOM = 1009, CREATE_GROUP_REQUEST = 1012,
            JOIN_GROUP_REQUEST = 1013, JOIN_GROUP = 1014, JOIN_GROUP_FAIL = 1015, GROUP_INFO_REQUEST = 1016, GROUP_INFO = 1017,
            GROUP_MATCH_REQUEST = 1018, GROUP_GAME_START_REQUEST = 1019, GROUP_GAME_START_FAIL = 1020, LEAVE_GROUP_REQUEST = 1021,
            LEAVE_GROUP = 1022, SYNC_USERS_REQUEST = 1023, SYNC_USERS = 1024, GAME_READY = 1025, GAME_START = 1026, GAME_OVER = 1029,
            LOADING_START_REQUEST = 1030, LOADING_FINISH_REQUEST = 1031, ROOM_CLOSE = 1036,
            BATTLE_INFO_REQUEST = 70015, BATTLE_INFO = 70016, SF_BATTLE_INFO_REQUEST = 90004, SF_BATTLE_INFO = 90005;

        public int GamingMs = 120000;
        public int ReadyMs = 3000;

        private class Player
        {
            public FramedConn Conn;
            public User User;
            public int Index;
            public int Role = 1;
            public bool Loaded;
            public int Coins;
        }

        private class Room
        {
            public int Id;
            public int GameId;
            public long GroupId;
            public int Min = 2, Max = 5;
            public int Status = 1;           // 1 waiting, 2 ready, 3 playing, 4 over
            public long StartedAt;
            public int Generation;
            public List<Player> Players = new List<Player>();
            public GameRoomRef Ref;
        }

        private readonly Dictionary<int, Room> rooms = new Dictionary<int, Room>();
        private readonly Dictionary<long, Room> groups = new Dictionary<long, Room>();   // a group is a room that has not started

        public NewGameServer(Server server, int port) : base(server, port) { }

        protected override int HeartbeatMs => 60000;

        // ------------------------------------------------------------ frames

        private void Send(FramedConn c, int type, JToken body, Room room = null, long roomId = 0, int gid = 0)
        {
            var head = new JObject
            {
                ["roomId"] = room?.Id ?? roomId,
                ["gid"] = room?.GameId ?? gid,
                ["groupId"] = room?.GroupId ?? 0,
                ["sendTimeMS"] = State.Now,
            };
            var h = Encoding.UTF8.GetBytes(head.ToString(Formatting.None));
            var b = Encoding.UTF8.GetBytes((body ?? new JObject()).ToString(Formatting.None));
            var p = new byte[4 + 2 + h.Length + 4 + b.Length];
            BinaryPrimitives.WriteInt32BigEndian(p.AsSpan(0), type);
            p[4] = (byte)(h.Length >> 8);
            p[5] = (byte)h.Length;
            Array.Copy(h, 0, p, 6, h.Length);
            BinaryPrimitives.WriteInt32BigEndian(p.AsSpan(6 + h.Length), b.Length);
            Array.Copy(b, 0, p, 10 + h.Length, b.Length);
            if (type != PONG && type != 70005) Server.Log($"newgame <- {c.User?.Id.ToString() ?? "?"} {type} {(b.Length > 300 ? Encoding.UTF8.GetString(b, 0, 300) + "..." : Encoding.UTF8.GetString(b))}");
            c.Write(p);
        }

        private void ToRoom(Room room, int type, JToken body, Player except = null)
        {
            foreach (var p in room.Players.ToList())
            {
                if (p != except) Send(p.Conn, type, body?.DeepClone(), room);
            }
        }

        // ------------------------------------------------------------ shapes

        private JObject PlayerData(Room room, Player p)
        {
            var u = p.User;
            float x = p.Index * 2f;
            return new JObject
            {
                ["userId"] = u.Id, ["status"] = 1, ["nickName"] = u.NickName, ["headUrl"] = u.HeadUrl, ["gender"] = u.Gender,
                ["extends"] = new JObject
                {
                    ["position"] = new JArray(x, 0f, 0f), ["rotation"] = new JArray(0f, 0f, 0f), ["modelRotation"] = new JArray(0f, 0f, 0f),
                    ["scale"] = new JArray(1f, 1f, 1f), ["moveDirection"] = new JArray(0f, 0f, 0f), ["killCount"] = 0, ["originRole"] = p.Role,
                    ["coinCount"] = p.Coins, ["rescueCount"] = 0, ["roleState"] = p.Role, ["invincible"] = false, ["helpUnfreezeingId"] = 0, ["actionCode"] = 0,
                },
            };
        }

        private JObject RoomInfo(Room room)
        {
            return new JObject
            {
                ["users"] = new JArray(room.Players.Select(p => PlayerData(room, p))),
                ["roomInfo"] = new JObject
                {
                    ["roomId"] = room.Id, ["status"] = room.Status, ["roomType"] = room.GroupId > 0 ? 2 : 1,
                    ["countDownMS"] = room.Status == 3 ? Math.Max(0, GamingMs - (State.Now - room.StartedAt)) : 0, ["expectMS"] = GamingMs,
                },
                ["gameInfo"] = new JObject
                {
                    ["gameId"] = room.GameId, ["mapId"] = 1, ["readyMS"] = ReadyMs, ["teamScore"] = new JObject(), ["preMapId"] = 1,
                    ["coins"] = new JArray(Enumerable.Range(1, 5).Select(i => new JObject
                    {
                        ["id"] = i, ["amount"] = 1, ["position"] = new JArray(i * 3f, 0f, 5f), ["rotation"] = new JArray(0f, 0f, 0f),
                    })),
                },
                ["groupId"] = room.GroupId,
                ["roomSizeMin"] = room.Min,
                ["roomSizeMax"] = room.Max,
            };
        }

        // ------------------------------------------------------------ rooms

        private Room NewRoom(int gid)
        {
            var g = Server.Games.FirstOrDefault(x => x.id == gid);
            int id;
            lock (Server.State) id = (int)++Server.State.LastRoomIds;
            var room = new Room { Id = id, GameId = gid, Min = Math.Max(2, g.min), Max = g.max == 0 ? 5 : g.max };
            room.Ref = new GameRoomRef { GameId = gid, RoomId = id, Max = room.Max, RoomType = 1 };
            rooms[id] = room;
            lock (Server.State) Server.State.GameRooms[id] = room.Ref;
            return room;
        }

        private Room RoomOf(FramedConn c) => rooms.Values.FirstOrDefault(r => r.Players.Any(p => p.Conn == c));
        private Room GroupOf(FramedConn c) => groups.Values.FirstOrDefault(r => r.Players.Any(p => p.Conn == c));

        private void UpdateRef(Room room)
        {
            lock (Server.State)
            {
                room.Ref.Players = room.Players.Count;
                room.Ref.Playing = room.Status >= 2;
                room.Ref.Closed = room.Players.Count == 0 || room.Status == 4;
            }
        }

        private void Join(Room room, FramedConn c)
        {
            var old = RoomOf(c);
            if (old != null && old != room) Leave(old, c);
            var p = room.Players.FirstOrDefault(x => x.User == c.User);
            if (p == null)
            {
                p = new Player { Conn = c, User = c.User, Index = room.Players.Count };
                room.Players.Add(p);
            }
            p.Conn = c;
            UpdateRef(room);
            lock (Server.State) Server.State.LastRoom[c.User.Id] = room.Ref;
            Server.Log($"newgame: user {c.User.Id} in room {room.Id} (game {room.GameId}, {room.Players.Count}/{room.Max})");
            Send(c, ROOM_INFO, RoomInfo(room), room);
            ToRoom(room, JOIN_ROOM, new JObject { ["userInfo"] = PlayerData(room, p) });
            TryReady(room);
        }

        private void Leave(Room room, FramedConn c)
        {
            var p = room.Players.FirstOrDefault(x => x.Conn == c);
            if (p == null) return;
            ToRoom(room, LEAVE_ROOM, new JObject { ["userId"] = p.User.Id, ["role"] = 1, ["position"] = p.Index });
            room.Players.Remove(p);
            if (room.Players.Count == 0)
            {
                rooms.Remove(room.Id);
                room.Status = 4;
            }
            UpdateRef(room);
        }

        /// <summary>Ready once enough players are in and all have loaded; start after the ready time.</summary>
        private void TryReady(Room room)
        {
            if (room.Status != 1 || room.Players.Count < room.Min || room.Players.Any(p => !p.Loaded)) return;
            room.Status = 2;
            // the chaser ("vampire") of the running game is the first player
            for (int i = 0; i < room.Players.Count; i++) room.Players[i].Role = room.GameId == 8 && i == 0 ? 2 : 1;
            UpdateRef(room);
            ToRoom(room, GAME_READY, new JObject { ["ready"] = true, ["countDownMS"] = ReadyMs });
            int gen = ++room.Generation;
            After(ReadyMs, () =>
            {
                if (room.Generation != gen || room.Status != 2) return;
                room.Status = 3;
                room.StartedAt = State.Now;
                UpdateRef(room);
                ToRoom(room, GAME_START, RoomInfo(room));
                lock (Server.State)
                {
                    foreach (var p in room.Players) Server.TaskEventFromGame(p.User);
                }
                After(GamingMs, () =>
                {
                    if (room.Generation == gen && room.Status == 3) GameOver(room);
                });
            });
        }

        private void GameOver(Room room)
        {
            room.Status = 4;
            UpdateRef(room);
            var best = room.Players.OrderByDescending(p => p.Coins).FirstOrDefault();
            ToRoom(room, GAME_OVER, new JObject
            {
                ["gameInfo"] = new JObject
                {
                    ["winner"] = best?.Role ?? 1, ["durationMs"] = State.Now - room.StartedAt, ["cartoon1Ms"] = 1000, ["cartoon2Ms"] = 1000,
                    ["nextGameWaitDurationMs"] = 10000, ["teamScore"] = new JObject(),
                    ["detail"] = new JArray(room.Players.Select(p => new JObject
                    {
                        ["userId"] = p.User.Id, ["nickName"] = p.User.NickName, ["headUrl"] = p.User.HeadUrl, ["originRole"] = p.Role, ["role"] = p.Role,
                        ["killCount"] = 0, ["coinCount"] = p.Coins, ["isMvp"] = p == best, ["score"] = p.Coins, ["reward"] = 0, ["rescueCount"] = 0,
                        ["winCoin"] = 0, ["rankCoin"] = 0,
                    })),
                },
            });
            Server.Log($"newgame: room {room.Id} over");
        }

        private void After(int ms, Action action)
        {
            Task.Delay(ms).ContinueWith(_ =>
            {
                lock (Lock)
                {
                    try { action(); } catch (Exception e) { Server.Say("newgame error: " + e.Message); }
                }
            });
        }

        // ------------------------------------------------------------ receiving

        protected override void OnMessage(FramedConn c, byte[] data)
        {
            int type = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(0));
            int headLen = (data[4] << 8) | data[5];
            var headText = Encoding.UTF8.GetString(data, 6, headLen);
            int bodyLen = data.Length >= 10 + headLen ? BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(6 + headLen)) : 0;
            var bodyText = bodyLen > 0 ? Encoding.UTF8.GetString(data, 10 + headLen, Math.Min(bodyLen, data.Length - 10 - headLen)) : "{}";
            JObject head = new JObject(), body = new JObject();
            try { if (headText.Length > 0) head = JObject.Parse(headText); } catch (JsonException) { }
            try { if (JToken.Parse(bodyText) is JObject o) body = o; } catch (JsonException) { }
            int gid = head.Value<int?>("gid") ?? 0;
            long roomId = head.Value<long?>("roomId") ?? 0;

            if (type == PING) { Send(c, PONG, new JObject(), null, roomId, gid); return; }
            if (type == PONG) return;
            if (type == CONNECT)
            {
                var u = UserOf(body.Value<string>("token"));
                if (u == null) { Send(c, CONNECT_FAIL, new JObject { ["msg"] = "token无效" }, null, roomId, gid); return; }
                c.User = u;
                c.SessionId = body.Value<string>("token");
                Send(c, CONNECT_SUCCESS, new JObject(), null, roomId, gid);
                return;
            }
            if (c.User == null) { Send(c, CONNECT_FAIL, new JObject { ["msg"] = "请先连接" }, null, roomId, gid); return; }
            if (type != 70004) Server.Log($"newgame -> {c.User.Id} {type} {body.ToString(Formatting.None)}");
            var room = RoomOf(c);
            var me = room?.Players.FirstOrDefault(p => p.Conn == c);
            switch (type)
            {
                case MATCH_ROOM_REQUEST:
                case REMATCH_REQUEST:
                {
                    if (room != null && type == REMATCH_REQUEST) Leave(room, c);
                    var target = rooms.Values.FirstOrDefault(r => r.GameId == gid && r.GroupId == 0 && r.Status == 1 && r.Players.Count < r.Max && r.Players.All(p => p.User != c.User))
                                 ?? NewRoom(gid);
                    Join(target, c);
                    break;
                }
                case JOIN_ROOM_REQUEST:
                {
                    int id = body.Value<int?>("roomId") ?? (int)roomId;
                    if (!rooms.TryGetValue(id, out var target) || target.Status == 4 || target.Players.All(p => p.User != c.User) && target.Players.Count >= target.Max)
                    {
                        Send(c, JOIN_ROOM_FAIL, new JObject { ["roomId"] = id }, null, id, gid);
                        break;
                    }
                    Join(target, c);
                    break;
                }
                case ROOM_INFO_REQUEST:
                    if (room != null) Send(c, ROOM_INFO, RoomInfo(room), room);
                    else Send(c, JOIN_ROOM_FAIL, new JObject(), null, roomId, gid);
                    break;
                case SYNC_USERS_REQUEST:
                    if (room != null) Send(c, SYNC_USERS, new JObject { ["users"] = new JArray(room.Players.Select(p => PlayerData(room, p))) }, room);
                    break;
                case LOADING_START_REQUEST:
                    break;
                case LOADING_FINISH_REQUEST:
                    if (me != null)
                    {
                        me.Loaded = true;
                        TryReady(room);
                    }
                    break;
                case LEAVE_ROOM_REQUEST:
                    if (room != null)
                    {
                        Leave(room, c);
                        lock (Server.State) Server.State.LastRoom.Remove(c.User.Id);
                    }
                    break;
                case BATTLE_INFO_REQUEST:
                    if (room != null) Send(c, BATTLE_INFO, RoomInfo(room), room);
                    break;
                case SF_BATTLE_INFO_REQUEST:
                    if (room != null) Send(c, SF_BATTLE_INFO, new JObject { ["users"] = new JArray(room.Players.Select(p => PlayerData(room, p))), ["teamScore"] = new JObject() }, room);
                    break;

                // ---------------------------------------------------- groups
                case CREATE_GROUP_REQUEST:
                {
                    var grp = NewRoom(gid);
                    rooms.Remove(grp.Id);
                    grp.GroupId = grp.Id;
                    grp.Ref.GroupId = grp.Id;
                    grp.Ref.RoomType = 2;
                    grp.Players.Add(new Player { Conn = c, User = c.User });
                    groups[grp.GroupId] = grp;
                    UpdateRef(grp);
                    Send(c, GROUP_INFO, RoomInfo(grp), grp);
                    break;
                }
                case JOIN_GROUP_REQUEST:
                {
                    long id = body.Value<long?>("groupId") ?? 0;
                    if (!groups.TryGetValue(id, out var grp) || grp.Players.Count >= grp.Max && grp.Players.All(p => p.User != c.User))
                    {
                        Send(c, JOIN_GROUP_FAIL, new JObject { ["groupId"] = id }, null, roomId, gid);
                        break;
                    }
                    var p = grp.Players.FirstOrDefault(x => x.User == c.User);
                    if (p == null) grp.Players.Add(p = new Player { Conn = c, User = c.User, Index = grp.Players.Count });
                    p.Conn = c;
                    UpdateRef(grp);
                    ToRoom(grp, JOIN_GROUP, new JObject { ["userInfo"] = PlayerData(grp, p) });
                    Send(c, GROUP_INFO, RoomInfo(grp), grp);
                    break;
                }
                case GROUP_INFO_REQUEST:
                {
                    long id = body.Value<long?>("groupId") ?? 0;
                    if (groups.TryGetValue(id, out var grp)) Send(c, GROUP_INFO, RoomInfo(grp), grp);
                    else Send(c, JOIN_GROUP_FAIL, new JObject { ["groupId"] = id }, null, roomId, gid);
                    break;
                }
                case LEAVE_GROUP_REQUEST:
                {
                    var grp = GroupOf(c);
                    if (grp == null) break;
                    ToRoom(grp, LEAVE_GROUP, new JObject { ["userId"] = c.User.Id });
                    grp.Players.RemoveAll(p => p.Conn == c);
                    if (grp.Players.Count == 0) { groups.Remove(grp.GroupId); grp.Status = 4; }
                    UpdateRef(grp);
                    break;
                }
                case GROUP_GAME_START_REQUEST:
                case GROUP_MATCH_REQUEST:
                {
                    var grp = GroupOf(c);
                    if (grp == null || type == GROUP_GAME_START_REQUEST && grp.Players.Count < grp.Min)
                    {
                        Send(c, GROUP_GAME_START_FAIL, new JObject { ["msg"] = "人数不足" }, grp, roomId, gid);
                        break;
                    }
                    var target = NewRoom(grp.GameId);
                    target.GroupId = grp.GroupId;
                    foreach (var m in grp.Players.ToList()) Join(target, m.Conn);
                    break;
                }

                default:
                    // in-game requests: the broadcast code is the request code + 1, sent to the
                    // whole room with the sender's user id
                    if (room == null || type < 70000) break;
                    var relayed = (JObject)body.DeepClone();
                    relayed["userId"] = c.User.Id;
                    if (type == 70012 && me != null) me.Coins++;
                    ToRoom(room, type + 1, relayed);
                    break;
            }
        }

        protected override void OnClosed(FramedConn c)
        {
            var room = RoomOf(c);
            if (room != null && room.Status == 1) Leave(room, c);
            var grp = GroupOf(c);
            if (grp != null)
            {
                ToRoom(grp, LEAVE_GROUP, new JObject { ["userId"] = c.User?.Id ?? 0 });
                grp.Players.RemoveAll(p => p.Conn == c);
                if (grp.Players.Count == 0) { groups.Remove(grp.GroupId); grp.Status = 4; }
                UpdateRef(grp);
            }
        }
    }
}
