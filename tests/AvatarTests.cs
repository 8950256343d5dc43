using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The avatar page's jobs from the start: login, the hall's avatar button, the page built on the
// avatar art placeholders (Resources/Prefab/Avatar, Resources/Animator/Avatar).
public class AvatarTests
{
    static UIPanel Page => UIAdapter.Instance.CurrentPage;

    // A first start, an account login with the figure made, the hall's avatar button: the own avatar page.
    static UI_AvatarInfoPanel OpenOwnPage(TestApp app, string sign)
    {
        Assert.True(PointerInput.Click(app.ToHall(sign).AvatarBtn.gameObject));
        app.RunUntil(() => Page is UI_AvatarInfoPanel panel && panel.NickNameText.text != "");
        return (UI_AvatarInfoPanel)Page;
    }

    // V1: the page builds the figure, asks for the home page and shows the user's name, coins and
    // level; the header's back returns to the hall.
    [Fact]
    public void OwnAvatarPageShowsNameCoinsAndLevelAndBackReturnsToTheHall()
    {
        using var app = new TestApp();
        var page = OpenOwnPage(app, "avatarv1");
        var me = app.Server.State.Users.Single(u => u.UserSign == "avatarv1");
        Assert.Equal(me.NickName, page.NickNameText.text);
        Assert.Equal("1000", page.CoinElement.GetComponent<UI_AvatarCoinElement>().TopCoinText.text);
        Assert.Equal("Lv 1", page.LevelText1.text);
        Assert.NotNull(Avatar.AvCharacterCompany.Instance.CharacterStage.Find("My"));
        // none of another user's buttons on one's own page
        Assert.DoesNotContain(new[] { page.AvatarSayHiButton, page.AvatarAddFriendButton, page.AvatarSendMsgButton, page.AvatarOtherFriendsButton },
            b => b.gameObject.activeInHierarchy);

        Assert.True(PointerInput.Click(Object.FindObjectOfType<CommonHeader>().BackBtn.gameObject));
        app.RunUntil(() => Page is UI_IMFrameworkPanel);

        // the phone's back key on the hall moves the app to the background
        bool toBack = false;
        Application.logMessageReceived += (text, stack, type) => toBack |= text.Contains("moveTaskToBack");
        StandIn.PressKey(KeyCode.Escape);
        app.RunUntil(() => toBack);
    }

    // V2: the face editor opens with its header; the face width slider category lists its entry and
    // moving it changes the pinch setting; an eyebrow of the face parts and, on the makeup side, a
    // blusher: each texture is downloaded and worn; the save: the capture clip's events take both
    // pictures and api/pinchFigure carries them, the eyebrow, the blusher and the setting; the editor
    // goes back to the page.
    [Fact]
    public void FaceEditorChangesAnItemAndSavesTheFigureWithBothPictures()
    {
        using var app = new TestApp();
        var page = OpenOwnPage(app, "avatarv2");
        // opened, left by the header's back (the page stays beneath, hidden) and opened anew: the host's paths reach the new page
        Assert.True(PointerInput.Click(page.AvatarFaceEditButton.gameObject));
        app.RunUntil(() => Page is UI_AvatarEditFacePanel && Object.FindObjectsOfType<CommonHeader>().Length == 1);
        Assert.Equal("ok", Program.Run("click UIRoot/FixedRoot/Headers/CommonHeader(Clone)/BackBtn/BackBtn"));
        app.RunUntil(() => Page == page);
        Assert.True(PointerInput.Click(page.AvatarFaceEditButton.gameObject));
        UI_AvatarCategoryItem Category(string name) => Page.GetComponentsInChildren<UI_AvatarCategoryItem>().FirstOrDefault(c => c.Name.text == name);
        app.RunUntil(() => Page is UI_AvatarEditFacePanel && Category("脸宽") != null);
        var face = (UI_AvatarEditFacePanel)Page;
        // the editor's own header (AvatarEditHeader) in place of the page's
        app.RunUntil(() => Object.FindObjectsOfType<CommonHeader>().Length == 1);

        Assert.True(PointerInput.Click(Category("脸宽").AvatarCategoryItem.gameObject));
        app.RunUntil(() => face.GetComponentsInChildren<UI_AvatarSliderItem>().Any(i => i.isActiveAndEnabled));
        Assert.Equal("faceWidth", face.GetComponentsInChildren<UI_AvatarSliderItem>().Single(i => i.isActiveAndEnabled).GetData().NetData.key);
        var scroll = face.GetComponentInChildren<UI_AvatarScrollElement>();
        // the host's finger: down, 60 of -100..100 (the entry's -0.01..0.01 gives 0.006), up
        Assert.Equal("ok", Program.Run("slider UIRoot/Interactive/UI_AvatarEditFacePanel/ScrollElement/ScrollElement/AvatarMiddleSlider/AvatarMiddleSlider/LeftSlider/LeftSlider/Slider/LeftSlider (UI_AvatarSlider) 60"));

        UI_AvatarFaceItem Item(long id) => face.GetComponentsInChildren<UI_AvatarFaceItem>().FirstOrDefault(i => i.isActiveAndEnabled && i.Data?.netData?.id == id);
        Assert.True(PointerInput.Click(Category("眉毛").AvatarCategoryItem.gameObject));
        app.RunUntil(() => Item(101) != null);
        Assert.True(PointerInput.Click(Item(101).FaceItemBg.gameObject));
        app.RunUntil(() => Item(101).Data.filePath != null);
        Assert.True(PointerInput.Click(scroll.AvatarSwitchButton.gameObject));
        app.RunUntil(() => Item(501) != null);
        Assert.True(PointerInput.Click(Item(501).FaceItemBg.gameObject));
        app.RunUntil(() => Item(501).Data.filePath != null);
        for (int i = 0; i < 30; i++) StandIn.RunFrame(1f / 60f);

        var me = app.Server.State.Users.Single(u => u.UserSign == "avatarv2");
        Assert.True(PointerInput.Click(face.FaceSaveButton.gameObject));
        app.RunUntil(() => { lock (app.Server.State) return me.Figure.Value<string>("halfBodyImg") != ""; });
        lock (app.Server.State)
        {
            Assert.StartsWith(app.Server.HttpUrl, me.Figure.Value<string>("fullBodyImg"));
            Assert.StartsWith(app.Server.HttpUrl, me.Figure.Value<string>("halfBodyImg"));
            Assert.Equal(new long[] { 101, 501 }, me.Figure["makeup"].Select(m => (long)m["id"]).OrderBy(id => id));
            Assert.Contains("{\"k\":\"faceWidth\",\"b\":0.006,", me.Figure.Value<string>("materialSetting"));
        }
        Assert.IsType<UI_AvatarInfoPanel>(Page);
    }

    // A8: the header's More on the own page opens the settings page (V4: its name edit, no blacklist toggle); its bottom button logs out
    // (the server ends the session) and the login page shows.
    [Fact]
    public void MoreOpensTheSettingsPageAndItsLogOutReturnsToTheLoginPage()
    {
        using var app = new TestApp();
        OpenOwnPage(app, "avatara8");
        Assert.True(PointerInput.Click(Object.FindObjectOfType<CommonHeader>().MoreButton.gameObject));
        app.RunUntil(() => Page is UI_AvatarSettingPanel);

        // V4: the name field opens with the current name, and Save without typing keeps it
        var settings = (UI_AvatarSettingPanel)Page;
        Assert.False(settings.AddToBlackToggle.gameObject.activeInHierarchy);
        string name = settings.NickName.text;
        Assert.True(PointerInput.Click(settings.EditButton.gameObject));
        Assert.Equal(name, settings.EditInputField.text);
        Assert.True(PointerInput.Click(settings.SaveButton.gameObject));
        app.RunUntil(() => settings.EditButton.gameObject.activeSelf);
        Assert.Equal(name, settings.NickName.text);

        Assert.True(PointerInput.Click(((UI_AvatarSettingPanel)Page).BottomButton.gameObject));
        app.RunUntil(() => Page is UI_LoginPanel);
        lock (app.Server.State) Assert.DoesNotContain(app.Server.State.Sessions.Values, s => s.User?.UserSign == "avatara8");
    }

    // V3: the body editor opens with save and no buy button: an outfit dearer than the coins held opens the coin tip; one the coins
    // cover is worn (its items on the figure), bought from the buy popup (the server takes the coins)
    // and saved: api/pinchFigure reaches the server with the outfit and its items; the save button and
    // the back key leave it.
    [Fact]
    public void BodyEditorRefusesAnOutfitBeyondTheCoinsBuysOneAndSavesIt()
    {
        using var app = new TestApp();
        var page = OpenOwnPage(app, "avatarv3");
        Assert.True(PointerInput.Click(page.AvatarClothEditButton.gameObject));
        UI_AvatarClothItem Item(long id) => Object.FindObjectsOfType<UI_AvatarClothItem>().FirstOrDefault(i => i.GetData()?.materialGroupData.id == id);
        app.RunUntil(() => Page is UI_AvatarEditBodyPanel && Item(101) != null && Item(102) != null);
        var body = (UI_AvatarEditBodyPanel)Page;
        Assert.False(body.BuyInfoElement.gameObject.activeInHierarchy);
        Assert.False(body.BuyElement.gameObject.activeInHierarchy || body.BuyInfoBuyButton.gameObject.activeInHierarchy);
        Assert.True(body.ClothSaveButton.gameObject.activeInHierarchy);

        Assert.True(PointerInput.Click(Item(102).Bg.gameObject));
        app.RunUntil(() => body.ShowBuyInfoButton.gameObject.activeInHierarchy);
        Assert.True(PointerInput.Click(body.ShowBuyInfoButton.gameObject));
        Assert.True(body.CoinTipElement.gameObject.activeInHierarchy);
        Assert.False(body.BuyInfoElement.gameObject.activeInHierarchy);

        Assert.True(PointerInput.Click(Item(101).Bg.gameObject));
        app.RunUntil(() => body.ShowBuyInfoButton.gameObject.activeInHierarchy && Object.FindObjectsOfType<Avatar.AvatarCharacterControl>()
            .Any(c => c.GetClothesList()?.Select(p => p.Id).OrderBy(id => id).SequenceEqual(new long[] { 10101, 10102, 10103 }) == true));
        Assert.True(PointerInput.Click(body.ShowBuyInfoButton.gameObject));
        var buy = body.BuyInfoElement.GetComponent<UI_AvatarBuyInfoElement>();
        Assert.True(buy.isActiveAndEnabled);
        var me = app.Server.State.Users.Single(u => u.UserSign == "avatarv3");
        Assert.True(PointerInput.Click(buy.BuyInfoBuyButton.gameObject));
        app.RunUntil(() => { lock (app.Server.State) return me.Figure.Value<string>("halfBodyImg") != ""; });
        lock (app.Server.State)
        {
            Assert.Equal(700, me.Coins);
            Assert.Contains(101L, me.BoughtGroups);
            Assert.Equal(101, me.Figure.Value<long>("groupId"));
            Assert.Equal(new long[] { 10101, 10102, 10103 }, me.Figure["materialList"].Select(m => (long)m["id"]));
        }

        // saved, the editor is left for the avatar page; opened again, the back key leaves it too
        Assert.True(PointerInput.Click(body.ClothSaveButton.gameObject));
        app.RunUntil(() => Page is UI_AvatarInfoPanel);
        Assert.True(PointerInput.Click(page.AvatarClothEditButton.gameObject));
        app.RunUntil(() => Page is UI_AvatarEditBodyPanel);
        StandIn.PressKey(KeyCode.Escape);
        app.RunUntil(() => Page is UI_AvatarInfoPanel);
    }

    // V1/V6: another user's page (as a recommended user's row opens it) shows that user's name and
    // figure; its settings block and unblock that user; its friends button opens that user's friend list.
    [Fact]
    public void AnotherUsersPageShowsThatUserAndTheirFriends()
    {
        using var app = new TestApp();
        var other = app.MakeUser("avatarother");
        var friend = app.MakeUser("avatarfriend");
        lock (app.Server.State)
        {
            other.NickName = "星星";
            other.Friends.Add(friend.Id);
            friend.Friends.Add(other.Id);
        }
        OpenOwnPage(app, "avatarv1b");
        UIAdapter.JumpToPage("UI_AvatarInfoPanel", true, new UI_AvatarInfoPanelData { userId = other.Id });
        app.RunUntil(() => Page is UI_AvatarInfoPanel panel && panel.NickNameText.text == "星星");
        Assert.NotNull(Avatar.AvCharacterCompany.Instance.CharacterStage.Find(other.Id + "_user"));
        // no coin widget, and the add-friend tip only once 拍照合影 is tapped (not a friend)
        var page = (UI_AvatarInfoPanel)Page;
        Assert.False(page.CoinElement.gameObject.activeInHierarchy || page.AddFriendTip.gameObject.activeInHierarchy);
        Assert.True(PointerInput.Click(page.PhotoTogether.gameObject));
        Assert.True(page.AddFriendTip.gameObject.activeInHierarchy);

        // V4: the header's More opens that user's settings, whose blacklist toggle blocks (after the confirm) and unblocks
        var me = app.Server.State.Users.Single(u => u.UserSign == "avatarv1b");
        Assert.True(PointerInput.Click(Object.FindObjectOfType<CommonHeader>().MoreButton.gameObject));
        app.RunUntil(() => Page is UI_AvatarSettingPanel);
        var settings = (UI_AvatarSettingPanel)Page;
        Assert.True(PointerInput.Click(settings.ToggleCtrol.gameObject));
        Assert.True(PointerInput.Click(Object.FindObjectOfType<UI_CommonAlert>().RightButton.gameObject));
        app.RunUntil(() => settings.AddToBlackToggle.isOn);
        lock (app.Server.State) Assert.True(me.Blacklist.ContainsKey(other.Id));
        Assert.True(PointerInput.Click(settings.ToggleCtrol.gameObject));
        app.RunUntil(() => !settings.AddToBlackToggle.isOn);
        lock (app.Server.State) Assert.Empty(me.Blacklist);
        StandIn.PressKey(KeyCode.Escape);
        app.RunUntil(() => Page == page);

        Assert.True(PointerInput.Click(page.AvatarOtherFriendsButton.gameObject));
        app.RunUntil(() => Page is UI_OtherFriendListPanel);
        var row = Object.FindObjectsOfType<UI_InterestElement>().Single(e => e.isActiveAndEnabled);
        Assert.Equal(friend.NickName, row.NickName.text);
        Assert.True(PointerInput.Click(row.gameObject));
        app.RunUntil(() => Page is UI_AvatarInfoPanel panel && panel.NickNameText.text == friend.NickName);

        // the pages are closed (as on the way to the hall): the list hands its rows back as it goes
        var errors = TestApp.Exceptions();
        UIAdapter.Dispose();
        app.RunUntil(() => Object.FindObjectOfType<UI_OtherFriendListPanel>() == null);
        Assert.Empty(errors);
    }

    // V7: the page's share button takes the avatar's picture, composes the card on the
    // ScreenShotCanvas and opens the share panel with it; WeChat gets the card from the phone.
    [Fact]
    public void ShareButtonMakesTheCardAndTheSharePanelSendsItToThePhone()
    {
        using var app = new TestApp();
        var calls = TestApp.PhoneCalls();
        var page = OpenOwnPage(app, "avatarv7");
        Assert.True(PointerInput.Click(page.AvatarShareButton[0].gameObject));
        app.RunUntil(() => Object.FindObjectOfType<UI_CommonSharePannel>() != null);
        var share = Object.FindObjectOfType<UI_CommonSharePannel>();
        // it opens on its channels alone and closes by sliding them down
        Assert.False(share.Loading.gameObject.activeInHierarchy || share.ShareFileArea.gameObject.activeInHierarchy);
        app.RunUntil(() => share.DialogArea.localPosition.y == 0);
        var y = share.ShareFriendButton.transform.position.y;
        Assert.True(PointerInput.Click(share.CloseButton.gameObject));
        app.RunUntil(() => share.ShareFriendButton.transform.position.y < y - 50);
        app.RunUntil(() => share == null);
        Assert.True(PointerInput.Click(page.AvatarShareButton[0].gameObject));
        app.RunUntil(() => (share = Object.FindObjectOfType<UI_CommonSharePannel>()) != null);
        var card = share.mData.shareLocalImgPath;
        Assert.True(System.IO.File.Exists(card));

        Assert.True(PointerInput.Click(share.ShareFriendButton.gameObject));
        app.RunUntil(() => calls.Any(c => c.Contains("shareImage") && c.Contains(card)));
    }

    // V8: another user's QR code, as their card shows it (UI_QRCodePanel), is held before the
    // phone's camera; the hall menu's scan page reads it and opens that user's page.
    [Fact]
    public void ScanningAUsersQrCodeOpensTheirPage()
    {
        using var app = new TestApp();
        var other = app.MakeUser("avatarqr");
        OpenOwnPage(app, "avatarv8");
        UIAdapter.JumpToPage("UI_QRCodePanel", true, new UI_QRCodePanelData { imId = other.ImId, userId = other.Id, nickName = other.NickName, planetNo = other.PlanetNo }, false, true);
        var code = (Texture2D)((UI_QRCodePanel)Page).QRCode.texture;
        // a photo of it: the code in the middle of a white frame
        var photo = new Texture2D(code.width * 2, code.height * 2);
        photo.SetPixels32(Enumerable.Repeat(new Color32(255, 255, 255, 255), photo.width * photo.height).ToArray());
        photo.SetPixels32(code.width / 2, code.height / 2, code.width, code.height, code.GetPixels32());
        StandIn.CameraImage = System.IO.Path.Combine(StandIn.DataFolder, "qr.png");
        System.IO.File.WriteAllBytes(StandIn.CameraImage, photo.EncodeToPNG());

        StandIn.PressKey(KeyCode.Escape);
        app.RunUntil(() => Page is UI_AvatarInfoPanel);
        StandIn.PressKey(KeyCode.Escape);
        app.RunUntil(() => Page is UI_IMFrameworkPanel);
        var hall = (UI_IMFrameworkPanel)Page;
        Assert.True(PointerInput.Click(hall.QRBtn.gameObject));
        Assert.True(PointerInput.Click(Object.FindObjectOfType<UI_HomePopMenuElement>().ScanQRButton.gameObject));
        app.RunUntil(() => Page is UI_AvatarInfoPanel panel && panel.NickNameText.text == other.NickName);
    }

    // G6: the frame-sync running game: two players in a room over the frame server; as they join,
    // the scene's control makes each player from the PlayerControl template and the low avatar
    // templates, with its avatar and the running animator's action control.
    [Fact]
    public void FrameSyncRunningGameMakesBothPlayers()
    {
        using var app = new TestApp();
        app.Server.Options.NeedGenFace = false;
        app.ToLoginPage();
        app.LoginOnPage("avatarg6");
        app.RunUntil(() => Page is UI_IMFrameworkPanel);
        BaseModel.Instance.gameId = (int)GameId.Running;
        BaseModel.Instance.roomId = 0;
        BaseModel.Instance.gameType = 1;
        var handle = ModelHandle.GetInstance();
        try
        {
            int status = 0;
            var view = new View();
            handle.GetDataObservable().AddObserver(view, new Subscriber<StatusRes>((t, s) => status = t));
            app.RunUntil(() => handle.SendData(NewGameNetCode.CONNECT, new Connect { Token = BaseModel.Instance.norrovelUserId, ConnectType = ConnectType.C1 }));
            app.RunUntil(() => status == 2);
            handle.SendData(NewGameNetCode.MATCH_ROOM_REQUEST, new NorrovelInt32 { Data = BaseModel.Instance.gameId });
            app.RunUntil(() => handle.GetCurrentGameConfig() != null);
            var (_, otherSession) = app.OtherPlayer();
            using var other = new System.Net.Sockets.UdpClient();
            other.Connect("127.0.0.1", app.Server.KcpPort);
            void Put(NewGameNetCode type, Google.Protobuf.IMessage body) => TestApp.SendKcp(other, type, body);
            Put(NewGameNetCode.CONNECT, new Connect { Token = otherSession });
            Put(NewGameNetCode.MATCH_ROOM_REQUEST, new NorrovelInt32 { Data = BaseModel.Instance.gameId });
            Put(NewGameNetCode.PRE_LOADING_FINISH_REQUEST, null);
            // the frame-sync scene (GameDuplicate), whose camera and map root the host makes as it loads; the loading panel
            // downloads the game's packs and tables and enters the ready scene: the running scene UI, then pre-loading done
            bool loaded = false;
            MonoSingleton<LoadSceneHelper>.Instance.Load(SceneName.GameDuplicate, () => loaded = true);
            app.RunUntil(() => loaded);
            Singleton<GameMananger>.Instance.CurrentGameId = (int)GameId.Running;
            AlertExtension.Dialog(UIAdapter.GetUI<UI_LoadingMapPanel>(new UI_LoadingMapPanelData { _GameScenes = GameScenes.ReadyScene }), 1.0f);
            app.RunUntil(() => RuningGameManager.GetInstance().BasePlayerList.Count == 2, 15);
            foreach (var player in RuningGameManager.GetInstance().BasePlayerList)
            {
                Assert.NotNull(player.Model);
                Assert.NotNull(player.GetComponentInChildren<Avatar.AvatarCharacterControl>());
            }
            // each avatar runs the sweep (ClonePlayerModel); a monster's outline (RuningExtend), given twice, goes over its own
            // materials, and restoring after another sweep gives them back
            var fx = RuningGameManager.GetInstance().BasePlayerList[0].GetComponentInChildren<AvatarRunningEffectControl>();
            var skin = fx.GetComponentsInChildren<SkinnedMeshRenderer>(true).First(s => s.name.Contains("skeleton"));
            fx.Outline();
            fx.Outline();
            Assert.Equal(2, skin.sharedMaterials.Length);
            Assert.DoesNotContain("fx_mat", skin.sharedMaterials[0].name);
            fx.YellowToBlue();
            fx.RestoreFromBlue();
            Assert.DoesNotContain("fx_mat", Assert.Single(skin.sharedMaterials).name);
        }
        finally
        {
            handle.GetDataObservable().Clear();
            handle.ClearAndQuit();
        }
    }
}
