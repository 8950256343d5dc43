// Stand-in for the NetEase IM SDK types that src names only in XLua DelegateBridge's typeof list: plain declarations.
using System;

namespace NIM
{
    public delegate void AudioDataHandler(IntPtr data, int size, int rate);

    public delegate void AudioDataSyncHandler(IntPtr data, int size, int rate, int channels);

    public delegate void ConfigMultiportPushDelegate(ResponseCode code, bool switchOn);

    public delegate void NimWriteLogDelegate(int level, string log);

    public delegate void NIMVChatOptHandler(bool ret, int code, string jsonExtension);

    public delegate void NIMVChatOpt2Handler(int code, long channelId, string jsonExtension);

    public delegate void NIMVChatAudioRecordOptHandler(bool ret, int code, string file, long time);

    public delegate void NIMVChatMp4RecordOptHandler(bool ret, int code, string file, long time);

    public delegate void OnSessionAuRecordInfoNotifyHandler(long channelId, int code, string file, long time);

    public delegate void OnSessionMP4InfoNotifyHandler(long channelId, int code, string file, long time, string account);

    public delegate void RecallMessageDelegate(ResponseCode result, string json);

    public delegate void ReceiveBatchMesaagesDelegate(string json);

    public delegate void ReceiveBroadcastDelegate(string json, string from);

    public delegate void ReceiveBroadcastMsgsDelegate(string json, int count);

    public delegate void ReportUploadProgressDelegate(long uploadedSize, long totalSize, object progressData);

    public delegate void StartDeviceResultHandler(int type, bool ret, int code);

    public delegate bool TeamNotificationFilterDelegate(string json);

    public delegate void onSessionHandler(int code, long channelId, string json);

    public delegate void onSessionInviteNotifyHandler(long channelId, string uid, int mode, long time, string customInfo);

    public delegate void onSessionCalleeAckNotifyHandler(long channelId, string uid, int mode, bool accept);

    public delegate void onSessionControlResHandler(int code, long channelId, int type, string json);

    public delegate void onSessionControlNotifyHandler(long channelId, string uid, int type);

    public delegate void onSessionPeopleStatusHandler(long channelId, string uid, int status);

    public delegate void onSessionConnectNotifyHandler(long channelId, int code, string recordFile, string videoRecordFile, long chatTime, long chatFlow);

    public delegate void onSessionNetStatusHandler(long channelId, int status, string uid);

    public delegate void onSessionSyncAckNotifyHandler(long channelId, int code, string uid, int mode, bool accept, long time, int client);

    public delegate void onSessionVolumeNotifyHandler(long channelId, string json);

    public delegate void onSessionRealtimeInfoNotifyHandler(long channelId, string json, int type);

    public static class NIMSubscribeApi
    {
        public delegate void PushEventDelegate(ResponseCode result, string eventJson);

        public delegate void PublishEventDelegate(ResponseCode result, string eventJson);

        public delegate void BatchPushEventDelegaet(ResponseCode result, string[] eventJsons);

        public delegate void SubscribeEventDelegate(ResponseCode result, int eventType, string[] accounts);

        public delegate void UnSubscribeEventDelegate(ResponseCode result, int eventType, string[] accounts);

        public delegate void BatchUnscribeEventDelegate(ResponseCode result, int eventType);

        public delegate void QuerySubscribeDelegate(ResponseCode result, string json);
    }

    public static class NIMTools
    {
        public delegate void GetAudioTextCb(int rescode, string text, string jsonExtension);
    }

    public static class ToolsAPI
    {
        public delegate void Audio2TextDelegate(ResponseCode result, string text);
    }
}

namespace NIM.DataSync
{
    public delegate void DataSyncDelegate(int type, int status, string jsonAttachment);
}

namespace NIM.Friend
{
    /// <summary>
    /// This class is empty in this stub. The SDK's matching event arguments carry the changed
    /// friend data.
    /// </summary>
    public class NIMFriendProfileChangedArgs : EventArgs
    {
    }

    public class Delegate
    {
        public delegate void FriendOperationDelegate(int resCode, string jsonExtension, IntPtr userData);

        public delegate void GetFriendsListResultDelegate(string profilesJson);

        public delegate void GetFriendProfileResultDelegate(string accountId, string profileJson);
    }
}

namespace NIM.Messagelog
{
    public delegate void ImportProgressDelegate(long importedCount, long totalCount);

    public delegate void CommonOperationResultDelegate(ResponseCode code, string uid);

    public delegate void OperateSingleLogResultDelegate(ResponseCode code, string msgId);

    public delegate void MsglogStatusChangedDelegate(ResponseCode code, string msgId);

    public delegate void UpdateLocalExtDelegate(ResponseCode code, string msgId);

    public delegate void OperateMsglogResultDelegate(ResponseCode code, string uid, int sessionType);

    public delegate void QueryLogByMsgIdResultDelegate(ResponseCode code, string msgId, string messageJson);

    public delegate void QueryMsglogResultDelegate(ResponseCode code, string accountId, int sessionType, string resultJson);
}

namespace NIM.Nos
{
    public delegate void UploadResultHandler(int rescode, string url);

    public delegate void UploadResultHandler2(int rescode, string url, string jsonExtension);

    public delegate void UploadCb(int rescode, string url, string jsonExtension);

    public delegate void DownloadResultHandler(int rescode, string filePath, string callId, string resId);

    public delegate void ProgressResultHandler(long completedSize, long totalSize);
}

namespace NIM.Plugin
{
    public delegate void RequestChatRoomLoginInfoDelegate(ResponseCode code, string result);
}

namespace NIM.Session
{
    /// <summary>
    /// This class is empty in this stub. The SDK's session change arguments carry the changed
    /// session data.
    /// </summary>
    public class SessionChangedEventArgs : EventArgs
    {
    }

    public delegate void QueryRecentHandler(int unreadCount, string sessionsJson);

    public delegate int SessionBadgeCountDelegate(string json);

    public delegate void SessionChangeHandler(int rescode, string sessionJson, int totalUnreadCounts);
}

namespace NIM.Signaling
{
    public delegate void NimSignalingNotifyHandler(string notifyJson);

    public delegate void NimSignalingNotifyListHandler(string notifyListJson);

    public delegate void NimSignalingChannelsSyncHandler(string channelsJson);

    public delegate void NimSignalingMembersSyncHandler(string channelJson);

    public delegate void NimSignalingOptCreateHandler(ResponseCode code, string channelJson);

    public delegate void NimSignalingOptCloseOrLeaveHandler(ResponseCode code);

    public delegate void NimSignalingOptJoinHandler(ResponseCode code, string channelJson, string membersJson);

    public delegate void NimSignalingOptControlHandler(ResponseCode code, string channelId);

    public delegate void CallDelegate(ResponseCode code, string channelJson, string requestId);

    public delegate void InviteDelegate(ResponseCode code, string requestId, string account);

    public delegate void LeaveChannelDelegate(ResponseCode code, string channelId, int reason);
}

namespace NIM.SysMessage
{
    public delegate void CommomOperateResult(ResponseCode result, int unreadCount);

    public delegate void QuerySysMsgResult(string resultJson);

    public class Delegate
    {
        public delegate void OperateSysMsgDelegate(ResponseCode result, long msgId, int unreadCount);

        public delegate void OperateSysMsgExternDelegate(ResponseCode result, int unreadCount, int type);
    }
}

namespace NIM.Team
{
    public delegate void QueryMyTeamsResultDelegate(int count, string[] accounts);

    public delegate void QueryMyTeamsInfoResultDelegate(string teamsJson);

    public delegate void QueryTeamMembersInfoResultDelegate(string membersJson);

    public delegate void QuerySingleMemberResultDelegate(string memberJson);

    public delegate void QueryCachedTeamInfoResultDelegate(string teamId, string teamJson);

    public delegate void QueryTeamMutedListDelegate(ResponseCode res, int count, string tid, string membersJson);
}

namespace NIM.User
{
    public class UserNameCardChangedArgs : EventArgs
    {
    }

    public class UserRelationshipChangedArgs : EventArgs
    {
    }

    public class UserRelationshipSyncArgs : EventArgs
    {
    }

    public delegate void GetUserNameCardResultDelegate(string cardsJson);

    public delegate void GetUserRelationshipResuleDelegate(ResponseCode code, string listJson);

    public delegate void UpdateNameCardResultDelegate(ResponseCode code, string uid);

    public class Delegate
    {
        public delegate void UserOperationDelegate(ResponseCode code, string accountId, bool opt);

        public delegate void UserSpecialRelationshipChangedDelegate(int type, string resultJson);
    }
}

namespace NIMChatRoom
{
    public static partial class ChatRoomApi
    {
        public delegate void LinkStateChangedDelegate(long roomId, int state);

        public delegate void ReceiveMessageDelegate(long roomId, string messageJson);

        public delegate void SendMessageDelegate(long roomId, int code, string resultJson);

        public delegate void ReceiveNotificationDelegate(long roomId, string notificationJson);
    }

    public delegate void ChatRoomLoginDelegate(int loginStep, int errorCode, string roomInfoJson, string memberJson);

    public delegate void ExitChatRoomDelegate(long roomId, int errorCode, int reason);

    public delegate void RequestChatRoomLinkInfoDelegate(long roomId, int errorCode, string result);

    public delegate void QueryMembersResultDelegate(long roomId, int errorCode, string membersJson);

    public delegate void QueryMessageHistoryResultDelegate(long roomId, int errorCode, string messagesJson);

    public delegate void SetMemberPropertyDelegate(long roomId, int errorCode, string memberJson);

    public delegate void TempMuteMemberDelegate(long roomId, int errorCode, string memberJson);

    public delegate void GetRoomInfoDelegate(long roomId, int errorCode, string infoJson);

    public delegate void RemoveMemberDelegate(long roomId, int errorCode);

    public delegate void UpdateRoomInfoDelegate(long roomId, int errorCode);

    public delegate void UpdateMyRoleDelegate(long roomId, int errorCode);

    public delegate void ChatRoomQueueDropDelegate(long roomId, int errorCode);

    public delegate void ChatRoomQueueOfferDelegate(long roomId, int errorCode);

    public delegate void ChatRoomQueueListDelegate(long roomId, int errorCode, string queueJson);

    public delegate void ChatRoomQueuePollDelegate(long roomId, int errorCode, string elementJson);

    public delegate void nim_chatroom_queue_list_cb_func(long roomId, int errorCode, string result, string jsonExtension, IntPtr userData);

    public delegate void nim_chatroom_queue_poll_cb_func(long roomId, int errorCode, string result, string jsonExtension, IntPtr userData);

    public delegate void nim_chatroom_queue_drop_cb_func(long roomId, int errorCode, string jsonExtension, IntPtr userData);

    public delegate void nim_chatroom_queue_offer_cb_func(long roomId, int errorCode, string jsonExtension, IntPtr userData);

    public delegate void nim_chatroom_queue_header_cb_func(long roomId, int errorCode, string result, string jsonExtension, IntPtr userData);
}
