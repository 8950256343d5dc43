/*
 * Holds the payload of a chat message whose kind is PhotoRoom: room and user ids, two URL strings,
 * share text, an int room type, a description and a TogetherId. ChatData.jsonToObject creates it
 * from the CurBaseInfo JSON, and LitJson fills it by matching keys to these property names through
 * the setters. Each accessor and the constructor first check a static xLua bridge and use it in
 * place of the C# body when it is set. A setter bridge returns before the backing field is
 * written, so when it is set, only the patch decides what is stored.
 */
using XLua;

public class PhotoRoomInfo : BaseInfo {
    /// <summary>
    /// One null-by-default bridge per getter, setter and constructor; get and set of the same
    /// property are patched independently.
    /// </summary>
    private static XLua.DelegateBridge __Hotfix0_set_RoomId;
    private static XLua.DelegateBridge __Hotfix0_get_RoomId;
    private static XLua.DelegateBridge __Hotfix0_set_UserId;
    private static XLua.DelegateBridge __Hotfix0_get_UserId;
    private static XLua.DelegateBridge __Hotfix0_set_AndroidUrl;
    private static XLua.DelegateBridge __Hotfix0_get_AndroidUrl;
    private static XLua.DelegateBridge __Hotfix0_set_IOSUrl;
    private static XLua.DelegateBridge __Hotfix0_get_IOSUrl;
    private static XLua.DelegateBridge __Hotfix0_set_ShareContent;
    private static XLua.DelegateBridge __Hotfix0_get_ShareContent;
    private static XLua.DelegateBridge __Hotfix0_set_RoomType;
    private static XLua.DelegateBridge __Hotfix0_get_RoomType;
    private static XLua.DelegateBridge __Hotfix0_set_Description;
    private static XLua.DelegateBridge __Hotfix0_get_Description;
    private static XLua.DelegateBridge __Hotfix0_set_TogetherId;
    private static XLua.DelegateBridge __Hotfix0_get_TogetherId;
    private static XLua.DelegateBridge _c__Hotfix0_ctor;

    /// <summary>
    /// RoomId, UserId and TogetherId are long and stay 0 when the JSON omits them, so a zero id
    /// here cannot be told apart from a missing one.
    /// </summary>
    private long _roomId;
    public long RoomId {
        get {
            XLua.DelegateBridge hotfix = __Hotfix0_get_RoomId;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp447(this);
            }
            return _roomId;
        }
        set {
            XLua.DelegateBridge hotfix = __Hotfix0_set_RoomId;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp428(this, value);
                return;
            }
            _roomId = value;
        }
    }
    private long _userId;
    public long UserId {
        get {
            XLua.DelegateBridge hotfix = __Hotfix0_get_UserId;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp447(this);
            }
            return _userId;
        }
        set {
            XLua.DelegateBridge hotfix = __Hotfix0_set_UserId;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp428(this, value);
                return;
            }
            _userId = value;
        }
    }
    /// <summary>
    /// The URL, share and description strings stay null, not empty, when the JSON omits them, so
    /// readers must handle null.
    /// </summary>
    private string _androidUrl;
    public string AndroidUrl {
        get {
            XLua.DelegateBridge hotfix = __Hotfix0_get_AndroidUrl;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp105(this);
            }
            return _androidUrl;
        }
        set {
            XLua.DelegateBridge hotfix = __Hotfix0_set_AndroidUrl;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp409(this, value);
                return;
            }
            _androidUrl = value;
        }
    }
    private string _iosUrl;
    /// <summary>
    /// LitJson matches the JSON key against the property name IOSUrl, not the backing field's name.
    /// </summary>
    public string IOSUrl {
        get {
            XLua.DelegateBridge hotfix = __Hotfix0_get_IOSUrl;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp105(this);
            }
            return _iosUrl;
        }
        set {
            XLua.DelegateBridge hotfix = __Hotfix0_set_IOSUrl;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp409(this, value);
                return;
            }
            _iosUrl = value;
        }
    }
    private string _shareContent;
    public string ShareContent {
        get {
            XLua.DelegateBridge hotfix = __Hotfix0_get_ShareContent;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp105(this);
            }
            return _shareContent;
        }
        set {
            XLua.DelegateBridge hotfix = __Hotfix0_set_ShareContent;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp409(this, value);
                return;
            }
            _shareContent = value;
        }
    }
    /// <summary>
    /// Plain int with no range check; any integer from the JSON is stored as given.
    /// </summary>
    private int _roomType;
    public int RoomType {
        get {
            XLua.DelegateBridge hotfix = __Hotfix0_get_RoomType;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp450(this);
            }
            return _roomType;
        }
        set {
            XLua.DelegateBridge hotfix = __Hotfix0_set_RoomType;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp451(this, value);
                return;
            }
            _roomType = value;
        }
    }
    private string _description;
    public string Description {
        get {
            XLua.DelegateBridge hotfix = __Hotfix0_get_Description;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp105(this);
            }
            return _description;
        }
        set {
            XLua.DelegateBridge hotfix = __Hotfix0_set_Description;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp409(this, value);
                return;
            }
            _description = value;
        }
    }
    private long _togetherId;
    public long TogetherId {
        get {
            XLua.DelegateBridge hotfix = __Hotfix0_get_TogetherId;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp447(this);
            }
            return _togetherId;
        }
        set {
            XLua.DelegateBridge hotfix = __Hotfix0_set_TogetherId;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp428(this, value);
                return;
            }
            _togetherId = value;
        }
    }
    /// <summary>
    /// BaseInfo's constructor and the field defaults run first, then the constructor bridge, when
    /// set, receives the new instance.
    /// </summary>
    public PhotoRoomInfo() {
        XLua.DelegateBridge hotfix = _c__Hotfix0_ctor;
        hotfix?.__Gen_Delegate_Imp101(this);
    }
}
