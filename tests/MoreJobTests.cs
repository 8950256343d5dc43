/*
 * Drives whole user journeys through the app via TestApp: the update dialog, a blocked account,
 * rejoining after resume, scheme routing, the QR code, business and game cards, the web view,
 * tasks and top-bar notices. Most tests act the way a user would, clicking real buttons with
 * PointerInput or invoking onClick, then wait until UIAdapter's current page or an IM peer's inbox
 * shows the outcome. The static helpers wrap the recurring steps: looking up server users under
 * lock, running frames for a set time, fetching a user into FriendModel, resolving a scheme, and
 * building a game card. Server data is changed only while holding app.Server.State's lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class MoreJobTests
{
    /// <summary>
    /// The page UIAdapter currently shows; most steps below wait on its type.
    /// </summary>
    static UIPanel Page => UIAdapter.Instance.CurrentPage;

    // ------------------------------------------------------------------ the app as the user starts it

    static StubServer.User UserOf(TestApp app, string sign)
    {
        // Single throws unless exactly one server user has that sign.
        lock (app.Server.State) return app.Server.State.Users.Single(u => u.UserSign == sign);
    }

    static void RunFor(TestApp app, double seconds)
    {
        // Keeps frames running for the given wall-clock time; used to show that something does not
        // happen within it.
        var until = DateTime.Now.AddSeconds(seconds);
        app.RunUntil(() => DateTime.Now > until);
    }

    static UserVO FetchUser(TestApp app, string imId)
    {
        bool? ok = null;
        // The fetch must succeed before the user is read back from FriendModel's cache by IM id.
        Singleton<FriendModel>.Instance.FetchUserInfo(imId, x => ok = x);
        app.RunUntil(() => ok != null);
        Assert.True(ok);
        return Singleton<FriendModel>.Instance.GetUserDataByImid(imId);
    }

    // ------------------------------------------------------------------ A10 app update

    static JObject Update(int type, string url = "https://cdn.example/app/latest.apk") => new JObject
    {
        ["describe"] = "修复问题", ["downUrl"] = url, ["newVersion"] = 2.0, ["title"] = "发现新版本", ["updateType"] = type,
    };

    [Fact]
    public void ForcedUpdateShowsTheUpdateDialogWithoutCloseAndDownloadsThePackage()
    {
        using var app = new TestApp();
        // 50000 bytes that cycle through 0–255 through the byte cast, so a truncated or reordered
        // download would not compare equal.
        var apk = Enumerable.Range(0, 50000).Select(i => (byte)i).ToArray();
        // StoreFile's return value becomes downUrl, and updateType 2 is the forced case.
        app.Server.Options.VerUpdate = Update(2, app.Server.StoreFile("app/latest.apk", "application/vnd.android.package-archive", apk));
        app.ToLoginPage();   // the start config of the loading page carries verUpdate

        // The notice check is what puts the update dialog on screen.
        MonoSingleton<NotificationCenter>.Instance.HandleNotice();

        var dialog = Assert.Single(UnityEngine.Object.FindObjectsOfType<UI_AppUpdateElement>());
        Assert.Equal("发现新版本", dialog.TitleText.text);
        Assert.Equal("修复问题", dialog.DescText.text);
        // A forced update hides the close button.
        Assert.False(dialog.CloseButton.gameObject.activeSelf);

        // off the phone the package is downloaded from downUrl; then the button offers to install it
        dialog.DownloadButton.onClick.Invoke();
        // The button's text changes once the download is complete.
        app.RunUntil(() => dialog.Text.text == "开始安装");
        Assert.True(dialog.DownloadButton.gameObject.activeSelf);
        Assert.False(dialog.ProgressView.gameObject.activeSelf);
        var dir = PlayerPrefs.GetString("PlanetApkFilePath");
        // The folder named in PlayerPrefs holds exactly one file, with the package's bytes.
        Assert.Equal(apk, System.IO.File.ReadAllBytes(Assert.Single(System.IO.Directory.GetFiles(dir))));

        // a later optional update removes the downloaded package
        MonoSingleton<NotificationCenter>.Instance.UpdateVerUpdateModel(new VerUpdate { updateType = VerUpdate.UpdateType.Unforced });
        MonoSingleton<NotificationCenter>.Instance.HandleNotice();
        Assert.False(System.IO.Directory.Exists(dir));
    }

    [Fact]
    public void OptionalOrNoUpdateShowsNoDialogAndAForcedOneShowsOnce()
    {
        using var app = new TestApp();
        // updateType 1 is the optional case, which shows no dialog.
        app.Server.Options.VerUpdate = Update(1);
        app.ToLoginPage();
        var center = MonoSingleton<NotificationCenter>.Instance;
        center.HandleNotice();
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<UI_AppUpdateElement>());
        // A null update model shows nothing either.
        center.UpdateVerUpdateModel(null);
        center.HandleNotice();
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<UI_AppUpdateElement>());

        app.Server.Options.VerUpdate = Update(2);
        int started = -1;
        // StartConfig fetches the new forced update; the callback's 0 marks completion.
        Singleton<UserModelCtrl>.Instance.StartConfig(x => started = x);
        app.RunUntil(() => started == 0);
        // Checking twice still leaves a single dialog.
        center.HandleNotice();
        center.HandleNotice();
        Assert.Single(UnityEngine.Object.FindObjectsOfType<UI_AppUpdateElement>());
    }

    // ------------------------------------------------------------------ A11 blocked user

    [Fact]
    public void BlockedAccountGetsTheDialogOnTheLoginPageAndNoImLogin()
    {
        using var app = new TestApp();
        var me = app.MakeUser("black1");
        // A status of -1 marks the account as blocked on the server.
        me.Status = -1;
        app.ToLoginPage();
        app.LoginOnPage("black1");

        app.RunUntil(() => Page is UI_AppCommonDialog);
        Assert.True(Singleton<UserModelCtrl>.Instance.IsBlack());
        // Half a second of frames gives the IM login time to happen, which it must not.
        RunFor(app, 0.5);
        Assert.False(MonoSingleton<NimMgr>.Instance.IsLogin);
    }

    // ------------------------------------------------------------------ B5 rejoin the last room on resume

    // the phone sends the app to the background and brings it back, as the host's pause/resume do
    static void Resume()
    {
        Assert.Equal("ok", Program.Run("pause"));
        Assert.Equal("ok", Program.Run("resume"));
    }

    // The user's jungle chess game started on a connection that then dropped (the app was killed):
    // the room keeps the seat, and on resume the app goes back into the game.
    [Fact]
    public void ResumeRejoinsTheLastGameRoom()
    {
        using var app = new TestApp();
        app.ToHall("back1");
        var (_, otherSession) = app.OtherPlayer();
        // The dropped connection uses the app's own session; when the using block ends, that
        // socket closes as if the app had been killed.
        using (var dropped = new RawPlayer(app.Server.GamePort, Singleton<BaseModel>.Instance.norrovelUserId))
        using (var other = new RawPlayer(app.Server.GamePort, otherSession))
        {
            dropped.Send("MATCH_ROOM_REQUEST", new { }, 1, 0);
            dropped.Expect("ROOM_INFO");
            other.Send("MATCH_ROOM_REQUEST", new { }, 1, 0);
            // GAME_START shows both seats are filled, so the room now holds the app's user in a
            // running game.
            other.Expect("GAME_START");
        }

        Resume();

        // Allows up to 15 as the timeout for the rejoin to open the playing panel.
        app.RunUntil(() => UnityEngine.Object.FindObjectOfType<UI_CommonPlayingPanel>() != null, 15);
        Assert.Equal(1, Singleton<BaseModel>.Instance.gameId);
    }

    [Fact]
    public void ResumeWithoutALastRoomStaysInTheHall()
    {
        using var app = new TestApp();
        var hall = app.ToHall("back1");

        Resume();

        RunFor(app, 0.5);
        // With no last room, resume leaves the same hall page instance on screen.
        Assert.Same(hall, Page);
        Assert.False(Singleton<BaseModel>.Instance.isLastRoomOrGroup);
    }

    // ------------------------------------------------------------------ the scheme table

    static (string panel, IUIData data) Resolve(TestApp app, string scheme)
    {
        (string, IUIData)? got = null;
        // A fresh SchemeConfig resolves the link; got stays null until the callback supplies the
        // panel name and its data.
        new SchemeConfig().GetUiDataByScheme(scheme, (p, d) => got = (p, d));
        app.RunUntil(() => got != null, 5);
        return got.Value;
    }

    static T Data<T>(TestApp app, string scheme, string panel) where T : class, IUIData
    {
        // Checks the panel name and the data's type together, returning the typed data for further
        // checks.
        var (p, d) = Resolve(app, scheme);
        Assert.Equal(panel, p);
        return Assert.IsType<T>(d);
    }

    [Fact]
    public void SchemeTableGivesEachPathItsPanelAndData()
    {
        using var app = new TestApp();
        var friend = app.MakeUser("friend1");
        // A user is logged in because some paths look up other users by IM id.
        app.LogIn(app.MakeUser("me1").UserSign);
        const string z = "zenraro://activity";

        Assert.Equal(UI_IMFrameworkPanelData.IM_FW_Page.Hall, Data<UI_IMFrameworkPanelData>(app, z + "/home", "UI_IMFrameworkPanel").defaultPage);
        Assert.Equal(UI_IMFrameworkPanelData.IM_FW_Page.Chat, Data<UI_IMFrameworkPanelData>(app, z + "/im/messageList", "UI_IMFrameworkPanel").defaultPage);
        Assert.Equal(UI_IMFrameworkPanelData.IM_FW_Page.FriendList, Data<UI_IMFrameworkPanelData>(app, z + "/im/friendsList", "UI_IMFrameworkPanel").defaultPage);

        // The game link's query values are copied into BaseModel as well as into the panel data.
        var ready = Data<UI_CommonReadyPanelData>(app, z + "/game?gId=2&roomId=77&groupId=88&gameType=1", "UI_CommonReadyPanel");
        Assert.Equal(GameId.Gobang, ready.CurGameType);
        Assert.True(ready.isEnterFromScheme);
        var model = Singleton<BaseModel>.Instance;
        Assert.Equal((2, 77L, 88L, 1), (model.gameId, model.roomId, model.groupId, model.gameType));
        // Game id 9 opens the landscape ready panel instead of the portrait one.
        Assert.Equal(GameId.SnowballFight, Data<UI_CommonReadyPanelData>(app, z + "/game?gId=9", "UI_CommonReadyLandscapePanel").CurGameType);

        Data<UI_RecommendFriendsPanelData>(app, z + "/im/friends/recommend", "UI_RecommendFriendsPanel");
        Data<UI_PhoneBookPanelData>(app, z + "/im/friends/phone", "UI_PhoneBookPanel");
        Assert.Equal(friend.ImId, Data<UI_IMChatPanelData>(app, z + "/im/friends/chat?friendId=" + friend.ImId, "UI_IMChatPanel").imid);
        // The addFriend path resolves the IM id to the full user, whose server Id shows up in
        // userVo.
        Assert.Equal(friend.Id, Data<UI_AddFriendPanelData>(app, z + "/im/friends/addFriend?friendId=" + friend.ImId, "UI_AddFriendPanel").userVo.id);
        Data<UI_NewFriendPanelData>(app, z + "/im/friends/newFriend", "UI_NewFriendPanel");
        Data<UI_ImportantNoticePanelData>(app, z + "/im/importantNotice", "UI_ImportantNoticePanel");

        var info = Data<UI_AvatarInfoPanelData>(app, z + "/avatar/info?id=" + friend.Id + "&showTip=1", "UI_AvatarInfoPanel");
        // showTip=1 carries through, and a link always forces the info to refresh.
        Assert.Equal((friend.Id, 1, true), (info.userId, info.showTip, info.forceUpdate));
        var face = Data<UI_AvatarEditFacePanelData>(app, z + "/avatar/info/pinchFace?itsCategoryId=3&itsItemId=5&makeupFlag=1", "UI_AvatarEditFacePanel");
        Assert.Equal((3L, 5L, true, true), (face.itsCategoryId, face.itsItemId, face.makeupFlag, face.fromSchema));
        var body = Data<UI_AvatarEditBodyPanelData>(app, z + "/avatar/info/reloading?itsItemId=6", "UI_AvatarEditBodyPanel");
        Assert.Equal((6L, true), (body.itsItemId, body.fromSchema));

        Assert.Equal(4, Data<UI_TakePhotoSceneListPanelData>(app, z + "/avatar/takeSceneList?itsCategoryId=4", "UI_TakePhotoSceneListPanel").itsCategoryId);
        var scene = Data<UI_TakePhotoScenePanelData>(app, z + "/avatar/takePhotoScene?sceneId=12&userId=" + friend.Id + "&type=1", "UI_TakePhotoScenePanel");
        Assert.Equal((12L, friend.Id, (TakePhotoType)1), (scene.id, scene.userId, scene.type));
        var room = Data<UI_TakePhotoRoomPanelData>(app, z + "/avatar/takePhotoRoom?sceneId=12&roomId=0&userId=" + friend.Id + "&iconUrl=x", "UI_TakePhotoRoomPanel");
        // roomId=0 means the link creates a room; any other id, as in the next link, joins that
        // room.
        Assert.Equal((12L, RoomState.Create), (room.id, room.state));
        var joined = Data<UI_TakePhotoRoomPanelData>(app, z + "/avatar/takePhotoRoom?sceneId=12&roomId=9&userId=" + friend.Id + "&iconUrl=x", "UI_TakePhotoRoomPanel");
        Assert.Equal((9L, RoomState.Join), (joined.roomId, joined.state));

        Assert.Equal(8, Data<UI_HomeCategoryListPanelData>(app, z + "/home/gamelist?itsItemId=8", "UI_HomeCategoryListPanel").itsItemId);
        Data<UI_CommonDailyTaskPanelData>(app, z + "/task/dailyTask", "UI_CommonDailyTaskPanel");
        // A plain https link opens in the web view panel with that exact address.
        Assert.Equal("https://docs.example/a.html", Data<UI_WebViewPanelData>(app, "https://docs.example/a.html", "UI_WebViewPanel").Uri);
    }

    [Fact]
    public void SchemesOutsideTheTableGoToTheHallOrNowhere()
    {
        using var app = new TestApp();
        // An unknown path under the app's scheme still opens the hall.
        Assert.Equal(UI_IMFrameworkPanelData.IM_FW_Page.Hall, Data<UI_IMFrameworkPanelData>(app, "zenraro://activity/no/such/page", "UI_IMFrameworkPanel").defaultPage);

        // another scheme name (the old game links), a card link without its id and no link at all give no page
        var calls = 0;
        foreach (var s in new[] { "jcnyoyo://activity/game?roomId=1&groupId=0&gId=2&gameType=1", "zenraro://activity/avatar/info", "not a link", "ftp://example/x" })
        {
            // None of these links reaches the callback, so calls stays 0.
            new SchemeConfig().GetUiDataByScheme(s, (p, d) => calls++);
        }
        Assert.Equal(0, calls);
        Assert.False(SchemeConfig.IsGameScheme("jcnyoyo://activity/game?gId=2"));
        // A link built by FetchGameScheme is accepted as a game link, unlike the other scheme name
        // above.
        Assert.True(SchemeConfig.IsGameScheme(APPInit.FetchGameScheme("2", "1", "0", "1")));
    }

    // ------------------------------------------------------------------ V8 my QR code, scanned back

    [Fact]
    public void MyQrCodeScansBackToMyAccount()
    {
        using var app = new TestApp();
        app.ToHall("qr1");
        var me = UserOf(app, "qr1");
        var user = Singleton<BaseModel>.Instance.selfInfo.user;
        // as the hall's menu "my QR code" does
        UIAdapter.JumpToPage(UI_QRCodePanel.NAME, true, new UI_QRCodePanelData
        {
            imId = user.imId, userId = Singleton<BaseModel>.Instance.userId, nickName = user.nickName, planetNo = user.planetNo,
        });
        var panel = Assert.IsType<UI_QRCodePanel>(Page);
        // The panel draws the QR code into a Texture2D, which the reader below decodes.
        var texture = Assert.IsType<Texture2D>(panel.QRCode.texture);

        // the scanner's reader over the pixels, then the user it names, as UI_WebCamPanel does
        var reader = new ZXing.BarcodeReader();
        // Restricting the reader to QR codes keeps it from trying other barcode formats.
        reader.Options.PossibleFormats = new List<ZXing.BarcodeFormat> { ZXing.BarcodeFormat.QR_CODE };
        var result = reader.Decode(texture.GetPixels32(), texture.width, texture.height);
        Assert.NotNull(result);
        // The code holds the user's IM id, and fetching by that id returns the same account.
        Assert.Equal(me.ImId, result.Text);
        Assert.Equal(me.Id, FetchUser(app, result.Text).id);
        // The ID text shows the planet number.
        Assert.Equal(me.PlanetNo.ToString(), panel.IDText.text);
    }

    // ------------------------------------------------------------------ F9 a business card to a chat

    [Fact]
    public void BusinessCardIsSentToTheChosenUser()
    {
        using var app = new TestApp();
        var me = app.MakeUser("card1");
        var to = app.MakeUser("card2");
        var shown = app.MakeUser("card3");
        // Friendships are mutual: each of the three users and me are added to each other's lists.
        lock (app.Server.State)
            foreach (var f in new[] { to, shown, app.MakeUser("card4") })
            {
                me.Friends.Add(f.Id);
                f.Friends.Add(me.Id);
            }
        // The peer receives the IM messages sent to `to`, so the card's delivery can be checked.
        var peer = new ImPeer(app, to);
        app.ToHall("card1");
        var shownVo = FetchUser(app, shown.ImId);
        // the hall fetches the friend list, which this new device has not cached
        app.RunUntil(() => Singleton<FriendModel>.Instance.FriendNumber == 3);

        // shown's page recommends shown: the chat chooser, its new chat button, the friend chooser
        // listing every friend under the letter; to is chosen and the dialog's send taken
        UIAdapter.JumpToPage(UI_ChooseChatPanel.NAME, uiData: new UI_ChooseChatPanelData { UserInfo = shownVo });
        app.RunUntil(() => Page is UI_ChooseChatPanel);
        Assert.Empty(Page.GetComponentsInChildren<FriendsItem>());   // no chat yet, and the row template is not a row
        Assert.True(PointerInput.Click(((UI_ChooseChatPanel)Page).CreateChatSession.gameObject));
        app.RunUntil(() => Page is UI_ChooseFriendPanel);
        var rows = ((UI_ChooseFriendPanel)Page).friendListScroller;
        // The friend chooser fills asynchronously; all three friends must appear as rows.
        app.RunUntil(() => rows.GetComponentsInChildren<FriendsItem>().Length == 3);
        Assert.Single(rows.GetComponentsInChildren<FriendsCharLabel>());
        // The row is chosen by nickname, and the send dialog's button then sends the card.
        Assert.True(PointerInput.Click(rows.GetComponentsInChildren<FriendsItem>().Single(r => r.NickName.text == to.NickName).gameObject));
        Assert.True(PointerInput.Click(UnityEngine.Object.FindObjectOfType<SendAlertElement>().SendBtn.gameObject));

        // The card arrives as a custom message, and its chat type sits in the JSON string
        // serverExt.
        var e = app.PollFor(peer, x => (string)x["type"] == "custom");
        Assert.Equal(me.ImId, (string)e["from"]);
        Assert.Equal("VisitingCard", (string)JObject.Parse((string)e["serverExt"])["ChatType"]);
        Assert.Equal(shown.ImId, (string)e["body"]["content"]["CurFriendIMId"]);
        // The sent card is also kept in the local session list for `to`, naming the shown user.
        var cached = Assert.Single(Singleton<SessionMessageModel>.Instance.GetMessageListWithFriendId(to.ImId));
        Assert.Equal(shown.ImId, ((VisitingCardInfo)cached.CurBaseInfo).CurFriendIMId);
    }

    [Fact]
    public void BusinessCardToSomeoneWhoBlockedMeStaysLocalAndFailed()
    {
        using var app = new TestApp();
        var me = app.MakeUser("card1");
        var to = app.MakeUser("card2");
        var shown = app.MakeUser("card3");
        var peer = new ImPeer(app, to);
        app.LogIn(me.UserSign, im: true);
        lock (app.Server.State)
        {
            // `to` blacklists me on the server, and a system notice tells my app about it.
            to.Blacklist[me.Id] = StubServer.State.Now;
            app.Server.PushSystem(to, me, "TO_BLACKLIST", new JObject { ["userId"] = to.Id });
        }
        // The app must know about the block before the card is sent.
        app.RunUntil(() => Singleton<FriendModel>.Instance.BlackUserListed.Contains(to.Id));
        var toVo = FetchUser(app, to.ImId);
        var shownVo = FetchUser(app, shown.ImId);

        bool sent = false;
        // The dialog is built directly and its send button invoked; the callback fires whatever
        // the outcome.
        SendAlertElement.Create(shownVo, toVo, () => sent = true).SendBtn.onClick.Invoke();
        app.RunUntil(() => sent);

        var card = Assert.Single(Singleton<IMCacheModel>.Instance.GetSessionMsgList(to.ImId));
        Assert.Equal(ChatType.VisitingCard, card.CurType);
        // The card is kept locally but marked as failed.
        Assert.Equal(ChatSendState.Faile, Singleton<IMCacheModel>.Instance.GetMsgSendState(card));
        RunFor(app, 0.5);
        // Half a second later the peer has still received nothing.
        Assert.Empty(peer.Poll());
    }

    // ------------------------------------------------------------------ C7 a game invitation card

    [Fact]
    public void GameInvitationFromChatReachesTheFriendAsAGameCard()
    {
        using var app = new TestApp();
        var friend = app.MakeUser("inv2");
        var peer = new ImPeer(app, friend);
        var hall = app.ToHall("inv1");
        var friendVo = FetchUser(app, friend.ImId);

        // the chat's game tab: the game's icon for this friend; no last room, so the ready page opens
        var icon = UI_IMGameIconElement.Create(hall.transform, new GameConfigData { id = (long)GameId.Gobang, name = "五子棋" }, friendVo, null);
        icon.IconBtn.onClick.Invoke();
        app.RunUntil(() => Page is UI_CommonReadyPanel);
        // play with friends: the friend room is made on the game server, and the friend gets its card
        ((UI_CommonReadyPanel)Page).FriendBtn.onClick.Invoke();
        app.RunUntil(() => Page is UI_GameCommonGroupPanel);

        var e = app.PollFor(peer, x => (string)x["type"] == "custom");
        Assert.Equal("Game", (string)JObject.Parse((string)e["serverExt"])["ChatType"]);
        Assert.Equal((int)GameId.Gobang, (int)e["body"]["content"]["CurGameId"]);
        var groupId = (long)e["body"]["content"]["CurGroupId"];
        Assert.True(groupId > 0);
        // The card's group id is the room the app now sits in, and that room exists on the server.
        Assert.Equal(Singleton<BaseModel>.Instance.groupId, groupId);
        lock (app.Server.State) Assert.True(app.Server.State.GameRooms.ContainsKey(groupId));

        // the room's invite button: the share sheet's in-app friend row sends that friend the room's game card
        Singleton<FriendModel>.Instance.friendsList = new List<UserVO> { friendVo };
        // The invite button needs the room's info, so the test waits until it has arrived.
        app.RunUntil(() => Page is UI_GameCommonGroupPanel group && group.mData.RoomInfo != null);
        Assert.True(PointerInput.Click(((UI_GameCommonGroupPanel)Page).FriendBtn.gameObject));
        FriendsItem row = null;
        // The row is assigned inside the condition, so it is ready once the share sheet shows a
        // friend row.
        app.RunUntil(() => (row = UnityEngine.Object.FindObjectOfType<UI_CommonSharePannel>()?.GetComponentInChildren<FriendsItem>()) != null);
        Assert.True(PointerInput.Click(row.gameObject));
        e = app.PollFor(peer, x => (string)x["type"] == "custom");
        Assert.Equal("Game", (string)JObject.Parse((string)e["serverExt"])["ChatType"]);
        Assert.Equal(groupId, (long)e["body"]["content"]["CurGroupId"]);
    }

    // ------------------------------------------------------------------ C9 opening a game card in chat

    static UI_IMChatElement GameCard(TestApp app, StubServer.User from, long roomId)
    {
        // Builds a Gobang game card in chat from `from`, pointing at the given room, and attaches
        // it to the current page.
        var chat = MonoSingleton<NetDataLogin>.Instance.CreateChatData(from.ImId, ChatType.Game);
        var game = (GameInfo)chat.CurBaseInfo;
        game.CurGameId = (int)GameId.Gobang;
        game.CurRoomId = roomId;
        game.CurGameType = 2;
        chat.CurBaseInfo.imId = from.ImId;
        var element = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefab/IM/UI_IMChatElement"), Page.transform).GetComponent<UI_IMChatElement>();
        // Init needs the sender as a UserVO, so the sender is fetched first.
        element.Init(new ChatItemInfo(chat), FetchUser(app, from.ImId));
        return element;
    }

    [Fact]
    public void OpeningAGameCardInChatJoinsItsRoom()
    {
        using var app = new TestApp();
        var friend = app.MakeUser("host1");
        app.ToHall("guest1");
        // Room 6006 is open on the server with one player, so the card can join it.
        lock (app.Server.State) app.Server.State.GameRooms[6006] = new StubServer.GameRoomRef { GameId = 2, RoomId = 6006, Players = 1 };

        GameCard(app, friend, 6006).GameBgBtn.onClick.Invoke();

        app.RunUntil(() => Page is UI_CommonReadyPanel);
        // Joining copies the card's room and game into BaseModel before the ready page shows.
        Assert.Equal(6006, Singleton<BaseModel>.Instance.roomId);
        Assert.Equal((int)GameId.Gobang, Singleton<BaseModel>.Instance.gameId);
    }

    [Fact]
    public void GameCardOfAClosedRoomIsMarkedOver()
    {
        using var app = new TestApp();
        var friend = app.MakeUser("host1");
        var hall = app.ToHall("guest1");

        // Room 6007 is not on the server, so opening the card finds it closed.
        var card = GameCard(app, friend, 6007);
        card.GameBgBtn.onClick.Invoke();

        var info = (GameInfo)card.ChatItem.CurChatData.CurBaseInfo;
        // The card's game info changes to Over, and the page does not move away from the hall.
        app.RunUntil(() => info.CurState == GameState.Over);
        Assert.Same(hall, Page);
    }

    // ------------------------------------------------------------------ B8 the web page panel

    [Fact]
    public void TermsOnTheLoginPageOpenInTheWebView()
    {
        using var app = new TestApp();
        var login = app.ToLoginPage();

        Assert.True(PointerInput.Click(login.UseITermsButton.gameObject));

        var panel = Assert.IsType<UI_WebViewPanel>(Page);
        var view = panel.GetComponent<UniWebView>();
        // The terms link is the only page loaded, and its address carries a v= query.
        Assert.StartsWith("https://docs.example/doc-server.html?v=", Assert.Single(view.LoadedUrls));
        Assert.True(view.IsShowing);

        // a link of the app's own scheme in the page closes the web page and jumps by it
        view.Load("zenraro://activity/home/gamelist?itsItemId=3");
        app.RunUntil(() => Page is UI_HomeCategoryListPanel);
        Assert.Null(panel.GetComponent<UniWebView>());
    }

    /// <summary>
    /// The header's back handler is private, so it is called through reflection.
    /// </summary>
    static void HeaderBack(UIPanel panel) =>
        panel.GetType().GetMethod("OnBackBtnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, null);

    [Fact]
    public void WebViewBackGoesBackThroughItsPagesBeforeLeaving()
    {
        using var app = new TestApp();
        var login = app.ToLoginPage();
        Assert.True(PointerInput.Click(login.UseIProtocolButton.gameObject));
        var panel = Assert.IsType<UI_WebViewPanel>(Page);
        var view = panel.GetComponent<UniWebView>();
        view.Load("https://docs.example/doc-more.html");
        // After a second page has loaded, the view can go back.
        app.RunUntil(() => view.CanGoBack);

        // The first back returns to the previous web page and keeps the panel open.
        HeaderBack(panel);
        Assert.Same(panel, Page);
        Assert.False(view.CanGoBack);

        // The second back, with no history left, leaves for the login page.
        HeaderBack(panel);
        Assert.Same(login, Page);
    }

    // ------------------------------------------------------------------ R2 the old task list

    [Fact]
    public void OldTaskListListsTasksAndPaysTheCompletedOnes()
    {
        using var app = new TestApp();
        var me = app.MakeUser("task1");
        app.LogIn(me.UserSign);
        var tasks = Singleton<TaskModel>.Instance;

        TaskList list = null;
        tasks.fetchUserTask(x => list = x);
        app.RunUntil(() => list != null);
        Assert.NotEmpty(list.list);
        var first = list.list[0];

        var statuses = new List<TaskStatus>();
        MsgMgr.EventListenerDelegate onDone = m => statuses.Add((TaskStatus)m.Params[0]);
        MsgMgr.AddListener(UIEventID.TaskCompleted, onDone);
        // Before any task is done, the completion check reports Empty through the TaskCompleted
        // event.
        tasks.fetchCompletedUserTask();
        app.RunUntil(() => statuses.Count == 1);
        Assert.Equal(TaskStatus.Empty, statuses[0]);

        // Marking the first task done on the server, with the value 100, makes the next check
        // report Completed.
        lock (app.Server.State) me.TaskDone[first.taskId] = 100;
        tasks.fetchCompletedUserTask();
        app.RunUntil(() => statuses.Count == 2);
        Assert.Equal(TaskStatus.Completed, statuses[1]);
        MsgMgr.RemoveListener(UIEventID.TaskCompleted, onDone);

        TaskCompletedValue paid = null;
        // Claiming the completed task pays a positive amount of coins.
        tasks.updateCompletedUserTask(first.taskId, x => paid = x);
        app.RunUntil(() => paid != null);
        Assert.True(paid.coin > 0);
    }

    // ------------------------------------------------------------------ R3 the task-done toast

    [Fact]
    public void TaskDoneNoticeFromTheServerShowsAToastOverTheHall()
    {
        using var app = new TestApp();
        var hall = app.ToHall("toast1");
        var me = UserOf(app, "toast1");
        lock (app.Server.State)
        {
            // The server pushes a top-bar notice whose link points at the daily task page.
            app.Server.PushSystem(me, me, "SYS_NOTICE_TOP_BAR", new JObject
            {
                ["noticeId"] = "n1", ["bizType"] = "userCoinTaskFinished", ["schemaUrl"] = "zenraro://activity/task/dailyTask",
                ["showStrategy"] = "newest", ["showPriority"] = 1, ["showDurationMs"] = 3000, ["showIntervalMs"] = 1000, ["showDelayMs"] = 0,
                ["sendTimestamp"] = StubServer.State.Now, ["expireTimestamp"] = StubServer.State.Now + 60000,
                ["iconUrl"] = "", ["iconLocation"] = "", ["title"] = "任务完成", ["content"] = "完成每日任务 +10 金币",
            });
        }

        // NotificationCenter's poll shows it over the hall
        app.RunUntil(() => hall.GetComponentInChildren<UI_TaskDoneNotificationElement>() != null, 8);
        var toast = hall.GetComponentInChildren<UI_TaskDoneNotificationElement>();
        Assert.Equal("完成每日任务 +10 金币", toast.ContentText.text);
        // Showing the toast removes it from the cache.
        Assert.Null(Singleton<IMCacheModel>.Instance.FetchTopBarNotification());

        // a tap on it goes where its link says
        Assert.True(PointerInput.Click(toast.gameObject));
        app.RunUntil(() => Page is UI_CommonDailyTaskPanel);
        // the page's header leads back to the hall
        Assert.True(PointerInput.Click(UnityEngine.Object.FindObjectOfType<CommonHeader>().BackBtn.gameObject));
        app.RunUntil(() => Page is UI_IMFrameworkPanel);
    }

    /// <summary>
    /// Builds a top-bar notice that expires expireIn milliseconds after now; a negative value gives
    /// one that has already expired.
    /// </summary>
    static TopBarNotification Notice(string id, int priority, long expireIn) => new TopBarNotification
    {
        noticeId = id, type = "SYS_NOTICE_TOP_BAR", bizType = "userCoinTaskFinished", showPriority = priority, showDurationMs = 3000,
        sendTimestamp = StubServer.State.Now, expireTimestamp = StubServer.State.Now + expireIn, content = id,
        allowShowScenes = new List<string>(), notAllowShowScenes = new List<string>(),
    };

    [Fact]
    public void TopBarNoticesGoByPriorityOnlyOverTheHallAndExpiredOnesAreDropped()
    {
        using var app = new TestApp();
        var hall = app.ToHall("toast1");
        var cache = Singleton<IMCacheModel>.Instance;
        var center = MonoSingleton<NotificationCenter>.Instance;

        // The expired notice has the highest priority but is dropped; of the live ones, priority 3
        // beats 1.
        cache.InsertNotification(Notice("expired", 9, -1000));
        cache.InsertNotification(Notice("low", 1, 60000));
        cache.InsertNotification(Notice("high", 3, 60000));
        Assert.True(center.HandlerTopBarNotification());
        Assert.Equal("high", hall.GetComponentInChildren<UI_TaskDoneNotificationElement>().ContentText.text);
        // The lower-priority notice stays cached for later.
        Assert.Equal("low", cache.FetchTopBarNotification().noticeId);

        // over another page nothing is shown and the notice waits
        UIAdapter.JumpToPage("UI_CommonDailyTaskPanel", true, new UI_CommonDailyTaskPanelData());
        // Over any page other than the hall, no notice is shown and the waiting one stays cached.
        Assert.False(center.HandlerTopBarNotification());
        Assert.Equal("low", cache.FetchTopBarNotification().noticeId);
    }
}
