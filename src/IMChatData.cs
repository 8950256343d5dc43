/*
 * Groups ChatData messages in a list that starts empty, never null, with an integer StartId
 * defaulting to zero.
 */
using System.Collections.Generic;
using XLua;

public class IMChatData {
    private static XLua.DelegateBridge _c__Hotfix0_ctor;
    public int StartId;
    public List<ChatData> ChatDataList = new List<ChatData>();
    public IMChatData() {
        XLua.DelegateBridge hotfix = _c__Hotfix0_ctor;
        hotfix?.__Gen_Delegate_Imp101(this);
    }
}
