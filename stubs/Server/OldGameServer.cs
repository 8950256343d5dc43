// Stand-in for the room server of the games below 8 (TCP, 4-byte big-endian length + JSON {type, data, extend}).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    /// <summary>Length-prefixed TCP connection (4-byte big-endian length, then the payload).</summary>
    public class FramedConn
    {
        public TcpClient Client;
        public NetworkStream Stream;
        public User User;
        public string SessionId;
        public bool Closed;
        private readonly object writeLock = new object();

        public FramedConn(TcpClient c)
        {
            Client = c;
            Client.NoDelay = true;
            Stream = c.GetStream();
        }

        public byte[] Read()
        {
            var head = ReadExact(4);
            if (head == null) return null;
            int len = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
            if (len < 0 || len > 16 * 1024 * 1024) return null;
            return ReadExact(len);
        }

        private byte[] ReadExact(int n)
        {
            var buf = new byte[n];
            int got = 0;
            while (got < n)
            {
                int r;
                try { r = Stream.Read(buf, got, n - got); }
                catch (Exception) { return null; }
                if (r <= 0) return null;
                got += r;
            }
            return buf;
        }

        public void Write(byte[] payload)
        {
            var frame = new byte[payload.Length + 4];
            frame[0] = (byte)(payload.Length >> 24);
            frame[1] = (byte)(payload.Length >> 16);
            frame[2] = (byte)(payload.Length >> 8);
            frame[3] = (byte)payload.Length;
            Array.Copy(payload, 0, frame, 4, payload.Length);
            lock (writeLock)
            {
                if (Closed) return;
                try { Stream.Write(frame, 0, frame.Length); }
                catch (Exception) { Closed = true; }
            }
        }

        public void Close()
        {
            Closed = true;
            try { Client.Close(); } catch (Exception) { }
        }
    }

    /// <summary>Accept loop shared by the two TCP game servers.</summary>
    public abstract class TcpGameServerBase : IDisposable
    {
        public int Port;
        protected readonly Server Server;
        protected readonly object Lock = new object();
        private readonly TcpListener listener;
        private readonly CancellationTokenSource cts = new CancellationTokenSource();
        protected readonly List<FramedConn> Conns = new List<FramedConn>();

        protected TcpGameServerBase(Server server, int port)
        {
            Server = server;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task.Run(AcceptLoop);
            Task.Run(HeartbeatLoop);
        }

        private async Task AcceptLoop()
        {
            while (!cts.IsCancellationRequested)
            {
                TcpClient c;
                try { c = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                var conn = new FramedConn(c);
                lock (Lock) Conns.Add(conn);
                var t = new Thread(() => ReadLoop(conn)) { IsBackground = true, Name = GetType().Name + " conn" };
                t.Start();
            }
        }

        private void ReadLoop(FramedConn conn)
        {
            while (!cts.IsCancellationRequested)
            {
                var data = conn.Read();
                if (data == null) break;
                try
                {
                    lock (Lock) OnMessage(conn, data);
                }
                catch (Exception e)
                {
                    Server.Say(GetType().Name + " error: " + e.Message);
                }
            }
            conn.Close();
            lock (Lock)
            {
                Conns.Remove(conn);
                try { OnClosed(conn); } catch (Exception e) { Server.Say(GetType().Name + " error: " + e.Message); }
            }
        }

        private async Task HeartbeatLoop()
        {
            while (!cts.IsCancellationRequested)
            {
                try { await Task.Delay(HeartbeatMs, cts.Token); }
                catch (Exception) { return; }
                lock (Lock)
                {
                    foreach (var c in Conns.ToList()) Heartbeat(c);
                }
            }
        }

        protected virtual int HeartbeatMs => 5000;
        protected abstract void OnMessage(FramedConn conn, byte[] data);
        protected abstract void OnClosed(FramedConn conn);
        protected virtual void Heartbeat(FramedConn conn) { }

        /// <summary>The app user of a session id (jcnuserid), from the HTTP side's state.</summary>
        protected User UserOf(string sessionId)
        {
            if (string.IsNullOrEmpty(sessionId)) return null;
            lock (Server.State)
            {
                return Server.State.Sessions.TryGetValue(sessionId, out var s) ? s.User : null;
            }
        }

        public void Dispose()
        {
            cts.Cancel();
            try { listener.Stop(); } catch (Exception) { }
            lock (Lock)
            {
                foreach (var c in Conns.ToList()) c.Close();
            }
        }
    }

    /// <summary>
    /// Rooms and groups of jungle chess (1), gobang (2), minesweeper (3) and billiards (6). It seats
    /// players, starts the game when the room is full, hands the turn on after each move, relays
    /// the in-game requests to the room and ends the game when a player reports it over.
    /// </summary>
    public class OldGameServer : TcpGameServerBase
    {
        private class Player
        {
            public FramedConn Conn;
            public User User;
            public int Position;
            public int Score;
            public int WithdrawTimes = 3;   // gobang take-backs left
        }

        private class Room
        {
            public int Id;
            public int GameId;
            public int Max = 2;
            public int Status = 1;          // 1 waiting, 3 playing
            public int Round;
            public int Turn;
            public long FirstUserId;
            public List<Player> Players = new List<Player>();
            public List<JObject> Moves = new List<JObject>();
            public JArray Board;                     // minesweeper: value -1 = mine, else mines around
            public HashSet<(int, int)> Revealed = new HashSet<(int, int)>();
            public Dictionary<long, JObject> RoundMarks = new Dictionary<long, JObject>();
            public JArray Steps;
            public GameRoomRef Ref;
        }

        private class Group
        {
            public int Id;
            public int GameId;
            public List<Player> Members = new List<Player>();
            public GameRoomRef Ref;
        }

        private readonly Dictionary<int, Room> rooms = new Dictionary<int, Room>();
        private readonly Dictionary<int, Group> groups = new Dictionary<int, Group>();
        private readonly Dictionary<FramedConn, int> lastRoomId = new Dictionary<FramedConn, int>();
        private readonly Random random = new Random();
        private const int TurnMs = 30000;
        public int ReadyMs = 3000;

        public OldGameServer(Server server, int port) : base(server, port) { }

        // ------------------------------------------------------------ sending

        private void Send(FramedConn c, string type, JToken data, int gId, long roomId)
        {
            var msg = new JObject
            {
                ["type"] = type,
                ["data"] = data ?? new JObject(),
                ["extend"] = new JObject { ["gId"] = gId, ["roomId"] = roomId, ["jcnuserid"] = "" },
            };
            var text = msg.ToString(Formatting.None);
            if (type != "SOCKET_PING") Server.Log("game <- " + (c.User?.Id.ToString() ?? "?") + " " + (text.Length > 300 ? text.Substring(0, 300) + "..." : text));
            c.Write(Encoding.UTF8.GetBytes(text));
        }

        private void ToRoom(Room room, string type, JToken data, Player except = null)
        {
            foreach (var p in room.Players.ToList())
            {
                if (p != except) Send(p.Conn, type, data?.DeepClone(), room.GameId, room.Id);
            }
        }

        protected override void Heartbeat(FramedConn conn)
        {
            Send(conn, "SOCKET_PING", new JObject(), 0, 0);
        }

        // ------------------------------------------------------------ shapes

        private JObject UsersData(Room room, Player p)
        {
            var u = p.User;
            return new JObject
            {
                ["roomId"] = room?.Id ?? 0, ["status"] = 1, ["score"] = p.Score, ["role"] = 1, ["userId"] = u.Id,
                ["nickName"] = u.NickName, ["headUrl"] = u.HeadUrl, ["halfBodyImg"] = u.Figure.Value<string>("halfBodyImg") ?? "",
                ["gender"] = u.Gender, ["skipRound"] = 0, ["position"] = p.Position, ["giftUrl"] = "", ["lineUp"] = false,
                ["value"] = 0, ["withdrawTimes"] = p.WithdrawTimes, ["userName"] = u.NickName, ["avatar"] = u.HeadUrl, ["isSit"] = true,
            };
        }

        private JObject RoomInfo(Room room)
        {
            long current = room.Status == 3 && room.Players.Count > 0 ? room.Players[room.Turn % room.Players.Count].User.Id : 0;
            return new JObject
            {
                ["roomId"] = room.Id, ["teamId"] = "team" + room.Id, ["status"] = room.Status, ["type"] = 1, ["round"] = room.Round, ["role"] = 1,
                ["progress"] = 0.0, ["leftBalls"] = new JArray(), ["hasClicked"] = false, ["currentUserId"] = current,
                ["lastOperateTime"] = State.Now, ["remainOperateTime"] = TurnMs / 1000, ["defaultOperateTime"] = TurnMs / 1000,
                ["mineUserCount"] = room.Players.Count, ["countDownMS"] = 0, ["ready"] = room.Status == 3,
                ["room"] = new JObject { ["users"] = new JArray(room.Players.Select(p => UsersData(room, p))), ["visitor"] = new JArray() },
                ["map"] = room.GameId == 3 && room.Board != null ? MineView(room) : new JArray(),
                ["gameId"] = room.GameId, ["roundClickable"] = room.Status == 3, ["residualMines"] = MinesLeft(room),
                ["minUserCount"] = 2, ["lastRound"] = false, ["roundMark"] = new JArray(),
                ["countDown"] = new JObject
                {
                    ["gameStart"] = 0, ["roundResult"] = 0, ["roundStart"] = TurnMs, ["defaultGameStart"] = 0, ["defaultRoundResult"] = 0, ["defaultRoundStart"] = TurnMs,
                },
            };
        }

        private JObject GroupInfo(Group g)
        {
            var max = Server.Games.First(x => x.id == g.GameId).max;
            return new JObject
            {
                ["users"] = new JArray(g.Members.Select(p => UsersData(null, p))),
                ["roomSizeMin"] = 2, ["roomSizeMax"] = max, ["groupId"] = g.Id,
            };
        }

        /// <summary>What each game reads from GAME_START / COMPETITION_INFO.</summary>
        private JObject StartData(Room room)
        {
            long current = room.Players[room.Turn % room.Players.Count].User.Id;
            switch (room.GameId)
            {
                case 1:
                    return new JObject
                    {
                        ["competition"] = new JObject
                        {
                            ["firstGoUserId"] = room.FirstUserId, ["winner"] = 0, ["status"] = room.Status == 3 ? 0 : 1,
                            ["curOperateUser"] = current, ["lastOperateTime"] = State.Now, ["remainTimeMs"] = TurnMs,
                            ["checkerboard"] = room.Board.DeepClone(),
                        },
                    };
                case 3:
                    return new JObject { ["map"] = MineView(room), ["firstUserId"] = room.FirstUserId };
                case 6:
                    return new JObject { ["map"] = BilliardMap(room), ["firstUserId"] = room.FirstUserId, ["currentUserId"] = current };
                default:
                    return new JObject
                    {
                        ["firstUserId"] = room.FirstUserId, ["currentUserId"] = current, ["remainTimeMS"] = TurnMs,
                        ["status"] = room.Status == 3 ? 1 : 0, ["checkerboard"] = new JArray(room.Moves.Select(m => m.DeepClone())),
                    };
            }
        }

        /// <summary>The billiards table as BilliardMapManager.Init reads it: each player's ball at its seat's end (x, y are the table's x, z),
        /// and three neutral balls (colors 1 to 3, numeric ids) in the middle.</summary>
        private JArray BilliardMap(Room room)
        {
            var map = new JArray(room.Players.Select(p => new JObject
            {
                ["id"] = p.User.Id.ToString(), ["userId"] = p.User.Id, ["nickName"] = p.User.NickName, ["headUrl"] = p.User.HeadUrl,
                ["color"] = 0, ["x"] = p.Position < 2 ? 0.0 : p.Position == 2 ? -3.0 : 3.0, ["y"] = p.Position == 0 ? -6.0 : p.Position == 1 ? 6.0 : 0.0,
            }));
            for (int color = 1; color <= 3; color++)
                map.Add(new JObject { ["id"] = color.ToString(), ["userId"] = 0, ["nickName"] = "", ["headUrl"] = "", ["color"] = color, ["x"] = (color - 2) * 1.5, ["y"] = 0.0 });
            return map;
        }

        /// <summary>The jungle chess board: 4 x 4, eight animals a side, all face down.</summary>
        private JArray JungleBoard()
        {
            var pieces = new List<(int color, int animal)>();
            for (int c = 0; c < 2; c++)
                for (int a = 0; a < 8; a++) pieces.Add((c, a));   // AnimalType: Mouse 0 .. Elephant 7
            pieces = pieces.OrderBy(_ => random.Next()).ToList();
            var board = new JArray();
            for (int r = 0; r < 4; r++)
            {
                var row = new JArray();
                for (int col = 0; col < 4; col++)
                {
                    var (color, animal) = pieces[r * 4 + col];
                    row.Add(new JObject { ["Row"] = r, ["Col"] = col, ["colorType"] = color, ["animalType"] = animal, ["front"] = false, ["empty"] = false });
                }
                board.Add(row);
            }
            return board;
        }

        /// <summary>The minesweeper map: 8 x 8 cells (the grid MapPanelControl is made for), 10 mines, values count the mines around.</summary>
        private JArray MineMap()
        {
            const int n = 8;
            var mines = new HashSet<int>(Enumerable.Range(0, n * n).OrderBy(_ => random.Next()).Take(10));
            var map = new JArray();
            for (int r = 0; r < n; r++)
            {
                var row = new JArray();
                for (int c = 0; c < n; c++)
                {
                    int v = -1;
                    if (!mines.Contains(r * n + c))
                    {
                        v = 0;
                        for (int dr = -1; dr <= 1; dr++)
                            for (int dc = -1; dc <= 1; dc++)
                            {
                                int rr = r + dr, cc = c + dc;
                                if (rr >= 0 && rr < n && cc >= 0 && cc < n && mines.Contains(rr * n + cc)) v++;
                            }
                    }
                    row.Add(new JObject { ["type"] = 0, ["value"] = v, ["users"] = new JArray() });
                }
                map.Add(row);
            }
            return map;
        }

        /// <summary>The minesweeper map as players see it: revealed cells with their type and value, the rest hidden.</summary>
        private JArray MineView(Room room)
        {
            var view = new JArray();
            for (int r = 0; r < room.Board.Count; r++)
            {
                var row = new JArray();
                for (int c = 0; c < room.Board[r].Count(); c++) row.Add(MineCell(room, r, c, null));
                view.Add(row);
            }
            return view;
        }

        private JObject MineCell(Room room, int r, int c, JObject mark)
        {
            int v = room.Board[r][c].Value<int>("value");
            int type = 3;                                                   // Hide
            if (room.Revealed.Contains((r, c))) type = v < 0 ? 4 : v == 0 ? 1 : 2;  // MarkmineTrue, Nil, Number
            return new JObject { ["type"] = type, ["value"] = room.Revealed.Contains((r, c)) ? v : 0, ["users"] = mark == null ? new JArray() : new JArray(mark) };
        }

        private int MinesLeft(Room room)
        {
            if (room.GameId != 3 || room.Board == null) return 0;
            int n = 0;
            for (int r = 0; r < room.Board.Count; r++)
                for (int c = 0; c < room.Board[r].Count(); c++)
                    if (room.Board[r][c].Value<int>("value") < 0 && !room.Revealed.Contains((r, c))) n++;
            return n;
        }

        /// <summary>Minesweeper: every player marked this round; reveal the cells, score them, start the next round or end.</summary>
        private void MineRoundEnd(Room room)
        {
            var results = new JArray();
            var steps = new JArray();
            foreach (var kv in room.RoundMarks)
            {
                var mark = kv.Value;
                // the client's location: x the row, y the column (MapPanelControl.AddPopButtonListener)
                int x = mark["location"]?.Value<int?>("x") ?? 0, y = mark["location"]?.Value<int?>("y") ?? 0;
                if (x < 0 || x >= room.Board.Count || y < 0 || y >= room.Board[x].Count()) continue;
                bool mine = room.Board[x][y].Value<int>("value") < 0;
                bool markedMine = (mark.Value<int?>("action") ?? 1) == 1;
                int score = mine == markedMine ? 1 : -1;
                var p = room.Players.FirstOrDefault(pl => pl.User.Id == kv.Key);
                if (p != null) p.Score += score;
                room.Revealed.Add((x, y));
                int v = room.Board[x][y].Value<int>("value");
                steps.Add(new JObject { ["type"] = mine ? (markedMine ? 4 : 5) : v == 0 ? 1 : 2, ["value"] = v, ["location"] = new JObject { ["x"] = x, ["y"] = y } });
                results.Add(new JObject { ["userId"] = kv.Key, ["position"] = p?.Position ?? 0, ["value"] = score, ["score"] = p?.Score ?? 0, ["location"] = new JObject { ["x"] = x, ["y"] = y } });
            }
            room.RoundMarks.Clear();
            ToRoom(room, "ROUND_RESULT", new JObject { ["roomId"] = room.Id, ["interval"] = 1000, ["users"] = results });
            room.Steps = steps;
            room.Round++;
            if (MinesLeft(room) == 0 || room.Round > 30)
            {
                var best = room.Players.OrderByDescending(pl => pl.Score).First();
                GameOver(room, best.User.Id, false);
                return;
            }
            RoundStart(room);
        }

        // ------------------------------------------------------------ rooms

        // type: 1 a quick-match room, 2 a friend group's (what joinLastRoom answers as roomType)
        private Room NewRoom(int gId, int max, int type)
        {
            int id;
            lock (Server.State) id = (int)++Server.State.LastRoomIds;
            var room = new Room { Id = id, GameId = gId, Max = max };
            room.Ref = new GameRoomRef { GameId = gId, RoomId = id, Max = max, RoomType = type };
            rooms[id] = room;
            lock (Server.State) Server.State.GameRooms[id] = room.Ref;
            return room;
        }

        private Player Find(Room room, FramedConn c) => room.Players.FirstOrDefault(p => p.Conn == c || p.User == c.User);

        private Room RoomOf(FramedConn c) => rooms.Values.FirstOrDefault(r => r.Players.Any(p => p.Conn == c));

        private Group GroupOf(FramedConn c) => groups.Values.FirstOrDefault(g => g.Members.Any(p => p.Conn == c));

        private void Join(Room room, FramedConn c)
        {
            var old = RoomOf(c);
            if (old != null && old != room) Leave(old, c);
            var p = Find(room, c);
            if (p == null)
            {
                p = new Player { Conn = c, User = c.User, Position = Enumerable.Range(0, room.Max).First(i => room.Players.All(x => x.Position != i)) };
                room.Players.Add(p);
            }
            else p.Conn = c;
            lastRoomId[c] = room.Id;
            UpdateRef(room);
            lock (Server.State) Server.State.LastRoom[c.User.Id] = room.Ref;
            Server.Log($"game: user {c.User.Id} in room {room.Id} (game {room.GameId}, {room.Players.Count}/{room.Max})");
            Send(c, "ROOM_INFO", RoomInfo(room), room.GameId, room.Id);
            var joined = UsersData(room, p);
            joined["userInfo"] = joined.DeepClone();
            ToRoom(room, "JOIN_ROOM", joined);
            if (room.Status == 3 || room.Players.Count < room.Max) return;
            if (room.GameId != 6)
            {
                StartGame(room);
                return;
            }
            // billiards loads its scene on ROOM_INFO: the game starts after the ready time, when both tables are there
            ToRoom(room, "GAME_READY", new JObject());
            Task.Delay(ReadyMs).ContinueWith(_ =>
            {
                lock (Lock)
                {
                    try { if (room.Status != 3 && room.Players.Count >= room.Max) StartGame(room); }
                    catch (Exception e) { Server.Say(GetType().Name + " error: " + e.Message); }
                }
            });
        }

        private void UpdateRef(Room room)
        {
            lock (Server.State)
            {
                room.Ref.Players = room.Players.Count;
                room.Ref.Playing = room.Status == 3;
                room.Ref.Closed = room.Players.Count == 0;
            }
        }

        private void StartGame(Room room)
        {
            room.Status = 3;
            room.Round = 1;
            room.Turn = random.Next(room.Players.Count);
            room.FirstUserId = room.Players[room.Turn].User.Id;
            room.Moves.Clear();
            room.Revealed.Clear();
            room.RoundMarks.Clear();
            room.Steps = null;
            foreach (var p in room.Players) p.Score = 0;
            room.Board = room.GameId == 1 ? JungleBoard() : room.GameId == 3 ? MineMap() : new JArray();
            UpdateRef(room);
            Server.Log($"game: room {room.Id} starts, first {room.FirstUserId}");
            ToRoom(room, "GAME_START", StartData(room));
            RoundStart(room);
            lock (Server.State)
            {
                foreach (var p in room.Players) Server.TaskEventFromGame(p.User);
            }
        }

        private void RoundStart(Room room)
        {
            var current = room.Players[room.Turn % room.Players.Count].User.Id;
            if (room.GameId == 1 || room.GameId == 2)
                ToRoom(room, "ROUND_STEP_START", new JObject { ["currentPlayerIds"] = new JArray(current), ["countdownSec"] = TurnMs });
            else
                ToRoom(room, "ROUND_START", new JObject
                {
                    ["roomId"] = room.Id, ["round"] = room.Round, ["countdown"] = TurnMs, ["lastRound"] = false, ["residualMines"] = MinesLeft(room),
                    ["steps"] = room.Steps ?? new JArray(), ["progress"] = 0.0, ["leftBalls"] = new JArray(), ["addBall"] = new JArray(),
                    ["currentUserId"] = current, ["currentPlayerIds"] = new JArray(current), ["countdownSec"] = TurnMs,
                });
        }

        private void GameOver(Room room, long winnerId, bool draw)
        {
            room.Status = 1;
            UpdateRef(room);
            var ranking = new JArray(room.Players.OrderByDescending(p => p.User.Id == winnerId).Select(p => new JObject
            {
                ["userId"] = p.User.Id, ["headUrl"] = p.User.HeadUrl, ["nickName"] = p.User.NickName, ["score"] = room.GameId == 3 ? p.Score : p.User.Id == winnerId ? 1 : 0,
                ["gender"] = p.User.Gender, ["userName"] = p.User.NickName, ["avatar"] = p.User.HeadUrl, ["gameSegment"] = Server.Segment(),
            }));
            // GobangModel raises the game's end on GAME_RESULT; JungleModel shows its result on GAME_RESULT and
            // BaseGameModel opens the rank on GAME_OVER, which the other games read alone
            var types = room.GameId == 1 ? new[] { "GAME_RESULT", "GAME_OVER" } : room.GameId == 2 ? new[] { "GAME_RESULT" } : new[] { "GAME_OVER" };
            foreach (var p in room.Players.ToList())
            {
                int result = draw ? 3 : p.User.Id == winnerId ? 1 : 2;
                foreach (var type in types)
                {
                    Send(p.Conn, type, new JObject
                    {
                        ["roomId"] = room.Id, ["countdown"] = 10, ["result"] = result, ["type"] = draw ? 2 : 1, ["status"] = 1,
                        ["rankingList"] = ranking.DeepClone(), ["medalList"] = new JArray(),
                    }, room.GameId, room.Id);
                }
            }
            Server.Log($"game: room {room.Id} over, winner {(draw ? "none (draw)" : winnerId.ToString())}");
        }

        private void Leave(Room room, FramedConn c)
        {
            var p = Find(room, c);
            if (p == null) return;
            ToRoom(room, "LEAVE_ROOM", new JObject { ["userId"] = p.User.Id, ["role"] = 1, ["position"] = p.Position });
            room.Players.Remove(p);
            if (room.Status == 3 && room.Players.Count == 1) GameOver(room, room.Players[0].User.Id, false);
            if (room.Players.Count == 0) rooms.Remove(room.Id);
            UpdateRef(room);
        }

        // ------------------------------------------------------------ receiving

        protected override void OnMessage(FramedConn c, byte[] data)
        {
            var msg = JObject.Parse(Encoding.UTF8.GetString(data));
            var type = msg.Value<string>("type") ?? "";
            var body = msg["data"] as JObject ?? new JObject();
            var ext = msg["extend"] as JObject ?? new JObject();
            int gId = ext.Value<int?>("gId") ?? 0;
            long roomId = ext.Value<long?>("roomId") ?? 0;
            if (type == "SOCKET_PONG" || type == "WS_PONG") return;
            if (type == "WS_PING") { Send(c, "WS_PONG", new JObject(), gId, roomId); return; }
            var sid = ext.Value<string>("jcnuserid");
            if (c.User == null || sid != c.SessionId)
            {
                var u = UserOf(sid);
                if (u != null) { c.User = u; c.SessionId = sid; }
            }
            if (c.User == null)
            {
                Send(c, "JOIN_ROOM_FAIL", new JObject { ["msg"] = "请先登录" }, gId, roomId);
                return;
            }
            Server.Log("game -> " + c.User.Id + " " + type + " " + body.ToString(Formatting.None));
            var room = RoomOf(c);
            var me = room == null ? null : Find(room, c);
            switch (type)
            {
                case "MATCH_ROOM_REQUEST":
                {
                    var g = Server.Games.FirstOrDefault(x => x.id == gId);
                    if (g.id == 0) { Send(c, "JOIN_ROOM_FAIL", new JObject(), gId, roomId); break; }
                    var target = rooms.Values.FirstOrDefault(r => r.GameId == gId && r.Status != 3 && r.Players.Count < r.Max && r.Players.All(p => p.User != c.User))
                                 ?? NewRoom(gId, g.min, 1);
                    Join(target, c);
                    break;
                }
                case "JOIN_ROOM_REQUEST":
                {
                    int id = body.Value<int?>("roomId") ?? (int)roomId;
                    if (!rooms.TryGetValue(id, out var target) && gId == 3 && id > 0)
                    {
                        // minesweeper room ids come from HTTP minesweeping/matchRoom
                        target = new Room { Id = id, GameId = 3, Max = 2, Ref = new GameRoomRef { GameId = 3, RoomId = id, Max = 2 } };
                        rooms[id] = target;
                        lock (Server.State) Server.State.GameRooms[id] = target.Ref;
                    }
                    if (target == null || Find(target, c) == null && target.Players.Count >= target.Max)
                    {
                        Send(c, "JOIN_ROOM_FAIL", new JObject { ["roomId"] = id }, gId, id);
                        break;
                    }
                    Join(target, c);
                    break;
                }
                case "ROOM_INFO_REQUEST":
                    if (room != null) Send(c, "ROOM_INFO", RoomInfo(room), room.GameId, room.Id);
                    else if (lastRoomId.TryGetValue(c, out var lr) && rooms.TryGetValue(lr, out var r2)) Join(r2, c);
                    // a player back on a new connection (joinLastRoom) takes the seat kept for them
                    else if (rooms.TryGetValue((int)roomId, out var kept) && kept.Players.Any(p => p.User == c.User)) Join(kept, c);
                    else Send(c, "JOIN_ROOM_FAIL", new JObject(), gId, roomId);
                    break;
                case "SYNC_USERS_REQUEST":
                    if (room != null)
                        Send(c, "SYNC_USERS", new JObject { ["users"] = new JArray(room.Players.Select(p => UsersData(room, p))), ["visitors"] = new JArray() }, room.GameId, room.Id);
                    break;
                case "COMPETITION_INFO_REQUEST":
                    if (room != null && room.Status == 3) Send(c, "COMPETITION_INFO", StartData(room), room.GameId, room.Id);
                    else if (room != null) Send(c, "COMPETITION_INFO", new JObject(), room.GameId, room.Id);
                    break;
                case "GAME_START_REQUEST":
                {
                    var grp = GroupOf(c);
                    if (grp != null && room == null)
                    {
                        // a friend group starts: its members get a room of their own
                        var target = NewRoom(grp.GameId, Math.Max(2, grp.Members.Count), 2);
                        foreach (var m in grp.Members.ToList()) Join(target, m.Conn);
                    }
                    else if (room != null && room.Status != 3 && room.Players.Count >= 2) StartGame(room);
                    break;
                }
                case "GAME_GO_PIECE_REQUEST":
                case "MARK_REQUEST":
                {
                    if (room == null || room.Status != 3) break;
                    var current = room.Players[room.Turn % room.Players.Count];
                    if (room.GameId != 3 && current.Conn != c) break;   // not this player's turn
                    var result = (JObject)body.DeepClone();
                    result["userId"] = c.User.Id;
                    room.Moves.Add(result);
                    if (type == "MARK_REQUEST")
                    {
                        ToRoom(room, "MARK", result);
                        room.RoundMarks[c.User.Id] = result;
                        if (room.GameId == 3 && room.Board != null && room.Players.All(p => room.RoundMarks.ContainsKey(p.User.Id))) MineRoundEnd(room);
                        break;
                    }
                    // gobang places the mover's own stone as it sends it: the others get the move
                    ToRoom(room, "ROUND_STEP_RESULT", result, room.GameId == 2 ? current : null);
                    room.Turn++;
                    room.Round++;
                    RoundStart(room);
                    break;
                }
                case "GAME_OVER_REQUEST":
                {
                    if (room == null || room.Status != 3) break;
                    int result = body.Value<int?>("result") ?? 2;
                    long winner = result == 1 ? c.User.Id : room.Players.FirstOrDefault(p => p.Conn != c)?.User.Id ?? 0;
                    GameOver(room, winner, result == 3);
                    break;
                }
                case "GAME_DRAW_REQUEST":
                    if (room != null) ToRoom(room, "GAME_DRAW", new JObject { ["userId"] = c.User.Id }, me);
                    break;
                case "GAME_DRAW_RESULT_REQUEST":
                    if (room != null)
                    {
                        int status = body.Value<int?>("status") ?? 0;
                        ToRoom(room, "GAME_DRAW_RESULT", new JObject { ["status"] = status, ["userId"] = c.User.Id });
                        if (status == 1 && room.Status == 3) GameOver(room, 0, true);
                    }
                    break;
                case "GAME_WITHDRAW_REQUEST":
                    if (room != null) ToRoom(room, "GAME_WITHDRAW", new JObject { ["userId"] = c.User.Id }, me);
                    break;
                case "GAME_WITHDRAW_REPLY_REQUEST":
                    if (room != null)
                    {
                        int agree = body.Value<int?>("isAgree") ?? 0;
                        ToRoom(room, "GAME_WITHDRAW_REPLY", new JObject { ["isAgree"] = agree, ["userId"] = c.User.Id }, me);
                        if (agree == 1 && room.Moves.Count >= 2)
                        {
                            // the asker asks in its turn: its own last stone and the other's answer go, the turn stays with it
                            room.Players[room.Turn % room.Players.Count].WithdrawTimes--;
                            var taken = room.Moves.GetRange(room.Moves.Count - 2, 2);
                            room.Moves.RemoveRange(room.Moves.Count - 2, 2);
                            room.Turn -= 2;
                            ToRoom(room, "GAME_WITHDRAW_STEP", new JObject { ["step"] = new JArray(taken) });
                            RoundStart(room);
                        }
                    }
                    break;
                case "GAME_AGAIN_REQUEST":
                    if (room != null) ToRoom(room, "GAME_AGAIN", new JObject { ["userId"] = c.User.Id }, me);
                    break;
                case "GAME_AGAIN_RESULT_REQUEST":
                    if (room != null)
                    {
                        int status = body.Value<int?>("status") ?? 0;
                        ToRoom(room, "GAME_AGAIN_RESULT", new JObject { ["status"] = status });
                        if (status == 1 && room.Players.Count >= 2) StartGame(room);
                    }
                    break;
                case "REMATCH_REQUEST":
                {
                    var g = Server.Games.FirstOrDefault(x => x.id == gId);
                    var target = rooms.Values.FirstOrDefault(r => r != room && r.GameId == gId && r.Status != 3 && r.Players.Count < r.Max)
                                 ?? NewRoom(gId, Math.Max(2, g.min), 1);
                    long oldId = room?.Id ?? roomId;
                    if (room != null) Leave(room, c);
                    Send(c, "REMATCH", new JObject { ["roomId"] = target.Id }, gId, oldId);
                    break;
                }
                case "LEAVE_ROOM_REQUEST":
                    if (room != null)
                    {
                        Leave(room, c);
                        lock (Server.State) Server.State.LastRoom.Remove(c.User.Id);
                    }
                    break;
                case "SWITCH_ROLE_REQUEST":
                case "SWITCH_LINE_UP_REQUEST":
                    if (room != null) Send(c, "SYNC_USERS", new JObject { ["users"] = new JArray(room.Players.Select(p => UsersData(room, p))), ["visitors"] = new JArray() }, room.GameId, room.Id);
                    break;

                // ---------------------------------------------------- friend groups
                case "CREATE_GROUP_REQUEST":
                {
                    int id;
                    lock (Server.State) id = (int)++Server.State.LastRoomIds;
                    var grp = new Group { Id = id, GameId = gId, Ref = new GameRoomRef { GameId = gId, GroupId = id, Max = Server.Games.First(x => x.id == gId).max } };
                    grp.Members.Add(new Player { Conn = c, User = c.User });
                    groups[id] = grp;
                    lock (Server.State) { Server.State.GameRooms[id] = grp.Ref; grp.Ref.Players = 1; }
                    Send(c, "GROUP_INFO", GroupInfo(grp), gId, roomId);
                    break;
                }
                case "JOIN_GROUP_REQUEST":
                {
                    int id = body.Value<int?>("groupId") ?? 0;
                    if (!groups.TryGetValue(id, out var grp) || grp.Members.Count >= grp.Ref.Max && grp.Members.All(m => m.User != c.User))
                    {
                        Send(c, "JOIN_GROUP_FAIL", new JObject { ["groupId"] = id }, gId, roomId);
                        break;
                    }
                    var p = grp.Members.FirstOrDefault(m => m.User == c.User);
                    if (p == null) grp.Members.Add(p = new Player { Conn = c, User = c.User, Position = grp.Members.Count });
                    p.Conn = c;
                    lock (Server.State) grp.Ref.Players = grp.Members.Count;
                    foreach (var m in grp.Members) Send(m.Conn, "JOIN_GROUP", new JObject { ["userInfo"] = UsersData(null, p) }, gId, m.Conn == c ? roomId : 0);
                    Send(c, "GROUP_INFO", GroupInfo(grp), gId, roomId);
                    break;
                }
                case "GROUP_INFO_REQUEST":
                {
                    int id = body.Value<int?>("groupId") ?? 0;
                    if (groups.TryGetValue(id, out var grp)) Send(c, "GROUP_INFO", GroupInfo(grp), gId, roomId);
                    else Send(c, "JOIN_GROUP_FAIL", new JObject { ["groupId"] = id }, gId, roomId);
                    break;
                }
                case "LEAVE_GROUP_REQUEST":
                {
                    var grp = GroupOf(c);
                    if (grp == null) break;
                    grp.Members.RemoveAll(m => m.Conn == c);
                    foreach (var m in grp.Members) Send(m.Conn, "LEAVE_GROUP", new JObject { ["userId"] = c.User.Id }, gId, 0);
                    lock (Server.State) { grp.Ref.Players = grp.Members.Count; grp.Ref.Closed = grp.Members.Count == 0; }
                    if (grp.Members.Count == 0) groups.Remove(grp.Id);
                    break;
                }
                case "GROUP_MATCH_REQUEST":
                {
                    var grp = GroupOf(c);
                    if (grp == null) break;
                    var g = Server.Games.First(x => x.id == grp.GameId);
                    // a group matching online players joins a room that another is waiting in
                    var target = rooms.Values.FirstOrDefault(r => r.GameId == grp.GameId && r.Status != 3 && r.Players.Count > 0 && r.Players.Count + grp.Members.Count <= r.Max)
                                 ?? NewRoom(grp.GameId, Math.Max(g.min, grp.Members.Count), 2);
                    foreach (var m in grp.Members.ToList())
                    {
                        if (grp.GameId == 3) Send(m.Conn, "GROUP_MATCH", new JObject { ["roomId"] = target.Id, ["start"] = true }, gId, 0);
                        else Join(target, m.Conn);
                    }
                    break;
                }

                default:
                    // other in-game requests are relayed to the room: X_REQUEST becomes X for
                    // everyone, a plain X (billiards' DISS_BALL, SYNC_ROTATION...) becomes
                    // X_BROADCAST for the other players
                    if (room == null) break;
                    var relayed = (JObject)body.DeepClone();
                    relayed["userId"] = c.User.Id;
                    // a shot is sent as vectorX/vectorY and heard as x/y
                    if (type == "DISS_BALL") { relayed["x"] = body["vectorX"]; relayed["y"] = body["vectorY"]; }
                    if (type.EndsWith("_REQUEST")) ToRoom(room, type.Substring(0, type.Length - 8), relayed);
                    else ToRoom(room, type + "_BROADCAST", relayed, me);
                    // the shooter's result of this round hands the turn on (the other player's, or a late one, does not)
                    if (type == "DISS_BALL_RESULT" && room.Status == 3 && body.Value<int?>("round") == room.Round
                        && room.Players[room.Turn % room.Players.Count].Conn == c)
                    {
                        room.Turn++;
                        room.Round++;
                        RoundStart(room);
                    }
                    break;
            }
        }

        protected override void OnClosed(FramedConn c)
        {
            // a dropped player keeps the seat (the client rejoins through joinLastRoom); an empty
            // waiting room goes
            var room = RoomOf(c);
            if (room != null && room.Status != 3)
            {
                Leave(room, c);
            }
            var grp = GroupOf(c);
            if (grp != null)
            {
                grp.Members.RemoveAll(m => m.Conn == c);
                lock (Server.State) { grp.Ref.Players = grp.Members.Count; grp.Ref.Closed = grp.Members.Count == 0; }
                if (grp.Members.Count == 0) groups.Remove(grp.Id);
            }
        }

    }
}
