// Stand-in for the frame-sync game server (UDP, one message per datagram as the KcpProject stand-in sends it; protobuf bodies).
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;

namespace StubServer
{
    /// <summary>
    /// Packets: [int32 totalLen (17 + body)][byte ver][int32 frameNum][int32 msgType][int32 timestamp][protobuf body],
    /// big-endian. Connect, match/join/create room, room info, load info, ready, start, frame
    /// broadcasts every FrameMs carrying the inputs of all players, game over when the time is up.
    /// </summary>
    public class KcpGameServer : IDisposable
    {
        // NewGameNetCode
        public const int CONNECT = 1, CONNECT_SUCCESS = 2, ERROR_FAIL = 3, PING = 8, PONG = 9,
            MATCH_ROOM_REQUEST = 1001, JOIN_ROOM_REQUEST = 1002, JOIN_ROOM = 1003, ROOM_INFO_REQUEST = 1005, ROOM_INFO = 1006,
            LEAVE_ROOM_REQUEST = 1007, LEAVE_ROOM = 1008, CREATE_ROOM_REQUEST = 1009, GROUP_MATCH_REQUEST = 1010,
            GROUP_GAME_START_REQUEST = 1011, GAME_READY = 1012, GAME_START = 1013, GAME_OVER = 1014, LOADING_FINISH_REQUEST = 1015,
            UPDATE_BY_NET_REQUEST = 1016, UPDATE_BY_NET_BROADCAST = 1017, PREPARE_MOVE_REQUEST = 1019, PREPARE_MOVE = 1020,
            SYNC_USER_CONNECT_STATUS = 1021, LOAD_INFO = 1022, PRE_LOADING_FINISH_REQUEST = 1023;

        // room status as sent in RoomInfo.status (the client's RoomState: GameInit, GameReady, GameStart, GameRuning)
        public const int StatusInit = 1, StatusReady = 2, StatusStart = 3, StatusRunning = 4, StatusOver = 5;

        public int Port;
        public int FrameMs = 55;
        public int ReadyMs = 3000;
        public int GamingMs = 120000;

        private readonly Server server;
        private readonly UdpClient udp;
        private readonly CancellationTokenSource cts = new CancellationTokenSource();
        private readonly object gate = new object();
        private readonly Dictionary<IPEndPoint, Peer> peers = new Dictionary<IPEndPoint, Peer>();
        private readonly Dictionary<long, Room> rooms = new Dictionary<long, Room>();

        private class Peer
        {
            public IPEndPoint End;
            public User User;
            public Room Room;
            public int Index;
            public bool PreLoaded, Loaded;
        }

        private class Room
        {
            public long Id;
            public int GameId;
            public int Type = 1;
            public int Status = StatusInit;
            public int Min = 2, Max = 6;
            public int Frame;
            public long StartedAt;
            public int Generation;
            public List<Peer> Peers = new List<Peer>();
            public List<byte[]> Inputs = new List<byte[]>();
            public GameRoomRef Ref;
        }

        public KcpGameServer(Server server, int port)
        {
            this.server = server;
            udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
            Port = ((IPEndPoint)udp.Client.LocalEndPoint).Port;
            new Thread(ReceiveLoop) { IsBackground = true, Name = "kcp server" }.Start();
        }

        public void Dispose()
        {
            cts.Cancel();
            try { udp.Close(); } catch (Exception) { }
        }

        // ------------------------------------------------------------ packets

        private void Send(Peer p, int type, byte[] body, int frameNum = 0)
        {
            body ??= new byte[0];
            var pkt = new byte[17 + body.Length];
            BinaryPrimitives.WriteInt32BigEndian(pkt.AsSpan(0), pkt.Length);
            pkt[4] = 1;
            BinaryPrimitives.WriteInt32BigEndian(pkt.AsSpan(5), frameNum);
            BinaryPrimitives.WriteInt32BigEndian(pkt.AsSpan(9), type);
            BinaryPrimitives.WriteInt32BigEndian(pkt.AsSpan(13), (int)(State.Now & 0x7fffffff));
            Array.Copy(body, 0, pkt, 17, body.Length);
            if (type != PONG && type != UPDATE_BY_NET_BROADCAST) server.Log($"kcp <- {p.User?.Id.ToString() ?? "?"} {type} ({body.Length} bytes)");
            try { udp.Send(pkt, pkt.Length, p.End); } catch (Exception) { }
        }

        private void ToRoom(Room room, int type, byte[] body, Peer except = null, int frameNum = 0)
        {
            foreach (var p in room.Peers.ToList())
            {
                if (p != except) Send(p, type, body, frameNum);
            }
        }

        private void ReceiveLoop()
        {
            while (!cts.IsCancellationRequested)
            {
                IPEndPoint from = null;
                byte[] data;
                try { data = udp.Receive(ref from); }
                catch (Exception) { if (cts.IsCancellationRequested) return; continue; }
                if (data.Length < 17) continue;
                int type = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(9));
                var body = new byte[data.Length - 17];
                Array.Copy(data, 17, body, 0, body.Length);
                try
                {
                    lock (gate) OnMessage(from, type, body);
                }
                catch (Exception e)
                {
                    server.Say("kcp error: " + e.Message);
                }
            }
        }

        // ------------------------------------------------------------ protobuf (the few fields needed)

        private static Dictionary<int, object> Read(byte[] body)
        {
            var fields = new Dictionary<int, object>();
            var input = new CodedInputStream(body);
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                int field = WireFormat.GetTagFieldNumber(tag);
                switch (WireFormat.GetTagWireType(tag))
                {
                    case WireFormat.WireType.Varint: fields[field] = input.ReadInt64(); break;
                    case WireFormat.WireType.LengthDelimited: fields[field] = input.ReadBytes(); break;
                    default: input.SkipLastField(); break;
                }
            }
            return fields;
        }

        private static long Int(Dictionary<int, object> f, int n) => f.TryGetValue(n, out var v) && v is long l ? l : 0;
        private static string Str(Dictionary<int, object> f, int n) => f.TryGetValue(n, out var v) && v is ByteString b ? b.ToStringUtf8() : "";

        private static byte[] Msg(Action<CodedOutputStream> write)
        {
            var ms = new MemoryStream();
            var o = new CodedOutputStream(ms);
            write(o);
            o.Flush();
            return ms.ToArray();
        }

        private static void Int(CodedOutputStream o, int field, long v)
        {
            o.WriteTag(field, WireFormat.WireType.Varint);
            o.WriteInt64(v);
        }

        private static void Str(CodedOutputStream o, int field, string v)
        {
            o.WriteTag(field, WireFormat.WireType.LengthDelimited);
            o.WriteString(v ?? "");
        }

        private static void Sub(CodedOutputStream o, int field, byte[] v)
        {
            o.WriteTag(field, WireFormat.WireType.LengthDelimited);
            o.WriteBytes(ByteString.CopyFrom(v));
        }

        /// <summary>Player {userId=1, nickName=2, status=3, headUrl=4, gender=5, indexId=8, role=9}</summary>
        private byte[] PlayerMsg(Peer p) => Msg(o =>
        {
            Int(o, 1, p.User.Id);
            Str(o, 2, p.User.NickName);
            Int(o, 3, 1);
            Str(o, 4, p.User.HeadUrl);
            Int(o, 5, p.User.Gender);
            Int(o, 8, p.Index);
            Int(o, 9, p.Index == 0 && p.Room?.GameId == 8 ? 1 : 0);
        });

        /// <summary>RoomInfo {id=1, type=2, status=3, playerList=4, countDownMs=5, expectTimeMs=6, maxCount=7, minCount=8}</summary>
        private byte[] RoomMsg(Room r) => Msg(o =>
        {
            Int(o, 1, r.Id);
            Int(o, 2, r.Type);
            Int(o, 3, r.Status);
            foreach (var p in r.Peers) Sub(o, 4, PlayerMsg(p));
            Int(o, 5, r.Status == StatusRunning ? Math.Max(0, GamingMs - (State.Now - r.StartedAt)) : r.Status == StatusReady ? ReadyMs : 0);
            Int(o, 6, GamingMs);
            Int(o, 7, r.Max);
            Int(o, 8, r.Min);
        });

        private static byte[] Int32Msg(long v) => Msg(o => Int(o, 1, v));

        // ------------------------------------------------------------ rooms

        private Room NewRoom(int gid, int type)
        {
            var g = Server.Games.FirstOrDefault(x => x.id == gid);
            long id;
            lock (server.State) id = ++server.State.LastRoomIds;
            var room = new Room { Id = id, GameId = gid, Type = type, Min = Math.Max(2, g.min), Max = g.max == 0 ? 6 : g.max };
            room.Ref = new GameRoomRef { GameId = gid, RoomId = id, Max = room.Max, RoomType = type };
            rooms[id] = room;
            lock (server.State) server.State.GameRooms[id] = room.Ref;
            return room;
        }

        private void UpdateRef(Room room)
        {
            lock (server.State)
            {
                room.Ref.Players = room.Peers.Count;
                room.Ref.Playing = room.Status >= StatusReady;
                room.Ref.Closed = room.Peers.Count == 0 || room.Status == StatusOver;
            }
        }

        private void Join(Room room, Peer p)
        {
            if (p.Room != null && p.Room != room) Leave(p);
            if (!room.Peers.Contains(p))
            {
                room.Peers.RemoveAll(x => x.User == p.User);
                p.Index = room.Peers.Count;
                room.Peers.Add(p);
            }
            p.Room = room;
            p.PreLoaded = p.Loaded = false;
            UpdateRef(room);
            lock (server.State) server.State.LastRoom[p.User.Id] = room.Ref;
            server.Log($"kcp: user {p.User.Id} in room {room.Id} (game {room.GameId}, {room.Peers.Count}/{room.Max})");
            // the joiner gets LOAD_INFO (it loads the game config, then applies the room); ROOM_INFO
            // before that would reach a client that has no config yet
            ToRoom(room, JOIN_ROOM, PlayerMsg(p), p);
            Send(p, LOAD_INFO, RoomMsg(room));
        }

        private void Leave(Peer p)
        {
            var room = p.Room;
            if (room == null) return;
            ToRoom(room, LEAVE_ROOM, Int32Msg(p.User.Id));
            room.Peers.Remove(p);
            p.Room = null;
            if (room.Peers.Count == 0)
            {
                room.Status = StatusOver;
                room.Generation++;
                rooms.Remove(room.Id);
            }
            UpdateRef(room);
        }

        private void TryReady(Room room)
        {
            if (room.Status != StatusInit || room.Peers.Count < room.Min || room.Peers.Any(p => !p.PreLoaded)) return;
            room.Status = StatusReady;
            UpdateRef(room);
            ToRoom(room, GAME_READY, Int32Msg(ReadyMs));
            int gen = ++room.Generation;
            After(ReadyMs, () =>
            {
                if (room.Generation != gen || room.Status != StatusReady) return;
                room.Status = StatusStart;
                ToRoom(room, GAME_START, RoomMsg(room));
            });
        }

        private void TryRun(Room room)
        {
            if (room.Status != StatusStart || room.Peers.Any(p => !p.Loaded)) return;
            room.Status = StatusRunning;
            room.StartedAt = State.Now;
            room.Frame = 0;
            UpdateRef(room);
            lock (server.State)
            {
                foreach (var p in room.Peers) server.TaskEventFromGame(p.User);
            }
            int gen = room.Generation;
            Task.Run(async () =>
            {
                var next = DateTime.UtcNow;
                while (!cts.IsCancellationRequested)
                {
                    next = next.AddMilliseconds(FrameMs);
                    var wait = next - DateTime.UtcNow;
                    if (wait > TimeSpan.Zero) await Task.Delay(wait);
                    lock (gate)
                    {
                        if (room.Generation != gen || room.Status != StatusRunning) return;
                        if (State.Now - room.StartedAt >= GamingMs)
                        {
                            GameOver(room);
                            return;
                        }
                        // FrameEvent {repeated FrameMsg frameMsg = 1}: the inputs that came in since the last frame
                        var inputs = room.Inputs;
                        room.Inputs = new List<byte[]>();
                        var body = Msg(o =>
                        {
                            foreach (var i in inputs) Sub(o, 1, i);
                        });
                        ToRoom(room, UPDATE_BY_NET_BROADCAST, body, null, room.Frame++);
                    }
                }
            });
        }

        private void GameOver(Room room)
        {
            room.Status = StatusOver;
            room.Generation++;
            UpdateRef(room);
            // GameOver {winner = 1, repeated GameoverPlayer playerList = 2}; GameoverPlayer {userId=1, score=2, reward=3, nickName=4, headUrl=5, gender=6, role=7}
            var body = Msg(o =>
            {
                Int(o, 1, 0);
                foreach (var p in room.Peers)
                {
                    Sub(o, 2, Msg(g =>
                    {
                        Int(g, 1, p.User.Id);
                        Int(g, 2, 0);
                        Int(g, 3, 0);
                        Str(g, 4, p.User.NickName);
                        Str(g, 5, p.User.HeadUrl);
                        Int(g, 6, p.User.Gender);
                        Int(g, 7, 0);
                    }));
                }
            });
            ToRoom(room, GAME_OVER, body);
            server.Log($"kcp: room {room.Id} over");
        }

        private void After(int ms, Action action)
        {
            Task.Delay(ms).ContinueWith(_ =>
            {
                lock (gate)
                {
                    try { action(); } catch (Exception e) { server.Say("kcp error: " + e.Message); }
                }
            });
        }

        // ------------------------------------------------------------ receiving

        private void OnMessage(IPEndPoint from, int type, byte[] body)
        {
            if (!peers.TryGetValue(from, out var p))
            {
                p = new Peer { End = from };
                peers[from] = p;
            }
            if (type == PING) { Send(p, PONG, null); return; }
            if (type == CONNECT)
            {
                // Connect {token = 1, roomId = 2, gid = 3, connectType = 4}
                var f = Read(body);
                User u;
                lock (server.State) u = server.State.Sessions.TryGetValue(Str(f, 1), out var s) ? s.User : null;
                if (u == null)
                {
                    Send(p, ERROR_FAIL, Msg(o => { Int(o, 1, 1); Str(o, 2, "token无效"); }));
                    return;
                }
                // a reconnect from a new port takes over the old peer's seat
                var old = peers.Values.FirstOrDefault(x => x != p && x.User == u);
                if (old != null)
                {
                    peers.Remove(old.End);
                    if (old.Room != null)
                    {
                        int i = old.Room.Peers.IndexOf(old);
                        if (i >= 0) old.Room.Peers[i] = p;
                        p.Room = old.Room;
                        p.Index = old.Index;
                    }
                }
                p.User = u;
                Send(p, CONNECT_SUCCESS, null);
                if (p.Room != null) Send(p, LOAD_INFO, RoomMsg(p.Room));
                return;
            }
            if (p.User == null) { Send(p, ERROR_FAIL, Msg(o => { Int(o, 1, 1); Str(o, 2, "请先连接"); })); return; }
            if (type != UPDATE_BY_NET_REQUEST) server.Log($"kcp -> {p.User.Id} {type} ({body.Length} bytes)");
            switch (type)
            {
                case MATCH_ROOM_REQUEST:
                {
                    int gid = (int)Int(Read(body), 1);
                    var room = rooms.Values.FirstOrDefault(r => r.GameId == gid && r.Type == 1 && r.Status == StatusInit && r.Peers.Count < r.Max && r.Peers.All(x => x.User != p.User))
                               ?? NewRoom(gid, 1);
                    Join(room, p);
                    break;
                }
                case CREATE_ROOM_REQUEST:
                {
                    var f = Read(body);
                    int gid = (int)(Int(f, 1) != 0 ? Int(f, 1) : 9);
                    Join(NewRoom(gid, 2), p);
                    break;
                }
                case JOIN_ROOM_REQUEST:
                {
                    // JoinRoomRequest {roomId = 1, gid = 2}
                    var f = Read(body);
                    if (!rooms.TryGetValue(Int(f, 1), out var room) || room.Status == StatusOver || !room.Peers.Contains(p) && room.Peers.Count >= room.Max)
                    {
                        Send(p, ERROR_FAIL, Msg(o => { Int(o, 1, 2); Str(o, 2, "房间不存在或已满"); }));
                        break;
                    }
                    Join(room, p);
                    break;
                }
                case ROOM_INFO_REQUEST:
                    if (p.Room != null) Send(p, ROOM_INFO, RoomMsg(p.Room));
                    break;
                case LEAVE_ROOM_REQUEST:
                    Leave(p);
                    lock (server.State) server.State.LastRoom.Remove(p.User.Id);
                    break;
                case GROUP_GAME_START_REQUEST:
                case GROUP_MATCH_REQUEST:
                    if (p.Room != null && p.Room.Status == StatusInit && p.Room.Peers.Count >= 2)
                    {
                        p.Room.Min = p.Room.Peers.Count;
                        TryReady(p.Room);
                    }
                    break;
                case PRE_LOADING_FINISH_REQUEST:
                    if (p.Room != null)
                    {
                        p.PreLoaded = true;
                        TryReady(p.Room);
                    }
                    break;
                case LOADING_FINISH_REQUEST:
                    if (p.Room != null)
                    {
                        p.PreLoaded = p.Loaded = true;
                        TryRun(p.Room);
                    }
                    break;
                case UPDATE_BY_NET_REQUEST:
                    if (p.Room != null && p.Room.Status == StatusRunning && body.Length > 0) p.Room.Inputs.Add(body);
                    break;
                case PREPARE_MOVE_REQUEST:
                    if (p.Room != null) ToRoom(p.Room, PREPARE_MOVE, body);
                    break;
                default:
                    break;
            }
        }
    }
}
