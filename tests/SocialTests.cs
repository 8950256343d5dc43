/*
 * Drives the app's friend features end to end against the test server. Each test starts a TestApp,
 * logs the app in with its IM login, and creates other accounts as Peer objects that call the
 * server's HTTP API directly. App-side calls go through FriendModel, whose callbacks fire only
 * while the test pumps the app with RunUntil, so every helper sets a marker value and waits for
 * the callback to replace it. Peers act on the app user by its id from BaseModel. The tests then
 * wait for the app's models to reflect the resulting system messages or refetched lists, and read
 * server-side results from Server.State under a lock on that object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using LitJson;
using Newtonsoft.Json.Linq;
using Xunit;

public class SocialTests
{
    /// <summary>A second account, driven straight through the server's HTTP API (its session is its jcnuserid).</summary>
    private sealed class Peer
    {
        /// <summary>
        /// One client is shared by every peer in every test; each request carries its session in
        /// the body, not in client state.
        /// </summary>
        private static readonly HttpClient Http = new HttpClient();
        /// <summary>
        /// Server base address; Call joins the API path to it as plain text.
        /// </summary>
        private readonly string url;
        /// <summary>
        /// Null until a login method sets it from startConfig, so the startConfig call itself goes
        /// out with a null jcnuserid.
        /// </summary>
        private string session;
        /// <summary>
        /// Filled from the login reply; tests pass Id to app calls and compare ImId with the app's
        /// friend entries.
        /// </summary>
        public long Id;
        public string ImId;

        /// <summary>
        /// Private, so peers come only from the two login methods, which set the session before any
        /// other call.
        /// </summary>
        private Peer(string url)
        {
            this.url = url;
        }

        public static Peer Login(TestApp app, string sign, string nickName)
        {
            var p = new Peer(app.Server.HttpUrl);
            // Must come first: every later Call copies this value into clientEnv.
            p.session = (string)p.Call("api/startConfig", new JObject())["data"]["jcnuserid"];
            var user = p.Call("api/accountLogin", new JObject { ["userSign"] = sign, ["passWord"] = "pw" })["data"]["user"];
            p.Id = (long)user["id"];
            p.ImId = (string)user["imId"];
            // Sets the nickname that the search and pinyin tests look for; its reply is not
            // checked.
            p.Call("api/accountFullInfo", new JObject { ["nickName"] = nickName });
            return p;
        }

        /// <summary>Registers through the SMS path (the code is read from the server's state).</summary>
        public static Peer LoginByMobile(TestApp app, string tel)
        {
            var p = new Peer(app.Server.HttpUrl);
            p.session = (string)p.Call("api/startConfig", new JObject())["data"]["jcnuserid"];
            // The server keeps the code it sends in State.SmsCodes by phone number, and the code
            // is read back from there.
            p.Call("api/sendIdentifyCode", new JObject { ["telNum"] = tel });
            string code;
            lock (app.Server.State) code = app.Server.State.SmsCodes[tel];
            // Unlike Login, no accountFullInfo call follows, so this peer keeps whatever nickname
            // the server gives it.
            var user = p.Call("api/mobileLinkIn", new JObject { ["telNum"] = tel, ["identifyCode"] = code })["data"]["user"];
            p.Id = (long)user["id"];
            p.ImId = (string)user["imId"];
            return p;
        }

        public JObject Call(string path, JObject body)
        {
            // Replaces any clientEnv already in the body, and the body object is changed in place.
            body["clientEnv"] = new JObject { ["jcnuserid"] = session };
            var content = new StringContent(body.ToString(), Encoding.UTF8, "application/json");
            // Blocks on both async steps with Result; the HTTP status is not checked, so a
            // non-JSON reply surfaces as a JObject.Parse error.
            var text = Http.PostAsync(url + path, content).Result.Content.ReadAsStringAsync().Result;
            return JObject.Parse(text);
        }

        /// <summary>
        /// Returns the reply's bizStatus, which the tests compare with 0 for success.
        /// </summary>
        public int Status(string path, JObject body) => (int)Call(path, body)["bizStatus"];
    }

    private static FriendModel Friends => Singleton<FriendModel>.Instance;

    /// <summary>
    /// The app user's own server id, set by LoginApp; peers address their requests to it.
    /// </summary>
    private static long MyId => Singleton<BaseModel>.Instance.userId;

    /// <summary>Ends the IM login of a test, so its poll does not outlive the server.</summary>
    private sealed class ImLogin : IDisposable
    {
        /// <summary>
        /// Each test declares this after its TestApp, so the using order disposes it first, while
        /// the app and server still exist.
        /// </summary>
        public void Dispose() => NIM.ClientAPI.Cleanup();
    }

    /// <summary>Logs the app in as the login page does, with the IM login (an account with no avatar to make).</summary>
    private static ImLogin LoginApp(TestApp app, string sign)
    {
        // Set ahead of LogIn; im: true also starts the IM login that ImLogin later ends.
        app.Server.Options.NeedGenFace = false;
        app.LogIn(sign, im: true);
        return new ImLogin();
    }

    /// <summary>FriendModel.OptFriends with the body the panels build (UI_AddFriendPanel, UI_NewFriendElement, UI_FriendSettingPanel).</summary>
    private static int Opt(TestApp app, long other, int type, JsonData content = null)
    {
        // optUserId is the app user and optedUserId the target, the same fields the panels fill.
        var data = new JsonData
        {
            ["optUserId"] = MyId,
            ["optedUserId"] = other,
            ["type"] = type,
        };
        // A null content becomes an empty string, not an object.
        data["msgContent"] = content ?? "";
        data["validMessage"] = "";
        // -999 marks no answer yet; RunUntil pumps the app until the callback replaces it with the
        // server's code, which is 0 or an error such as 20001.
        int code = -999;
        Friends.OptFriends(IMHttpMsgFactory.OperateUserMsg(data), c => code = c);
        app.RunUntil(() => code != -999);
        return code;
    }

    private static int UpdFriends(TestApp app)
    {
        // Same wait-for-callback pattern as Opt, returning the code of the friend list refresh.
        int code = -999;
        Friends.UpdFriendsList(c => code = c);
        app.RunUntil(() => code != -999);
        return code;
    }

    private static bool BlackOpt(TestApp app, int optCode, long other)
    {
        // Null until the callback runs, so a false result is told apart from no answer; the block
        // test passes 0 and then 1.
        bool? ok = null;
        Friends.OptBlackUser(optCode, other, x => ok = x);
        app.RunUntil(() => ok != null);
        return ok.Value;
    }

    private static List<UserVO> BlackList(TestApp app)
    {
        // An empty list is a valid answer, so null is kept as the waiting marker.
        List<UserVO> list = null;
        Friends.FetchUserBlackList(x => list = x);
        app.RunUntil(() => list != null);
        return list;
    }

    /// <summary>The peer asks the app user, the app agrees as the new-friend row does.</summary>
    private static void BecomeFriends(TestApp app, Peer p)
    {
        // Both calls must return 0; the app's friend list is not refreshed here, so callers run
        // UpdFriends before reading it.
        Assert.Equal(0, p.Status("api/friendOperate", new JObject { ["optedUserId"] = MyId, ["type"] = 2 }));
        Assert.Equal(0, Opt(app, p.Id, 3));
    }

    [Fact]
    public void FriendListFillsWhenTheOtherAgreesToMyRequest()
    {
        using var app = new TestApp();
        using var im = LoginApp(app, "me");
        var bob = Peer.Login(app, "bob", "Bob");

        // sent as UI_AddFriendPanel sends it
        var content = new JsonData { ["nickName"] = Singleton<BaseModel>.Instance.nickName, ["headUrl"] = "", ["uid"] = MyId, ["validMessage"] = "hi" };
        // Sends type 2 with a content carrying the app user's own nickname, id and greeting; only
        // the status is checked.
        Assert.Equal(0, Opt(app, bob.Id, 2, content));

        // bob agrees; the FRIEND_AGREE system message makes the app fetch its friend list
        Assert.Equal(0, bob.Status("api/friendOperate", new JObject { ["optedUserId"] = MyId, ["type"] = 3 }));
        // No UpdFriends call is made, so the list can fill only through the fetch that the agree
        // message starts.
        app.RunUntil(() => Friends.friendsList.Count == 1);
        Assert.Equal(bob.ImId, Friends.friendsList[0].imId);
        Assert.True(Friends.IsFriend(bob.ImId, null));
        Assert.Equal(1, Friends.FriendNumber);
    }

    [Fact]
    public void SearchUsersFindsOthersByNickName()
    {
        using var app = new TestApp();
        using var im = LoginApp(app, "me");
        var bob = Peer.Login(app, "bob", "Bob Smith");

        List<UserVO> found = null;
        int code = -999;
        // The list and the code arrive in one callback; the code is set last, so waiting on it
        // also covers the list.
        Friends.SearchUsers("Smith", (list, c) => { found = list; code = c; });
        app.RunUntil(() => code != -999);
        Assert.Equal(0, code);
        // Exactly one result, the peer, must come back.
        var user = Assert.Single(found);
        Assert.Equal(bob.Id, user.id);
        Assert.Equal("Bob Smith", user.nickName);
        // A stranger is reported with friendStatus 0.
        Assert.Equal(0, (int)user.friendStatus);
    }

    [Fact]
    public void SearchLocalFriendsMatchesNickNamesOfMyFriends()
    {
        using var app = new TestApp();
        using var im = LoginApp(app, "me");
        var zhang = Peer.Login(app, "zhang", "张三");
        var li = Peer.Login(app, "li", "李四");
        // Shares its first character with a friend's nickname but is never befriended, so it shows
        // that the local search looks only at friends.
        Peer.Login(app, "wang", "张五");   // not a friend
        BecomeFriends(app, zhang);
        BecomeFriends(app, li);
        // SearchLocalFriends reads the fetched list, so this refresh must come first.
        Assert.Equal(0, UpdFriends(app));

        // Returns at once with no callback, matching only the friend despite the non-friend
        // sharing the character.
        var found = Friends.SearchLocalFriends("张");
        Assert.Equal(zhang.Id, Assert.Single(found).id);
        // A character no friend's nickname contains gives an empty result, not null.
        Assert.Empty(Friends.SearchLocalFriends("王"));
    }

    [Fact]
    public void RecommendedAndInterestedUsersListStrangers()
    {
        using var app = new TestApp();
        using var im = LoginApp(app, "me");
        var bob = Peer.Login(app, "bob", "Bob");

        int code = -999;
        Friends.RecommendUsers(c => code = c);
        app.RunUntil(() => code != -999);
        Assert.Equal(0, code);
        // The flag is set once the recommendation request has succeeded.
        Assert.True(Friends.isRequestRecommendOk);
        Assert.Contains(Friends.recommendNewList, u => u.id == bob.Id);
        // A recommended user is also reachable through the model's indexer by IM id.
        Assert.NotNull(Friends[bob.ImId]);

        code = -999;
        Friends.InterestUserList(c => code = c);
        app.RunUntil(() => code != -999);
        Assert.Equal(0, code);
        // The same stranger appears in the interest list, which also turns on isShowChatInterest.
        Assert.Contains(Friends.interestList, u => u.id == bob.Id);
        Assert.True(Friends.isShowChatInterest);
    }

    [Fact]
    public void PhoneBookUploadFindsUsersAndInvitesTheRest()
    {
        using var app = new TestApp();
        using var im = LoginApp(app, "me");
        // Registered through the SMS path, so its phone number links the first contact below to
        // its account.
        var carol = Peer.LoginByMobile(app, "13800000001");

        // the contacts list as the native side hands it to APPInit
        int code = -999;
        // Two contacts, each with an identifier, a display name and a list of numbers: the first
        // number belongs to the registered peer, the second to no account.
        Friends.UpPhoneBook("[{\"identifier\":\"1\",\"name\":\"Carol\",\"numList\":[\"13800000001\"]},{\"identifier\":\"2\",\"name\":\"Dan\",\"numList\":[\"13800000002\"]}]", c => code = c);
        app.RunUntil(() => code != -999);
        Assert.Equal(0, code);

        code = -999;
        Friends.PhoneBookUsers(c => code = c);
        app.RunUntil(() => code != -999);
        Assert.Equal(0, code);
        // Both contacts come back, matched or not, each keeping its uploaded display name as
        // phoneName.
        Assert.Equal(2, Friends.phoneList.Count);
        Assert.Equal(carol.Id, Friends.phoneList.Single(u => u.phoneName == "Carol").id);
        // An unmatched contact is returned with id 0.
        Assert.Equal(0, Friends.phoneList.Single(u => u.phoneName == "Dan").id);
        // The reward amount is kept as a string.
        Assert.Equal("0", Friends.rewardCoinNum);

        bool? invited = null;
        Friends.InviteNewUser("13800000002", x => invited = x);
        app.RunUntil(() => invited != null);
        Assert.True(invited);

        // the list fetched again shows the contact invited
        code = -999;
        Friends.PhoneBookUsers(c => code = c);
        app.RunUntil(() => code != -999);
        // The invite is recorded on the server, so only a new fetch shows the changed status.
        Assert.Equal(InviteStatus.Invited, Friends.phoneList.Single(u => u.phoneName == "Dan").inviteStatus);
    }

    [Fact]
    public void FriendRequestIsReceivedAcceptedAndDeleted()
    {
        using var app = new TestApp();
        using var im = LoginApp(app, "me");
        var bob = Peer.Login(app, "bob", "Bob");

        // bob's request arrives as a FRIEND_APPLY system message and is kept for the new-friend page
        Assert.Equal(0, bob.Status("api/friendOperate", new JObject { ["optedUserId"] = MyId, ["type"] = 2, ["msgContent"] = new JObject { ["validMessage"] = "hello" } }));
        // The request is cached in IMCacheModel by the sender's IM id, so this polls the cache
        // until the system message has been handled.
        app.RunUntil(() => Singleton<IMCacheModel>.Instance.GetNewFriendMsg(bob.ImId) != null);
        var request = Singleton<IMCacheModel>.Instance.GetNewFriendMsg(bob.ImId);
        // The cached entry holds the sender's server id and the greeting sent in
        // msgContent.validMessage.
        Assert.Equal(bob.Id, request.uid);
        Assert.Equal("hello", request.validMessage);
        Assert.Equal(2, request.state);
        Assert.True(Friends.NewFriendSign);

        // accepted as UI_NewFriendElement does
        Assert.Equal(0, Opt(app, request.uid, 3));
        // The list is fetched before IsFriend is checked, since the test does not rely on a
        // message here.
        Assert.Equal(0, UpdFriends(app));
        Assert.True(Friends.IsFriend(bob.ImId, null));

        // deleted as UI_FriendSettingPanel does
        Assert.Equal(0, Opt(app, bob.Id, 5));
        Assert.Equal(0, UpdFriends(app));
        Assert.Empty(Friends.friendsList);
        Assert.Equal(0, Friends.FriendNumber);
        // The peer's own list on the server is empty too, so the deletion holds on both sides.
        Assert.Empty(bob.Call("api/fetchFriendUsers", new JObject())["data"]["friends"]);
    }

    [Fact]
    public void BlockAndUnblockChangeMyBlacklist()
    {
        using var app = new TestApp();
        using var im = LoginApp(app, "me");
        var bob = Peer.Login(app, "bob", "Bob");

        Assert.True(BlackOpt(app, 0, bob.Id));
        var blocked = Assert.Single(BlackList(app));
        // The entry comes from a server fetch; its blackTime is in seconds, so multiplied by 1000
        // for ConvertIntDateTime it must fall within the last minute.
        Assert.Equal(bob.Id, blocked.id);
        // the blacklist page's row shows when (UI_BlackCellElement reads blackTime in seconds)
        Assert.InRange(Util.ConvertIntDateTime(blocked.blackTime * 1000), DateTime.Now.AddMinutes(-1), DateTime.Now);

        // The second call removes the peer, leaving the fetched list empty.
        Assert.True(BlackOpt(app, 1, bob.Id));
        Assert.Empty(BlackList(app));
    }

    [Fact]
    public void ReportUserSendsReasonTextAndUploadedPhoto()
    {
        using var app = new TestApp();
        using var im = LoginApp(app, "me");
        var bob = Peer.Login(app, "bob", "Bob");

        // the photo goes up as UI_ComplaintPanel sends it: UploadService, then its URL in the report
        var photo = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid().ToString("N") + ".jpg");
        // A small fixed byte array in a temp file with a unique name; the last check compares the
        // downloaded file with these same bytes.
        var bytes = new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3, 0xFF, 0xD9 };
        File.WriteAllBytes(photo, bytes);
        string url = null;
        string failed = null;
        new UploadService(photo, UploadMineType.image, "jpg", "")
        {
            CompleteHandler = (u, s) => url = u,
            FailedHandler = (e, s) => failed = e,
        }.StartUpload();
        // Either handler ends the wait, so a failed upload fails the next assertion instead of
        // hanging.
        app.RunUntil(() => url != null || failed != null);
        Assert.Null(failed);

        int code = -999;
        // Reason id 3, the reason text, and the uploaded URL as the only image.
        Friends.AccusedUser(3, bob.Id, "spam", new List<string> { url }, c => code = c);
        app.RunUntil(() => code != -999);
        Assert.Equal(0, code);
        JObject report;
        // Single fails unless the server holds exactly one report.
        lock (app.Server.State) report = app.Server.State.Reports.Single();
        Assert.Equal(bob.Id, (long)report["reportedUserId"]);
        Assert.Equal(3, (int)report["reasonId"]);
        Assert.Equal("spam", (string)report["content"]);
        Assert.Equal(url, (string)report["imageList"][0]);
        // Downloads through the returned URL to confirm the server stored the exact bytes.
        Assert.Equal(bytes, new HttpClient().GetByteArrayAsync(url).Result);
    }

    [Fact]
    public void BeingBlockedStopsChatAndFriendRequestsUntilUnblocked()
    {
        using var app = new TestApp();
        using var im = LoginApp(app, "me");
        var bob = Peer.Login(app, "bob", "Bob");

        // the TO_BLACKLIST system message marks bob at once
        Assert.Equal(0, bob.Status("api/toBlacklist", new JObject { ["userId"] = MyId }));
        // The list fills from the system message alone; the test makes no fetch.
        app.RunUntil(() => Friends.BlackUserListed.Contains(bob.Id));
        bool? canChat = null;
        // Starts at Friend, so the assertion below shows CanChat set the type.
        FriendModel.CanChatType type = FriendModel.CanChatType.Friend;
        // The result is checked with no wait, so the callback must run before CanChat returns; the
        // third argument is unused.
        Friends.CanChat(bob.Id, (x, t, h) => { canChat = x; type = t; });
        Assert.False(canChat);
        Assert.Equal(FriendModel.CanChatType.BlackList, type);
        // A friend request to someone who blocked the app user is refused with a nonzero code.
        Assert.NotEqual(0, Opt(app, bob.Id, 2));

        // a fresh fetch gives the same list
        bool? fetched = null;
        Friends.FetchBlackListed(x => fetched = x);
        app.RunUntil(() => fetched != null);
        // The refetched list equals the message-built one, holding the peer exactly once.
        Assert.Equal(new List<long> { bob.Id }, Friends.BlackUserListed);

        // CANCEL_BLACKLIST frees him again
        Assert.Equal(0, bob.Status("api/cancelBlacklist", new JObject { ["userId"] = MyId }));
        // The cancel message empties the list without a fetch, after which a request succeeds
        // again.
        app.RunUntil(() => Friends.BlackUserListed.Count == 0);
        Assert.Equal(0, Opt(app, bob.Id, 2));
    }

    [Fact]
    public void AskingSomeoneWhoAskedMeMakesUsFriendsAtOnceAndAskingAgainIsRefused()
    {
        using var app = new TestApp();
        using var im = LoginApp(app, "me");
        var bob = Peer.Login(app, "bob", "Bob");

        // The peer asks first, so the app's request below meets a pending request going the other
        // way.
        Assert.Equal(0, bob.Status("api/friendOperate", new JObject { ["optedUserId"] = MyId, ["type"] = 2 }));
        Assert.Equal(0, Opt(app, bob.Id, 2));
        // AUTO_ADD_FRIEND refreshes the list and puts a "new friend" entry in the session list
        app.RunUntil(() => Friends.IsFriend(bob.ImId, null));
        // The session entry of type ChatType.First whose other id is the peer's IM id is the
        // new-friend entry.
        app.RunUntil(() => Singleton<SessionMessageModel>.Instance.GetSessionListByAccount(false).Any(c => c.CurType == ChatType.First && c.CurBaseInfo.otherId == bob.ImId));

        // 20001 is what UI_AddFriendPanel reads as "already friends"
        Assert.Equal(20001, Opt(app, bob.Id, 2));
    }

    [Fact]
    public void BeingDeletedByAFriendEmptiesMyList()
    {
        using var app = new TestApp();
        using var im = LoginApp(app, "me");
        var bob = Peer.Login(app, "bob", "Bob");
        BecomeFriends(app, bob);
        Assert.Equal(0, UpdFriends(app));
        // The refresh is needed because BecomeFriends does not update the list.
        Assert.Single(Friends.friendsList);

        // The peer deletes the app user; the wait below relies only on the resulting message.
        Assert.Equal(0, bob.Status("api/friendOperate", new JObject { ["optedUserId"] = MyId, ["type"] = 5 }));
        app.RunUntil(() => Friends.friendsList.Count == 0);
        Assert.False(Friends.IsFriend(bob.ImId, null));
    }

    [Fact]
    public void FriendListIsIndexedByPinyinInitial()
    {
        using var app = new TestApp();
        using var im = LoginApp(app, "me");
        var zhang = Peer.Login(app, "zhang", "张三");
        var bob = Peer.Login(app, "bob", "bob");
        var ben = Peer.Login(app, "ben", "Ben");
        var nine = Peer.Login(app, "nine", "9号");
        // Each peer becomes a friend in turn, then one refresh fetches all four.
        foreach (var p in new[] { zhang, bob, ben, nine }) BecomeFriends(app, p);
        Assert.Equal(0, UpdFriends(app));

        // letters in order, everything else under '[' after Z; within a letter by pinyin
        Assert.Equal(new[] { 'B', 'Z', '[' }, Friends.FriendListDic.Keys.ToArray());
        // Lowercase "bob" still goes under 'B', and "Ben" sorts before it.
        Assert.Equal(new[] { ben.Id, bob.Id }, Friends.FriendListDic['B'].Select(u => (long)u.id).ToArray());
        Assert.Equal(zhang.Id, Friends.FriendListDic['Z'].Single().id);
        // A nickname starting with a digit has no letter, so it goes under '[', the character
        // right after 'Z'.
        Assert.Equal(nine.Id, Friends.FriendListDic['['].Single().id);
        Assert.Equal(4, Friends.FriendNumber);
        Assert.False(Friends.isShowCharBar);
    }

    [Fact]
    public void FriendListIsKeptByVersionAndReadBackFromTheCache()
    {
        using var app = new TestApp();
        using var im = LoginApp(app, "me");
        var zhang = Peer.Login(app, "zhang", "张三 \"Z\"");
        BecomeFriends(app, zhang);
        Assert.Equal(0, UpdFriends(app));
        // The version from the fetch is what the next refresh compares with the server's.
        var version = Friends.friendListVersion;
        Assert.NotEqual("", version);

        // same version on the server: the list is left as it is
        var kept = Friends.friendsList[0];
        Assert.Equal(0, UpdFriends(app));
        // Same reference: an unchanged version leaves the list objects as they are instead of
        // rebuilding them.
        Assert.Same(kept, Friends.friendsList[0]);

        // the next start builds the list from the cached reply before any fetch
        Friends.friendsList.Clear();
        // Rebuilds with no request or wait; the nickname's quotes and space check that the cached
        // text survives intact.
        Friends.InitLocalFriendList();
        var friend = Assert.Single(Friends.friendsList);
        Assert.Equal(zhang.Id, friend.id);
        Assert.Equal("张三 \"Z\"", friend.nickName);
        // FriendNumber follows the rebuilt list.
        Assert.Equal(1, Friends.FriendNumber);
    }
}
