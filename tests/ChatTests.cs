/*
 * Tests of the app's IM layer, run against the test server that TestApp holds. Each test makes
 * users and logs one in with im: true. It then sends or receives text, voice, image, gift, action
 * or system pushes. Afterwards it checks the relay events that an ImPeer polls as the other
 * account, the server's state and the app's caches in IMCacheModel and SessionMessageModel.
 * Delivery is asynchronous, so each wait is an app.RunUntil that pumps the app until its condition
 * holds. Every read or write of app.Server.State here is made under that object's lock.
 */
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

public class ChatTests
{
    [Fact]
    public void LoginSuccessLogsIntoImWithTheLoginReplysAccount()
    {
        using var app = new TestApp();
        var me = app.MakeUser("chat1");
        app.LogIn(me.UserSign, im: true);

        // Three things must agree: the manager's flag, its own login check, and the server's IM
        // entry for me.ImId. Together they show the app logged into the account the server handed
        // out.
        Assert.True(MonoSingleton<NimMgr>.Instance.IsLogin);
        Assert.True(MonoSingleton<NimMgr>.Instance.CheckoutLoginState());
        lock (app.Server.State)
        {
            Assert.True(app.Server.State.Im[me.ImId].Online);
        }
    }

    /// <summary>
    /// Builds a text ChatData for the given IM account through NetDataLogin, with false as the last
    /// argument. The say-hi test passes true and sees IsSayHi "True" in the relayed serverExt.
    /// </summary>
    private static ChatData Text(string to, string text)
    {
        return MonoSingleton<NetDataLogin>.Instance.CreateChatData(to, ChatType.Text, text, false);
    }

    [Fact]
    public void TextSentToAFriendReachesTheRelayForTheReceiver()
    {
        using var app = new TestApp();
        var me = app.MakeUser("chat1");
        var friend = new ImPeer(app, app.MakeUser("chat2"));
        app.LogIn(me.UserSign, im: true);

        var chat = Text(friend.Account, "你好");
        Singleton<SessionMessageModel>.Instance.SendMessage(chat);

        // PollFor waits for the friend's relay event whose clientMsgId equals the chat's Uuid, so
        // the Uuid is the key that ties the local message to the relayed one.
        var e = app.PollFor(friend, x => (string)x["clientMsgId"] == chat.CurBaseInfo.Uuid);
        Assert.Equal(me.ImId, (string)e["from"]);
        Assert.Equal("text", (string)e["type"]);
        Assert.Equal("你好", (string)e["body"]["text"]);
        // serverExt arrives as a JSON string and has to be parsed on its own. Its ChatType holds
        // the enum name, here "Text".
        Assert.Equal("Text", (string)JObject.Parse((string)e["serverExt"])["ChatType"]);

        // The sent message is cached under the friend's account as its only entry. A message of
        // one's own leaves the unread count at 0.
        var cached = Singleton<SessionMessageModel>.Instance.GetMessageListWithFriendId(friend.Account);
        Assert.Equal("你好", ((TextInfo)Assert.Single(cached).CurBaseInfo).CurContent);
        Assert.Equal(ChatSendState.Success, Singleton<IMCacheModel>.Instance.GetMsgSendState(chat));
        Assert.Equal(0, Singleton<IMCacheModel>.Instance.NewMsgNumber(friend.Account));
    }

    [Fact]
    public void TextFromAFriendArrivesInTheLocalCacheAsUnread()
    {
        using var app = new TestApp();
        var me = app.MakeUser("chat1");
        var friend = new ImPeer(app, app.MakeUser("chat2"));
        app.LogIn(me.UserSign, im: true);

        // SendText returns the server's reply; code 200 means the relay accepted it before the app
        // has seen anything.
        Assert.Equal(200, (int)friend.SendText(me.ImId, "在吗")["code"]);
        var cache = Singleton<IMCacheModel>.Instance;
        app.RunUntil(() => cache.NewMsgNumber(friend.Account) == 1);

        var msg = Assert.Single(Singleton<SessionMessageModel>.Instance.GetMessageListWithFriendId(friend.Account));
        Assert.Equal(ChatType.Text, msg.CurType);
        Assert.Equal("在吗", ((TextInfo)msg.CurBaseInfo).CurContent);
        // A received message's imId is the sender's account, not mine.
        Assert.Equal(friend.Account, msg.CurBaseInfo.imId);
        Assert.True(msg.IsUnreadChat);
        // UnreadMessageSum adds up unread messages over all sessions, here the single one.
        Assert.Equal(1, cache.UnreadMessageSum());
    }

    [Fact]
    public void ConversationListHasOneEntryAFriendNewestFirst()
    {
        using var app = new TestApp();
        var me = app.MakeUser("chat1");
        var a = new ImPeer(app, app.MakeUser("chat2"));
        var b = new ImPeer(app, app.MakeUser("chat3"));
        app.LogIn(me.UserSign, im: true);
        var cache = Singleton<IMCacheModel>.Instance;

        a.SendText(me.ImId, "a1");
        app.RunUntil(() => cache.NewMsgNumber(a.Account) == 1);
        b.SendText(me.ImId, "b1");
        app.RunUntil(() => cache.NewMsgNumber(b.Account) == 1);
        // Without this pause a2 could carry the same second as b1, and the newest-first order
        // below would not be settled.
        System.Threading.Thread.Sleep(1100);   // message times are kept to the second
        a.SendText(me.ImId, "a2");
        app.RunUntil(() => cache.NewMsgNumber(a.Account) == 2);
        // There is one entry per friend, ordered newest first. a1 and b1 arrive, then a2 about a
        // second later, so a leads with a2 shown and b follows.
        var list = Singleton<SessionMessageModel>.Instance.GetSessionListByAccount(true);
        Assert.Equal(new[] { a.Account, b.Account }, list.Select(c => c.CurBaseInfo.otherId));
        Assert.Equal("a2", ((TextInfo)list[0].CurBaseInfo).CurContent);

        // my own answer to b, stamped by the phone's clock, is newer than a2, stamped by the server
        System.Threading.Thread.Sleep(1100);
        // The reply to b is built with true as its last argument.
        Singleton<SessionMessageModel>.Instance.SendMessage(MonoSingleton<NetDataLogin>.Instance.CreateChatData(b.Account, ChatType.Text, "b2", true));
        list = Singleton<SessionMessageModel>.Instance.GetSessionListByAccount(true);
        // The reply moves b ahead of a, and b's entry now shows b2.
        Assert.Equal(new[] { b.Account, a.Account }, list.Select(c => c.CurBaseInfo.otherId));
        Assert.Equal("b2", ((TextInfo)list[0].CurBaseInfo).CurContent);
        Assert.Equal(2, Singleton<SessionMessageModel>.Instance.GetMessageListWithFriendId(a.Account).Count);
        // The unread sum is 3: a1 and a2 from a, plus b1 from b. Sending b2 did not clear b's
        // unread message.
        Assert.Equal(3, cache.UnreadMessageSum());
    }

    [Fact]
    public void ClearingOneChatRemovesItsMessagesSessionAndUnreadOnly()
    {
        using var app = new TestApp();
        var me = app.MakeUser("chat1");
        var a = new ImPeer(app, app.MakeUser("chat2"));
        var b = new ImPeer(app, app.MakeUser("chat3"));
        app.LogIn(me.UserSign, im: true);
        var cache = Singleton<IMCacheModel>.Instance;
        a.SendText(me.ImId, "a1");
        b.SendText(me.ImId, "b1");
        // Both messages must have arrived before the clear, so that the clear can be seen to leave
        // b's session alone.
        app.RunUntil(() => cache.NewMsgNumber(a.Account) == 1 && cache.NewMsgNumber(b.Account) == 1);

        // Only a's messages, its session entry and its unread count go; b keeps its one message
        // and remains the only session.
        cache.ClearOneMsgHistory(a.Account);

        Assert.Empty(cache.GetSessionMsgList(a.Account));
        Assert.Equal(0, cache.NewMsgNumber(a.Account));
        Assert.Equal(b.Account, Assert.Single(cache.GetSessionList()).CurBaseInfo.otherId);
        Assert.Single(cache.GetSessionMsgList(b.Account));
    }

    [Fact]
    public void VoiceCaptureIsUploadedAndSentAsAudio()
    {
        using var app = new TestApp();
        var me = app.MakeUser("chat1");
        var friend = new ImPeer(app, app.MakeUser("chat2"));
        app.LogIn(me.UserSign, im: true);

        // as VoiceLogic and UI_IMChatPanel.SendVoiceMsg do: capture, then send path, whole seconds and size
        ChatData chat = null;
        // The audio module is set up with the app data path before the callback is registered and
        // capture starts.
        NIMAudio.AudioAPI.InitModule(NimCfg.AppDataPath);
        // Runs when capture stops. The duration comes in milliseconds and is cut to whole seconds:
        // about 1100 ms gives (int)1.1, that is 1.
        NIMAudio.AudioAPI.RegStopCaptureCb((code, path, ext, size, duration) =>
        {
            chat = MonoSingleton<NetDataLogin>.Instance.CreateChatData(friend.Account, ChatType.Voice, path, (int)(duration / 1000f), size, false);
            Singleton<SessionMessageModel>.Instance.SendMessage(chat);
        });
        NIMAudio.AudioAPI.StartCapture(1, 180, 0, "");
        // The capture lasts just over a second, which yields the duration of 1 asserted below.
        System.Threading.Thread.Sleep(1100);
        NIMAudio.AudioAPI.StopCapture();
        // The stop callback arrives asynchronously, so the test waits until it has built and sent
        // the chat.
        app.RunUntil(() => chat != null);

        var e = app.PollFor(friend, x => (string)x["clientMsgId"] == chat.CurBaseInfo.Uuid);
        Assert.Equal("audio", (string)e["type"]);
        Assert.Equal(1, (int)e["body"]["duration"]);
        Assert.Equal("amr", (string)e["body"]["ext"]);
        // The relayed url is downloaded and compared byte for byte with the locally captured file,
        // which proves the upload carried the whole clip.
        var data = new HttpClient().GetByteArrayAsync((string)e["body"]["url"]).Result;
        Assert.Equal(System.IO.File.ReadAllBytes(((VoiceInfo)chat.CurBaseInfo).CurPath), data);
        app.RunUntil(() => Singleton<IMCacheModel>.Instance.GetMsgSendState(chat) == ChatSendState.Success);
    }

    [Fact]
    public void GiftIsPaidForAndSentToTheFriend()
    {
        using var app = new TestApp();
        var me = app.MakeUser("chat1");
        var other = app.MakeUser("chat2");
        var friend = new ImPeer(app, other);
        app.LogIn(me.UserSign, im: true);

        // Gift id 2, count 3 and the target user id, matching CurGiftId and CurGiftNum checked
        // below.
        var chat = MonoSingleton<NetDataLogin>.Instance.CreateChatData(friend.Account, ChatType.Gift, 2, 3, (long)other.Id, false);
        int? status = null;
        Singleton<ChatModel>.Instance.SendIMGiftMsg(chat, false, other.Id, (x, y) => status = x);
        app.RunUntil(() => status != null);

        // A status of 0 means the payment succeeded. Coins go from the starting 1000 to 970, so 30
        // were taken for the three gifts.
        Assert.Equal(0, status);
        Assert.Equal(970, Singleton<BaseModel>.Instance.selfInfo.user.userDetailInfo.coinNum);
        Assert.Equal(ChatSendState.Success, Singleton<IMCacheModel>.Instance.GetMsgSendState(chat));
        // Gifts reach the relay as custom messages; the gift fields sit under body.content.
        var e = app.PollFor(friend, x => (string)x["type"] == "custom");
        Assert.Equal(me.ImId, (string)e["from"]);
        Assert.Equal("Gift", (string)JObject.Parse((string)e["serverExt"])["ChatType"]);
        Assert.Equal(2, (int)e["body"]["content"]["CurGiftId"]);
        Assert.Equal(3, (int)e["body"]["content"]["CurGiftNum"]);
    }

    [Fact]
    public void ActionIsSentToTheFriend()
    {
        using var app = new TestApp();
        var me = app.MakeUser("chat1");
        var other = app.MakeUser("chat2");
        var friend = new ImPeer(app, other);
        app.LogIn(me.UserSign, im: true);
        bool? fetched = null;
        // The action config for id 1 is fetched first, and the test requires it to succeed before
        // it sends.
        Singleton<ChatModel>.Instance.FetchAnimationCfg(1, "", ok => fetched = ok);
        app.RunUntil(() => fetched != null);
        Assert.True(fetched);

        // Action id 1 with name "挥手" and text "嗨", aimed at the other user, as the checks on
        // body.content below expect.
        var chat = MonoSingleton<NetDataLogin>.Instance.CreateChatData(friend.Account, ChatType.ModelAnimation, 1, "挥手", "嗨", (long)other.Id, false, 1, 1);
        int? status = null;
        Singleton<ChatModel>.Instance.SendAnimationMsg(chat, false, 0, other.Id, (x, y) => status = x);
        app.RunUntil(() => status != null);

        Assert.Equal(0, status);
        Assert.Equal(ChatSendState.Success, Singleton<IMCacheModel>.Instance.GetMsgSendState(chat));
        var e = app.PollFor(friend, x => (string)x["clientMsgId"] == chat.CurBaseInfo.Uuid);
        Assert.Equal("ModelAnimation", (string)JObject.Parse((string)e["serverExt"])["ChatType"]);
        Assert.Equal(1, (int)e["body"]["content"]["CurAnimationId"]);
        Assert.Equal("嗨", (string)e["body"]["content"]["CurAnimationText"]);
    }

    [Fact]
    public void LoginElsewhereKicksTheAppOut()
    {
        using var app = new TestApp();
        var me = app.MakeUser("chat1");
        app.LogIn(me.UserSign, im: true);
        bool kicked = false;
        // The handler is attached before the second login, so the kick-out cannot be missed.
        MonoSingleton<NimMgr>.Instance.KickedoutCallback += () => kicked = true;

        // Making a new ImPeer for the same user is the second device's login.
        new ImPeer(app, me);   // the same account logs in on another device

        // the app logs the account out at the server (what follows is the login page, which needs the UI root)
        app.RunUntil(() => { lock (app.Server.State) return kicked && !app.Server.State.Sessions.Values.Any(x => x.User == me); });
        // After the kick-out, the manager's own login check no longer passes.
        Assert.False(MonoSingleton<NimMgr>.Instance.CheckoutLoginState());
    }

    [Fact]
    public void TextIsMarkedFailedWhenTheRelayCannotBeReached()
    {
        using var app = new TestApp();
        var me = app.MakeUser("chat1");
        var other = app.MakeUser("chat2");
        app.LogIn(me.UserSign, im: true);
        bool failedEvent = false;
        // The delegate is kept in a variable so that the same instance can be removed at the end.
        MsgMgr.EventListenerDelegate onFailed = m => failedEvent = true;
        MsgMgr.AddListener(UIEventID.IMChatSendFailed, onFailed);

        // The server is shut down before the send, so the relay cannot be reached.
        app.Server.Dispose();
        var chat = Text(other.ImId, "还在吗");
        Singleton<SessionMessageModel>.Instance.SendMessage(chat);

        app.RunUntil(() => Singleton<IMCacheModel>.Instance.GetMsgSendState(chat) == ChatSendState.Faile);
        app.RunUntil(() => failedEvent);
        // MsgMgr is used through static calls, so the listener is removed to keep it from
        // outliving this test.
        MsgMgr.RemoveListener(UIEventID.IMChatSendFailed, onFailed);
    }

    [Fact]
    public void WhenTheFriendBlocksMeMessagesAndGiftsStayLocalAndFailed()
    {
        using var app = new TestApp();
        var me = app.MakeUser("chat1");
        var other = app.MakeUser("chat2");
        var friend = new ImPeer(app, other);
        app.LogIn(me.UserSign, im: true);
        lock (app.Server.State)
        {
            // what api/toBlacklist does for the friend: the block and its push
            other.Blacklist[me.Id] = StubServer.State.Now;
            app.Server.PushSystem(other, me, "TO_BLACKLIST", new JObject { ["userId"] = other.Id });
        }
        var friends = Singleton<FriendModel>.Instance;
        // The TO_BLACKLIST push must be handled, putting the friend into BlackUserListed, before
        // CanChat can report the block.
        app.RunUntil(() => friends.BlackUserListed.Contains(other.Id));

        bool? canChat = null;
        FriendModel.CanChatType why = FriendModel.CanChatType.Friend;
        // The callback gives the verdict and its reason: not allowed, because of BlackList.
        friends.CanChat(other.Id, (x, y, status) => { canChat = x; why = y; });
        app.RunUntil(() => canChat != null);
        Assert.False(canChat);
        Assert.Equal(FriendModel.CanChatType.BlackList, why);

        // the chat panel then sends with isSend false, and a gift with inBlacklist true
        var text = Text(friend.Account, "hi");
        // With false as the second argument the message is only stored locally.
        Singleton<SessionMessageModel>.Instance.SendMessage(text, false);
        var gift = MonoSingleton<NetDataLogin>.Instance.CreateChatData(friend.Account, ChatType.Gift, 1, 1, (long)other.Id, false);
        // inBlacklist is true and no callback is given.
        Singleton<ChatModel>.Instance.SendIMGiftMsg(gift, true, other.Id, null);

        var cache = Singleton<IMCacheModel>.Instance;
        // Both states are checked at once, without waiting: they are failed as soon as the calls
        // return. Both messages stay in the session, giving a count of 2.
        Assert.Equal(ChatSendState.Faile, cache.GetMsgSendState(text));
        Assert.Equal(ChatSendState.Faile, cache.GetMsgSendState(gift));
        Assert.Equal(2, cache.GetSessionMsgList(friend.Account).Count);
        // The app runs for 500 ms so that any send would have time to reach the relay. After that
        // the friend must have received nothing, and the server must still show the starting 1000
        // coins.
        var until = System.DateTime.Now.AddMilliseconds(500);
        app.RunUntil(() => System.DateTime.Now > until);
        Assert.Empty(friend.Poll());
        lock (app.Server.State) Assert.Equal(1000, me.Coins);
    }

    [Fact]
    public void MessagesFromAUserIBlockedAreDropped()
    {
        using var app = new TestApp();
        var me = app.MakeUser("chat1");
        var blocked = new ImPeer(app, app.MakeUser("chat2"));
        var other = new ImPeer(app, app.MakeUser("chat3"));
        app.LogIn(me.UserSign, im: true);
        bool? ok = null;
        // The user to block is looked up from the peer's IM account through ByImId. This test
        // expects the call with 0 to block that user and to report true.
        Singleton<FriendModel>.Instance.OptBlackUser(0, app.Server.State.ByImId(blocked.Account).Id, x => ok = x);
        app.RunUntil(() => ok != null);
        Assert.True(ok);

        blocked.SendText(me.ImId, "spam");
        // Sent after the blocked user's message, so waiting for this one gives the blocked message
        // its turn first.
        other.SendText(me.ImId, "hello");
        var cache = Singleton<IMCacheModel>.Instance;
        app.RunUntil(() => cache.NewMsgNumber(other.Account) == 1);

        Assert.Empty(cache.GetSessionMsgList(blocked.Account));
        Assert.Equal(0, cache.NewMsgNumber(blocked.Account));
        // The blocked sender gets no messages, no unread count and no session, so the other peer's
        // session is the only one.
        Assert.Equal(other.Account, Assert.Single(cache.GetSessionList()).CurBaseInfo.otherId);
    }

    [Fact]
    public void GiftBeyondTheCoinsIsRefusedAndMarkedFailed()
    {
        using var app = new TestApp();
        var me = app.MakeUser("chat1");
        var other = app.MakeUser("chat2");
        var friend = new ImPeer(app, other);
        app.LogIn(me.UserSign, im: true);

        // Gift id 3, count 11: more than the coins held cover.
        var chat = MonoSingleton<NetDataLogin>.Instance.CreateChatData(friend.Account, ChatType.Gift, 3, 11, (long)other.Id, false);
        int? status = null;
        string why = null;
        Singleton<ChatModel>.Instance.SendIMGiftMsg(chat, false, other.Id, (x, y) => { status = x; why = y; });
        app.RunUntil(() => status != null);

        // The refusal comes back as a nonzero status with a reason text. The chat is marked
        // failed, the coins stay at 1000 and nothing is relayed.
        Assert.NotEqual(0, status);
        Assert.False(string.IsNullOrEmpty(why));
        Assert.Equal(ChatSendState.Faile, Singleton<IMCacheModel>.Instance.GetMsgSendState(chat));
        Assert.Equal(1000, Singleton<BaseModel>.Instance.selfInfo.user.userDetailInfo.coinNum);
        Assert.Empty(friend.Poll());
    }

    [Fact]
    public void ASayHiFromAStrangerIsASayHiChatButMineIsNot()
    {
        using var app = new TestApp();
        var me = app.MakeUser("chat1");
        var stranger = new ImPeer(app, app.MakeUser("chat2"));
        app.LogIn(me.UserSign, im: true);

        // The message is posted straight to im/send as the stranger, so serverExt can carry
        // IsSayHi as the string "True".
        stranger.Post("im/send", new JObject
        {
            ["from"] = stranger.Account, ["to"] = me.ImId, ["sessionType"] = "p2p", ["type"] = "text", ["clientMsgId"] = "m1",
            ["serverExt"] = "{\"ChatType\":\"Text\",\"IsSayHi\":\"True\"}", ["body"] = new JObject { ["text"] = "你好呀" },
        });
        var cache = Singleton<IMCacheModel>.Instance;
        app.RunUntil(() => cache.NewMsgNumber(stranger.Account) == 1);
        var got = Assert.Single(cache.GetSessionMsgList(stranger.Account));
        Assert.True(got.IsSayHi);
        Assert.True(got.IsSayHiChat());
        // a server extension without IsSayHi: the message is still kept
        stranger.Post("im/send", new JObject
        {
            ["from"] = stranger.Account, ["to"] = me.ImId, ["sessionType"] = "p2p", ["type"] = "text", ["clientMsgId"] = "m2",
            ["serverExt"] = "{\"ChatType\":\"Text\"}", ["body"] = new JObject { ["text"] = "在吗" },
        });
        // A second message without the flag is still kept and counted, which raises unread to 2.
        app.RunUntil(() => cache.NewMsgNumber(stranger.Account) == 2);

        // My reply, with true as the last argument, is not a say-hi chat locally, yet its relayed
        // serverExt carries IsSayHi "True".
        var mine = MonoSingleton<NetDataLogin>.Instance.CreateChatData(stranger.Account, ChatType.Text, "你好", true);
        Singleton<SessionMessageModel>.Instance.SendMessage(mine);
        Assert.False(mine.IsSayHiChat());
        var e = app.PollFor(stranger, x => (string)x["clientMsgId"] == mine.CurBaseInfo.Uuid);
        Assert.Equal("True", (string)JObject.Parse((string)e["serverExt"])["IsSayHi"]);
    }

    [Fact]
    public void ImportantNoticePushShowsInTheConversationListUnread()
    {
        using var app = new TestApp();
        var me = app.MakeUser("chat1");
        var friend = new ImPeer(app, app.MakeUser("chat2"));
        app.LogIn(me.UserSign, im: true);
        // A friend's message is received first, so the conversation list holds a normal entry
        // beside the notice.
        friend.SendText(me.ImId, "hi");
        var cache = Singleton<IMCacheModel>.Instance;
        app.RunUntil(() => cache.NewMsgNumber(friend.Account) == 1);

        lock (app.Server.State)
        {
            // An IMPORTANT_NOTICE push from me to me, whose content has a [NICKNAME] placeholder.
            app.Server.PushSystem(me, me, "IMPORTANT_NOTICE", new JObject
            {
                ["noticeId"] = "n1", ["userId"] = me.Id, ["imId"] = "notice", ["content"] = "[NICKNAME]，欢迎",
                ["timestamp"] = StubServer.State.Now, ["schema"] = "",
            });
        }
        app.RunUntil(() => cache.FetchImportNotificationUnreadCount() == 1);

        var list = Singleton<SessionMessageModel>.Instance.GetSessionListByAccount(true);
        // The notice joins the list as its own unread entry of type ImportantNotice, giving two
        // entries.
        Assert.Equal(2, list.Count);
        var notice = Assert.Single(list, c => c.CurType == ChatType.ImportantNotice);
        Assert.True(notice.IsUnreadChat);
        Assert.Equal("n1", notice.notification.noticeId);
        // FormatContent puts the given name in place of the placeholder: "[NICKNAME]，欢迎" with "小明"
        // gives "小明，欢迎".
        Assert.Equal("小明，欢迎", notice.notification.FormatContent("小明"));
    }

    [Fact]
    public void TopBarNoticesShowByPriorityOnceDueAndExpiredOnesAreDropped()
    {
        using var app = new TestApp();
        var me = app.MakeUser("chat1");
        app.LogIn(me.UserSign, im: true);
        // The server's clock is used, so send and expire times match what the server stamps.
        long now = StubServer.State.Now;
        void Push(string id, int priority, long delay, long expire)
        {
            lock (app.Server.State)
            {
                app.Server.PushSystem(me, me, "SYS_NOTICE_TOP_BAR", new JObject
                {
                    ["noticeId"] = id, ["title"] = id, ["content"] = "", ["showPriority"] = priority,
                    ["sendTimestamp"] = now, ["showDelayMs"] = delay, ["expireTimestamp"] = expire,
                });
            }
        }
        // A delay of 600000 ms, that is ten minutes, means this notice is not yet due despite its
        // priority of 9.
        Push("later", 9, 600000, 0);
        // Expired one second before now, so it is dropped despite its priority of 9.
        Push("expired", 9, 0, now - 1000);
        // An expire time of 0 still shows, as the checks on "low" and "high" bear out.
        Push("low", 1, 0, 0);
        Push("high", 5, 0, 0);   // pushed last: once it is seen, all four have arrived
        var cache = Singleton<IMCacheModel>.Instance;
        // Of the due, unexpired notices, "high" with priority 5 comes before "low" with priority
        // 1.
        app.RunUntil(() => cache.FetchTopBarNotification()?.noticeId == "high");

        // RemoveNotification returns true for a shown notice, and the next fetch falls to "low".
        Assert.True(cache.RemoveNotification(cache.FetchTopBarNotification()));
        Assert.Equal("low", cache.FetchTopBarNotification().noticeId);
        // Top-bar pushes add nothing to the full-screen notice.
        Assert.Null(cache.FetchFullScreenNotification());
    }

    [Fact]
    public void GiftAndActionFromAFriendArriveAsTheirTypes()
    {
        using var app = new TestApp();
        var me = app.MakeUser("chat1");
        var other = app.MakeUser("chat2");
        app.ToHall(me.UserSign);
        // the receiver has the chat with the sender open: an unread gift or action at its end plays without a tap (C5, C6)
        UIAdapter.JumpToPage("UI_IMChatPanel", true, new UI_IMChatPanelData { imid = other.ImId });
        app.RunUntil(() => UIAdapter.Instance.CurrentPage is UI_IMChatPanel);

        // what gift/sendGift and api/sendAction deliver when the friend's app sends them (their bodies as the app writes them)
        var gift = new GiftInfo { CurGiftId = 2, CurGiftNum = 3, CurTargetUserId = me.Id, imId = other.ImId, otherId = me.ImId, Uuid = "g1" };
        var giftChat = new ChatData { CurType = ChatType.Gift, CurBaseInfo = gift };
        ModelAnimationInfo Action(string uuid) => new ModelAnimationInfo { CurAnimationId = 1, CurAnimationName = "挥手", CurAnimationText = "嗨", CurTargetUserId = me.Id, imId = other.ImId, otherId = me.ImId, Uuid = uuid };
        var action = Action("a1");
        var actionChat = new ChatData { CurType = ChatType.ModelAnimation, CurBaseInfo = action };
        lock (app.Server.State)
        {
            // Both are sent as custom messages. The bodies are serialized with LitJson and
            // serverExt with IMHttpMsgFactory.ExtJsonString, as the app itself builds them.
            app.Server.ImCustom(other.ImId, me.ImId, "p2p", LitJson.JsonMapper.ToJson(gift), IMHttpMsgFactory.ExtJsonString(ChatType.Gift, giftChat), null);
            app.Server.ImCustom(other.ImId, me.ImId, "p2p", LitJson.JsonMapper.ToJson(action), IMHttpMsgFactory.ExtJsonString(ChatType.ModelAnimation, actionChat), "a1");
        }
        var cache = Singleton<IMCacheModel>.Instance;
        // An object named gift2(Clone) appears under Interactive once the gift with id 2 plays.
        app.RunUntil(() => UIAdapter.Instance.Interactive.Find("gift2(Clone)") != null);
        app.RunUntil(() => cache.GetSessionMsgList(other.ImId).Count(c => c.IsRead) == 2);   // both played, and marked read
        // once the action's row has grown with its capture, a later action still plays at the list's end
        var chat = (UI_IMChatPanel)UIAdapter.Instance.CurrentPage;
        // The test waits for a shown row with CellSize 345 and for no animation to be playing
        // before it sends the second action.
        app.RunUntil(() => chat.LoopChatLogic.GetShowChatList().Any(r => r.CellSize == 345) && !chat.IsAnimationPlaying);
        var action2 = Action("a2");
        lock (app.Server.State)
            app.Server.ImCustom(other.ImId, me.ImId, "p2p", LitJson.JsonMapper.ToJson(action2), IMHttpMsgFactory.ExtJsonString(ChatType.ModelAnimation, new ChatData { CurType = ChatType.ModelAnimation, CurBaseInfo = action2 }), "a2");
        // The second action is also played and marked read, making three read messages in the
        // session.
        app.RunUntil(() => cache.GetSessionMsgList(other.ImId).Count(c => c.IsRead) == 3);

        var list = cache.GetSessionMsgList(other.ImId);
        var g = (GiftInfo)list.Single(c => c.CurType == ChatType.Gift).CurBaseInfo;
        Assert.Equal(2, g.CurGiftId);
        Assert.Equal(3, g.CurGiftNum);
        Assert.Equal(other.ImId, g.imId);
        // The first action in the list is a1, so arrival order is kept.
        var a = (ModelAnimationInfo)list.First(c => c.CurType == ChatType.ModelAnimation).CurBaseInfo;
        Assert.Equal(1, a.CurAnimationId);
        Assert.Equal("嗨", a.CurAnimationText);
        Assert.Equal("a1", a.Uuid);
    }

    // A voice message from a friend is downloaded and plays; a photo's thumbnail is made from its
    // download and loads from the image cache as its chat row loads it (C4).
    [Fact]
    public void VoiceAndPhotoFromAFriendAreDownloaded()
    {
        using var app = new TestApp();
        var me = app.MakeUser("chat1");
        var friend = new ImPeer(app, app.MakeUser("chat2"));
        app.LogIn(me.UserSign, im: true);

        var clip = new byte[6 + 10];   // "#!AMR\n" and 10 frames: 200 ms
        System.Text.Encoding.ASCII.GetBytes("#!AMR\n").CopyTo(clip, 0);
        // The clip is uploaded through im/upload, and the url in the JSON reply is what the audio
        // message body points to.
        var url = (string)JObject.Parse(new HttpClient().PostAsync(app.Server.HttpUrl.TrimEnd('/') + "/im/upload?name=v.amr", new ByteArrayContent(clip)).Result
            .Content.ReadAsStringAsync().Result)["url"];
        friend.Post("im/send", new JObject
        {
            ["from"] = friend.Account, ["to"] = me.ImId, ["sessionType"] = "p2p", ["type"] = "audio", ["clientMsgId"] = "v1",
            ["body"] = new JObject { ["url"] = url, ["duration"] = 1, ["ext"] = "amr", ["size"] = clip.Length },
        });
        var cache = Singleton<IMCacheModel>.Instance;
        app.RunUntil(() => cache.NewMsgNumber(friend.Account) == 1);

        // The voice message is downloaded to CurPath byte for byte. Its length, 1, comes from the
        // body's duration field.
        var voice = (VoiceInfo)Assert.Single(cache.GetSessionMsgList(friend.Account)).CurBaseInfo;
        Assert.Equal(clip, System.IO.File.ReadAllBytes(voice.CurPath));
        Assert.Equal(1, voice.CurLength);

        var player = MonoSingleton<VoiceLogic>.Instance;
        player.PlayVoice(voice.CurPath);
        // While the clip plays, OldPath holds its path; it returns to "" when playback ends.
        app.RunUntil(() => player.OldPath == voice.CurPath);
        app.RunUntil(() => player.OldPath == "");

        // A 64×48 PNG is uploaded the same way and sent as an image message with those sizes.
        url = (string)JObject.Parse(new HttpClient().PostAsync(app.Server.HttpUrl.TrimEnd('/') + "/im/upload?name=p.png", new ByteArrayContent(new UnityEngine.Texture2D(64, 48).EncodeToPNG())).Result
            .Content.ReadAsStringAsync().Result)["url"];
        friend.Post("im/send", new JObject
        {
            ["from"] = friend.Account, ["to"] = me.ImId, ["sessionType"] = "p2p", ["type"] = "image", ["clientMsgId"] = "p1",
            ["body"] = new JObject { ["url"] = url, ["width"] = 64, ["height"] = 48, ["ext"] = "png" },
        });
        ImageInfo photo = null;
        // The test waits for both the image message and its thumbnail file in the image cache,
        // named from CurMinUrl through GetImageCacheName.
        app.RunUntil(() => (photo = cache.GetSessionMsgList(friend.Account).Select(c => c.CurBaseInfo).OfType<ImageInfo>().FirstOrDefault()) != null
            && System.IO.File.Exists(URLMap.ImageCacheUrl + AppUtils.GetImageCacheName(photo.CurMinUrl)));
        string loaded = null;
        // Loading the thumbnail url calls back with that same url, and the loaded value must
        // convert to a texture.
        MonoSingleton<ImageResManager>.Instance.Load(photo.CurMinUrl, x => loaded = x, LRUCacheGCLevel.High);
        app.RunUntil(() => loaded == photo.CurMinUrl);
        Assert.NotNull(loaded.ToTexture2D());
    }
}
