/*
 * Exercises the app's avatar, sharing, asset-download, snowball-fight and emoji flows end to end.
 * Each test builds its own TestApp, usually logs a user in, and calls the app's singleton services
 * with callbacks that store their result. It then spins app.RunUntil until a callback has fired,
 * and only then asserts. Server data in app.Server.State is read and changed only while holding a
 * lock on that object. The snowball tests also act as a second player on the new game socket,
 * using SendNew and ExpectNew to write and read that socket's binary frames, while Zip builds the
 * archives the asset tests serve.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using LitJson;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Avatar.DownloadPlugin;
using Xunit;

public class MoreGameAvatarTests
{
    // ------------------------------------------------------------ helpers

    /// <summary>A zip holding one file, as an asset is served.</summary>
    private static byte[] Zip(string name, byte[] content)
    {
        // The archive is built into this stream, and the bytes are taken only after the archive is
        // disposed.
        using var ms = new MemoryStream();
        // leaveOpen is true so that disposing the archive, which writes the zip's central
        // directory, does not close ms before ToArray reads it.
        using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
        {
            // The entry stream is disposed at the end of this inner block, before the archive
            // itself is finished.
            using var s = zip.CreateEntry(name).Open();
            s.Write(content, 0, content.Length);
        }
        // ToArray comes after the archive's block has closed, so the returned bytes are a complete
        // zip.
        return ms.ToArray();
    }

    /// <summary>New game server (games 8 and up): [int32 type][int16 headLen][head JSON][int32 bodyLen][body JSON].</summary>
    private static void SendNew(RawPlayer s, int type, object head, object body)
    {
        // Anonymous objects become compact JSON with no whitespace, encoded as UTF-8; the frame
        // carries byte lengths, not character counts.
        var h = Encoding.UTF8.GetBytes(JObject.FromObject(head).ToString(Newtonsoft.Json.Formatting.None));
        var b = Encoding.UTF8.GetBytes(JObject.FromObject(body).ToString(Newtonsoft.Json.Formatting.None));
        // Size check: a 10-byte head and a 20-byte body give 4 + 2 + 10 + 4 + 20 = 40 bytes.
        var p = new byte[4 + 2 + h.Length + 4 + b.Length];
        // The type is written big-endian, most significant byte first.
        p[0] = (byte)(type >> 24); p[1] = (byte)(type >> 16); p[2] = (byte)(type >> 8); p[3] = (byte)type;
        // The head length takes only two big-endian bytes, so a head must stay within 0–65535
        // bytes.
        p[4] = (byte)(h.Length >> 8); p[5] = (byte)h.Length;
        Array.Copy(h, 0, p, 6, h.Length);
        // o is where the body length starts: with a 10-byte head, o = 16 and the body starts at
        // 20.
        int o = 6 + h.Length;
        p[o] = (byte)(b.Length >> 24); p[o + 1] = (byte)(b.Length >> 16); p[o + 2] = (byte)(b.Length >> 8); p[o + 3] = (byte)b.Length;
        Array.Copy(b, 0, p, o + 4, b.Length);
        s.Write(p);
    }

    /// <summary>
    /// Reads frames until one of the wanted type arrives and returns its head and body as JSON;
    /// frames of any other type, such as room updates, are dropped. It returns only on a match.
    /// </summary>
    private static (JObject head, JObject body) ExpectNew(RawPlayer s, int type)
    {
        while (true)
        {
            var d = s.Read();
            // Decodes the same layout SendNew writes: a big-endian int32 type, then a 16-bit head
            // length, then after the head an int32 body length.
            int t = (d[0] << 24) | (d[1] << 16) | (d[2] << 8) | d[3];
            int hl = (d[4] << 8) | d[5];
            // The body length sits right after the head, at offset 6 + hl; the body itself starts
            // 4 bytes later, at 10 + hl.
            int bl = (d[6 + hl] << 24) | (d[7 + hl] << 16) | (d[8 + hl] << 8) | d[9 + hl];
            if (t == type)
                return (JObject.Parse(Encoding.UTF8.GetString(d, 6, hl)), JObject.Parse(Encoding.UTF8.GetString(d, 10 + hl, bl)));
        }
    }

    // ------------------------------------------------------------ A6 new-user face photo

    [Fact]
    public void FacePhotoIsUploadedAndItsResultFetched()
    {
        using var app = new TestApp();
        long me = app.LogIn("face1").id;
        // A unique file name in the temp folder keeps concurrent runs from writing the same photo.
        var photo = Path.Combine(Path.GetTempPath(), "face-" + Guid.NewGuid().ToString("N") + ".png");
        // A 4×4 texture encoded as PNG serves as the face photo, so its bytes can later be
        // compared with what the server hands back.
        var bytes = new Texture2D(4, 4).EncodeToPNG();
        File.WriteAllBytes(photo, bytes);
        try
        {
            // UI_AvatarDetectPanel.UploadPhoto: the photo goes up as the multipart part photoFileBytes
            AvatarUploadRespV3 sent = null;
            string error = null;
            Singleton<UserModelCtrl>.Instance.UploadFacePhotoWithBytes(1, photo, AvatarModelService.TestUploadFaceData(), (r, e) => { sent = r; error = e; });
            // The callback fills only one of the two outcomes, so the wait ends on either of them.
            app.RunUntil(() => sent != null || error != null);
            // Success reports an empty string, not null, as its error.
            Assert.Equal("", error);
            Assert.True(sent.timestamp > 0);

            // UI_Avatar2D3DTransAnimElement asks for the result with that timestamp: the picture comes back
            AvatarUploadResp result = null;
            Singleton<UserModelCtrl>.Instance.FetchUploadFacePhotoResult(sent.timestamp, (r, e) => { result = r; error = e; });
            // error still holds "" from the upload, so this waits for a result or for a new,
            // non-empty error.
            app.RunUntil(() => result != null || error != "");
            Assert.NotNull(result);
            using var http = new System.Net.Http.HttpClient();
            // The picture at beautifyImgUrl is byte-for-byte the photo that went up.
            Assert.Equal(bytes, http.GetByteArrayAsync(result.beautifyImgUrl).Result);
            // the figure made of it (list[0]): the gender sent, the picture its face texture
            var figure = Assert.Single(result.list);
            Assert.Equal((int)BaseModel.Instance.gender, figure.gender);
            Assert.Equal(result.beautifyImgUrl, figure.textureUrl);
        }
        finally
        {
            // The temp photo is removed even when an assertion fails.
            File.Delete(photo);
        }
    }

    [Fact]
    public void FacePhotoUploadWithoutAPictureTellsTheServersMessage()
    {
        using var app = new TestApp();
        app.LogIn("face2");
        // The path is never written, so the upload has no file to read.
        var empty = Path.Combine(Path.GetTempPath(), "none-" + Guid.NewGuid().ToString("N") + ".png");

        AvatarUploadRespV3 sent = null;
        string error = null;
        Singleton<UserModelCtrl>.Instance.UploadFacePhotoWithBytes(1, empty, "", (r, e) => { sent = r; error = e; });
        // Only error is awaited, because on this path sent is expected to stay null.
        app.RunUntil(() => error != null);
        Assert.Null(sent);
        // The server's message text reaches the callback unchanged.
        Assert.Equal("没有收到照片", error);
    }

    // ------------------------------------------------------------ V2 face editor lists

    [Fact]
    public void FaceEditorListsCategoriesTheirItemsAndRecommendedFaces()
    {
        using var app = new TestApp();
        app.LogIn("pinch1");
        var service = Singleton<AvatarModelService>.Instance;

        List<HeadCategoryData> categories = null;
        bool showRecommend = false;
        // The callback's second argument, named red here, is the flag that says whether to show
        // the recommended faces.
        service.GetHeadCtegoryList(GenderType.Girl, 0, (list, red, msg) => { categories = list; showRecommend = red; });
        app.RunUntil(() => categories != null);
        // An answer from the server sets the flag; the offline test below shows that the kept list
        // clears it.
        Assert.True(showRecommend);
        Assert.Equal(new[] { "eyeBrow", "pupil", "eyelash", "faceWidth", "blusher", "lipstick" }, categories.ConvertAll(c => c.key));
        // categories[1] is the "pupil" entry, and its key maps to AvatarPart.Pupil.
        Assert.Equal(AvatarPart.Pupil, categories[1].keyType);
        // the list is kept on the device for the gender
        Assert.Contains("\"pupil\"", PlayerPrefs.GetString($"{BaseModel.Instance.gender}_categorys"));

        HeadMaterialData items = null;
        long categoryId = -1;
        // The callback also reports the category's id; for the pupil category that is 2.
        service.GetHeadMaterialByCategory(categories[1], GenderType.Girl, 0, (d, id, type, msg) => { items = d; categoryId = id; });
        app.RunUntil(() => items != null);
        Assert.Equal(2, categoryId);
        Assert.Equal(new long[] { 201, 202 }, items.list.ConvertAll(i => i.id));
        // each item is a texture file the server serves
        Assert.All(items.list, i => Assert.StartsWith(app.Server.HttpUrl + "files/head/", i.textureUrl));

        // the same category again is answered from memory at once
        HeadMaterialData again = null;
        // No RunUntil follows: the cached answer arrives during the call, and Assert.Same proves
        // it is the very same object.
        service.GetHeadMaterialByCategory(categories[1], GenderType.Girl, 0, (d, id, type, msg) => again = d);
        Assert.Same(items, again);

        // a slider category answers its slider entry
        HeadMaterialData sliders = null;
        // categories[3] is faceWidth, a slider category, so its answer fills slideList with one
        // entry.
        service.GetHeadMaterialByCategory(categories[3], GenderType.Girl, 0, (d, id, type, msg) => sliders = d);
        app.RunUntil(() => sliders != null);
        Assert.Equal(AvatarPart.FaceWidth, Assert.Single(sliders.slideList).keyType);

        // the recommended face wears a blusher
        List<AvatarRecommendHeadFigure> faces = null;
        // The recommended list holds one face, and that face holds one makeup item, a blusher.
        service.GetRecommendHeadFigureList(list => faces = list);
        app.RunUntil(() => faces != null);
        Assert.Equal(AvatarPart.Blusher, Assert.Single(Assert.Single(faces).makeup).keyType);
    }

    [Fact]
    public void FaceCategoriesComeFromTheDeviceWhenTheServerCannotBeReached()
    {
        using var app = new TestApp();
        app.ToLoginPage();   // the boot scene's MsgBox shows the retries' tips
        app.LogIn("pinch2");
        List<HeadCategoryData> categories = null;
        // This first, online call stores the category list in PlayerPrefs for the gender.
        Singleton<AvatarModelService>.Instance.GetHeadCtegoryList(GenderType.Girl, 0, (list, red, msg) => categories = list);
        app.RunUntil(() => categories != null);

        // the next start: a new service reads the kept list; the server is out of reach
        Singleton<AvatarModelService>.instance = null;
        // Port 1 on loopback refuses the connection, so every request fails.
        AppConfig.HTTP_SERVER_URL = "http://127.0.0.1:1/";
        List<HeadCategoryData> offline = null;
        bool showRecommend = true;
        Singleton<AvatarModelService>.Instance.GetHeadCtegoryList(GenderType.Girl, 0, (list, red, msg) => { offline = list; showRecommend = red; });
        app.RunUntil(() => offline != null);
        // A list read from the device does not show the recommended faces.
        Assert.False(showRecommend);
        Assert.Equal(new[] { "eyeBrow", "pupil", "eyelash", "faceWidth", "blusher", "lipstick" }, offline.ConvertAll(c => c.key));
    }

    // ------------------------------------------------------------ V7 / P4 sharing

    [Fact]
    public void ShareIsRecordedAndTheHomePageCardIsSavedAsAPicture()
    {
        using var app = new TestApp();
        long me = app.LogIn("share1").id;
        // a nickname with quotes in it stays inside the recorded share's JSON
        BaseModel.Instance.selfInfo.user.nickName = "小\"明\"";

        // a game invite: the share is recorded, then shared as a link (the native call does nothing off Android)
        bool? ok = null;
        // The room id 12 set here comes back in the recorded share's data.roomId.
        var info = new ShareInfoModel { gId = (int)GameId.Gobang, roomId = 12, gameType = 2, shareContent = "来下棋" };
        ShareUtils.GetShareInfo(null, SharePosition.GAME, PlatformType.WeChat, info, "", false, r => ok = r);
        app.RunUntil(() => ok != null);
        Assert.True(ok);
        JObject record;
        // Exactly one share has been recorded on the server.
        lock (app.Server.State) record = Assert.Single(app.Server.State.Shares.Values);
        Assert.Equal("game", (string)record["source"]);
        Assert.Equal(me, (long)record["shareUserId"]);
        Assert.Equal((int)PlatformType.WeChat, (int)record["toChannel"]);
        Assert.Equal(12, (long)record["data"]["roomId"]);

        // the home page card: the server composes the picture, the app keeps it to share
        var png = new Texture2D(8, 6).EncodeToPNG();
        // The server composes the card: the user's figure gets a fullBodyImg URL that points at a
        // stored 8×6 PNG.
        lock (app.Server.State)
        {
            var u = app.Server.State.ById((int)me);
            u.Figure["fullBodyImg"] = app.Server.StoreFile("card/full.png", "image/png", png);
        }
        ok = null;
        // The INFO position shares a user's home page card, so only userId is set.
        ShareUtils.GetShareInfo(null, SharePosition.INFO, PlatformType.WeChat, new ShareInfoModel { userId = me }, "", false, r => ok = r);
        app.RunUntil(() => ok != null);
        Assert.True(ok);
        var saved = new Texture2D(1, 1);
        // The app saves the card to persistentDataPath as InfoCapture.png; the 8×6 size shows that
        // it kept the server's picture unchanged.
        Assert.True(saved.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/InfoCapture.png")));
        Assert.Equal(8, saved.width);
        Assert.Equal(6, saved.height);
    }

    [Fact]
    public void ShareTheServerRefusesShowsItsMessageAndSharesNothing()
    {
        using var app = new TestApp();
        app.LogIn("share2");
        // MsgBoxUp returns the tip element so that its text can be read after the failure.
        var tip = app.MsgBoxUp();
        // the session has ended on the server (logged in elsewhere): the share can't be recorded
        lock (app.Server.State) app.Server.State.Sessions[BaseModel.Instance.norrovelUserId].User = null;
        bool? ok = null;
        ShareUtils.GetShareInfo(null, SharePosition.GAME, PlatformType.QQ, new ShareInfoModel { gId = 2 }, "", false, r => ok = r);
        app.RunUntil(() => ok != null);
        Assert.False(ok);
        // The tip shows the server's refusal text.
        Assert.Equal("请先登录", tip.text);
        // A refused share leaves nothing recorded on the server.
        lock (app.Server.State) Assert.Empty(app.Server.State.Shares);
    }

    // ------------------------------------------------------------ asset downloads of gifts and actions

    [Fact]
    public void GiftAndActionAssetsAreDownloadedOnceThenFoundOnTheDevice()
    {
        using var app = new TestApp();
        app.LogIn("assets1");
        // Gift 2's asset is served at gift/2.zip and holds one file, gift.bytes.
        app.Server.StoreFile("gift/2.zip", "application/zip", Zip("gift.bytes", new byte[] { 1, 2, 3 }));
        app.Server.StoreFile("action/1.zip", "application/zip", Zip("action.bytes", new byte[] { 4, 5 }));
        bool? cfg = null;
        // The gift and game config must be loaded first, because CheckAndDownGift looks gifts up
        // in that list.
        Singleton<ChatModel>.Instance.FetchGiftAndGameCfg(r => cfg = r);
        app.RunUntil(() => cfg != null);
        Assert.True(cfg);

        // UI_IMGiftIconElement / PlayGiftLogic: check and download the gift's asset
        string path = null, extra = null;
        var states = new List<ResLocalState>();
        bool done = false;
        // CheckAndDownGift is called on the gift id as a long; the string passed in is handed back
        // as the callback's second argument, and the last delegate receives each state change.
        2L.CheckAndDownGift("gift-2", (p, e) => { path = p; extra = e; done = true; }, s => states.Add(s));
        app.RunUntil(() => done);
        Assert.Equal("gift-2", extra);
        Assert.NotNull(path);
        // The first state reported for a gift not yet on the device is Waiting.
        Assert.Equal(ResLocalState.Waiting, states[0]);
        // The downloaded zip is unpacked under the returned path.
        Assert.Contains(Directory.GetFiles(path, "*", SearchOption.AllDirectories), f => f.EndsWith("gift.bytes"));

        // the second time it is on the device
        ResLocalState state = ResLocalState.Remote;
        bool checkedIt = false;
        // A second check finds the asset on the device and reports Local.
        2L.CheckGift(s => { state = s; checkedIt = true; });
        app.RunUntil(() => checkedIt);
        Assert.Equal(ResLocalState.Local, state);

        // an action: its info is fetched first, then its asset
        done = false;
        path = null;
        // For an action, the action's info is fetched before its asset is downloaded.
        DownLoadDataExtend.CheckAndDownAnim(1, "act-1", (p, e) => { path = p; done = true; });
        app.RunUntil(() => done);
        Assert.NotNull(path);
        Assert.Contains(Directory.GetFiles(path, "*", SearchOption.AllDirectories), f => f.EndsWith("action.bytes"));

        // a gift the list does not hold is answered at once with no path
        done = false;
        path = "x";
        // Gift 99 is not in the loaded list, so the callback runs during the call, before any
        // RunUntil, with a null path.
        99L.CheckAndDownGift("gift-99", (p, e) => { path = p; done = true; });
        Assert.True(done);
        Assert.Null(path);
    }

    [Fact]
    public void GiftDownloadAnswersEveryWaiterAndAMissingFileGivesNoPath()
    {
        using var app = new TestApp();
        app.LogIn("assets2");
        app.Server.StoreFile("gift/1.zip", "application/zip", Zip("a.bytes", new byte[] { 1 }));
        app.Server.StoreFile("gift/3.zip", "application/zip", Zip("b.bytes", new byte[] { 2 }));
        bool? cfg = null;
        Singleton<ChatModel>.Instance.FetchGiftAndGameCfg(r => cfg = r);
        app.RunUntil(() => cfg != null);

        // two views ask for the same gift at once: one download, both are answered
        var answers = new Dictionary<string, string>();
        // Both requests go out before any frame runs; the answers are keyed by the string each
        // caller passed.
        1L.CheckAndDownGift("first", (p, e) => answers[e] = p);
        1L.CheckAndDownGift("second", (p, e) => answers[e] = p);
        app.RunUntil(() => answers.Count == 2);
        Assert.NotNull(answers["first"]);
        // Both waiters get the same unpacked path from the single download.
        Assert.Equal(answers["first"], answers["second"]);

        // the asset is gone from the server: the waiter gets no path and the state says so
        lock (app.Server.State) app.Server.State.Files.Remove("gift/3.zip");
        string path = "x";
        bool done = false;
        var states = new List<ResLocalState>();
        3L.CheckAndDownGift("third", (p, e) => { path = p; done = true; }, s => states.Add(s));
        app.RunUntil(() => done);
        Assert.Null(path);
        // After the failure, the last state reported is Remote.
        Assert.Equal(ResLocalState.Remote, states[states.Count - 1]);
    }

    // ------------------------------------------------------------ G7 snowball fight

    [Fact]
    public void SnowballFightMatchesOverKcpAndRelaysActionsOverTheGameSocket()
    {
        using var app = new TestApp();
        long me = app.LogIn("snow1").id;
        // OtherPlayer provides a second account's id and session, used later by the raw socket.
        var (otherId, otherSession) = app.OtherPlayer();
        BaseModel.Instance.gameId = (int)GameId.SnowballFight;
        BaseModel.Instance.roomId = 0;
        BaseModel.Instance.gameType = 1;

        // UI_CommonReadyLandscapePanel for game 9: CONNECT and MATCH_ROOM_REQUEST go through ModelHandle (KCP)
        var handle = ModelHandle.GetInstance();
        try
        {
            int status = 0;
            var rooms = new List<RoomInfo>();
            var view = new View();
            // The StatusRes subscriber records the status code; the connect step below waits for
            // code 2.
            handle.GetDataObservable().AddObserver(view, new Subscriber<StatusRes>((t, s) => status = t));
            handle.GetDataObservable().AddObserver(view, new Subscriber<RoomInfo>((t, r) => { lock (rooms) rooms.Add(r); }));
            // RunUntil retries SendData until it returns true, which happens once the KCP link can
            // take the message.
            app.RunUntil(() => handle.SendData(NewGameNetCode.CONNECT, new Connect { Token = BaseModel.Instance.norrovelUserId, ConnectType = ConnectType.C1 }));
            app.RunUntil(() => status == 2);
            handle.SendData(NewGameNetCode.MATCH_ROOM_REQUEST, new NorrovelInt32 { Data = BaseModel.Instance.gameId });
            app.RunUntil(() => { lock (rooms) return rooms.Count > 0; });
            // A match sets BaseModel.roomId, and the observed RoomInfo carries the same id.
            Assert.True(BaseModel.Instance.roomId > 0);
            Assert.Equal(BaseModel.Instance.roomId, rooms[0].Id);

            // the app back from the background tells the game its network is back (ON_CONNECT)
            var states = new List<int>();
            handle.GetDataObservable().AddObserver(view, new Subscriber<NorrovelInt32>((t, n) => states.Add(t)));
            // The host's pause and resume commands stand in for the app going to the background
            // and back.
            Assert.Equal("ok", Program.Run("pause"));
            Assert.Equal("ok", Program.Run("resume"));
            app.RunUntil(() => states.Contains((int)NewGameUICode.ON_CONNECT));
        }
        finally
        {
            // Observers are cleared and the handle shuts down even after a failure, so ModelHandle
            // does not stay running.
            handle.GetDataObservable().Clear();
            handle.ClearAndQuit();
        }

        // in the game the SF_* messages go over the new game socket: both players in one room there
        var moves = new List<SFPlayerActionChangeRes>();
        // Each move raised for the game carries the decoded SFPlayerActionChangeRes as its first
        // parameter.
        MsgMgr.EventListenerDelegate onMove = m => moves.Add((SFPlayerActionChangeRes)m.Params[0]);
        MsgMgr.AddListener(GameEventID.SnowballFightOtherPlayerMove, onMove);
        var connected = new List<object>();
        MsgMgr.EventListenerDelegate onConnect = m => connected.Add(m);
        MsgMgr.AddListener(UIEventID.CONNECT_SUCCESS, onConnect);
        try
        {
            // roomId is reset so that the wait below detects the room the new socket's match
            // assigns.
            BaseModel.Instance.roomId = 0;
            // The CONNECT body is assembled as JSON by hand from the session token, the version
            // and the game id; the error delegate throws, so a failed connection fails the test.
            MonoSingleton<NetMain>.Instance.Hand(() => MonoSingleton<NetMain>.Instance.Send(new BaseMsg(NewTcpMsgType.CONNECT, BaseModel.Instance.gameId, "",
                "{\"token\":\"" + BaseModel.Instance.norrovelUserId + "\",\"v\":\"" + BaseModel.Instance.version + "\",\"gid\":\"" + BaseModel.Instance.gameId + "\"}")),
                e => throw new Exception(e));
            app.RunUntil(() => connected.Count > 0);
            MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg(NewTcpMsgType.MATCH_ROOM_REQUEST, "{}"));
            app.RunUntil(() => BaseModel.Instance.roomId > 0);
            long roomId = BaseModel.Instance.roomId;

            // The second player connects raw to the new game port with its own session.
            using var other = new RawPlayer(app.Server.NewGamePort, otherSession);
            SendNew(other, (int)NewTcpMsgType.CONNECT, new { gid = 9 }, new { token = otherSession });
            ExpectNew(other, (int)NewTcpMsgType.CONNECT_SUCCESS);
            // The second player joins the app's matched room by its id, which is sent in both the
            // head and the body.
            SendNew(other, (int)NewTcpMsgType.JOIN_ROOM_REQUEST, new { gid = 9, roomId }, new { roomId });
            ExpectNew(other, (int)NewTcpMsgType.ROOM_INFO);

            // the other player runs: SFModel hands the move to the game
            SendNew(other, (int)NewTcpMsgType.SF_PLAYER_ACTION_CHANGE_REQUEST, new { gid = 9, roomId },
                new { actionCode = (int)ActionType.Run, userId = otherId, position = new[] { 1f, 0f, 2f }, moveDirection = new[] { 0f, 0f, 1f } });
            app.RunUntil(() => moves.Count > 0);
            Assert.Equal(otherId, moves[0].userId);
            Assert.Equal(2f, moves[0].position[2]);

            // SFPlayerControl: the app's own action change reaches the other player
            var req = new SFPlayerActionChangeReq { actionCode = (int)ActionType.Attack, userId = me, position = new List<float> { 3f, 0f, 4f } };
            MonoSingleton<NetMain>.Instance.Send(new BaseMsg(NewTcpMsgType.SF_PLAYER_ACTION_CHANGE_REQUEST, BaseModel.Instance.gameId,
                "{\"roomId\":" + roomId + "}", JsonMapper.ToJson(req)));
            var (_, body) = ExpectNew(other, (int)NewTcpMsgType.SF_PLAYER_ACTION_CHANGE);
            while (body.Value<long>("userId") != me) (_, body) = ExpectNew(other, (int)NewTcpMsgType.SF_PLAYER_ACTION_CHANGE);
            Assert.Equal((int)ActionType.Attack, body.Value<int>("actionCode"));
            Assert.Equal(4f, body["position"][2].Value<float>());
        }
        finally
        {
            MsgMgr.RemoveListener(GameEventID.SnowballFightOtherPlayerMove, onMove);
            MsgMgr.RemoveListener(UIEventID.CONNECT_SUCCESS, onConnect);
        }
    }

    [Fact]
    public void SnowballActionsReachTheGameByKindAndAFreezeRaisesNothing()
    {
        using var app = new TestApp();
        BaseModel.Instance.gameId = (int)GameId.SnowballFight;
        // Messages are handed in directly, so no login is needed; only messages for room 31 should
        // be handled.
        BaseModel.Instance.roomId = 31;
        var got = new List<(string ev, int code)>();
        var ids = new Dictionary<string, GameEventID>
        {
            ["move"] = GameEventID.SnowballFightOtherPlayerMove, ["stop"] = GameEventID.SnowballFightOtherPlayerStopMove,
            ["attack"] = GameEventID.SnowballFightOtherPlayerAttack, ["aim"] = GameEventID.SnowballFightOtherPlayerReadyAttack,
        };
        var listeners = new List<(GameEventID, MsgMgr.EventListenerDelegate)>();
        foreach (var kv in ids)
        {
            // Each listener records its event's key together with the action code it received;
            // foreach gives each lambda its own kv.
            MsgMgr.EventListenerDelegate d = m => got.Add((kv.Key, ((SFPlayerActionChangeRes)m.Params[0]).actionCode));
            MsgMgr.AddListener(kv.Value, d);
            listeners.Add((kv.Value, d));
        }
        try
        {
            // Feeds a message straight to HandOutGate, skipping the socket; room defaults to 31
            // and the sender is user 5.
            void Action(ActionType a, long room = 31) => Singleton<HandOutGate>.Instance.CallbackHandle(new BaseMsg(NewTcpMsgType.SF_PLAYER_ACTION_CHANGE,
                "{\"roomId\":" + room + ",\"gid\":9}", "{\"userId\":5,\"actionCode\":" + (int)a + "}"));
            // Icebound must raise no event, and the Run in room 32 must be dropped as belonging to
            // another room.
            Action(ActionType.Icebound);
            Action(ActionType.ReadyLeft);
            Action(ActionType.Idle);
            Action(ActionType.ReadyIdle);
            Action(ActionType.Attack);
            Action(ActionType.Run, 32);   // another room
            // Only four events arrive, in order: ReadyLeft raises a move, Idle a stop, ReadyIdle
            // an aim and Attack an attack.
            Assert.Equal(new[] { ("move", (int)ActionType.ReadyLeft), ("stop", (int)ActionType.Idle), ("aim", (int)ActionType.ReadyIdle), ("attack", (int)ActionType.Attack) }, got);
        }
        finally
        {
            // The listeners are removed so that later tests do not receive these events.
            foreach (var (id, d) in listeners) MsgMgr.RemoveListener(id, d);
        }
    }

    // ------------------------------------------------------------ in-game emoji

    [Fact]
    public void InGameEmojiListIsKeptWhenTheServerHasNothingNewer()
    {
        using var app = new TestApp();
        app.LogIn("emoji1");
        EmojiModelData got = null;
        Singleton<EmojiControl>.Instance.FetchGiftListData(d => got = d);
        app.RunUntil(() => got != null);
        // The first fetch returns five emojis at version 1.
        Assert.Equal(5, got.list.Count);
        Assert.Equal(1, got.version);

        // the version held is sent; an empty answer keeps the list
        EmojiModelData again = null;
        // The held version goes out with the request, and the empty answer leaves the cached
        // object in place, as Assert.Same shows.
        Singleton<EmojiControl>.Instance.FetchGiftListData(d => again = d);
        app.RunUntil(() => again != null);
        Assert.Same(got, again);
        Assert.Equal("微笑", again.list[0].name);
    }
}
