/*
 * Drives a TestApp through flows that need the phone's native side, with Program.Run commands
 * standing in for the phone. "send" delivers a callback message to a named object. "native" sets
 * what a native query answers. "pause" and "resume" mimic leaving the app and coming back, and
 * "press" and "release" hold a control down. TestApp.PhoneCalls records the native calls the game
 * makes, so a test can check that a request went out before it feeds the reply. Every read of
 * app.Server.State here is done under a lock on that object.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The jobs that need the phone: the host's commands play its native side (send, native, pause/resume, press/release).
public class PhoneTests
{
    /// <summary>
    /// Read fresh on every access, so RunUntil predicates see the page change as soon as it
    /// happens.
    /// </summary>
    static UIPanel Page => UIAdapter.Instance.CurrentPage;

    /// <summary>
    /// Fails unless the host replies exactly "ok", so a failing command shows its reply as the
    /// assertion's actual value.
    /// </summary>
    static void Ok(string command) => Assert.Equal("ok", Program.Run(command));

    [Fact]
    public void ThirdPartyLoginAnsweredByThePhoneGoesToThePhoneBindingPage()
    {
        using var app = new TestApp();
        // Taken before the click, so the authLogin call made by the WeiXinLoginButton is recorded.
        var calls = TestApp.PhoneCalls();
        var login = app.ToLoginPage();
        Assert.True(PointerInput.Click(login.LoginMarketGroup.WeiXinLoginButton.gameObject));
        // Waits until the native auth call with first argument 1 has gone out, so the callback
        // sent next answers a request that is pending.
        app.RunUntil(() => calls.Any(c => c.Contains(".authLogin(1,")));

        // The payload's id is what the login data keeps as UserSign, as checked below.
        Ok("send UI_LoginPanel onAuthSuccess {\"id\": \"wx-1001\", \"name\": \"微信 用户\"}");

        app.RunUntil(() => Page is UI_MobileRegisterPannel);
        Assert.Equal("绑定手机号", Page.PanelCfg.Title);
        Assert.Equal("wx-1001", login.mData.UserSign);

        // the number, then the SMS code: the code page sends a full code by itself and the hall opens, with no error tip
        app.Server.Options.NeedGenFace = false;
        // This number is the key under which the server stores the SMS code read back below.
        Ok("type UIRoot/Interactive/UI_MobileRegisterPannel/InputMobile/InputMobile 13800000012");
        Ok("click UIRoot/Interactive/UI_MobileRegisterPannel/SubmitButton/SubmitButton");
        app.RunUntil(() => Page is UI_MobileVerifyPannel);
        string code;
        // The code the server generated is taken straight from its state instead of being typed by
        // hand.
        lock (app.Server.State) code = app.Server.State.SmsCodes["13800000012"];
        // Exceptions are collected only from here on, so any error raised while the code page
        // submits makes the final Assert.Empty fail.
        var errors = TestApp.Exceptions();
        Ok("type UIRoot/Interactive/UI_MobileVerifyPannel/AndroidInputText/AndroidInputText " + code);
        // The test requires both that the hall is shown and that the verify panel is destroyed, so
        // a verify panel left alive behind the hall does not pass.
        app.RunUntil(() => Page is UI_IMFrameworkPanel && Object.FindObjectOfType<UI_MobileVerifyPannel>() == null);
        Assert.Empty(errors);
    }

    // A6, a girl: the photo, detection, the figure the server makes of it in the face editor, the body editor's save (her gender), the hall.
    [Fact]
    public void NewUserPhotoIsAskedOfThePhoneOnceWritingIsAllowedAndTheFigureMadeOfItIsSavedOnTheWayToTheHall()
    {
        using var app = new TestApp();
        var calls = TestApp.PhoneCalls();
        app.ToLoginPage();
        // face1 is the UserSign later used to find this user's saved figure in the server state.
        app.LoginOnPage("face1");
        app.RunUntil(() => Page is UI_GenderPanel);
        Assert.True(PointerInput.Click(((UI_GenderPanel)Page).GirlButton.gameObject));
        app.RunUntil(() => Page is UI_NewUserSelectPhotoPanel);

        // the album button: no write permission yet, so it is asked for
        Assert.True(PointerInput.Click(((UI_NewUserSelectPhotoPanel)Page).LeftButton));
        // At this point only the permission request may exist; the picker must not have been
        // opened yet.
        Assert.Contains(calls, c => c.EndsWith(".requestWritePermission(currentActivity)"));
        Assert.DoesNotContain(calls, c => c.Contains("openSelectPhotoForUnity"));

        // the user allows it and comes back: the picker opens, answering to InitObj.UploadFacePhoto
        Ok("native hasWritePermission true");
        // Pausing and then resuming mimics coming back from the permission dialog; the picker call
        // is expected only after the resume.
        Ok("pause");
        Ok("resume");
        Assert.Contains("cn.j.lib.JavaClassForUnity.openSelectPhotoForUnity(currentActivity, InitObj, UploadFacePhoto, True)", calls);

        // the phone's answer: source, file, landmarks (a face rect, 33 points), score, state
        var photo = Path.Combine(Application.temporaryCachePath, "face.png");
        // An 8x8 blank texture written as a PNG serves as the picked photo file.
        File.WriteAllBytes(photo, new Texture2D(8, 8).EncodeToPNG());
        // 33 identical points at (4,4), all inside the face rect, which runs from 2 to 6 on both
        // axes.
        var points = string.Join(",", Enumerable.Repeat("{\"x\":4,\"y\":4}", 33));
        // Fields are joined by "~^" in this order: source 0, the file path, the landmarks JSON,
        // score 90, state 0.
        Ok("send InitObj UploadFacePhoto 0~^" + photo + "~^{\"pointsArray\":[" + points + "],\"rect\":{\"top\":2,\"left\":2,\"right\":6,\"bottom\":6}}~^90~^0");
        // Detection counts as finished once the next button shows its acceptance text.
        app.RunUntil(() => Page is UI_AvatarDetectPanel d && d.NextButtonText.text == "确定使用");
        Assert.True(PointerInput.Click(((UI_AvatarDetectPanel)Page).NextButton.gameObject));

        app.RunUntil(() => Page is UI_AvatarEditFacePanel f && f.NewGuideNextButton.gameObject.activeInHierarchy);
        Assert.True(PointerInput.Click(((UI_AvatarEditFacePanel)Page).NewGuideNextButton.gameObject));
        app.RunUntil(() => Page is UI_AvatarEditBodyPanel);
        Assert.True(PointerInput.Click(((UI_AvatarEditBodyPanel)Page).NewGuideNextButton.gameObject));
        app.RunUntil(() => Page is UI_AvatarInfoPanel);
        lock (app.Server.State)
        {
            var figure = app.Server.State.Users.Single(u => u.UserSign == "face1").Figure;
            // Gender 2 comes from the GirlButton chosen on the gender page.
            Assert.Equal(2, figure.Value<int>("gender"));
            // The texture URL must point under the test server's files/u path, meaning the
            // figure's texture was stored there.
            Assert.StartsWith(app.Server.HttpUrl + "files/u", figure.Value<string>("textureUrl"));
            Assert.NotEqual("", figure.Value<string>("fullBodyImg"));
        }
        // the way to the hall shows once the name is saved (an empty field saves the suggested name)
        Assert.True(PointerInput.Click(((UI_AvatarInfoPanel)Page).EditNameElement.GetComponent<UI_EditNameElement>().EditSaveButton.gameObject));
        // The hall button only becomes active after the name save, so the test waits for it.
        app.RunUntil(() => ((UI_AvatarInfoPanel)Page).GoHallBtn.gameObject.activeInHierarchy);
        Assert.True(PointerInput.Click(((UI_AvatarInfoPanel)Page).GoHallBtn.gameObject));
        app.RunUntil(() => Page is UI_IMFrameworkPanel);
    }

    [Fact]
    public void ContactsFromThePhoneAreUploadedAndOpenThePhoneBook()
    {
        using var app = new TestApp();
        var calls = TestApp.PhoneCalls();
        var friend = app.MakeUser("book2");
        // Set under the lock so that the uploaded contact "Li Lei" matches this user's mobile
        // number.
        lock (app.Server.State) friend.Mobile = "13800000002";
        var hall = app.ToHall("book1");
        Assert.True(PointerInput.Click(hall.ChatToggle.gameObject));
        var friends = hall.Content.GetComponentInChildren<UI_ChatFriendsElement>();

        // no contacts permission: asked for, and the upload goes on when the user comes back having allowed it
        Assert.True(PointerInput.Click(friends.PhoneBtn.gameObject));
        Assert.Contains(calls, c => c.EndsWith(".requestContactsPermission(currentActivity)"));
        Ok("native hasContactsPermission true");
        Ok("resume");
        // The contacts list is read only once the resume sees the permission granted.
        Assert.Contains(calls, c => c.EndsWith(".getContactsList()"));

        // Two contacts: the first matches the friend's number, the second matches no user.
        Ok("send InitObj GetMobileContacts [{\"identifier\": \"1\", \"name\": \"Li Lei\", \"numList\": [\"13800000002\"]}, {\"identifier\": \"2\", \"name\": \"Han\", \"numList\": [\"13900000009\"]}]");

        app.RunUntil(() => Page is UI_PhoneBookPanel);
        // The server keeps the phone book in upload order.
        lock (app.Server.State) Assert.Equal(new[] { "Li Lei", "Han" }, app.Server.State.Users.Single(u => u.UserSign == "book1").PhoneBook.Select(b => (string)b["phoneName"]));
        var listed = FriendModel.Instance.phoneList;
        Assert.Equal(2, listed.Count);
        // The matched contact carries the friend's id in the model's phone list.
        Assert.Equal(friend.Id, listed.Single(p => p.phoneName == "Li Lei").id);
        // Both contacts must be drawn as interest elements, whether or not they matched a user.
        app.RunUntil(() => Object.FindObjectsOfType<UI_InterestElement>().Count(e => e.NickName.text == "Li Lei" || e.NickName.text == "Han") == 2);
    }

    [Fact]
    public void PushTappedOnThePhoneOpensThePageOfItsScheme()
    {
        using var app = new TestApp();
        app.ToHall("push1");

        // The native getPushScheme query will now answer with this scheme; the notification
        // callback on the next line makes the game read it.
        Ok("native getPushScheme zenraro://activity/im/friends/recommend");
        Ok("send InitObj OnClickNotification");

        app.RunUntil(() => Page is UI_RecommendFriendsPanel);
    }

    /// <summary>
    /// The path prefix of the hall's home element, shared by the two tap tests below.
    /// </summary>
    const string Home = "UIRoot/Interactive/UI_IMFrameworkPanel/Content/Content/UI_HomeHallElement(Clone)/";

    [Fact]
    public void TheSecondBannerCanBeTapped()
    {
        using var app = new TestApp();
        app.ToHall("tap1");
        // Waits until at least two banners exist, so index [1] can resolve.
        app.RunUntil(() => Object.FindObjectsOfType<UI_BannerButton>().Length > 1);

        // "[1]" picks the second sibling with that name, counting from zero.
        Ok("click " + Home + "BannerScrollSnap/BannerScrollSnap/Viewport/Content/UI_BannerButton(Clone)[1]");
        app.RunUntil(() => Object.FindObjectOfType<UI_CommonReadyPanel>() != null);
        // The second banner is expected to open the ready panel for Gobang.
        Assert.Equal(GameId.Gobang, Object.FindObjectOfType<UI_CommonReadyPanel>().mData.CurGameType);
    }

    [Fact]
    public void TheFourthGameListItemCanBeTapped()
    {
        using var app = new TestApp();
        app.ToHall("tap2");
        // the hall shows placeholder rows (their "all" button does nothing) until the server's list comes
        app.RunUntil(() => Program.Run("click " + Home + "OtherContent/OtherContent/UI_HomeCategoryElement(Clone)/AllBtn/AllBtn") == "ok" && Page is UI_HomeCategoryListPanel);
        // the list page goes back by its header, and comes again
        Ok("click UIRoot/FixedRoot/Headers/CommonHeader(Clone)/BackBtn/BackBtn");
        app.RunUntil(() => Page is UI_IMFrameworkPanel);
        // The click is retried inside RunUntil because the rebuilt hall again shows placeholder
        // rows before the server's list arrives.
        app.RunUntil(() => Program.Run("click " + Home + "OtherContent/OtherContent/UI_HomeCategoryElement(Clone)/AllBtn/AllBtn") == "ok" && Page is UI_HomeCategoryListPanel);
        // "[3]" is the fourth item counting from zero, retried until the list rows exist.
        app.RunUntil(() => Program.Run("click UIRoot/Interactive/UI_HomeCategoryListPanel/Content/Content/UI_HomeCategoryItemElement(Clone)[3]") == "ok");
        // the fourth game of the list: billiards
        app.RunUntil(() => Object.FindObjectOfType<UI_CommonReadyPanel>() != null);
        Assert.Equal(GameId.Billiard, Object.FindObjectOfType<UI_CommonReadyPanel>().mData.CurGameType);
    }

    [Fact]
    public void VoiceHeldTwoSecondsIsSentToTheFriend()
    {
        using var app = new TestApp();
        var friend = new ImPeer(app, app.MakeUser("voice2"));
        app.ToHall("voice1");
        // Chat is opened only after NimMgr reports it is logged in, so the voice message can be
        // sent.
        app.RunUntil(() => MonoSingleton<NimMgr>.Instance.IsLogin);
        // The scheme's friendId query is the friend's account, which opens that conversation
        // directly.
        UIAdapter.JumpByScheme("zenraro://activity/im/friends/chat?friendId=" + friend.Account);
        app.RunUntil(() => Page is UI_IMChatPanel);
        var speak = ((UI_IMChatPanel)Page).SpeakBtn.gameObject;
        string path = "UIRoot/Interactive/UI_IMChatPanel/SpeakBtn/SpeakBtn";
        // Confirms that the path resolves to the panel's own speak button, so press and release
        // act on it.
        Assert.Same(speak, GameObject.Find(path));

        Ok("native hasRecordPermission true");
        Ok("press " + path);
        // The app keeps running for two seconds of real time while the button is held.
        var until = System.DateTime.Now.AddSeconds(2);
        app.RunUntil(() => System.DateTime.Now > until);
        Ok("release " + path);

        // PollFor waits on the friend's side for an event whose type is audio.
        var e = app.PollFor(friend, x => (string)x["type"] == "audio");
        // Holding for two seconds must produce a duration of exactly 2.
        Assert.Equal(2, (int)e["body"]["duration"]);
    }
}
