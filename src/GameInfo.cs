/*
 * Holds the payload of a chat message whose kind is Game: a state, group and room ids, a game id
 * and type, and an int gameFromType. ChatData.jsonToObject creates it from the message's
 * CurBaseInfo JSON. LitJson matches keys to these property names and assigns through the setters,
 * so setter bridges also apply during deserialization. Each accessor and the constructor first
 * defer to their own static xLua bridge, and a setter bridge returns without writing the backing
 * field.
 */
using XLua;

public class GameInfo : BaseInfo {
    /// <summary>
    /// Bridges are null by default and patched independently, so patching only a getter leaves the
    /// setter storing into the field while reads come from the patch.
    /// </summary>
    private static XLua.DelegateBridge __Hotfix0_set_CurState;
    private static XLua.DelegateBridge __Hotfix0_get_CurState;
    private static XLua.DelegateBridge __Hotfix0_set_CurGroupId;
    private static XLua.DelegateBridge __Hotfix0_get_CurGroupId;
    private static XLua.DelegateBridge __Hotfix0_set_CurGameId;
    private static XLua.DelegateBridge __Hotfix0_get_CurGameId;
    private static XLua.DelegateBridge __Hotfix0_set_CurRoomId;
    private static XLua.DelegateBridge __Hotfix0_get_CurRoomId;
    private static XLua.DelegateBridge __Hotfix0_set_CurGameType;
    private static XLua.DelegateBridge __Hotfix0_get_CurGameType;
    private static XLua.DelegateBridge __Hotfix0_set_gameFromType;
    private static XLua.DelegateBridge __Hotfix0_get_gameFromType;
    private static XLua.DelegateBridge _c__Hotfix0_ctor;

    private GameState _curState;
    public GameState CurState {
        get {
            XLua.DelegateBridge hotfix = __Hotfix0_get_CurState;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp1227(this);
            }
            return _curState;
        }
        set {
            XLua.DelegateBridge hotfix = __Hotfix0_set_CurState;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp1226(this, value);
                return;
            }
            _curState = value;
        }
    }
    /// <summary>
    /// Group and room ids are long while the game id and both type fields are int; the JSON values
    /// must fit these types for LitJson to map them.
    /// </summary>
    private long _curGroupId;
    public long CurGroupId {
        get {
            XLua.DelegateBridge hotfix = __Hotfix0_get_CurGroupId;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp447(this);
            }
            return _curGroupId;
        }
        set {
            XLua.DelegateBridge hotfix = __Hotfix0_set_CurGroupId;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp428(this, value);
                return;
            }
            _curGroupId = value;
        }
    }
    private int _curGameId;
    public int CurGameId {
        get {
            XLua.DelegateBridge hotfix = __Hotfix0_get_CurGameId;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp450(this);
            }
            return _curGameId;
        }
        set {
            XLua.DelegateBridge hotfix = __Hotfix0_set_CurGameId;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp451(this, value);
                return;
            }
            _curGameId = value;
        }
    }
    private long _curRoomId;
    public long CurRoomId {
        get {
            XLua.DelegateBridge hotfix = __Hotfix0_get_CurRoomId;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp447(this);
            }
            return _curRoomId;
        }
        set {
            XLua.DelegateBridge hotfix = __Hotfix0_set_CurRoomId;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp428(this, value);
                return;
            }
            _curRoomId = value;
        }
    }
    private int _curGameType;
    public int CurGameType {
        get {
            XLua.DelegateBridge hotfix = __Hotfix0_get_CurGameType;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp450(this);
            }
            return _curGameType;
        }
        set {
            XLua.DelegateBridge hotfix = __Hotfix0_set_CurGameType;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp451(this, value);
                return;
            }
            _curGameType = value;
        }
    }
    private int _gameFromType;
    /// <summary>
    /// Lower-case unlike its siblings; the JSON key must use this exact spelling for LitJson to
    /// fill it.
    /// </summary>
    public int gameFromType {
        get {
            XLua.DelegateBridge hotfix = __Hotfix0_get_gameFromType;
            if (hotfix != null) {
                return hotfix.__Gen_Delegate_Imp450(this);
            }
            return _gameFromType;
        }
        set {
            XLua.DelegateBridge hotfix = __Hotfix0_set_gameFromType;
            if (hotfix != null) {
                hotfix.__Gen_Delegate_Imp451(this, value);
                return;
            }
            _gameFromType = value;
        }
    }
    /// <summary>
    /// BaseInfo's constructor and the field defaults run first, then the constructor bridge, when
    /// set, receives the new instance.
    /// </summary>
    public GameInfo() {
        XLua.DelegateBridge hotfix = _c__Hotfix0_ctor;
        hotfix?.__Gen_Delegate_Imp101(this);
    }
}
