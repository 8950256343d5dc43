using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Jobs that rest on the server stand-in: its placeholder downloads, game ends, photo rooms, pushes and operator commands.</summary>
public class ServerJobTests
{
    static UIPanel Page => UIAdapter.Instance.CurrentPage;

    // ------------------------------------------------------------------ G1, G2: quick match, loading, giving up

    [Theory]
    [InlineData(1, "beast")]
    [InlineData(2, "gobang")]
    public void QuickMatchLoadsTheGamePacksAndGivingUpEndsTheGameOnBothSides(int gId, string bundle)
    {
        using var app = new TestApp();
        app.ToHall("player1");
        var (_, otherSession) = app.OtherPlayer();

        // the game's tile link opens the ready panel; its loading page downloads and unpacks the UI packs
        UIAdapter.JumpByScheme(StubServer.Server.GameScheme(gId));
        string Pack(string name) => UIABConfig.GetABPathByName((UIABConfig.ABName)Enum.Parse(typeof(UIABConfig.ABName), name));
        app.RunUntil(() => Page is UI_CommonReadyPanel && Pack(bundle).StartsWith(StandIn.DataFolder) && File.Exists(Pack(bundle)), 15);
        Assert.True(File.Exists(Pack("publicoldgame")));

        // quick match (gobang's ready panel hides the button: its rooms come from friends, so the match is sent as the button would)
        var ready = (UI_CommonReadyPanel)Page;
        if (ready.QuickBtn.gameObject.activeSelf) Assert.True(PointerInput.Click(ready.QuickBtn.gameObject));
        else MonoSingleton<NetMain>.Instance.Hand(() => MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("MATCH_ROOM_REQUEST", "{}")), e => throw new Exception(e));
        bool over = false;
        MsgMgr.EventListenerDelegate onOver = m => over = true;
        MsgMgr.AddListener(UIEventID.GameOver, onOver);
        app.RunUntil(() => BaseModel.Instance.roomId > 0);
        using var other = new RawPlayer(app.Server.GamePort, otherSession);
        other.Send("MATCH_ROOM_REQUEST", new { }, gId, 0);
        Assert.Equal(BaseModel.Instance.roomId, other.Expect("GAME_START")["extend"].Value<long>("roomId"));

        UI_CommonPlayingPanel playing = null;
        app.RunUntil(() => (playing = UnityEngine.Object.FindObjectOfType<UI_CommonPlayingPanel>()) != null);

        // the app gives up: both sides get the end the playing panel opens the rank page on
        MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("GAME_OVER_REQUEST", "{\"result\":2,\"type\":1}"));
        Assert.Equal(1, other.Expect(gId == 1 ? "GAME_OVER" : "GAME_RESULT")["data"].Value<int>("result"));
        app.RunUntil(() => over);
        MsgMgr.RemoveListener(UIEventID.GameOver, onOver);

        // the rank page shows on the playing panel; its close button and the exit dialog's Sure return to the hall
        app.RunUntil(() => playing.GetComponentInChildren<UI_CommonRankPanel>() != null, 15);
        Assert.True(PointerInput.Click(playing.GetComponentInChildren<UI_GameButtonBarElement>().CloseBtn.gameObject));
        UI_GameCommonDialog dialog = null;
        app.RunUntil(() => (dialog = UnityEngine.Object.FindObjectOfType<UI_GameCommonDialog>()) != null);
        Assert.True(PointerInput.Click(dialog.SureButton.gameObject));
        app.RunUntil(() => Page is UI_IMFrameworkPanel);
        Assert.Equal(0, BaseModel.Instance.roomId);

        // a second visit finds the packs on the device: the loading page hands over to the ready panel at once
        var errors = TestApp.Exceptions();
        UIAdapter.JumpByScheme(StubServer.Server.GameScheme(gId));
        app.RunUntil(() => UnityEngine.Object.FindObjectOfType<UI_LoadingMapVerticalPanel>() != null);
        app.RunUntil(() => Page is UI_CommonReadyPanel && UnityEngine.Object.FindObjectOfType<UI_LoadingMapVerticalPanel>() == null);
        Assert.Empty(errors);
    }

    // ------------------------------------------------------------------ C5, C6: gift and action files

    [Fact]
    public void GiftAndActionFilesOfTheServerUnpackAsTheAppOpensThem()
    {
        using var app = new TestApp();
        app.ToHall("assets1");
        bool? cfg = null;
        Singleton<ChatModel>.Instance.FetchGiftAndGameCfg(r => cfg = r);
        app.RunUntil(() => cfg != null);

        // a gift's file is one bundle: the gift panel's check then finds it on the device and may send
        bool done = false;
        2L.CheckAndDownGift("", (p, e) => done = p != null);
        app.RunUntil(() => done);
        var state = Avatar.DownloadPlugin.ResLocalState.Remote;
        2L.CheckGift(x => state = x);
        app.RunUntil(() => state == Avatar.DownloadPlugin.ResLocalState.Local);
        // the receiver's side shows the GameObject the bundle holds; its Spine animation's event ends it
        string gift = null;
        2L.CheckAndDownGift("", (p, e) => gift = p);
        app.RunUntil(() => gift != null);
        MonoSingleton<PlayGiftLogic>.Instance.PlayGift(gift);
        app.RunUntil(() => MonoSingleton<PlayGiftLogic>.Instance.IsLoading() && UIAdapter.Instance.Interactive.Find("gift2(Clone)") != null);
        app.RunUntil(() => !MonoSingleton<PlayGiftLogic>.Instance.IsLoading());

        // a one- and a two-person action (two women too): their config names a body for every gender, so the preview plays them;
        // the body's controller plays on its key and value and the chat captures a frame of it
        var service = new Avatar.AvAssetBundleService();
        foreach (var (id, second) in new[] { (1L, Avatar.AvatarGender.Female), (3L, Avatar.AvatarGender.Male), (3L, Avatar.AvatarGender.Female) })
        {
            string path = null;
            DownLoadDataExtend.CheckAndDownAnim(id, "", (p, e) => path = p);
            app.RunUntil(() => path != null);
            Assert.True(Avatar.ActionPackage.IsSupportAction(path, out bool fileOk, Avatar.AvatarGender.Female, second));
            Assert.True(fileOk);
            var body = id == 1 ? service.CreateActionObject(path) : service.CreateDoubleActionObject(path, Avatar.AvatarGender.Female, second).FirstActionObject;
            Assert.Equal(("action", 1), (body.BodyKey, body.BodyValue));
            Assert.True(body.CaptureFrameNum > 0);
        }
        // the photo scenes read the two-person package's four pairs by name
        string scene = null;
        DownLoadDataExtend.CheckAndDownAnim(3, "", (p, e) => scene = p);
        app.RunUntil(() => scene != null);
        Assert.Equal(new[] { true, true, true, true }, Avatar.ActionConfigData<Avatar.ActionPackage>.FindActionTypes(scene));
    }

    // ------------------------------------------------------------------ A10, A11: operator commands at the start

    [Fact]
    public void ForcedUpdateOfferedByTheOperatorShowsTheUpdateDialog()
    {
        using var app = new TestApp();
        app.Server.Command("update forced 发现新版本");
        app.ToHall("update1");   // the hall runs the upgrade chain where its entry ends

        var dialog = Assert.Single(UnityEngine.Object.FindObjectsOfType<UI_AppUpdateElement>());
        Assert.Equal("发现新版本", dialog.TitleText.text);
        Assert.False(dialog.CloseButton.gameObject.activeSelf);
        Assert.Equal(("开始下载", false), (dialog.DownloadButton.GetComponentInChildren<UnityEngine.UI.Text>().text, dialog.ProgressView.gameObject.activeSelf));
    }

    [Fact]
    public void AccountBlockedByTheOperatorGetsTheBlockedDialog()
    {
        using var app = new TestApp();
        app.Server.Command("block black1");   // before the account's first login
        app.ToLoginPage();
        app.LoginOnPage("black1");
        app.RunUntil(() => Page is UI_AppCommonDialog);
        Assert.True(Singleton<UserModelCtrl>.Instance.IsBlack());
        Assert.Equal("您的账号已被封禁", ((UI_AppCommonDialog)Page).ContentText.text);   // opened with no data: the prefab's text
    }

    // ------------------------------------------------------------------ B7, R3: notices pushed to a user

    [Fact]
    public void NoticesPushedByTheOperatorShowOverTheHallAndInTheChatList()
    {
        using var app = new TestApp();
        app.ToHall("toast1");
        app.Server.Command("notice toast1 topbar 今晚有活动");
        app.RunUntil(() => Page.GetComponentInChildren<UI_TaskDoneNotificationElement>() != null, 8);
        Assert.Equal("今晚有活动", Page.GetComponentInChildren<UI_TaskDoneNotificationElement>().ContentText.text);

        // an important notice: its chat list row shows the text with its sender's nickname (the user it is sent to)
        app.Server.Command("notice toast1 important [NICKNAME]，欢迎");
        Assert.True(PointerInput.Click(((UI_IMFrameworkPanel)Page).ChatToggle.gameObject));
        app.RunUntil(() => UnityEngine.Object.FindObjectsOfType<UI_ChatListElement>().Any(e => e.NickName.text == "重要通知"
            && e.ChatLueText.text == BaseModel.Instance.Self.nickName + "，欢迎"));
    }

    // ------------------------------------------------------------------ B4: a share token on the clipboard

    // The operator's card token copied on the phone: on resume the hall, its entry animation over,
    // shows the planet-sign card, whose 去看看 opens the two-person photo scene with the card's user;
    // the app clears the clipboard, so the next resume on the hall shows none.
    [Fact]
    public void ClipboardShareTokenShowsThePlanetSignCardOnce()
    {
        using var app = new TestApp();
        app.ToHall("sign1");
        var token = app.Server.Command("card sign1 今天运势很好").Split(' ')[2].TrimEnd(':');
        Assert.Equal("ok", Program.Run("native getClipboardText #" + token + "#"));
        Assert.Equal("ok", Program.Run("pause"));
        Assert.Equal("ok", Program.Run("resume"));
        UI_PlanetSignElement card = null;
        app.RunUntil(() => (card = Page.GetComponentInChildren<UI_PlanetSignElement>()) != null, 8);
        Assert.Equal("今天运势很好", card.DescText.text);

        Assert.True(PointerInput.Click(card.Button.gameObject));
        app.RunUntil(() => Page is UI_TakePhotoScenePanel);
        StandIn.PressKey(KeyCode.Escape);
        app.RunUntil(() => Page is UI_IMFrameworkPanel);
        Assert.Equal("ok", Program.Run("pause"));
        Assert.Equal("ok", Program.Run("resume"));
        var until = DateTime.Now.AddSeconds(4);
        app.RunUntil(() => DateTime.Now > until);
        Assert.Null(Page.GetComponentInChildren<UI_PlanetSignElement>());

        // a token pasted with words around it is cleared too, so it shows once as well
        token = app.Server.Command("card sign1 明天也不错").Split(' ')[2].TrimEnd(':');
        Assert.Equal("ok", Program.Run("native getClipboardText 看看 #" + token + "# 吧"));
        Assert.Equal("ok", Program.Run("pause"));
        Assert.Equal("ok", Program.Run("resume"));
        app.RunUntil(() => (card = Page.GetComponentInChildren<UI_PlanetSignElement>()) != null, 8);
        Assert.Equal("明天也不错", card.DescText.text);
        Assert.Equal("", UnityCallOtherPlatform.getClipboardText());
    }

    [Fact]
    public void FinishingACoinTaskPushesTheTaskDoneTopBar()
    {
        using var app = new TestApp();
        app.ToHall("toast2");
        // what the share page sends once a share is made (UI_TakePhotoScenePanel.RecordTaskShare)
        MonoSingleton<NetMain>.Instance.Send("{\"taskKey\": \"share\", \"extData\": \"\", \"itemId\": \"\" }", AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_RECORD_TASK_EVENT,
            (LitJson.JsonData json, int code) => { }, BestHTTP.HTTPMethods.Post, true);
        app.RunUntil(() => Page.GetComponentInChildren<UI_TaskDoneNotificationElement>() != null, 8);
        Assert.Contains("分享一次", Page.GetComponentInChildren<UI_TaskDoneNotificationElement>().ContentText.text);
    }

    // ------------------------------------------------------------------ B1, P2, P3, C9: a scene's music, a photo room from a scene, its join notice

    [Fact]
    public void PhotoRoomMadeFromASceneIsListedWithItsTimeLeftAndItsJoinNoticeOpensIt()
    {
        using var app = new TestApp();
        app.ToHall("host1");

        // the hall's first photo tile opens its scene's page as the user's own
        UI_HomeCategoryItemElement tile = null;
        app.RunUntil(() => (tile = UnityEngine.Object.FindObjectsOfType<UI_HomeCategoryElement>().FirstOrDefault(c => c.TitleText.text == "拍照")
            ?.GetComponentInChildren<UI_HomeCategoryItemElement>()) != null);
        Assert.True(PointerInput.Click(tile.gameObject));
        app.RunUntil(() => Page is UI_TakePhotoScenePanel);
        Assert.Equal((1L, BaseModel.Instance.Self.id), (((UI_TakePhotoScenePanel)Page).mData.id, ((UI_TakePhotoScenePanel)Page).mData.userId));

        // the one-person scene's room button leads to its group scene, where a room is made
        TakePhotoSceneInfo scene = null;
        TakePhotoControl.Instance.FetchTakePhotoSceneInfo(1, x => scene = x);
        app.RunUntil(() => scene != null);
        Assert.True(scene.associatedSceneId > 0);
        // its music, kept on the device as the scene page keeps it
        string music = null;
        Page.StartCoroutine(AudioHelper.DownloadAudio(scene.audioUrl, AudioType.AUDIOQUEUE, true, (p, clip) => music = p));
        app.RunUntil(() => music != null);
        Assert.True(File.Exists(music));
        long roomId = 0;
        TakePhotoControl.Instance.CreateRoom(scene.associatedSceneId, id => roomId = id);
        app.RunUntil(() => roomId != 0);
        MyRoomList mine = null;
        TakePhotoControl.Instance.FetchMyRoomList(x => mine = x);
        app.RunUntil(() => mine != null);
        Assert.InRange(Assert.Single(mine.list).countDownSec, 1, StubServer.Server.RoomSeconds);

        // a second user joins: the owner's notice row names the joiner, and its link opens the room to invite to
        var (guestId, guest) = app.OtherPlayer();
        var body = new JObject { ["roomId"] = roomId, ["clientEnv"] = new JObject { ["jcnuserid"] = guest } };
        new System.Net.Http.HttpClient().PostAsync(app.Server.HttpUrl + "takePhotoScene/joinRoom", new System.Net.Http.StringContent(body.ToString())).Wait();
        app.RunUntil(() => Singleton<IMCacheModel>.Instance.FetchImportNotificationUnreadCount() == 1);
        UIAdapter.JumpToPage("UI_ImportantNoticePanel");
        UI_ImportantNoticeElement row = null;
        app.RunUntil(() => (row = UnityEngine.Object.FindObjectOfType<UI_ImportantNoticeElement>()) != null && row.title.text == $"user{guestId} 加入了你的群拍");
        Assert.True(PointerInput.Click(row.skipButton.gameObject));
        app.RunUntil(() => Page is UI_TakePhotoRoomPanel);
        var room = ((UI_TakePhotoRoomPanel)Page).mData;
        Assert.Equal((scene.associatedSceneId, roomId, RoomState.Invite), (room.id, room.roomId, room.state));
    }

    // ------------------------------------------------------------------ hotfix: a patch served at start

    [Fact]
    public void PatchServedAtStartIsDownloadedAndRunByHotfixControl()
    {
        using var app = new TestApp();
        var market = UnityCallOtherPlatform.GetMarketName();
        // a patch as HotfixTests builds it, zipped as HotTest1Control.Package does
        var build = typeof(HotfixTests).GetMethod("BuildPatch", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        var dir = (string)build.Invoke(null, new object[] { Path.Combine(Application.temporaryCachePath, "patch_src", "hotfix_start"), Application.version });
        var zip = Path.Combine(Application.temporaryCachePath, "hotfix_start.zip");
        ZipFileUtil.CreateZipFromDirectory(dir, zip);
        app.Server.Command("hotfix " + zip);

        app.ToLoginPage();   // the loading page's start config names the patch
        app.RunUntil(() => UnityCallOtherPlatform.GetMarketName() == "market-from-lua");
        UnityEngine.Object.DestroyImmediate(UIAdapter.Instance.gameObject.GetComponent<HotFix.HotfixControl>());
        Assert.Equal(market, UnityCallOtherPlatform.GetMarketName());
    }
}
