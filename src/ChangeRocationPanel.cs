/*
 * A UI panel whose typed data property is kept in step with the base panel's data. InitUI stores
 * the incoming data, and the remaining lifecycle hooks either defer to the base or do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine.Video;

public class ChangeRocationPanelData : UIPanelData
{
    //this is for data about  ChangeRocationPanel

}

public class ChangeRocationPanel : UIPanel {

    //this is your property
    public const string NAME = "ChangeRocationPanel";
    private ChangeRocationPanelData mPrivateData = null;
    new public ChangeRocationPanelData mData
    {
        // Lazily creates empty data so reads never return null, even before InitUI has run.
        get { return mPrivateData ?? (mPrivateData = new ChangeRocationPanelData()); }
        // Writes both the base's mUIData and the typed field so the two always refer to the same
        // object.
        set { mUIData = value; mPrivateData = value; }
    }

    #region Method

    protected override void InitUI(IUIData uiData = null) 
    {
        // A null or differently typed argument falls back to fresh empty data, stored through the
        // setter above.
        mData = uiData as ChangeRocationPanelData ?? new ChangeRocationPanelData();
    }

    protected override void OnResume(IUIData uiData = null)
    {
        base.OnResume(uiData);
    }

    protected override void RegisterUIEvent() 
    {
        base.RegisterUIEvent();
    }

    protected override void OnUpdate () 
    {
        
    }

    protected override void ClearUIComponents()
    {
        base.ClearUIComponents();
    }

    #endregion
}
