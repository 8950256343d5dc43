/*
 * Represents one chat message: hotfixable properties for timing, read and send state, the message
 * kind, and a polymorphic payload in CurBaseInfo. jsonToObject builds an instance from a JSON
 * token in two passes. The first pass maps the flat fields, which sets CurType. The second
 * re-reads the payload as the subclass that CurType selects. SubTitle turns the message into a
 * short preview string according to its kind. IsReceiveMsg, IsSendMsg and IsSayHiChat classify
 * direction by comparing the payload's imId with its otherId or with the global BaseModel's own
 * imId. Every property and method first checks its own static xLua DelegateBridge and, when one is
 * set, defers to it instead of running the C# body.
 */
using Newtonsoft.Json.Linq;
using System;

public class ChatData {
    /// <summary>
    /// One static bridge per accessor, method and constructor, all null by default; a non-null
    /// bridge bypasses the matching body entirely, and a setter bridge returns before the backing
    /// field is written, so the field keeps its old value unless the patch stores it.
    /// </summary>
    private static XLua.DelegateBridge __Hotfix0_set_CurStartTime;
    private static XLua.DelegateBridge __Hotfix0_get_CurStartTime;
    private static XLua.DelegateBridge __Hotfix0_set_CurTimeOut;
    private static XLua.DelegateBridge __Hotfix0_get_CurTimeOut;
    private static XLua.DelegateBridge __Hotfix0_set_IsRead;
    private static XLua.DelegateBridge __Hotfix0_get_IsRead;
    private static XLua.DelegateBridge __Hotfix0_set_SendState;
    private static XLua.DelegateBridge __Hotfix0_get_SendState;
    private static XLua.DelegateBridge __Hotfix0_set_CurType;
    private static XLua.DelegateBridge __Hotfix0_get_CurType;
    private static XLua.DelegateBridge __Hotfix0_set_CurBaseInfo;
    private static XLua.DelegateBridge __Hotfix0_get_CurBaseInfo;
    private static XLua.DelegateBridge __Hotfix0_set_IsSayHi;
    private static XLua.DelegateBridge __Hotfix0_get_IsSayHi;
    private static XLua.DelegateBridge __Hotfix0_set_IsUnreadChat;
    private static XLua.DelegateBridge __Hotfix0_get_IsUnreadChat;
    private static XLua.DelegateBridge __Hotfix0_jsonToObject;
    private static XLua.DelegateBridge __Hotfix0_SubTitle;
    private static XLua.DelegateBridge __Hotfix0_get_IsReceiveMsg;
    private static XLua.DelegateBridge __Hotfix0_get_IsSendMsg;
    private static XLua.DelegateBridge __Hotfix0_IsSayHiChat;
    private static XLua.DelegateBridge _c__Hotfix0_ctor;

    private DateTime _curStartTime;
    public DateTime CurStartTime {
        get {
            XLua.DelegateBridge hotfix = __Hotfix0_get_CurStartTime;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp1223(this);
            }
            return _curStartTime;
        }
        set {
            XLua.DelegateBridge hotfix = __Hotfix0_set_CurStartTime;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp1222(this, value);
                return;
            }
            _curStartTime = value;
        }
    }
    /// <summary>
    /// Field initializers run before the constructor body, so this fixed time-out value is in place
    /// even when a constructor bridge runs; an unset start time instead reads as DateTime.MinValue.
    /// </summary>
    private DateTime _curTimeOut = new DateTime(1970, 1, 1);
    public DateTime CurTimeOut {
        get {
            XLua.DelegateBridge hotfix = __Hotfix0_get_CurTimeOut;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp1223(this);
            }
            return _curTimeOut;
        }
        set {
            XLua.DelegateBridge hotfix = __Hotfix0_set_CurTimeOut;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp1222(this, value);
                return;
            }
            _curTimeOut = value;
        }
    }
    private bool _isRead;
    public bool IsRead {
        get {
            XLua.DelegateBridge hotfix = __Hotfix0_get_IsRead;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp117(this);
            }
            return _isRead;
        }
        set {
            XLua.DelegateBridge hotfix = __Hotfix0_set_IsRead;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp418(this, value);
                return;
            }
            _isRead = value;
        }
    }
    private ChatSendState _sendState;
    public ChatSendState SendState {
        get {
            XLua.DelegateBridge hotfix = __Hotfix0_get_SendState;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp1229(this);
            }
            return _sendState;
        }
        set {
            XLua.DelegateBridge hotfix = __Hotfix0_set_SendState;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp1228(this, value);
                return;
            }
            _sendState = value;
        }
    }
    /// <summary>
    /// CurType drives both jsonToObject's choice of payload class and SubTitle's preview, and the
    /// two use different case sets: First and ImportantNotice get a preview but no payload parsing.
    /// </summary>
    private ChatType _curType;
    public ChatType CurType {
        get {
            XLua.DelegateBridge hotfix = __Hotfix0_get_CurType;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp1231(this);
            }
            return _curType;
        }
        set {
            XLua.DelegateBridge hotfix = __Hotfix0_set_CurType;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp1230(this, value);
                return;
            }
            _curType = value;
        }
    }
    /// <summary>
    /// Declared as the base class; SubTitle casts it to TextInfo for Text messages, so a payload
    /// whose runtime type does not match CurType throws InvalidCastException there.
    /// </summary>
    private BaseInfo _curBaseInfo;
    public BaseInfo CurBaseInfo {
        get {
            XLua.DelegateBridge hotfix = __Hotfix0_get_CurBaseInfo;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp1232(this);
            }
            return _curBaseInfo;
        }
        set {
            XLua.DelegateBridge hotfix = __Hotfix0_set_CurBaseInfo;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp409(this, value);
                return;
            }
            _curBaseInfo = value;
        }
    }
    private bool _isSayHi;
    public bool IsSayHi {
        get {
            XLua.DelegateBridge hotfix = __Hotfix0_get_IsSayHi;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp117(this);
            }
            return _isSayHi;
        }
        set {
            XLua.DelegateBridge hotfix = __Hotfix0_set_IsSayHi;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp418(this, value);
                return;
            }
            _isSayHi = value;
        }
    }
    /// <summary>
    /// Read only by the ImportantNotice preview; as a plain public field it can be filled by
    /// LitJson, but no bridge intercepts access to it.
    /// </summary>
    public ImportantNotification notification;
    private bool _isUnreadChat;
    public bool IsUnreadChat {
        get {
            XLua.DelegateBridge hotfix = __Hotfix0_get_IsUnreadChat;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp117(this);
            }
            return _isUnreadChat;
        }
        set {
            XLua.DelegateBridge hotfix = __Hotfix0_set_IsUnreadChat;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp418(this, value);
                return;
            }
            _isUnreadChat = value;
        }
    }
    /// <summary>
    /// Deserializes one message from a Json.NET token by passing the token's JSON text to LitJson.
    /// </summary>
    public static ChatData jsonToObject(Newtonsoft.Json.Linq.JToken item) {
        XLua.DelegateBridge hotfix = __Hotfix0_jsonToObject;
        if (hotfix != null) {
            return hotfix.__Gen_Delegate_Imp912(item);
        }
        // First pass maps top-level keys onto the public settable members through their setters,
        // which gives CurType for the branch below; CurBaseInfo from this pass can only be the
        // declared BaseInfo type.
        ChatData data = LitJson.JsonMapper.ToObject<ChatData>(item.ToString());
        BaseInfo info = null;
        // Second pass re-reads the same CurBaseInfo key as the subclass matching CurType. For
        // example, a Game message yields a GameInfo carrying its room and game ids, while
        // CreateGroup stays a plain BaseInfo. For kinds not listed, such as First or
        // ImportantNotice, info stays null.
        if (data.CurType == ChatType.Text)
            info = LitJson.JsonMapper.ToObject<TextInfo>(item["CurBaseInfo"].ToString());
        else if (data.CurType == ChatType.Image)
            info = LitJson.JsonMapper.ToObject<ImageInfo>(item["CurBaseInfo"].ToString());
        else if (data.CurType == ChatType.Voice)
            info = LitJson.JsonMapper.ToObject<VoiceInfo>(item["CurBaseInfo"].ToString());
        else if (data.CurType == ChatType.Video)
            info = LitJson.JsonMapper.ToObject<VideoInfo>(item["CurBaseInfo"].ToString());
        else if (data.CurType == ChatType.Gift)
            info = LitJson.JsonMapper.ToObject<GiftInfo>(item["CurBaseInfo"].ToString());
        else if (data.CurType == ChatType.ModelAnimation)
            info = LitJson.JsonMapper.ToObject<ModelAnimationInfo>(item["CurBaseInfo"].ToString());
        else if (data.CurType == ChatType.Game)
            info = LitJson.JsonMapper.ToObject<GameInfo>(item["CurBaseInfo"].ToString());
        else if (data.CurType == ChatType.PhotoRoom)
            info = LitJson.JsonMapper.ToObject<PhotoRoomInfo>(item["CurBaseInfo"].ToString());
        else if (data.CurType == ChatType.CreateGroup)
            info = LitJson.JsonMapper.ToObject<BaseInfo>(item["CurBaseInfo"].ToString());
        else if (data.CurType == ChatType.VisitingCard)
            info = LitJson.JsonMapper.ToObject<VisitingCardInfo>(item["CurBaseInfo"].ToString());
        // Replaces whatever the first pass put in CurBaseInfo, so the unlisted kinds end with a
        // null payload.
        data.CurBaseInfo = info;
        return data;
    }
    /// <summary>
    /// Builds a one-line preview for the message; userInfo is consulted only for ImportantNotice.
    /// </summary>
    public string SubTitle(UserVO userInfo = null) {
        XLua.DelegateBridge hotfix = __Hotfix0_SubTitle;
        if (hotfix != null) {
            return hotfix.__Gen_Delegate_Imp438(this, userInfo);
        }
        // Most kinds return a fixed bracketed label and never touch the payload.
        switch (CurType) {
            case ChatType.First:
                return "我们已经成为好友";
            case ChatType.Image:
                return "[图片]";
            case ChatType.Game:
                return "[好友约玩]";
            case ChatType.PhotoRoom:
                return "[拍照房间]";
            case ChatType.Gift:
                return "[礼物]";
            case ChatType.Text:
                // Text is the only case that reads the payload. It passes the content and a limit
                // of 30 to Util.SubUnistr, and it needs CurBaseInfo to be a TextInfo.
                return Util.SubUnistr(((TextInfo)CurBaseInfo).CurContent, 30);
            case ChatType.Video:
                return "[视频]";
            case ChatType.ModelAnimation:
                return "[动画]";
            case ChatType.Voice:
                // Voice alone is wrapped in a rich-text color tag, so the label shows as intended
                // only where rich text is rendered.
                return "<color=#F95051>[语音]</color>";
            case ChatType.VisitingCard:
                return "[名片]";
            case ChatType.ImportantNotice:
                // With no userInfo or an empty nickname the preview is empty and notification is
                // not touched; otherwise the nickname is formatted into the notification text.
                return (userInfo == null || userInfo.nickName.IsNullOrEmpty()) ? "" : notification.FormatContent(userInfo.nickName);
            // CreateGroup and any other kind fall through to an empty preview.
            default:
                return "";
        }
    }

    /// <summary>
    /// Returns false while the own profile, its user or the payload is missing; otherwise checks
    /// whether the payload's imId equals its own otherId.
    /// </summary>
    public bool IsReceiveMsg {
        get {
            XLua.DelegateBridge hotfix = __Hotfix0_get_IsReceiveMsg;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp117(this);
            }
            if (BaseModel.Instance.selfInfo == null || BaseModel.Instance.selfInfo.user == null || CurBaseInfo == null) {
                return false;
            }
            return CurBaseInfo.imId == CurBaseInfo.otherId;
        }
    }

    /// <summary>
    /// Same guard as IsReceiveMsg, but compares the payload's imId with the current user's imId
    /// from BaseModel. A message whose imId matches neither otherId nor the own id is therefore
    /// neither sent nor received.
    /// </summary>
    public bool IsSendMsg {
        get {
            XLua.DelegateBridge hotfix = __Hotfix0_get_IsSendMsg;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp117(this);
            }
            if (BaseModel.Instance.selfInfo == null || BaseModel.Instance.selfInfo.user == null || CurBaseInfo == null) {
                return false;
            }
            return CurBaseInfo.imId == BaseModel.Instance.imId;
        }
    }

    /// <summary>
    /// True only when IsSayHi is set and the payload's imId is not the current user's imId. It
    /// expects CurBaseInfo to be non-null, because it reads imId without the guard the two
    /// properties use.
    /// </summary>
    public bool IsSayHiChat() {
        XLua.DelegateBridge hotfix = __Hotfix0_IsSayHiChat;
        if (hotfix != null) {
            return hotfix.__Gen_Delegate_Imp117(this);
        }
        if (CurBaseInfo.imId.Equals(BaseModel.Instance.imId) || !IsSayHi) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Only the field initializers run in C#; a constructor bridge, when set, is then called with
    /// the new instance.
    /// </summary>
    public ChatData() {
        XLua.DelegateBridge hotfix = _c__Hotfix0_ctor;
        hotfix?.__Gen_Delegate_Imp101(this);
    }
}
