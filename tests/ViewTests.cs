using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// Jobs that rest on a prefab's own data (Resources/*.prefab): row templates, toggle groups,
// panel headers, fields left empty, buttons wired to the panel's methods.
public class ViewTests
{
    static UIPanel Page => UIAdapter.Instance.CurrentPage;

    // A friend with a message: the hall's chat tab lists the conversation, the friends tab lists the
    // friend under the letter; the row opens the chat, whose + menu opens the gift tab (a gift given
    // costs its coins) and the game tab, and whose header's More opens the chat settings.
    [Fact]
    public void ChatTabListsConversationAndFriendsAndTheChatOpensItsMenus()
    {
        using var app = new TestApp();
        app.Server.Options.NeedGenFace = false;
        var me = app.MakeUser("view1");
        var (bobId, bobSession) = app.OtherPlayer();
        StubServer.User bob;
        lock (app.Server.State)
        {
            bob = app.Server.State.ById((int)bobId);
            bob.NickName = "bob";
            me.AppliedTo.Add(bob.Id);
        }
        app.ToLoginPage();
        app.LoginOnPage("view1");
        app.RunUntil(() => Page is UI_IMFrameworkPanel);
        var hall = (UI_IMFrameworkPanel)Page;
        // bob asks back: both asked, so they are friends, and the app hears of it
        Post(app, bobSession, "api/friendOperate", new JObject { ["optedUserId"] = me.Id, ["type"] = 2 });
        new ImPeer(app, bob).SendText(me.ImId, "hi");

        Assert.True(PointerInput.Click(hall.ChatToggle.gameObject));
        var friends = hall.Content.GetComponentInChildren<UI_ChatFriendsElement>();
        UI_ChatListElement row = null;
        app.RunUntil(() => (row = Rows<UI_ChatListElement>(friends.chatLisScroller).FirstOrDefault(r => r.NickName.text == "bob")) != null);

        Assert.True(PointerInput.Click(friends.FriendsToggle.gameObject));
        Assert.False(friends.ChatToggle.isOn);
        app.RunUntil(() => Row<FriendsItem>(friends.friendListScroller) != null);
        Assert.Equal("B", Row<FriendsCharLabel>(friends.friendListScroller).GetComponentInChildren<UnityEngine.UI.Text>().text);
        Assert.False(PointerInput.Click(friends.FriendsToggle.gameObject) && !friends.FriendsToggle.isOn);

        // bella becomes a friend and leaves again; the tab shown anew takes its rows from the pool,
        // where a spare friend row comes first: each template's rows have their own identifier
        var (bellaId, bellaSession) = app.OtherPlayer();
        lock (app.Server.State)
        {
            app.Server.State.ById(bellaId).NickName = "bella";
            me.AppliedTo.Add((int)bellaId);
        }
        Post(app, bellaSession, "api/friendOperate", new JObject { ["optedUserId"] = me.Id, ["type"] = 2 });
        app.RunUntil(() => Shown<FriendsItem>(friends).Count() == 2);
        Post(app, bellaSession, "api/friendOperate", new JObject { ["optedUserId"] = me.Id, ["type"] = 5 });
        app.RunUntil(() => Shown<FriendsItem>(friends).Count() == 1);
        Assert.True(PointerInput.Click(hall.HallToggle.gameObject));
        Assert.True(PointerInput.Click(hall.ChatToggle.gameObject));
        Assert.True(PointerInput.Click(friends.FriendsToggle.gameObject));
        for (int i = 0; i < 30; i++) StandIn.RunFrame(1f / 60f);
        Assert.Single(Shown<FriendsCharLabel>(friends));
        Assert.Equal("bob", Shown<FriendsItem>(friends).Single().NickName.text);

        // the local friend search page, opened as the friend choosers open it, lists bob on its
        // first open
        var search = (UI_SearchLocalFriendPanel)UIAdapter.JumpToPage("UI_SearchLocalFriendPanel", true, new UI_SearchLocalFriendPanelData { skipPageNumber = 1 });
        app.RunUntil(() => Row<FriendsItem>(search.FriendListScroller) != null);
        Assert.Single(search.GetComponentsInChildren<FriendsItem>());   // the row template is not a live row
        StandIn.PressKey(KeyCode.Escape);
        app.RunUntil(() => Page is UI_IMFrameworkPanel);

        Assert.True(PointerInput.Click(friends.ChatToggle.gameObject));
        Assert.True(PointerInput.Click(row.gameObject));
        app.RunUntil(() => Page is UI_IMChatPanel);
        var chat = (UI_IMChatPanel)Page;
        app.RunUntil(() => Object.FindObjectOfType<CommonHeader>() != null);
        // a friend's chat: no stranger prompt (add, agree, shield)
        Assert.DoesNotContain(new[] { chat.addFriendBtn, chat.agreeFriendBtn, chat.shieldBtn }, b => b.gameObject.activeInHierarchy);

        Assert.True(PointerInput.Click(chat.AddBtn.gameObject));
        app.RunUntil(() => chat.AnimationElement != null);
        Assert.True(PointerInput.Click(chat.AnimationElement.GiftBtn.gameObject));
        app.RunUntil(() => chat.GifrElement != null);
        Assert.True(PointerInput.Click(chat.AnimationElement.GameBtn.gameObject));
        app.RunUntil(() => chat.GameElemetn != null);

        // a photo picked on the phone shows as an image row (its material sized to the thumbnail),
        // and the gift below is given with it in the chat
        var photo = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "view-photo-" + System.Guid.NewGuid().ToString("N") + ".png");
        System.IO.File.WriteAllBytes(photo, new Texture2D(64, 48).EncodeToPNG());
        chat.SelectPhotoResult(new JArray { new JObject { ["path"] = photo, ["compressPath"] = photo, ["thumbPath"] = photo, ["width"] = 64, ["height"] = 48 } }.ToString());
        app.RunUntil(() => Object.FindObjectsOfType<UI_IMChatElement>().Any(e => e.ChatItem?.CurChatData.CurType == ChatType.Image && e.PictureBtn.gameObject.activeSelf));
        // with no replay button nor gift loading: those are an action's and a gift's
        var imageRow = Object.FindObjectsOfType<UI_IMChatElement>().First(e => e.ChatItem?.CurChatData.CurType == ChatType.Image);
        Assert.False(imageRow.RePlayBtn.gameObject.activeSelf || imageRow.GiftLoading.gameObject.activeSelf);

        // the page's own gift button; the third gift (100 coins), chosen (its file downloads) and
        // given: the coins that the server takes leave the balance
        Assert.True(PointerInput.Click(chat.GitfBtn.gameObject));
        app.RunUntil(() => chat.GifrElement.gameObject.activeInHierarchy && Object.FindObjectsOfType<UI_IMGiftIconElement>().Length == 3);
        Assert.True(PointerInput.Click(Object.FindObjectsOfType<UI_IMGiftIconElement>()[2].IconBtn.gameObject));
        app.RunUntil(() => chat.GifrElement.CurGiftData?.NetData.id == 3);
        Assert.True(PointerInput.Click(chat.GifrElement.GiveBtn.gameObject));
        app.RunUntil(() => Singleton<BaseModel>.Instance.Coin == 900);

        Assert.True(PointerInput.Click(Object.FindObjectOfType<CommonHeader>().MoreButton.gameObject));
        app.RunUntil(() => Page is UI_IMChatSettingPanel);

        // back to the hall, which disposes the chat page while it shows: its friend listeners go
        // with it, so after bob deletes me the friend list update reaches the caller's callback
        // (a delete goes back from there) and the friends tab drops his row
        StandIn.PressKey(KeyCode.Escape);
        app.RunUntil(() => Page is UI_IMChatPanel);
        StandIn.PressKey(KeyCode.Escape);
        app.RunUntil(() => Page is UI_IMFrameworkPanel);
        Assert.True(PointerInput.Click(friends.FriendsToggle.gameObject));
        app.RunUntil(() => Row<FriendsItem>(friends.friendListScroller) != null);
        Post(app, bobSession, "api/friendOperate", new JObject { ["optedUserId"] = me.Id, ["type"] = 5 });
        int updated = -1;
        Singleton<FriendModel>.Instance.UpdFriendsList(code => updated = code);
        app.RunUntil(() => updated == 0 && Row<FriendsItem>(friends.friendListScroller) == null);
    }

    // The photo category's all button: the scene list shows a tag button for each tag (copies of the
    // prefab's one template); a two-person scene's dance is recorded with its music and saved to the
    // album; a scene opens the photo page (its caption kept as typed), and its room button a photo room
    // (its description sent as typed, a long one cut) playing its music, whose clip goes to WeChat.
    [Fact]
    public void PhotoSceneListLeadsToAPhotoRoomThatASecondUserJoins()
    {
        using var app = new TestApp();
        var calls = TestApp.PhoneCalls();
        // what the phone's recorder answers when it is done: the clip it made (UnitySendMessage to the stage)
        var clip = System.IO.Path.Combine(StandIn.DataFolder, "clip.mp4");
        void Recorded() { System.IO.File.WriteAllBytes(clip, new byte[] { 1 }); GameObject.Find("AvatarStage").SendMessage("onRecordComplete", clip); }
        app.Server.Options.NeedGenFace = false;
        app.ToLoginPage();
        app.LoginOnPage("view3");
        app.RunUntil(() => Page is UI_IMFrameworkPanel && Object.FindObjectsOfType<UI_HomeCategoryElement>().Length == 2);
        var photos = Object.FindObjectsOfType<UI_HomeCategoryElement>().Single(c => c.TitleText.text == "拍照");
        Assert.True(PointerInput.Click(photos.AllBtn.gameObject));
        app.RunUntil(() => Page is UI_TakePhotoSceneListPanel);
        var list = (UI_TakePhotoSceneListPanel)Page;
        app.RunUntil(() => list.TagButtonList.Count == 2 && Object.FindObjectOfType<UI_TakePhotoSceneItemElement>() != null);
        Assert.Equal("合照", list.TagButtonList[1].GetComponentInChildren<UnityEngine.UI.Text>().text);
        // the second tag lists its two scenes in the rows the first tag's list left, and back
        Assert.True(PointerInput.Click(list.TagButtonList[1].gameObject));
        app.RunUntil(() => Object.FindObjectsOfType<UI_TakePhotoSceneItemElement>().Length == 2);
        // its two-person scene: the dance recorded with the scene's music, the clip saved to the album
        Assert.True(PointerInput.Click(Object.FindObjectsOfType<UI_TakePhotoSceneItemElement>().Single(e => e.GetId() == 2).gameObject));
        app.RunUntil(() => Page is UI_TakePhotoScenePanel scene && !scene.LoadingMask.activeSelf && scene.GetComponent<AudioSource>()?.clip != null);
        Assert.False(((UI_TakePhotoScenePanel)Page).InputPanel.activeSelf);   // the caption's input panel shows only for editing
        var music = (UI_TakePhotoScenePanel)Page;   // its music icons sit on the hidden music button, which switches them
        Assert.False(music.Note.activeInHierarchy || music.Mute.activeInHierarchy || music.Mute.activeSelf);
        music.MusicButton.onClick.Invoke();
        Assert.Equal((true, false), (music.Mute.activeSelf, music.Note.activeSelf));
        music.MusicButton.onClick.Invoke();
        Assert.True(PointerInput.Click(((UI_TakePhotoScenePanel)Page).SaveButton.gameObject));
        Assert.True(PointerInput.Click(Object.FindObjectOfType<UI_SaveAnimPanel>().SaveVideo.gameObject));
        app.RunUntil(() => calls.Any(c => c.Contains("_stopRecord")));
        Assert.Contains(calls, c => c.Contains("_startRecord") && c.Contains("MusicData"));
        Recorded();
        app.RunUntil(() => calls.Any(c => c.Contains("_saveFileToAlbum(" + clip)));
        GameObject.Find("AvatarStage").SendMessage("onSaveFileState", "0");
        app.RunUntil(() => Object.FindObjectOfType<UI_SaveAnimPanel>() == null);
        StandIn.PressKey(KeyCode.Escape);
        app.RunUntil(() => Page is UI_TakePhotoSceneListPanel);
        Assert.True(PointerInput.Click(list.TagButtonList[0].gameObject));
        app.RunUntil(() => Object.FindObjectsOfType<UI_TakePhotoSceneItemElement>().Length == 1);

        Assert.True(PointerInput.Click(Object.FindObjectOfType<UI_TakePhotoSceneItemElement>().gameObject));
        app.RunUntil(() => Page is UI_TakePhotoScenePanel scene && scene.mData.info != null);
        // a caption typed on the scene page is kept as typed (the field's limit is the stage text's)
        var scenePage = (UI_TakePhotoScenePanel)Page;
        Assert.True(PointerInput.Click(scenePage.EditButton.gameObject));
        scenePage.InputField.text = "海边的晚霞";
        Assert.True(PointerInput.Click(scenePage.SureButton.gameObject));
        Assert.Equal("海边的晚霞", scenePage.mData.description);

        // the scene's room button makes a room of the scene it leads to; a second user who joins it
        // shows in its member list
        Assert.True(PointerInput.Click(((UI_TakePhotoScenePanel)Page).RoomButton.gameObject));
        app.RunUntil(() => Page is UI_TakePhotoRoomPanel room && room.MemberCount.text == "(1/4)");
        var (_, guest) = app.OtherPlayer();
        long roomId;
        lock (app.Server.State) roomId = app.Server.State.PhotoRooms.Keys.Single();
        Post(app, guest, "takePhotoScene/joinRoom", new JObject { ["roomId"] = roomId });
        app.RunUntil(() => ((UI_TakePhotoRoomPanel)Page).MemberCount.text == "(2/4)");

        // the room's description goes to the server as typed; a longer one is cut to 24 units
        var roomPage = (UI_TakePhotoRoomPanel)Page;
        foreach (var (typed, sent) in new[] { ("周末一起来拍照", "周末一起来拍照"), ("周末一起来海边拍照看晚霞吃烧烤", "周末一起来海边拍照看晚霞") })
        {
            Assert.True(PointerInput.Click(roomPage.EditButton.gameObject));
            roomPage.InputField.text = typed;
            Assert.True(PointerInput.Click(roomPage.SureButton.gameObject));
            app.RunUntil(() => { lock (app.Server.State) return app.Server.State.PhotoRooms[roomId].Description == sent; });
        }

        // the room plays the scene's music; its share button records the room's dance and sends the clip to WeChat
        app.RunUntil(() => !roomPage.LoadingMask.activeSelf && roomPage.GetComponent<AudioSource>()?.clip != null);
        Assert.False(roomPage.Note.activeInHierarchy || roomPage.Mute.activeInHierarchy || roomPage.Mute.activeSelf);
        Assert.True(PointerInput.Click(roomPage.ShareButton.gameObject));
        var share = Object.FindObjectOfType<UI_CommonSharePannel>();
        Assert.True(PointerInput.Click(share.ShareFriendButton.gameObject));
        Assert.True(PointerInput.Click(share.ShareFileVideoButton.gameObject));
        app.RunUntil(() => calls.Count(c => c.Contains("_stopRecord")) == 2);
        Recorded();
        app.RunUntil(() => calls.Any(c => c.Contains("shareFile(" + clip)));
    }

    // F4: a user with no friends sees the interested users on the hall's friends tab and asks one.
    // Search results and recommended users share one pool of rows: a row back from the search page
    // (where its add button is hidden) shows its add button on the recommended page.
    [Fact]
    public void RowFromTheSearchPageShowsItsAddButtonOnTheRecommendedPage()
    {
        using var app = new TestApp();
        app.Server.Options.NeedGenFace = false;
        StubServer.User carol;
        lock (app.Server.State) (carol = app.MakeUser("view5")).NickName = "carol";
        app.ToLoginPage();
        app.LoginOnPage("view4");
        app.RunUntil(() => Page is UI_IMFrameworkPanel);
        var hall = (UI_IMFrameworkPanel)Page;
        Assert.True(PointerInput.Click(hall.ChatToggle.gameObject));
        var friends = hall.Content.GetComponentInChildren<UI_ChatFriendsElement>();
        Assert.True(PointerInput.Click(friends.FriendsToggle.gameObject));
        UI_InterestElement interested = null;
        app.RunUntil(() => (interested = friends.InterestContent_FriendList.GetComponentInChildren<UI_InterestElement>()) != null && friends.InterestPanel.gameObject.activeSelf);
        Assert.Equal("carol", interested.NickName.text);
        StandIn.RunFrame(1f / 60f);   // the row finds its page a frame later
        Assert.True(PointerInput.Click(interested.AddBtn.gameObject));
        app.RunUntil(() => Page is UI_AddFriendPanel);
        Assert.True(PointerInput.Click(((UI_AddFriendPanel)Page).SendBtn.gameObject));
        app.RunUntil(() => Page is UI_IMFrameworkPanel);
        lock (app.Server.State) Assert.Contains(carol.Id, app.Server.State.Users.Single(u => u.UserSign == "view4").AppliedTo);

        Assert.True(PointerInput.Click(friends.AddFriend.gameObject));
        app.RunUntil(() => Page is UI_SearchUserPanel);
        var search = (UI_SearchUserPanel)Page;
        search.SearchInput.text = "carol";
        Assert.True(PointerInput.Click(search.SearchBtn.gameObject));
        app.RunUntil(() => search.ResultContent.GetComponentInChildren<UI_InterestElement>()?.AddBtn.gameObject.activeSelf == false);
        StandIn.PressKey(KeyCode.Escape);
        app.RunUntil(() => Page is UI_IMFrameworkPanel);

        Assert.True(PointerInput.Click(friends.RecommendFriends.gameObject));
        app.RunUntil(() => Page is UI_RecommendFriendsPanel);
        app.RunUntil(() => Page.GetComponentsInChildren<UI_InterestElement>().Any(e => e.NickName.text == "carol"));
        Assert.True(Page.GetComponentsInChildren<UI_InterestElement>().Single(e => e.NickName.text == "carol").AddBtn.gameObject.activeInHierarchy);
    }

    // Another user's request to the server stand-in's HTTP API (its session is its jcnuserid).
    static void Post(TestApp app, string session, string path, JObject body)
    {
        body["clientEnv"] = new JObject { ["jcnuserid"] = session };
        new System.Net.Http.HttpClient().PostAsync(app.Server.HttpUrl + path, new System.Net.Http.StringContent(body.ToString())).Wait();
    }

    static System.Collections.Generic.IEnumerable<T> Shown<T>(UI_ChatFriendsElement friends) where T : Behaviour
    {
        return Rows<T>(friends.friendListScroller).Where(r => r.isActiveAndEnabled);
    }

    static T Row<T>(Norrovel.InfinityScrollView.InfinityScrollView scroller) where T : Component => Rows<T>(scroller).FirstOrDefault();

    static System.Collections.Generic.IEnumerable<T> Rows<T>(Norrovel.InfinityScrollView.InfinityScrollView scroller) where T : Component
    {
        return scroller.GetComponentsInChildren<T>().Where(c => c.name.EndsWith("(Clone)"));
    }
}
