/*
 * Bundles a user id, back action, update and guide flags, and a tip number as panel data.
 */
using XLua;
 
public class UI_AvatarInfoPanelData : UIPanelData
{
public long userId;

public AvatarBackAction backAction;

public bool forceUpdate;

public bool firstGuide;

public bool alterGuide;

public int showTip;

private static DelegateBridge _c__Hotfix0_ctor;

public UI_AvatarInfoPanelData()
{
    DelegateBridge hotfix = _c__Hotfix0_ctor;
    // Calls the static delegate with this instance only when one is set; otherwise construction
    // does nothing more.
    hotfix?.__Gen_Delegate_Imp101(this);
}
}
