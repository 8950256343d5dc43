/*
 * Panel with no widgets: InitUI only stores its data holder, and OnResume and the other overrides
 * do nothing, so data passed on resume is ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_NonNetPanelData : UIPanelData
{
}
public class UI_NonNetPanel: UIPanel
{
    public const string NAME = "UI_NonNetPanel";

    private UI_NonNetPanelData mPrivateData = null;

    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_NonNetPanelData ?? new UI_NonNetPanelData();
    }

    protected override void OnResume(IUIData uiData = null)
    {
        
    }

    protected override void RegisterUIEvent()
    {
        
    }

    protected override void OnUpdate()
    {
        
    }

    protected override void ClearUIComponents()
    {
       
    }

    /// <summary>
    /// Reads lazily create an empty holder; writes also set the base mUIData.
    /// </summary>
    public UI_NonNetPanelData mData
    {
        get
        {
            return mPrivateData ?? (mPrivateData = new UI_NonNetPanelData());
        }
        set
        {
            this.mUIData = value;
            mPrivateData = value;
        }
    }
}
