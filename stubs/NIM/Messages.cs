// Stand-in for the NetEase IM SDK's message types (NIM namespace): written from the callers in src/.
using System;
using Newtonsoft.Json.Linq;

namespace NIM
{
    public enum ResponseCode
    {
        kNIMResSuccess = 200,
        kNIMResTimeoutError = 408,
        kNIMResParameterError = 414,
        kNIMResTeamInviteSuccess = 810
    }

    public enum NIMSessionType
    {
        kNIMSessionTypeP2P = 0,
        kNIMSessionTypeTeam = 1
    }

    public enum NIMMessageType
    {
        kNIMMessageTypeText = 0,
        kNIMMessageTypeImage = 1,
        kNIMMessageTypeAudio = 2,
        kNIMMessageTypeVideo = 3,
        kNIMMessageTypeNotification = 5,
        kNIMMessageTypeCustom = 100
    }

    public enum NIMMsgChannel
    {
        Game
    }

    /// <summary>An instant message: where it goes, who sent it, and the push settings.</summary>
    public class NIMIMMessage
    {
        public NIMSessionType SessionType { get; set; }
        public string ReceiverID { get; set; }
        public string SenderID { get; set; }
        public long TimeStamp { get; set; }
        public NIMMessageType MessageType { get; set; }
        public string ClientMsgID { get; set; }
        public string ServerExtension { get; set; }
        public string LocalFilePath { get; set; }
        public bool NeedPush { get; set; }
        public bool NeedPushNick { get; set; }
        public string PushContent { get; set; }
        public JObject PushPayload { get; set; }
    }

    public class NIMBaseMessage : NIMIMMessage
    {
    }

    public class NIMTextMessage : NIMBaseMessage
    {
        public NIMTextMessage()
        {
            MessageType = NIMMessageType.kNIMMessageTypeText;
        }

        public string TextContent { get; set; }
    }

    public class NIMMessageAttachment
    {
        public string DisplayName { get; set; }
        public string FileExtension { get; set; }
        public long Size { get; set; }
        public string RemoteUrl { get; set; }
    }

    public class NIMImageAttachment : NIMMessageAttachment
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }

    public class NIMAudioAttachment : NIMMessageAttachment
    {
        /// <summary>Length in the unit the sender gave.</summary>
        public int Duration { get; set; }
    }

    public class NIMVideoAttachment : NIMMessageAttachment
    {
        public int Duration { get; set; }
    }

    public class NIMImageMessage : NIMBaseMessage
    {
        public NIMImageMessage()
        {
            MessageType = NIMMessageType.kNIMMessageTypeImage;
        }

        public NIMImageAttachment ImageAttachment { get; set; }
    }

    public class NIMAudioMessage : NIMBaseMessage
    {
        public NIMAudioMessage()
        {
            MessageType = NIMMessageType.kNIMMessageTypeAudio;
        }

        public NIMAudioAttachment AudioAttachment { get; set; }
    }

    public class NIMVideoMessage : NIMBaseMessage
    {
        public NIMVideoMessage()
        {
            MessageType = NIMMessageType.kNIMMessageTypeVideo;
        }

        public NIMVideoAttachment VideoAttachment { get; set; }
    }

    /// <summary>A custom message: CustomContent goes as JSON (it arrives as a JObject), Extention as text.</summary>
    public class NIMCustomMessage<T> : NIMBaseMessage
    {
        public NIMCustomMessage()
        {
            MessageType = NIMMessageType.kNIMMessageTypeCustom;
        }

        public T CustomContent { get; set; }
        public string Extention { get; set; }
    }

    /// <summary>A received message.</summary>
    public class NIMReceivedMessage
    {
        public ResponseCode ResCode { get; set; }
        public NIMIMMessage MessageContent { get; set; }
    }

    public class NIMReceiveMessageEventArgs : EventArgs
    {
        public NIMReceiveMessageEventArgs(NIMReceivedMessage message)
        {
            Message = message;
        }

        public NIMReceivedMessage Message { get; private set; }
    }

    /// <summary>The send result of one message.</summary>
    public class MessageArc
    {
        public string MsgId { get; set; }
        public string TalkId { get; set; }
        public ResponseCode Response { get; set; }
        public long MsgTimetag { get; set; }
    }

    public class MessageArcEventArgs : EventArgs
    {
        public MessageArcEventArgs(MessageArc arc)
        {
            ArcInfo = arc;
        }

        public MessageArc ArcInfo { get; private set; }
    }
}

namespace NimUtility
{
    using Newtonsoft.Json;

    /// <summary>Base of the SDK's JSON objects: Newtonsoft.Json with the JsonProperty names.</summary>
    public class NimJsonObject<T> where T : NimJsonObject<T>
    {
    }
}
