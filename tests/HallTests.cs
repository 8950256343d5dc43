/*
 * Drives the hall's client controllers (account, home, avatar, task, photo room, statistics and
 * upload) against the server held by TestApp. Each test makes a TestApp, starts config or logs in,
 * sends a request through a singleton controller with a callback that writes into a local, then
 * calls app.RunUntil until that local leaves its sentinel value before asserting. Some tests also
 * check app.Server.State, always under a lock on State. Private UI methods that send requests are
 * invoked by reflection on instances made without a constructor, so the real request code runs
 * with no UI built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class HallTests
{
    /// <summary>
    /// Fetches the current user's detail data and waits for the answer, so tests can compare exact
    /// coin balances before and after an action that changes them.
    /// </summary>
    private static long Coins(TestApp app)
    {
        DetailUserModel detail = null;
        Singleton<UserModelCtrl>.Instance.FetchUserData(d => detail = d);
        app.RunUntil(() => detail != null);
        return detail.coinNum;
    }

    [Fact]
    public void MobileLoginWithTheSmsCodeMakesAnAccount()
    {
        using var app = new TestApp();
        // StartConfig has to finish before the mobile calls below; -1 is the sentinel, so any code
        // it returns ends the wait.
        int started = -1;
        Singleton<UserModelCtrl>.Instance.StartConfig(code => started = code);
        app.RunUntil(() => started != -1);

        // The sentinel is -2 because 0 (a new number) and 1 (a registered number, as a later test
        // shows) are both real statuses.
        int status = -2, remaining = -2;
        Singleton<UserModelCtrl>.Instance.CheckMobileSendIdentifyCode("13800000001", LoginPlatform.Unkown, (t, s) => { remaining = t; status = s; });
        app.RunUntil(() => status != -2);
        Assert.Equal(0, status);
        Assert.True(remaining > 0);

        bool? sent = null;
        Singleton<UserModelCtrl>.Instance.SendIdentifyCode("13800000001", (ok, t, msg) => sent = ok);
        app.RunUntil(() => sent != null);
        Assert.True(sent);

        string code;
        // The test reads the code that the server stored for the number instead of receiving an
        // SMS.
        lock (app.Server.State) code = app.Server.State.SmsCodes["13800000001"];
        BaseUserModel user = null;
        int result = -2;
        // A result code of 0 together with a user whose id is positive means the number was
        // accepted and an account was made.
        Singleton<UserModelCtrl>.Instance.MobileLinkIn(code, "13800000001", (u, msg, c) => { user = u; result = c; });
        app.RunUntil(() => result != -2);
        Assert.Equal(0, result);
        Assert.NotNull(user);
        Assert.True(user.id > 0);
    }

    [Fact]
    public void AccountRegMakesAnAccountThatCanLogIn()
    {
        using var app = new TestApp();
        int started = -1;
        Singleton<UserModelCtrl>.Instance.StartConfig(code => started = code);
        app.RunUntil(() => started != -1);

        BaseUserModel user = null;
        bool done = false;
        // AccountReg passes the new user, or null when it refuses, so a separate done flag ends
        // the wait.
        Singleton<UserModelCtrl>.Instance.AccountReg("newcomer", "pw1", u => { user = u; done = true; });
        app.RunUntil(() => done);
        Assert.NotNull(user);

        bool? ok = null;
        BaseUserModel again = null;
        // Logging in with the same name and password must give back the account just made, with
        // the same id.
        Singleton<UserModelCtrl>.Instance.AccountLogin("newcomer", "pw1", (u, success) => { again = u; ok = success; });
        app.RunUntil(() => ok != null);
        Assert.True(ok);
        Assert.Equal(user.id, again.id);
    }

    [Fact]
    public void AccountLogoutEndsTheSession()
    {
        using var app = new TestApp();
        app.LogIn("leaver");
        // Checks that the session works first, so the refusal below can only come from the logout.
        Assert.True(Coins(app) > 0);

        bool? ok = null;
        Singleton<UserModelCtrl>.Instance.AccountLogout(success => ok = success);
        app.RunUntil(() => ok != null);
        Assert.True(ok);

        // a call that needs a user is now refused
        bool answered = false;
        DetailUserModel detail = null;
        // A refused call answers with null, so the answered flag, and not detail, ends the wait.
        Singleton<UserModelCtrl>.Instance.FetchUserData(d => { detail = d; answered = true; });
        app.RunUntil(() => answered);
        Assert.Null(detail);
    }

    [Fact]
    public void HomeShowsBannersAndCategories()
    {
        using var app = new TestApp();
        app.LogIn("viewer");

        List<BannerNoticeModel> banners = null;
        // Both requests go out before the single wait, which lasts until both callbacks have
        // answered.
        HomeHallModel.Instance.FetchNotices(list => banners = list);
        HomeModel home = null;
        HomeHallModel.Instance.FetchHomeContentList(0, 0, m => home = m);
        app.RunUntil(() => banners != null && home != null);

        Assert.NotEmpty(banners);
        // Every banner's schema has to use the app's own URL scheme.
        Assert.All(banners, b => Assert.StartsWith("zenraro://", b.schema));
        Assert.NotEmpty(home.list);
        Assert.NotEmpty(home.list[0].itemList);
        Assert.NotEmpty(home.focusList);
        Assert.False(home.IsFake);
    }

    [Fact]
    public void GameListIsKeptForLookUpById()
    {
        using var app = new TestApp();
        app.LogIn("gamer");

        GameListData games = null;
        HomeHallModel.Instance.FetchGameListData(0, g => games = g);
        app.RunUntil(() => games != null);

        Assert.NotEmpty(games.list);
        var first = games.list[0];
        // Assert.Same requires the very object from the fetched list, so the lookup must answer
        // from the kept list and not from a fresh request; gId is cast because the lookup takes a
        // GameId.
        Assert.Same(first, HomeHallModel.Instance.GetGameDataById((GameId)first.gId));
    }

    /// <summary>
    /// Builds UI_HomeLotteryElement without running its constructor and calls its private Lottery
    /// method through reflection. The method is found by its name as a string, so renaming it makes
    /// GetMethod return null and this helper fail at run time.
    /// </summary>
    private static void Lottery(Action<LotteryModel> callback)
    {
        // the draw is the lottery element's own request (its card buttons call it)
        var element = (UI_HomeLotteryElement)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(UI_HomeLotteryElement));
        typeof(UI_HomeLotteryElement).GetMethod("Lottery", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .Invoke(element, new object[] { callback });
    }

    [Fact]
    public void DailyLotteryGivesCoinsOncePerDay()
    {
        using var app = new TestApp();
        // tip gives the text of the message box shown by the controllers and is checked after the
        // second draw.
        var tip = app.MsgBoxUp();
        app.LogIn("lucky");
        long before = Coins(app);
        HomeModel home = null;
        HomeHallModel.Instance.FetchHomeContentList(0, 0, m => home = m);
        app.RunUntil(() => home != null);
        // A nextCollarTime of 0 before any draw means the daily draw is available.
        Assert.Equal(0, home.nextCollarTime);

        LotteryModel prize = null;
        bool done = false;
        Lottery(m => { prize = m; done = true; });
        app.RunUntil(() => done);
        Assert.NotNull(prize);
        // The balance must rise by exactly the prize, for example 100 before plus a prizeCount of
        // 20 gives 120.
        Assert.Equal(before + prize.prizeCount, Coins(app));
        // the countdown to the next draw is in seconds, at most a day
        Assert.InRange(prize.nextCollarTime, 1, 86400);

        home = null;
        HomeHallModel.Instance.FetchHomeContentList(0, 0, m => home = m);
        app.RunUntil(() => home != null);
        // After the draw the home content also reports a countdown between one second and one day.
        Assert.InRange(home.nextCollarTime, 1, 86400);

        done = false;
        Lottery(m => { prize = m; done = true; });
        app.RunUntil(() => done);
        // A second draw on the same day calls back with null and shows the refusal text in the
        // tip.
        Assert.Null(prize);
        Assert.Equal("今天已经领过了", tip.text);
    }

    [Fact]
    public void HomePageOfAUserAndAnUnknownUser()
    {
        using var app = new TestApp();
        var me = app.LogIn("homeowner");

        AvatarHomeData home = null;
        Singleton<AvatarModelService>.Instance.GetAvatarHomeInfo(me.id, 0, (h, msg) => home = h);
        app.RunUntil(() => home != null);
        Assert.Equal(me.nickName, home.nickName);
        Assert.Equal(me.imId, home.imId);
        Assert.True(home.level.level >= 1);

        string error = null;
        // No test creates id 999999, so the callback gets a null home and a message; error becomes
        // that message, or "found" if a home comes back, so either answer ends the wait.
        Singleton<AvatarModelService>.Instance.GetAvatarHomeInfo(999999, 0, (h, msg) => error = h == null ? msg : "found");
        app.RunUntil(() => error != null);
        Assert.Equal("用户不存在", error);
    }

    [Fact]
    public void BuyingAnOutfitTakesCoinsAndTooFewCoinsAreRefused()
    {
        using var app = new TestApp();
        app.LogIn("shopper");
        long before = Coins(app);

        List<UI_AvatarClothItemData> groups = null;
        Singleton<AvatarModelService>.Instance.GetMaterialGroup(GenderType.Boy, 0, 0, (list, locked, msg) => groups = list);
        app.RunUntil(() => groups != null);
        // cheap is the lowest-priced group that costs more than 0 and no more than the balance,
        // and dear is the first group that costs more than the balance. With a balance of 100 and
        // groups at 0, 50, 80 and 200, cheap is 50 and dear is 200. First throws if the catalogue
        // has no such group.
        var cheap = groups.Select(g => g.materialGroupData).Where(g => g.coin > 0 && g.coin <= before).OrderBy(g => g.coin).First();
        var dear = groups.Select(g => g.materialGroupData).First(g => g.coin > before);

        bool? ok = null;
        string message = null;
        Singleton<AvatarModelService>.Instance.PurchaseMaterialGroup(cheap, (success, msg) => { ok = success; message = msg; });
        app.RunUntil(() => ok != null);
        Assert.True(ok);
        Assert.Equal(before - cheap.coin, Coins(app));

        ok = null;
        Singleton<AvatarModelService>.Instance.PurchaseMaterialGroup(dear, (success, msg) => { ok = success; message = msg; });
        app.RunUntil(() => ok != null);
        Assert.False(ok);
        Assert.Equal("金币不足", message);
        // The refused purchase must leave the balance where the first purchase put it.
        Assert.Equal(before - cheap.coin, Coins(app));
    }

    [Fact]
    public void SavingAFigureUploadsBothPictures()
    {
        using var app = new TestApp();
        var me = app.LogIn("dresser");
        var full = Path.GetTempFileName();
        var half = Path.GetTempFileName();
        File.WriteAllBytes(full, new byte[] { 1, 2, 3, 4 });
        File.WriteAllBytes(half, new byte[] { 5, 6, 7 });

        UserFigureVO saved = null;
        // The full-body and half-body pictures are passed as file paths; the 2 is the head figure
        // count that the saved figure reports back below.
        Singleton<AvatarModelService>.Instance.FinishPinchFigureWithBytes(full, half, GenderType.Boy, 0, 0, new List<long>(), 0, new List<long>(), 2, "{}", "", "{}",
            (vo, msg) => saved = vo);
        app.RunUntil(() => saved != null);

        Assert.Equal(me.id, saved.userId);
        Assert.Equal(2, saved.headFigureNum);
        // Both local picture files are gone after the save.
        Assert.False(File.Exists(full));
        Assert.False(File.Exists(half));
        lock (app.Server.State)
        {
            Assert.True(app.Server.State.Users.First(u => u.Id == me.id).HasFigure);
            // The server must hold a file with the full-body bytes whose storage key ends the
            // saved fullBodyImg URL.
            Assert.Contains(app.Server.State.Files.Values, f => f.Data.SequenceEqual(new byte[] { 1, 2, 3, 4 }) && saved.fullBodyImg.EndsWith(f.Key));
        }

        // the saved figure is current: fetching it again keeps the one held
        bool? updated = null;
        UserFigureVO fetched = null;
        // The saved figure is passed as the one already held; the callback then reports changed as
        // false and hands back that same instance.
        Singleton<UserModelCtrl>.Instance.FetchUserFigure(me.id, false, saved, (vo, code, msg, changed) => { fetched = vo; updated = changed; });
        app.RunUntil(() => updated != null);
        Assert.False(updated);
        Assert.Same(saved, fetched);
    }

    [Fact]
    public void NicknameIsChangedAndAnEmptyOneRefused()
    {
        using var app = new TestApp();
        var me = app.LogIn("renamer");

        bool? ok = null;
        // The new nickname is checked through the home info that other users see, not through the
        // callback alone.
        Singleton<UserModelCtrl>.Instance.AccountFullInfo("小星星", (success, msg, code) => ok = success);
        app.RunUntil(() => ok != null);
        Assert.True(ok);
        AvatarHomeData home = null;
        Singleton<AvatarModelService>.Instance.GetAvatarHomeInfo(me.id, 0, (h, msg) => home = h);
        app.RunUntil(() => home != null);
        Assert.Equal("小星星", home.nickName);

        ok = null;
        string message = null;
        // An empty nickname is refused with a message and success false.
        Singleton<UserModelCtrl>.Instance.AccountFullInfo("", (success, msg, code) => { ok = success; message = msg; });
        app.RunUntil(() => ok != null);
        Assert.False(ok);
        Assert.Equal("昵称不能为空", message);
    }

    [Fact]
    public void MedalWallListsTheMedals()
    {
        using var app = new TestApp();
        var me = app.LogIn("medalist");

        MedalWallData wall = null;
        Singleton<MedalControl>.Instance.FetchMedalListData(me.id, w => wall = w);
        app.RunUntil(() => wall != null);
        Assert.NotEmpty(wall.list);
        // sumCount must equal the number of medals in the list.
        Assert.Equal(wall.list.Count, wall.sumCount);
    }

    [Fact]
    public void DailyTaskIsDoneAfterItsEventAndPaysCoins()
    {
        using var app = new TestApp();
        app.LogIn("worker");

        UserTaskModel tasks = null;
        Singleton<TaskModel>.Instance.FetchCoinTaskData(t => tasks = t);
        app.RunUntil(() => tasks != null);
        Assert.NotNull(tasks.dailyTaskHeaderModel);
        // Picks the daily task whose name contains the share word; it must start out incomplete.
        var share = tasks.dailyTaskList.First(t => t.name.Contains("分享"));
        Assert.Equal(DailyTaskModel.TaskStatus.Incomplete, share.status);
        long coins = tasks.userLevelInfo.totalCoin;

        // the share dialog of a photo scene records the share task
        var panel = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(UI_TakePhotoScenePanel));
        typeof(UI_TakePhotoScenePanel).GetMethod("RecordTaskShare", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .Invoke(panel, null);

        // RecordTaskShare takes no callback, so the wait is on the server side, until some user
        // has a done task.
        app.RunUntil(() => { lock (app.Server.State) return app.Server.State.Users.Any(u => u.TaskDone.Count > 0); });

        tasks = null;
        Singleton<TaskModel>.Instance.FetchCoinTaskData(t => tasks = t);
        app.RunUntil(() => tasks != null);
        Assert.Equal(DailyTaskModel.TaskStatus.Complete, tasks.dailyTaskList.First(t => t.id == share.id).status);
        // Completing the task must raise the user's total coins by exactly its rewardCoin.
        Assert.Equal(coins + share.rewardCoin, tasks.userLevelInfo.totalCoin);
    }

    [Fact]
    public void PhotoSceneListByLabelAndMyRooms()
    {
        using var app = new TestApp();
        app.LogIn("photographer");

        TakePhotoLabelList labels = null;
        TakePhotoControl.Instance.FetchTakePhotoLabelList(l => labels = l);
        app.RunUntil(() => labels != null);
        Assert.NotEmpty(labels.list);

        var label = labels.list.Last();
        TakePhotoSceneList scenes = null;
        TakePhotoControl.Instance.FetchTakePhotoSceneList("", label.id, 0, l => scenes = l);
        app.RunUntil(() => scenes != null);
        Assert.NotEmpty(scenes.list);
        // Every scene listed under a label must have that label's id as its type.
        Assert.All(scenes.list, x => Assert.Equal(label.id, (long)x.type));

        long roomId = 0;
        TakePhotoControl.Instance.CreateRoom(scenes.list[0].id, id => roomId = id);
        app.RunUntil(() => roomId != 0);
        MyRoomList rooms = null;
        TakePhotoControl.Instance.FetchMyRoomList(l => rooms = l);
        app.RunUntil(() => rooms != null);
        // Single requires the user to have exactly one room, the one just created.
        Assert.Equal(roomId, rooms.list.Single().roomId);
    }

    [Fact]
    public void PhotoRoomIsCreatedJoinedAndShown()
    {
        using var app = new TestApp();
        var tip = app.MsgBoxUp();
        var owner = app.LogIn("host1");

        long roomId = 0;
        TakePhotoControl.Instance.CreateRoom(2, id => roomId = id);
        app.RunUntil(() => roomId != 0);
        Assert.True(roomId > 0);
        bool? described = null;
        TakePhotoControl.Instance.ModifyRoomDescription(roomId, "周末合照", ok => described = ok);
        app.RunUntil(() => described != null);
        Assert.True(described);

        // another account on the device joins
        var guest = app.LogIn("guest1");
        bool joined = false;
        TakePhotoControl.Instance.JoinRoom(roomId, () => joined = true);
        app.RunUntil(() => joined);

        TakePhotoSceneInfo info = null;
        TakePhotoControl.Instance.FetchRoomInfo(roomId, i => info = i);
        RoomUsers users = null;
        TakePhotoControl.Instance.FetchRoomUserList(roomId, u => users = u);
        app.RunUntil(() => info != null && users != null);
        Assert.Equal("周末合照", info.description);
        // The room lists its users in order, owner first and then the guest.
        Assert.Equal(new long[] { owner.id, guest.id }, users.list.Select(u => u.userId).ToArray());

        // only the owner may change the description
        described = null;
        TakePhotoControl.Instance.ModifyRoomDescription(roomId, "改了", ok => described = ok);
        app.RunUntil(() => described != null);
        Assert.False(described);

        // a full room (one-person scene) is not joined
        long single = 0;
        // The guest creates this room and host1 logs back in to join it; a failed join never calls
        // back, so the wait is on the tip's text.
        TakePhotoControl.Instance.CreateRoom(1, id => single = id);
        app.RunUntil(() => single != 0);
        app.LogIn("host1");
        joined = false;
        TakePhotoControl.Instance.JoinRoom(single, () => joined = true);
        app.RunUntil(() => tip.text == "加入房间失败");
        Assert.False(joined);

        // a room that does not exist answers null
        bool answered = false;
        // The answered flag ends the wait because the callback passes null for a room that does
        // not exist.
        TakePhotoControl.Instance.FetchRoomInfo(roomId + 1000, i => { info = i; answered = true; });
        app.RunUntil(() => answered);
        Assert.Null(info);
    }

    [Fact]
    public void StatsAreReportedAtOnceAndInBatches()
    {
        using var app = new TestApp();
        app.LogIn("counter");
        var stats = MonoSingleton<StatisticsManager>.Instance;

        // With true the record is sent straight away; the wait lasts until a stat whose action is
        // "click" reaches the server.
        stats.Report(new StatisticsModel("click", "ui", "hall", "banner", "1", "hall"), true);
        app.RunUntil(() => { lock (app.Server.State) return app.Server.State.Stats.Any(s => (string)s["action"] == "click"); });

        // one record a file, uploaded on the next tick of the report timer
        stats.statisticsReportItemNum = 1;
        stats.statisticsReportIntervalTimeSS = 2;
        stats.Report(new StatisticsModel("in_view", "page", "hall", "a", "", "login"));
        stats.Report(new StatisticsModel("in_view", "page", "hall", "b", "", "login"));
        // A batched upload shows up as a stat whose data field is a JSON array.
        app.RunUntil(() => { lock (app.Server.State) return app.Server.State.Stats.Any(s => s["data"] is Newtonsoft.Json.Linq.JArray); }, 8);
        Newtonsoft.Json.Linq.JObject batch;
        lock (app.Server.State) batch = app.Server.State.Stats.First(s => s["data"] is Newtonsoft.Json.Linq.JArray);
        // Each array item is a JSON string holding one record; the first one is "a", so records
        // keep the order in which they were reported.
        var record = Newtonsoft.Json.Linq.JObject.Parse((string)batch["data"][0]);
        Assert.Equal("in_view", (string)record["action"]);
        Assert.Equal("a", (string)record["itemId"]);
    }

    [Fact]
    public void UploadedFileIsServedBack()
    {
        using var app = new TestApp();
        app.LogIn("uploader");   // its InitObj's MonoThreadAction brings the upload's callbacks to the main thread
        var path = Path.GetTempFileName();
        var bytes = new byte[] { 9, 8, 7, 6, 5 };
        File.WriteAllBytes(path, bytes);

        string url = null, failed = null;
        var upload = new UploadService(path, UploadMineType.image, "png");
        upload.CompleteHandler = (u, s) => url = u;
        upload.FailedHandler = (r, s) => failed = r;
        upload.StartUpload();
        app.RunUntil(() => url != null || failed != null);
        Assert.Null(failed);

        using var http = new System.Net.Http.HttpClient();
        // Downloading the returned URL with a plain HttpClient must give back exactly the uploaded
        // bytes.
        Assert.Equal(bytes, http.GetByteArrayAsync(url).Result);
        File.Delete(path);
    }

    [Fact]
    public void MobileLoginRefusesAWrongCodeAndKnowsARegisteredNumber()
    {
        using var app = new TestApp();
        int started = -1;
        Singleton<UserModelCtrl>.Instance.StartConfig(code => started = code);
        app.RunUntil(() => started != -1);

        bool? sent = null;
        Singleton<UserModelCtrl>.Instance.SendIdentifyCode("13800000002", (ok, t, msg) => sent = ok);
        app.RunUntil(() => sent != null);
        string code;
        lock (app.Server.State) code = app.Server.State.SmsCodes["13800000002"];
        // Picks a six-digit code that surely differs from the real one: if the real code is
        // "000000", "111111" is used.
        string wrong = code == "000000" ? "111111" : "000000";

        BaseUserModel user = null;
        string message = null;
        int result = -2;
        Singleton<UserModelCtrl>.Instance.MobileLinkIn(wrong, "13800000002", (u, msg, c) => { user = u; message = msg; result = c; });
        app.RunUntil(() => result != -2);
        Assert.NotEqual(0, result);
        Assert.Null(user);
        Assert.Equal("验证码错误", message);

        result = -2;
        // The right code still works after a wrong attempt.
        Singleton<UserModelCtrl>.Instance.MobileLinkIn(code, "13800000002", (u, msg, c) => { user = u; result = c; });
        app.RunUntil(() => result != -2);
        Assert.Equal(0, result);

        // a registered number is told apart (status 1) and no new code is sent
        int status = -2;
        Singleton<UserModelCtrl>.Instance.CheckMobileSendIdentifyCode("13800000002", LoginPlatform.Unkown, (t, st) => status = st);
        app.RunUntil(() => status != -2);
        Assert.Equal(1, status);
        // The number has no SmsCodes entry afterwards, so no new code was stored for it.
        lock (app.Server.State) Assert.False(app.Server.State.SmsCodes.ContainsKey("13800000002"));
    }

    [Fact]
    public void AccountRegRefusesATakenName()
    {
        using var app = new TestApp();
        app.LogIn("taken");

        // user starts non-null, so Assert.Null proves that the callback really passed null.
        BaseUserModel user = new BaseUserModel();
        bool done = false;
        Singleton<UserModelCtrl>.Instance.AccountReg("taken", "other", u => { user = u; done = true; });
        app.RunUntil(() => done);
        Assert.Null(user);
    }

    [Fact]
    public void GameInfoIsFetchedOnceThenServedFromTheList()
    {
        using var app = new TestApp();
        app.LogIn("gamer2");
        // Before the fetch, the game is not in the kept list.
        Assert.Null(HomeHallModel.Instance.GetGameDataById(GameId.Gobang));

        HomeGameData game = null;
        HomeHallModel.Instance.FetchGameInfo((long)GameId.Gobang, g => game = g);
        app.RunUntil(() => game != null);
        Assert.Same(game, HomeHallModel.Instance.GetGameDataById(GameId.Gobang));

        // the second ask is answered from the list at once
        HomeGameData again = null;
        HomeHallModel.Instance.FetchGameInfo((long)GameId.Gobang, g => again = g);
        // There is no RunUntil here, so the callback must have run during the call, answered from
        // the kept list.
        Assert.Same(game, again);
    }

    [Fact]
    public void UploadWithoutLoginFails()
    {
        using var app = new TestApp();
        // With no login, the InitObj that carries MonoThreadAction is made by hand so the upload's
        // callbacks can still arrive.
        new UnityEngine.GameObject("InitObj").AddComponent<MonoThreadAction>();
        var path = Path.GetTempFileName();

        string url = null, failed = null;
        var upload = new UploadService(path, UploadMineType.image, "png");
        upload.CompleteHandler = (u, s) => url = u;
        upload.FailedHandler = (r, s) => failed = r;
        upload.StartUpload();
        app.RunUntil(() => url != null || failed != null);
        // Without a login the upload fails, and the failure reason is the request-failed message.
        Assert.Equal("请求失败", failed);
        File.Delete(path);
    }
}
