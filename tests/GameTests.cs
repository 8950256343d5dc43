/*
 * Runs the game client against the TestApp server and checks its protocols and rules. It covers
 * matching and moves on the TCP game socket in both message formats, the KCP frame client from
 * CONNECT to played frames, and minesweeper's HTTP match followed by a socket join. Offline checks
 * cover the gobang and jungle rules, the gate that drops other games' messages, minesweeper
 * scoring, TCP framing and the frame packet header. Networked tests log in, set BaseModel's
 * gameId, roomId and gameType, and send as the named panel would. They then pump RunUntil until an
 * event or state appears. Events records MsgMgr events for the length of a test.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LitJson;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    // ------------------------------------------------------------ helpers

    /// <summary>Records the MsgMgr events of the given ids until disposed.</summary>
    private sealed class Events : IDisposable
    {
        /// <summary>
        /// Each entry keeps the event id together with its parameters, in arrival order.
        /// </summary>
        public readonly List<(UIEventID id, object[] args)> Got = new List<(UIEventID, object[])>();
        private readonly List<(UIEventID, MsgMgr.EventListenerDelegate)> added = new List<(UIEventID, MsgMgr.EventListenerDelegate)>();

        public Events(params UIEventID[] ids)
        {
            foreach (var id in ids)
            {
                // The listener and every reader lock Got, so events added while the test polls
                // never overlap a read.
                MsgMgr.EventListenerDelegate d = m => { lock (Got) Got.Add((id, m.Params)); };
                MsgMgr.AddListener(id, d);
                // Each delegate is kept so that Dispose removes exactly the one it added; MsgMgr
                // is static, so a listener left behind would keep recording during later tests.
                added.Add((id, d));
            }
        }

        public int Count { get { lock (Got) return Got.Count; } }

        /// <summary>The first event of the id (from the index on) that matches, or null.</summary>
        public object[] Find(UIEventID id, Func<object[], bool> match = null, int from = 0)
        {
            lock (Got)
            {
                // The from index lets a caller skip events that were matched earlier.
                for (int i = from; i < Got.Count; i++)
                {
                    if (Got[i].id == id && (match == null || match(Got[i].args))) return Got[i].args;
                }
            }
            return null;
        }

        public void Dispose()
        {
            // Removes every listener this instance added, so nothing it registered stays on the
            // static MsgMgr.
            foreach (var (id, d) in added) MsgMgr.RemoveListener(id, d);
        }
    }

    // ------------------------------------------------------------ TCP game socket, games below 8

    [Fact]
    public void JungleQuickMatchSeatsTwoPlayersAndAFlipComesBackInClientOrder()
    {
        using var app = new TestApp();
        long me = app.LogIn("jungle1").id;
        // A second account whose id and session drive a raw socket player.
        var (otherId, otherSession) = app.OtherPlayer();
        using var events = new Events(UIEventID.CreateGame, UIEventID.GameStart, UIEventID.JungleRoundStepStart, UIEventID.JungleRoundStepResult);

        // quick match as UI_CommonReadyPanel: no room id yet, so MATCH_ROOM_REQUEST
        BaseModel.Instance.gameId = (int)GameId.Jungle;
        BaseModel.Instance.roomId = 0;
        BaseModel.Instance.gameType = 1;
        // Sent through Hand; its error callback throws, so any reported error fails the test.
        MonoSingleton<NetMain>.Instance.Hand(
            () => MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("MATCH_ROOM_REQUEST", "{}")), e => throw new Exception(e));
        app.RunUntil(() => events.Find(UIEventID.CreateGame) != null);
        // The CreateGame event means the room reply has already set BaseModel.roomId.
        long roomId = BaseModel.Instance.roomId;
        Assert.True(roomId > 0);

        // a second player matching lands in the same room and the game starts
        using var other = new RawPlayer(app.Server.GamePort, otherSession);
        // The raw player's ROOM_INFO must name the same room that the client was put in.
        other.Send("MATCH_ROOM_REQUEST", new { }, 1, 0);
        Assert.Equal(roomId, other.Expect("ROOM_INFO")["data"].Value<long>("roomId"));
        app.RunUntil(() => events.Find(UIEventID.GameStart) != null && events.Find(UIEventID.JungleRoundStepStart) != null);
        // GameStart's first parameter is the player who moves first, and the first round step must
        // name that same player.
        long first = Convert.ToInt64(events.Find(UIEventID.GameStart)[0]);
        Assert.Equal(first, ((Game.Beast.JungleRoundStepStartModel)events.Find(UIEventID.JungleRoundStepStart)[0]).currentPlayerIds[0]);

        // the first player flips row 1, column 2: the wire carries (x = column, y = row)
        if (first == me)
        {
            // Only the first player may flip, so either this client or the raw player sends it,
            // and both paths must give the same result below. JunglePointModel(1, 2) is row 1,
            // column 2, which goes on the wire as x = 2, y = 1.
            Singleton<Game.Beast.JungleModel>.Instance.goPiece(me, Game.Beast.JungleActionType.Flip,
                new Game.Beast.JunglePointModel(1, 2), Game.Beast.JungleStatus.Flip);
            var seen = other.Expect("ROUND_STEP_RESULT")["data"];
            Assert.Equal(2, seen["curPoint"].Value<int>("x"));
            Assert.Equal(1, seen["curPoint"].Value<int>("y"));
        }
        else
        {
            // The same cell in wire order: x = column 2, y = row 1.
            other.Send("GAME_GO_PIECE_REQUEST", new { type = 1, curPoint = new { x = 2, y = 1 }, status = 0, userId = otherId }, 1, roomId);
        }
        app.RunUntil(() => events.Find(UIEventID.JungleRoundStepResult) != null);
        var step = (Game.Beast.JungleRoundStepResultModel)events.Find(UIEventID.JungleRoundStepResult)[0];
        Assert.Equal(Game.Beast.JungleActionType.Flip, step.type);
        Assert.Equal(first, step.userId);
        // The result reads back in the model's order, so x is the row (1) and y is the column (2);
        // a flip has no next point.
        Assert.Equal(1, step.CurrrentPoint().x);
        Assert.Equal(2, step.CurrrentPoint().y);
        Assert.Null(step.NextPoint());
    }

    // ------------------------------------------------------------ TCP game socket, games 8 and up

    [Fact]
    public void RunningGameConnectsMatchesARoomAndGetsItsMoveBroadcast()
    {
        using var app = new TestApp();
        long me = app.LogIn("runner1").id;
        using var events = new Events(UIEventID.CONNECT_SUCCESS, UIEventID.CreateGame);
        var moves = new List<NewGameMoveBeginRes>();
        // MsgMgr is static, so this listener is removed in finally even when an assert fails.
        MsgMgr.EventListenerDelegate onMove = m => moves.Add((NewGameMoveBeginRes)m.Params[0]);
        MsgMgr.AddListener(GameEventID.NewGameOtherPlayerStartMove, onMove);
        try
        {
            BaseModel.Instance.gameId = (int)GameId.Running;
            BaseModel.Instance.roomId = 0;
            BaseModel.Instance.gameType = 1;
            // UI_CommonReadyLandscapePanel.CreateSocketSucceed: CONNECT with the session token
            MonoSingleton<NetMain>.Instance.Hand(() => MonoSingleton<NetMain>.Instance.Send(new BaseMsg(NewTcpMsgType.CONNECT,
                BaseModel.Instance.gameId, "",
                "{\"token\":\"" + BaseModel.Instance.norrovelUserId + "\",\"v\":\"" + BaseModel.Instance.version + "\"}")), e => throw new Exception(e));
            // The match request is sent only after CONNECT_SUCCESS answers the token CONNECT.
            app.RunUntil(() => events.Find(UIEventID.CONNECT_SUCCESS) != null);

            // ConnectSuccess, quick match
            MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg(NewTcpMsgType.MATCH_ROOM_REQUEST, "{}"));
            app.RunUntil(() => events.Find(UIEventID.CreateGame) != null);
            var room = (LGameRoomInfoVO)events.Find(UIEventID.CreateGame)[0];
            Assert.True(BaseModel.Instance.roomId > 0);
            // The room from CreateGame must be the one now held in BaseModel, and it must list
            // this user.
            Assert.Equal(BaseModel.Instance.roomId, room.roomInfo.roomId);
            Assert.Contains(room.users, u => u.userId == me);

            // NGPlayerControl.JoystickMoveStart sends MOVE_BEGIN_REQUEST; the room gets MOVE_BEGIN
            var req = new NewGameMoveBeginReq { userId = me, position = new List<float> { 1f, 0f, 2f } };
            MonoSingleton<NetMain>.Instance.Send(new BaseMsg(NewTcpMsgType.MOVE_BEGIN_REQUEST, BaseModel.Instance.gameId,
                "{\"roomId\":" + BaseModel.Instance.roomId + "}", JsonMapper.ToJson(req)));
            app.RunUntil(() => moves.Count > 0);
            Assert.Equal(me, moves[0].userId);
            // The position list is {1, 0, 2}, so index 2 of the broadcast must be 2.
            Assert.Equal(2f, moves[0].position[2]);
        }
        finally
        {
            MsgMgr.RemoveListener(GameEventID.NewGameOtherPlayerStartMove, onMove);
        }
    }

    // ------------------------------------------------------------ KCP / UDP frame client

    [Fact]
    public void FrameClientConnectsMatchesARoomAndReceivesFrames()
    {
        using var app = new TestApp();
        app.LogIn("frames1");
        BaseModel.Instance.gameId = (int)GameId.Running;
        BaseModel.Instance.roomId = 0;
        BaseModel.Instance.gameType = 1;
        var handle = ModelHandle.GetInstance();
        try
        {
            int status = 0;
            var rooms = new List<(int type, RoomInfo room)>();
            var view = new View();
            // Both subscribers use one View. status records the type of the latest StatusRes, and
            // rooms records every RoomInfo with its type.
            handle.GetDataObservable().AddObserver(view, new Subscriber<StatusRes>((t, s) => status = t));
            handle.GetDataObservable().AddObserver(view, new Subscriber<RoomInfo>((t, r) => { lock (rooms) rooms.Add((t, r)); }));

            // UI_CommonReadyLandscapePanel: CONNECT with the session token, then match
            app.RunUntil(() => handle.SendData(NewGameNetCode.CONNECT, new Connect { Token = BaseModel.Instance.norrovelUserId, ConnectType = ConnectType.C1 }));
            // The RunUntil above calls SendData again until it returns true, so the CONNECT is
            // retried until it is accepted; this line then waits for status 2.
            app.RunUntil(() => status == 2);
            handle.SendData(NewGameNetCode.MATCH_ROOM_REQUEST, new NorrovelInt32 { Data = BaseModel.Instance.gameId });
            app.RunUntil(() => { lock (rooms) return rooms.Count > 0; });
            long roomId = BaseModel.Instance.roomId;
            Assert.True(roomId > 0);
            // The first RoomInfo is the matched room, still in GameInit.
            Assert.Equal(roomId, rooms[0].room.Id);
            Assert.Equal(RoomState.GameInit, (RoomState)rooms[0].room.Status);

            // a second player matches into the room; both finish loading as GameMananger.EnterScene does
            var (_, otherSession) = app.OtherPlayer();
            using var other = new System.Net.Sockets.UdpClient();
            other.Connect("127.0.0.1", app.Server.KcpPort);
            // The second player sends raw KCP over its own UDP socket through TestApp.SendKcp.
            void Put(NewGameNetCode type, Google.Protobuf.IMessage body) => TestApp.SendKcp(other, type, body);
            Put(NewGameNetCode.CONNECT, new Connect { Token = otherSession });
            Put(NewGameNetCode.MATCH_ROOM_REQUEST, new NorrovelInt32 { Data = BaseModel.Instance.gameId });
            // A null body sends the request type with no payload.
            Put(NewGameNetCode.PRE_LOADING_FINISH_REQUEST, null);
            handle.SendData(NewGameNetCode.PRE_LOADING_FINISH_REQUEST);
            // The client's room data lists both players once the second one has joined.
            app.RunUntil(() => handle.GetCurrentAllData().PlayerList.Count == 2);
            app.RunUntil(() => { lock (rooms) return rooms.Exists(r => r.type == 1013); }, 6);   // GAME_START after the ready time
            // Both players report loading finished before the FRAME_START wait below.
            handle.SendFrameLoadingData(new NorrovelInt32(), false);
            Put(NewGameNetCode.LOADING_FINISH_REQUEST, null);

            // the frames the server broadcasts are played on the logic steps, from frame 0 on
            using var started = new Events(UIEventID.FRAME_START);
            app.RunUntil(() => started.Find(UIEventID.FRAME_START) != null);
            // Reaching frame index 2 shows that broadcast frames keep being stepped, beyond the
            // start signal.
            app.RunUntil(() => handle.CurrentFrameIndex() >= 2);
        }
        finally
        {
            // The observable and the frame client come from ModelHandle.GetInstance, so both are
            // cleared even on failure.
            handle.GetDataObservable().Clear();
            handle.ClearAndQuit();
        }
    }

    // ------------------------------------------------------------ minesweeper

    [Fact]
    public void MinesweeperMatchesARoomOverHttpAndJoinsItOnTheGameSocket()
    {
        using var app = new TestApp();
        app.LogIn("mine1");
        using var events = new Events(UIEventID.CreateGame);
        // Reset first, so the wait below sees only the room id set by this test's request.
        MineData.RoomId = 0;

        // RoomPanelPresenter.GoToMine asks minesweeping/matchRoom for a room id
        var service = new RoomDataService();
        // Nulls for the other three arguments are enough for GoToMine here.
        new RoomPanelPresenter(null, null, null, service).GoToMine();
        app.RunUntil(() => MineData.RoomId > 0);

        // then the room is joined on the game socket and its ROOM_INFO reaches MineModel
        BaseModel.Instance.gameId = (int)GameId.MineSweeping;
        BaseModel.Instance.roomId = MineData.RoomId;
        // Joins through the same service the presenter used, with the room id from the HTTP reply.
        MonoSingleton<NetMain>.Instance.Hand(() => service.SendJoinRoomMessage(MineData.RoomId), e => throw new Exception(e));
        app.RunUntil(() => events.Find(UIEventID.CreateGame) != null);
        var room = (MineRoomData)events.Find(UIEventID.CreateGame)[0];
        Assert.Equal(MineData.RoomId, room.roomId);
        Assert.Equal((int)GameId.MineSweeping, room.gameId);
    }

    // ------------------------------------------------------------ rules

    [Fact]
    public void GobangFiveInARowIsFoundFromTheLastPieceOnly()
    {
        using var app = new TestApp();
        // Builds a board keyed by (x, y) from the tuples in the order given; the last tuple stands
        // for the last piece placed. For example (14,0) down to (10,4) steps x - 1, y + 1 each
        // time.
        Dictionary<Vector2, UI_PieceImageElement> Board(params (int x, int y, bool black)[] pieces)
        {
            var board = new Dictionary<Vector2, UI_PieceImageElement>();
            foreach (var p in pieces)
            {
                // as UI_PieceImageElement.Create leaves it; the blank prefab of the stand-in has no Image to paint
                var piece = new GameObject("piece").AddComponent<UI_PieceImageElement>();
                // isBlack is private, so it is set by reflection; if the field is renamed,
                // GetField returns null and this line throws.
                typeof(UI_PieceImageElement).GetField("isBlack", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(piece, p.black);
                board[new Vector2(p.x, p.y)] = piece;
            }
            return board;
        }

        // four in a row is not a win
        Assert.Null(GoBangHelper.getJoinedPieces(Board((3, 7, true), (4, 7, true), (5, 7, true), (6, 7, true))));
        // five along the row, the last one placed in the middle
        var row = GoBangHelper.getJoinedPieces(Board((3, 7, true), (4, 7, true), (6, 7, true), (7, 7, true), (5, 7, true)));
        // From the last piece at (5,7), the run extends over 4 and 3 on the left and 6 and 7 on
        // the right, five in all, and row holds those five pieces.
        Assert.Equal(5, row.Count);
        // five on the anti-diagonal at the board's edge
        Assert.Equal(5, GoBangHelper.getJoinedPieces(Board((14, 0, false), (13, 1, false), (12, 2, false), (11, 3, false), (10, 4, false))).Count);
        // only the last piece placed is looked from: a five elsewhere is not seen
        Assert.Null(GoBangHelper.getJoinedPieces(Board((0, 0, true), (1, 0, true), (2, 0, true), (3, 0, true), (4, 0, true), (10, 10, true))));
        // a piece of the other colour breaks the run
        Assert.Null(GoBangHelper.getJoinedPieces(Board((3, 3, true), (4, 4, true), (5, 5, false), (6, 6, true), (7, 7, true), (2, 2, true))));
    }

    [Fact]
    public void JungleCapturesFollowTheAnimalRanksWithTheRatBeatingTheElephant()
    {
        using var app = new TestApp();
        long me = app.LogIn("beast1").id;

        // the board the element holds: map cells Image{r}{c}, pieces beastGrid{r}{c}/GameObject/{bg,beast,animalType/title}
        var map = new GameObject("map").AddComponent<Image>();
        var pieces = new GameObject("beasts").AddComponent<RectTransform>();
        // r and c each run from 0 to 3, giving the names Image00 to Image33 and beastGrid00 to
        // beastGrid33.
        for (int r = 0; r < 4; r++)
        {
            for (int c = 0; c < 4; c++)
            {
                new GameObject($"Image{r}{c}").AddComponent<Image>().transform.SetParent(map.transform);
                var grid = new GameObject($"beastGrid{r}{c}");
                grid.transform.SetParent(pieces);
                var inner = new GameObject("GameObject");
                inner.transform.SetParent(grid.transform);
                new GameObject("bg").AddComponent<Image>().transform.SetParent(inner.transform);
                new GameObject("beast").AddComponent<Image>().transform.SetParent(inner.transform);
                var type = new GameObject("animalType").AddComponent<Button>();
                type.transform.SetParent(inner.transform);
                new GameObject("title").AddComponent<Text>().transform.SetParent(type.transform);
            }
        }
        var controller = new Game.Beast.BeastController(map, pieces,
            new GameObject("select").AddComponent<UI_BeastSelectElement>(), new GameObject("shadow").AddComponent<Image>());
        controller.BeastElement = new GameObject("element").AddComponent<UI_BeastElement>();
        try
        {
            const Game.Beast.ColorType R = Game.Beast.ColorType.Red, B = Game.Beast.ColorType.Blue;
            // front false means the piece is still face down.
            Game.Beast.BeastModel P(Game.Beast.ColorType color, Game.Beast.AnimalType animal, bool front = true)
                => new Game.Beast.BeastModel { colorType = color, animalType = animal, front = front };
            // In columns 0 and 1 each row holds a face-up pair set against each other; columns 2
            // and 3 are face down.
            var board = new List<List<Game.Beast.BeastModel>>
            {
                new List<Game.Beast.BeastModel> { P(R, Game.Beast.AnimalType.Rat), P(B, Game.Beast.AnimalType.Elephant), P(R, Game.Beast.AnimalType.Dog, false), P(B, Game.Beast.AnimalType.Wolf, false) },
                new List<Game.Beast.BeastModel> { P(B, Game.Beast.AnimalType.Elephant), P(R, Game.Beast.AnimalType.Rat), P(R, Game.Beast.AnimalType.Wolf, false), P(B, Game.Beast.AnimalType.Leopard, false) },
                new List<Game.Beast.BeastModel> { P(R, Game.Beast.AnimalType.Tiger), P(B, Game.Beast.AnimalType.Dog), P(R, Game.Beast.AnimalType.Leopard, false), P(B, Game.Beast.AnimalType.Lion, false) },
                new List<Game.Beast.BeastModel> { P(R, Game.Beast.AnimalType.Cat), P(B, Game.Beast.AnimalType.Cat), P(R, Game.Beast.AnimalType.Lion, false), P(B, Game.Beast.AnimalType.Tiger, false) },
            };
            // The board arrives by event; me is both the first and the current user, so it is my
            // turn.
            MsgMgr.SendMessage(UIEventID.JungleReceiveCheckerboard,
                new Game.Beast.BeastCompetitionModel { firstGoUserId = me, curOperateUser = me, checkerboard = board });
            Assert.True(controller.IsMyTurn());
            Assert.True(controller.IsCurrentRed());   // the first player holds red

            // results as the room server sends them (x = column, y = row), through JungleModel
            void Step(int type, int fromRow, int fromCol, int toRow = -1, int toCol = -1) =>
                Singleton<Game.Beast.JungleModel>.Instance.CallbackHandle("ROUND_STEP_RESULT",
                    $"{{\"type\":{type},\"curPoint\":{{\"x\":{fromCol},\"y\":{fromRow}}}" +
                    (toRow < 0 ? "" : $",\"nextPoint\":{{\"x\":{toCol},\"y\":{toRow}}}") + $",\"userId\":{me}}}");

            // Step(2, 0, 0, 0, 1) builds
            // {"type":2,"curPoint":{"x":0,"y":0},"nextPoint":{"x":1,"y":0},"userId":me}. Leaving
            // toRow at -1 leaves out nextPoint, as for a flip.
            Step(2, 0, 0, 0, 1);   // rat takes elephant
            Assert.Equal(Game.Beast.AnimalType.Rat, board[0][1].animalType);
            Assert.False(board[0][1].IsDead);
            // The cell moved from is left dead and empty.
            Assert.True(board[0][0].IsDead && board[0][0].empty);

            Step(2, 1, 0, 1, 1);   // an elephant running into a rat dies, the rat stays
            Assert.True(board[1][0].IsDead);
            Assert.Equal(Game.Beast.AnimalType.Rat, board[1][1].animalType);
            Assert.False(board[1][1].IsDead);

            Step(2, 2, 0, 2, 1);   // the higher rank takes the lower
            Assert.Equal(Game.Beast.AnimalType.Tiger, board[2][1].animalType);
            Assert.True(board[2][0].IsDead);

            // Cat against cat: both cells end dead.
            Step(2, 3, 0, 3, 1);   // equal ranks take each other
            Assert.True(board[3][0].IsDead && board[3][1].IsDead);

            Step(1, 2, 3);         // a flip turns the piece face up
            Assert.True(board[2][3].front);
            Assert.False(controller.IsGameOver());   // both sides still have pieces
        }
        finally
        {
            controller.RemoveAllListeners();
        }
    }

    [Fact]
    public void GameMessagesOfAnotherGameOrRoomAreDropped()
    {
        using var app = new TestApp();
        using var events = new Events(UIEventID.GameStart, UIEventID.JOIN_ROOM_FAIL);
        BaseModel.Instance.gameId = (int)GameId.Gobang;
        BaseModel.Instance.roomId = 1001;
        // Messages are fed straight to the gate; BaseModel's gameId and roomId decide what passes.
        var gate = Singleton<HandOutGate>.Instance;
        const string start = "{\"firstUserId\":7,\"currentUserId\":7}";

        gate.CallbackHandle(new BaseMsg("GAME_START", (int)GameId.Jungle, 1001, start));   // another game
        gate.CallbackHandle(new BaseMsg("GAME_START", (int)GameId.Gobang, 1002, start));   // another room
        Assert.Null(events.Find(UIEventID.GameStart));

        gate.CallbackHandle(new BaseMsg("GAME_START", (int)GameId.Gobang, 1001, start));
        // GameStart carries firstUserId from the payload, here 7.
        Assert.Equal(7L, Convert.ToInt64(events.Find(UIEventID.GameStart)[0]));

        // ROOM_INFO names the room: it moves the current room before the check
        gate.CallbackHandle(new BaseMsg("ROOM_INFO", (int)GameId.Gobang, 1003, "{\"roomId\":1003,\"status\":1,\"round\":0,\"map\":[],\"room\":{\"users\":[],\"visitor\":[]}}"));
        // Room 1003 differs from the current 1001, yet ROOM_INFO passed and set roomId to 1003.
        Assert.Equal(1003, BaseModel.Instance.roomId);

        // the new protocol's JOIN_ROOM_FAIL passes whatever room it names
        gate.CallbackHandle(new BaseMsg(NewTcpMsgType.JOIN_ROOM_FAIL, "{\"roomId\":0,\"gid\":8}", "{}"));
        Assert.Null(events.Find(UIEventID.JOIN_ROOM_FAIL));   // gid 8 is not the current game
        // After switching the current game, the same gid 8 message passes, and its roomId of 0 is
        // not held against the current room.
        BaseModel.Instance.gameId = (int)GameId.Running;
        gate.CallbackHandle(new BaseMsg(NewTcpMsgType.JOIN_ROOM_FAIL, "{\"roomId\":0,\"gid\":8}", "{}"));
        Assert.NotNull(events.Find(UIEventID.JOIN_ROOM_FAIL));
    }

    [Fact]
    public void MinesweeperRoundScoresGoOntoTheSeatedPlayersInSeatOrder()
    {
        using var app = new TestApp();
        var service = new RoomDataService();
        // ROOM_INFO as MineModel maps it: two players on seats 0 and 3
        service.RoomData = JsonMapper.ToObject<MineRoomData>(
            "{\"roomId\":5,\"gameId\":3,\"status\":1,\"room\":{\"users\":[{\"userId\":11,\"position\":0},{\"userId\":22,\"position\":3}],\"visitor\":[]}}");
        var seats = service.RoomData.GetUsers();
        // Seats 1, 2, 4 and 5 are filler entries.
        Assert.Equal(6, seats.Count);   // padded to six seats, each player on its own
        Assert.Equal(11, seats[0].userId);
        Assert.Equal(22, seats[3].userId);
        Assert.False(seats[1].IsOpenIdValid);

        var result = JsonMapper.ToObject<RoundResultData>(
            "{\"roomId\":5,\"interval\":1000,\"users\":[{\"userId\":11,\"position\":0,\"score\":4},{\"userId\":99,\"position\":5,\"score\":7},{\"userId\":22,\"position\":3,\"score\":-1}]}");
        List<ResultUserData> sorted = null;
        List<UserData> ranks = null;
        // r receives the result users sorted and u the room's players ranked; positions 5, 3 and 0
        // give the order 99, 22, 11.
        service.RoundResultScoreHandle(result, (r, u) => { sorted = r; ranks = u; });
        Assert.Equal(new[] { 99, 22, 11 }, sorted.ConvertAll(x => x.userId));   // highest seat first
        // User 99 is not seated in the room, so only 22 and 11 are ranked, and their scores of -1
        // and 4 are written onto their seat entries.
        Assert.Equal(new[] { 22, 11 }, ranks.ConvertAll(x => x.userId));      // an unknown user is left out
        Assert.Equal(-1, service.QuickGetUserWithOpenId(22).score);
        Assert.Equal(4, service.QuickGetUserWithOpenId(11).score);
    }

    [Fact]
    public void TcpFramesAreUnpackedOneAtATimeAndAPartFrameWaits()
    {
        using var app = new TestApp();
        // Only the Pack and Unpack framing of TCPObject is used here.
        var tcp = new TCPObject(null);
        var buffer = new HiSocket.ByteArray();
        var packed = new List<byte[]>();
        foreach (var text in new[] { "abc", "hello" })
        {
            var b = new HiSocket.ByteArray();
            b.Write(Encoding.UTF8.GetBytes(text));
            tcp.Pack(b, packed.Add);
        }
        // Each frame is a 4-byte big-endian length, 3 for "abc", followed by the bytes, so "hello"
        // becomes 0,0,0,5 plus five bytes.
        Assert.Equal(new byte[] { 0, 0, 0, 3, (byte)'a', (byte)'b', (byte)'c' }, packed[0]);

        // the first frame whole and three bytes of the second
        buffer.Write(packed[0]);
        // Only three of the second frame's four length bytes are written, so its length cannot be
        // read yet.
        buffer.Write(new[] { packed[1][0], packed[1][1], packed[1][2] });
        var got = new List<string>();
        tcp.Unpack(buffer, d => got.Add(Encoding.UTF8.GetString(d)));
        // A second Unpack emits nothing new; the partial frame waits.
        tcp.Unpack(buffer, d => got.Add(Encoding.UTF8.GetString(d)));
        Assert.Equal(new[] { "abc" }, got);
        // The three partial bytes stay in the buffer, ready to join the rest.
        Assert.Equal(3, buffer.Length);

        // the rest arrives
        var rest = new byte[packed[1].Length - 3];
        Array.Copy(packed[1], 3, rest, 0, rest.Length);
        buffer.Write(rest);
        // Once all 9 bytes are present, "hello" comes out and the buffer is left empty.
        tcp.Unpack(buffer, d => got.Add(Encoding.UTF8.GetString(d)));
        Assert.Equal(new[] { "abc", "hello" }, got);
        Assert.Equal(0, buffer.Length);
    }

    [Fact]
    public void FramePacketsCarryA17ByteBigEndianHeaderAndDecodeBack()
    {
        // The arguments are frame number 7, 1 and message type 1016, with a three-byte body.
        var raw = Game2.NetCore.RawData.Create(7, 1, 1016, new byte[] { 9, 8, 7 });
        new Game2.NetCore.Handler.EncodeRawHandler().HandleMessage(ref raw);
        // 17 header bytes plus the 3-byte body give 20.
        Assert.Equal(20, raw.fullData.Length);
        // Big-endian fields: length 0,0,0,20; then the 1; frame 0,0,0,7; type 1016 = 0x03F8 as
        // 0,0,3,0xF8. The four header bytes left before the body decode as Timestamp 0.
        Assert.Equal(new byte[] { 0, 0, 0, 20, 1, 0, 0, 0, 7, 0, 0, 0x03, 0xF8 }, raw.fullData[..13]);

        // Decoding starts from fullData alone, so every field below is read back from the bytes.
        var back = new Game2.NetCore.RawData { fullData = raw.fullData };
        Assert.True(new Game2.NetCore.Handler.DecodeRawHandler().HandleMessage(ref back));
        Assert.Equal(20, back.TotalLength);
        Assert.Equal(7, back.FrameNum);
        Assert.Equal(1016, back.MsgType);
        Assert.Equal(0, back.Timestamp);
        Assert.Equal(new byte[] { 9, 8, 7 }, back.BodyData);
        Assert.True(back.IsFrameData);

        // an empty packet stops the chain
        var empty = new Game2.NetCore.RawData();
        // HandleMessage returns false for a RawData with no fullData.
        Assert.False(new Game2.NetCore.Handler.DecodeRawHandler().HandleMessage(ref empty));
    }
}
