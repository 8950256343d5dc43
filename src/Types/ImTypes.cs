/*
 * Every database access runs inside one lock and goes through Col, so reads and writes are
 * serialized and the first one opens the file. Each message is a row keyed by its uuid. Each
 * friend also has one session row that mirrors that friend's newest message, and every message
 * writer re-checks this row so the chat list stays in step with the history. Counters,
 * notifications, friend requests and the friend list are separate collections of raw BsonDocument
 * rows. Each row holds JSON text plus only the fields needed for lookup and ordering. UI events go
 * out through MsgMgr after the data is saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LiteDB;
using UnityEngine;

/// <summary>
/// IM 本地缓存：会话、消息及其发送状态、未读计数、通知、新朋友、好友列表及版本号。
/// 存在当前用户目录下的 LiteDB 数据库（LiteDBCfg.DB_NAME）里，第一次使用时打开，登出时关闭；
/// 聊天数据以 LitJson 文本保存，读回时走 ChatData.jsonToObject。
/// </summary>
public class IMCacheModel : Singleton<IMCacheModel>
{
    /// <summary>
    /// Collection names in the database file; each collection stores untyped BsonDocument rows
    /// rather than mapped classes.
    /// </summary>
    private const string COL_MESSAGE = "message";
    private const string COL_SESSION = "session";
    private const string COL_COUNTER = "counter";
    private const string COL_NOTIFICATION = "notification";
    private const string COL_NEW_FRIEND = "new_friend";
    private const string COL_FRIEND_LIST = "friend_list";

    /// <summary>
    /// Kind tags stored with each notification; they also prefix its _id, so the same noticeId
    /// under two kinds gives two separate rows.
    /// </summary>
    private const string KIND_TOP_BAR = "TopBar";
    private const string KIND_FULL_SCREEN = "FullScreen";
    private const string KIND_IMPORTANT = "Important";

    private const string COMMON_ARCHIVE_NAME = "IMCommon.data";

    // 发送中的消息超过这个时间还没有结果，读出时当作发送失败
    private static readonly TimeSpan SendingTimeout = TimeSpan.FromMinutes(2);

    /// <summary>
    /// Guards every collection access and the connection swap in DoLogout, so a logout cannot close
    /// the database in the middle of a query.
    /// </summary>
    private readonly object _lock = new object();
    private IMCacheConnected _connected;
    private IArchiveManager _commonMgr;

    /// <summary>
    /// 通用存档（如通讯录上传时间）
    /// </summary>
    public IArchiveManager commonMgr
    {
        get
        {
            if (_commonMgr == null)
            {
                // Created on the first read, and again after DoLogout clears it; the archive
                // folder is created beforehand.
                Directory.CreateDirectory(URLMap.ArchiveUrl);
                _commonMgr = new ArchiveManager(COMMON_ARCHIVE_NAME);
            }
            return _commonMgr;
        }
    }

    private LiteDatabase Db
    {
        get
        {
            // Every Col call passes through here, so the first access after DoLogout opens a new
            // connection at whatever ArchiveUrl returns at that moment.
            if (_connected == null)
            {
                var dir = URLMap.ArchiveUrl;
                Directory.CreateDirectory(dir);
                _connected = new IMCacheConnected(Path.Combine(dir, LiteDBCfg.DB_NAME));
            }
            return _connected.Database;
        }
    }

    private ILiteCollection<BsonDocument> Col(string name)
    {
        return Db.GetCollection<BsonDocument>(name);
    }

    /// <summary>
    /// 登出：关闭数据库，下一个用户登录后重新打开
    /// </summary>
    public void DoLogout()
    {
        lock (_lock)
        {
            if (_connected != null)
            {
                _connected.Dispose();
                // Cleared so that the next access reopens the database instead of using the
                // disposed connection.
                _connected = null;
            }
            _commonMgr = null;
        }
    }

    #region 聊天数据的存取

    private static string ToJson(ChatData chatData)
    {
        return LitJson.JsonMapper.ToJson(chatData);
    }

    private static ChatData FromJson(string json)
    {
        // The text was written by LitJson but is parsed with Newtonsoft, because
        // ChatData.jsonToObject takes a token.
        var item = Newtonsoft.Json.Linq.JToken.Parse(json);
        var chatData = ChatData.jsonToObject(item);
        // jsonToObject 只读带内容的类型；"成为好友"(First) 等只有基本信息的消息按 BaseInfo 读回
        if (chatData.CurBaseInfo == null && item["CurBaseInfo"] is Newtonsoft.Json.Linq.JObject info)
        {
            chatData.CurBaseInfo = LitJson.JsonMapper.ToObject<BaseInfo>(info.ToString());
        }
        return chatData;
    }

    private static string FriendIdOf(ChatData chatData)
    {
        // A null otherId becomes an empty string, so friendId and session ids are never null.
        // CurBaseInfo must not be null, which is why the public writers return early when it is.
        return chatData.CurBaseInfo.otherId ?? "";
    }

    private static BsonDocument MessageDoc(string uuid, ChatData chatData, long seq)
    {
        var doc = new BsonDocument();
        // friendId, time and seq are copied out of the JSON so that MessagesOf can filter and
        // order rows without deserializing every message.
        doc["_id"] = uuid;
        doc["friendId"] = FriendIdOf(chatData);
        doc["time"] = chatData.CurStartTime.Ticks;
        // seq breaks ties between messages with the same CurStartTime; it is carried over when a
        // message is rewritten, so the order stays stable.
        doc["seq"] = seq;
        doc["state"] = (int) chatData.SendState;
        doc["json"] = ToJson(chatData);
        return doc;
    }

    private static ChatData ReadChat(BsonDocument doc)
    {
        var chatData = FromJson(doc["json"].AsString);
        // The separate state field overrides the state in the JSON, so the value stored by
        // ChangeMsgState is the one every read returns.
        chatData.SendState = (ChatSendState) doc["state"].AsInt32;
        return chatData;
    }

    private List<BsonDocument> MessagesOf(string friendId)
    {
        // Loads the friend's whole history and sorts it in memory, oldest first, by time and then
        // by seq.
        return Col(COL_MESSAGE).Find(Query.EQ("friendId", friendId ?? ""))
            .OrderBy(d => d["time"].AsInt64)
            .ThenBy(d => d["seq"].AsInt64)
            .ToList();
    }

    private void SaveSession(ChatData chatData)
    {
        var doc = new BsonDocument();
        // The session _id is the friend id, so Upsert keeps exactly one session per friend; uuid
        // records which message the session mirrors.
        doc["_id"] = FriendIdOf(chatData);
        doc["uuid"] = chatData.CurBaseInfo.Uuid ?? "";
        doc["time"] = chatData.CurStartTime.Ticks;
        doc["state"] = (int) chatData.SendState;
        doc["json"] = ToJson(chatData);
        Col(COL_SESSION).Upsert(doc);
    }

    #endregion

    #region 会话与消息

    /// <summary>
    /// 所有会话，每个好友一条（最近的一条消息）
    /// </summary>
    public List<ChatData> GetSessionList()
    {
        lock (_lock)
        {
            // Rows come back in collection order, not sorted by time.
            return Col(COL_SESSION).FindAll().Select(ReadChat).ToList();
        }
    }

    /// <summary>
    /// 与某个好友的全部消息，按时间从旧到新
    /// </summary>
    public List<ChatData> GetSessionMsgList(string friendId)
    {
        lock (_lock)
        {
            return MessagesOf(friendId).Select(ReadChat).ToList();
        }
    }

    /// <summary>
    /// 分页：跳过最新的 index 条，再取 length 条，按时间从旧到新返回
    /// </summary>
    public List<ChatData> GetPageMessageListWithFriendId(string friendId, int index, int length)
    {
        lock (_lock)
        {
            var all = MessagesOf(friendId);
            // Counts back from the newest message. Example: 50 messages, index 10 and length 20
            // give end 40 and start 20, so the result is the 20 rows before the newest 10, oldest
            // first. A negative index counts as 0.
            var end = all.Count - Math.Max(0, index);
            if (end <= 0 || length <= 0)
            {
                return new List<ChatData>();
            }
            // When fewer than length rows remain, start clamps at 0: with 50 messages, index 45
            // and length 20 return rows 0 to 4. An index of 50 or more returns an empty list.
            var start = Math.Max(0, end - length);
            return all.GetRange(start, end - start).Select(ReadChat).ToList();
        }
    }

    /// <summary>
    /// 新增或更新一条消息，并把它作为该好友会话的最新一条
    /// </summary>
    public void UpdateOrAddSessionMsg(string uuid, ChatData chatData)
    {
        if (chatData == null || chatData.CurBaseInfo == null)
        {
            return;
        }
        lock (_lock)
        {
            var col = Col(COL_MESSAGE);
            var old = col.FindById(uuid);
            // A new message gets the current UTC ticks as its seq; an update keeps the seq it was
            // first given.
            var seq = old != null ? old["seq"].AsInt64 : DateTime.UtcNow.Ticks;
            col.Upsert(MessageDoc(uuid, chatData, seq));

            var session = Col(COL_SESSION).FindById(FriendIdOf(chatData));
            // The session moves only to a message at least as new as its current one (an equal
            // time also wins) or to the message it already shows. An older message that arrives
            // late therefore never replaces it.
            if (session == null || session["time"].AsInt64 <= chatData.CurStartTime.Ticks || session["uuid"].AsString == uuid)
            {
                SaveSession(chatData);
            }
        }
    }

    /// <summary>
    /// 改写一条已存的消息（已读、状态、图片路径等），会话里的同一条也一起改
    /// </summary>
    public void RewriteFriendMsg(ChatData chatData)
    {
        if (chatData == null || chatData.CurBaseInfo == null)
        {
            return;
        }
        lock (_lock)
        {
            var uuid = chatData.CurBaseInfo.Uuid;
            var col = Col(COL_MESSAGE);
            var old = col.FindById(uuid);
            if (old == null)
            {
                return;
            }
            // Only messages that are already stored are rewritten; an unknown uuid is ignored and
            // nothing is inserted.
            col.Upsert(MessageDoc(uuid, chatData, old["seq"].AsInt64));

            var session = Col(COL_SESSION).FindById(FriendIdOf(chatData));
            // The session follows the change only if it mirrors this exact message.
            if (session != null && session["uuid"].AsString == uuid)
            {
                SaveSession(chatData);
            }
        }
    }

    /// <summary>
    /// 只改写会话列表里的这一条（如打招呼会话的未读标记）
    /// </summary>
    public void RewriteChatListMsg(ChatData chatData)
    {
        if (chatData == null || chatData.CurBaseInfo == null)
        {
            return;
        }
        lock (_lock)
        {
            // Does nothing when the friend has no session row, so this method never creates one.
            if (Col(COL_SESSION).FindById(FriendIdOf(chatData)) != null)
            {
                SaveSession(chatData);
            }
        }
    }

    /// <summary>
    /// 删除一条消息；会话改为剩下的最新一条，没有剩下的就删掉会话
    /// </summary>
    public void RemoveOneMsg(string uuid, ChatData chatData)
    {
        lock (_lock)
        {
            // The message is deleted even when chatData is missing; in that case the session is
            // left as it was.
            Col(COL_MESSAGE).Delete(uuid);
            if (chatData == null || chatData.CurBaseInfo == null)
            {
                return;
            }
            var friendId = FriendIdOf(chatData);
            var session = Col(COL_SESSION).FindById(friendId);
            if (session == null || session["uuid"].AsString != uuid)
            {
                return;
            }
            // rest is sorted oldest first, so its last row becomes the new session head.
            var rest = MessagesOf(friendId);
            if (rest.Count > 0)
            {
                SaveSession(ReadChat(rest[rest.Count - 1]));
            }
            else
            {
                Col(COL_SESSION).Delete(friendId);
            }
        }
    }

    /// <summary>
    /// 清空与某个好友的聊天记录、会话和未读数
    /// </summary>
    public void ClearOneMsgHistory(string friendId)
    {
        lock (_lock)
        {
            Col(COL_MESSAGE).DeleteMany(Query.EQ("friendId", friendId ?? ""));
            Col(COL_SESSION).Delete(friendId ?? "");
            Col(COL_COUNTER).Delete(friendId ?? "");
        }
    }

    /// <summary>
    /// 改变一条消息的发送状态
    /// </summary>
    public void ChangeMsgState(string uuid, ChatSendState state)
    {
        lock (_lock)
        {
            var col = Col(COL_MESSAGE);
            var doc = col.FindById(uuid);
            if (doc == null)
            {
                return;
            }
            // Round-trips through ChatData so that the JSON and the state field keep the same
            // value.
            var chatData = ReadChat(doc);
            chatData.SendState = state;
            col.Upsert(MessageDoc(uuid, chatData, doc["seq"].AsInt64));

            var session = Col(COL_SESSION).FindById(FriendIdOf(chatData));
            if (session != null && session["uuid"].AsString == uuid)
            {
                SaveSession(chatData);
            }
        }
    }

    /// <summary>
    /// 缓存里这条消息的发送状态；太久仍在发送中的算失败；没有存过的用它自己的状态
    /// </summary>
    public ChatSendState GetMsgSendState(ChatData chatData)
    {
        lock (_lock)
        {
            var doc = Col(COL_MESSAGE).FindById(chatData.CurBaseInfo.Uuid);
            // Elapsed time is measured from the passed CurStartTime using local DateTime.Now. For
            // example, a message still Sending after 130 seconds is reported as Faile, while the
            // stored state stays Sending.
            var state = doc != null ? (ChatSendState) doc["state"].AsInt32 : chatData.SendState;
            if (state == ChatSendState.Sending && DateTime.Now - chatData.CurStartTime > SendingTimeout)
            {
                state = ChatSendState.Faile;
            }
            return state;
        }
    }

    /// <summary>
    /// 云信发送结果（在子线程回调）：记下状态，再回到主线程通知界面
    /// </summary>
    public void UpdateSendMessageResult(string msgId, NIM.MessageArcEventArgs args)
    {
        // Missing args, missing ArcInfo or any response other than success all count as failure.
        var success = args != null && args.ArcInfo != null && args.ArcInfo.Response == NIM.ResponseCode.kNIMResSuccess;
        var state = success ? ChatSendState.Success : ChatSendState.Faile;
        ChatData chatData = null;
        lock (_lock)
        {
            var doc = Col(COL_MESSAGE).FindById(msgId);
            if (doc != null)
            {
                chatData = ReadChat(doc);
            }
        }
        // A message that is not in the cache causes no state change and no UI event.
        if (chatData == null)
        {
            return;
        }
        ChangeMsgState(msgId, state);
        // The copy read earlier still holds the old state and is what the UI events carry, so it
        // is updated here as well.
        chatData.SendState = state;
        MonoThreadAction.Run(x =>
        {
            MsgMgr.SendMessage(success ? UIEventID.IMChatSnedSucceed : UIEventID.IMChatSendFailed, chatData);
            MsgMgr.SendMessage(UIEventID.IMChange, chatData, success ? ChatChangeState.SendSuccess : ChatChangeState.SendFail);
        });
    }

    #endregion

    #region 未读计数

    /// <summary>
    /// 某个好友的未读消息数
    /// </summary>
    public int NewMsgNumber(string friendId)
    {
        lock (_lock)
        {
            var doc = Col(COL_COUNTER).FindById(friendId ?? "");
            // A missing row means zero, because ResetMsgCounter deletes the row instead of storing
            // 0.
            return doc != null ? doc["count"].AsInt32 : 0;
        }
    }

    /// <summary>
    /// 所有好友的未读消息总数
    /// </summary>
    public int UnreadMessageSum()
    {
        lock (_lock)
        {
            return Col(COL_COUNTER).FindAll().Sum(d => d["count"].AsInt32);
        }
    }

    /// <summary>
    /// 未读数清零
    /// </summary>
    public void ResetMsgCounter(string friendId)
    {
        lock (_lock)
        {
            Col(COL_COUNTER).Delete(friendId ?? "");
        }
    }

    /// <summary>
    /// 未读数加一
    /// </summary>
    public void UpdMsgCounterOne(string friendId)
    {
        lock (_lock)
        {
            var col = Col(COL_COUNTER);
            // The read and the write happen under one lock, so two increments cannot both read the
            // same count.
            var doc = col.FindById(friendId ?? "");
            var count = doc != null ? doc["count"].AsInt32 : 0;
            var newDoc = new BsonDocument();
            newDoc["_id"] = friendId ?? "";
            newDoc["count"] = count + 1;
            col.Upsert(newDoc);
        }
    }

    #endregion

    #region 通知

    private static string KindOf(ParentNotification notification)
    {
        if (notification is TopBarNotification)
        {
            return KIND_TOP_BAR;
        }
        if (notification is FullScreenNotification)
        {
            return KIND_FULL_SCREEN;
        }
        // Any other subtype is filed as important.
        return KIND_IMPORTANT;
    }

    private static string NotificationKey(ParentNotification notification)
    {
        // Example: a TopBarNotification with noticeId 7 is stored under the key TopBar_7.
        return KindOf(notification) + "_" + notification.noticeId;
    }

    private void SaveNotification(ParentNotification notification)
    {
        var doc = new BsonDocument();
        doc["_id"] = NotificationKey(notification);
        doc["kind"] = KindOf(notification);
        doc["seq"] = DateTime.UtcNow.Ticks;
        doc["json"] = LitJson.JsonMapper.ToJson(notification);
        lock (_lock)
        {
            var col = Col(COL_NOTIFICATION);
            // When the row already exists its original seq is kept, so re-saving, for example to
            // mark it read, does not move it to the end of the order.
            var old = col.FindById(doc["_id"]);
            if (old != null)
            {
                doc["seq"] = old["seq"];
            }
            col.Upsert(doc);
        }
    }

    private List<T> ReadNotifications<T>(string kind)
    {
        lock (_lock)
        {
            // Rows are sorted by seq before being deserialized as T, so callers see notifications
            // in the order they were first saved.
            return Col(COL_NOTIFICATION).Find(Query.EQ("kind", kind))
                .OrderBy(d => d["seq"].AsInt64)
                .Select(d => LitJson.JsonMapper.ToObject<T>(d["json"].AsString))
                .ToList();
        }
    }

    private bool DeleteNotification(ParentNotification notification)
    {
        if (notification == null)
        {
            return false;
        }
        lock (_lock)
        {
            return Col(COL_NOTIFICATION).Delete(NotificationKey(notification));
        }
    }

    public void InsertNotification(TopBarNotification notification)
    {
        SaveNotification(notification);
    }

    public void InsertNotification(FullScreenNotification notification)
    {
        SaveNotification(notification);
    }

    public void InsertNotification(ImportantNotification notification)
    {
        SaveNotification(notification);
    }

    public bool RemoveNotification(TopBarNotification notification)
    {
        return DeleteNotification(notification);
    }

    public bool RemoveNotification(FullScreenNotification notification)
    {
        return DeleteNotification(notification);
    }

    public bool RemoveNotification(ImportantNotification notification)
    {
        return DeleteNotification(notification);
    }

    /// <summary>
    /// 取下一条要展示的通知：已过期的删掉；到了展示时间的里优先级最高、最早收到的一条
    /// </summary>
    private T FetchShowable<T>(string kind) where T : BaseNotification
    {
        var now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        T best = null;
        foreach (var notification in ReadNotifications<T>(kind))
        {
            // A non-positive expireTimestamp means the notification never expires; expired ones
            // are deleted from the cache during the scan.
            if (notification.expireTimestamp > 0 && notification.expireTimestamp < now)
            {
                DeleteNotification(notification);
                continue;
            }
            // Not yet due: for example, sendTimestamp 1000 with showDelayMs 500 is skipped until
            // now passes 1500. A non-positive sendTimestamp is due at once.
            if (notification.sendTimestamp > 0 && notification.sendTimestamp + notification.showDelayMs > now)
            {
                continue;
            }
            // The comparison is strict and rows arrive in seq order, so among equal priorities the
            // earlier row is kept.
            if (best == null || notification.showPriority > best.showPriority)
            {
                best = notification;
            }
        }
        // The returned notification stays stored, so the next call returns it again unless it is
        // removed.
        return best;
    }

    public FullScreenNotification FetchFullScreenNotification()
    {
        return FetchShowable<FullScreenNotification>(KIND_FULL_SCREEN);
    }

    public TopBarNotification FetchTopBarNotification()
    {
        return FetchShowable<TopBarNotification>(KIND_TOP_BAR);
    }

    /// <summary>
    /// 全部重要通知，最新的在前
    /// </summary>
    public List<ImportantNotification> FetchAllImportantNotifications()
    {
        return ReadNotifications<ImportantNotification>(KIND_IMPORTANT)
            .OrderByDescending(n => n.timestamp)
            .ToList();
    }

    public int FetchImportNotificationUnreadCount()
    {
        return ReadNotifications<ImportantNotification>(KIND_IMPORTANT).Count(n => !n.IsRead);
    }

    public void UpdateImportantNotification(ImportantNotification notification)
    {
        SaveNotification(notification);
    }

    public void RemoveAllImportantNotifications()
    {
        lock (_lock)
        {
            Col(COL_NOTIFICATION).DeleteMany(Query.EQ("kind", KIND_IMPORTANT));
        }
    }

    /// <summary>
    /// 重要通知在会话列表里的那一条：带最新一条通知；没有通知时为 null
    /// </summary>
    public ChatData ImportantNotificationChatData()
    {
        var list = FetchAllImportantNotifications();
        if (list.Count == 0)
        {
            return null;
        }
        // list[0] is the newest, because FetchAllImportantNotifications sorts by timestamp in
        // descending order.
        var latest = list[0];
        var chatData = new ChatData();
        chatData.CurType = ChatType.ImportantNotice;
        chatData.notification = latest;
        chatData.CurStartTime = latest.CurStartTime;
        // The entry counts as read only when every important notification is read; a single unread
        // one makes it unread.
        chatData.IsRead = list.All(n => n.IsRead);
        chatData.IsUnreadChat = !chatData.IsRead;
        chatData.SendState = ChatSendState.Success;
        // The uuid is built from the newest noticeId, so it changes whenever a newer notification
        // arrives.
        chatData.CurBaseInfo = new BaseInfo
        {
            Uuid = "important_notice_" + latest.noticeId,
            imId = latest.imId,
            otherId = latest.imId
        };
        return chatData;
    }

    #endregion

    #region 新朋友

    private void SaveNewFriend(NewFriendVO vo)
    {
        var doc = new BsonDocument();
        // Keyed by imId, so a new request from the same person overwrites the earlier row.
        doc["_id"] = vo.imId ?? "";
        doc["json"] = LitJson.JsonMapper.ToJson(vo);
        lock (_lock)
        {
            Col(COL_NEW_FRIEND).Upsert(doc);
        }
    }

    /// <summary>
    /// 全部好友申请，最新的在前
    /// </summary>
    public List<NewFriendVO> GetNewFriendMsg()
    {
        lock (_lock)
        {
            return Col(COL_NEW_FRIEND).FindAll()
                .Select(d => LitJson.JsonMapper.ToObject<NewFriendVO>(d["json"].AsString))
                .OrderByDescending(v => v.Timetag)
                .ToList();
        }
    }

    /// <summary>
    /// 某人的好友申请，没有时为 null
    /// </summary>
    public NewFriendVO GetNewFriendMsg(string imId)
    {
        lock (_lock)
        {
            var doc = Col(COL_NEW_FRIEND).FindById(imId ?? "");
            return doc != null ? LitJson.JsonMapper.ToObject<NewFriendVO>(doc["json"].AsString) : null;
        }
    }

    /// <summary>
    /// 收到好友申请：同一个人只留最新的一条，标为未读
    /// </summary>
    public void PushNewFriendMsg(NewFriendVO vo)
    {
        if (vo == null)
        {
            return;
        }
        // Every incoming request is reset to unread before saving, even if that person's earlier
        // request had been read.
        vo.IsReaded = false;
        SaveNewFriend(vo);
        MsgMgr.SendMessage(UIEventID.NewFriendMsg, vo);
    }

    public void RemoveNewFriendMsg(string imId)
    {
        lock (_lock)
        {
            Col(COL_NEW_FRIEND).Delete(imId ?? "");
        }
        MsgMgr.SendMessage(UIEventID.NewFriendMsg);
    }

    public void UpdNewFriendState(NewFriendVO vo)
    {
        if (vo == null)
        {
            return;
        }
        SaveNewFriend(vo);
        MsgMgr.SendMessage(UIEventID.NewFriendMsg, vo);
    }

    /// <summary>
    /// 标为已读；imId 为空时全部标为已读
    /// </summary>
    public void MakerNewFriend2Read(string imId)
    {
        // Loads every request and re-saves only those that change; the UI event is sent even when
        // none changed.
        foreach (var vo in GetNewFriendMsg())
        {
            if (!vo.IsReaded && (string.IsNullOrEmpty(imId) || vo.imId == imId))
            {
                vo.IsReaded = true;
                SaveNewFriend(vo);
            }
        }
        MsgMgr.SendMessage(UIEventID.NewFriendMsg);
    }

    /// <summary>
    /// 是否有未读的好友申请
    /// </summary>
    public bool NewFriendSign
    {
        // Deserializes every stored request each time it is read.
        get { return GetNewFriendMsg().Any(v => !v.IsReaded); }
    }

    #endregion

    #region 好友列表

    /// <summary>
    /// 缓存的好友列表（服务器回包里的 friends 数组）；没有缓存时为 null
    /// </summary>
    public JSONObject GetFriendList()
    {
        lock (_lock)
        {
            // The whole list is one row with the fixed id "friends".
            var doc = Col(COL_FRIEND_LIST).FindById("friends");
            if (doc == null)
            {
                return null;
            }
            var json = new JSONObject(doc["json"].AsString);
            // The full response is stored, but only its friends field is returned.
            return json.HasField("friends") ? json["friends"] : null;
        }
    }

    /// <summary>
    /// 保存整个好友列表回包，版本号取其中的 updateV
    /// </summary>
    public void UpdFriendList(string json)
    {
        // Parsed first, so malformed JSON throws before anything is written.
        var data = LitJson.JsonMapper.ToObject(json);
        var doc = new BsonDocument();
        doc["_id"] = "friends";
        doc["json"] = json;
        // A missing or null updateV gives an empty version, the same value that FriendListVersion
        // reports when there is no cache.
        doc["version"] = data.Keys.Contains("updateV") && data["updateV"] != null ? data["updateV"].ToString() : "";
        lock (_lock)
        {
            Col(COL_FRIEND_LIST).Upsert(doc);
        }
    }

    /// <summary>
    /// 本地好友列表的版本号，没有缓存时为空串
    /// </summary>
    public string FriendListVersion
    {
        get
        {
            lock (_lock)
            {
                var doc = Col(COL_FRIEND_LIST).FindById("friends");
                return doc != null ? doc["version"].AsString : "";
            }
        }
    }

    #endregion

    /// <summary>
    /// IM 缓存的数据库连接
    /// </summary>
    private class IMCacheConnected : AbsConnected
    {
        public IMCacheConnected(string filename) : base(filename)
        {
        }

        public LiteDatabase Database
        {
            // Exposes the inherited db handle so that IMCacheModel can reach the database.
            get { return db; }
        }
    }
}

/// <summary>
/// 游戏内聊天消息的类型（GameMsgRes.msgType）
/// </summary>
public enum ChatMsgResType
{
    Text = 0,
    Emoji = 1,
    Action = 2,
    Gift = 3
}

/// <summary>
/// 通讯录联系人的邀请状态（UserVO.inviteStatus）
/// </summary>
public static class InviteStatus
{
    public const int CanInvite = 0;
    public const int Invited = 1;
}

/// <summary>
/// UserVO.friendStatus：0 不是好友，1 好友
/// </summary>
public enum FriendStatuType
{
    NotFriendStatu = 0
}

/// <summary>
/// 首页可播放视频的条目
/// </summary>
public interface PlayVideoProtocol
{
    bool VideoAvaliable();
    bool ContainPlayer();
    void AddPlayer(UI_VideoPlayElement element);
    void Play();
    void Pause();
    void Stop();
    UI_VideoPlayElement RemovePlayer();
}
