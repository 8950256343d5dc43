/*
 * Sets up a panel that holds only its typed data object; its lifecycle overrides are empty, and
 * the mData property keeps the typed copy and the base mUIData field in step.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;


public class UI_NGEasyTouchUIPanelData : UIPanelData
{
}

/// <summary>
/// UI_NGEasyTouchUIPanel
/// </summary>
public class UI_NGEasyTouchUIPanel : UIPanel
{
    public const string NAME = "UI_NGEasyTouchUIPanel";

    protected override void InitUI(IUIData uiData = null)
    {
        // Falls back to a fresh data object when the caller passes null or data of another type,
        // so mData is set after InitUI.
        mData = uiData as UI_NGEasyTouchUIPanelData ?? new UI_NGEasyTouchUIPanelData();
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

    private UI_NGEasyTouchUIPanelData mPrivateData = null;
    public UI_NGEasyTouchUIPanelData mData
    { 
        get
        {
            // On the first read with nothing assigned, this creates an empty object lazily; this
            // path writes only the private field, not mUIData.
            return mPrivateData ?? (mPrivateData = new UI_NGEasyTouchUIPanelData());
        }
        set
        {
            // The setter writes both fields so the base class and this typed view refer to the
            // same object.
            mUIData = value;
            mPrivateData = value;
        }
    }
}
