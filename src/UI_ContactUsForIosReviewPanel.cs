/*
 * Contact panel. InitUI stores the passed data through mData, or a new empty data object when the
 * argument is null or of another type.
 */
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;

public class UI_ContactUsForIosReviewPanelData : UIPanelData
{
}

public class UI_ContactUsForIosReviewPanel : UIPanel
{
    public const string NAME = "UI_ContactUsForIosReviewPanel";

    protected override void InitUI(IUIData uiData = null)
    {
        // The `as` cast yields null for a wrong type, and the fallback keeps mData non-null.
        mData = uiData as UI_ContactUsForIosReviewPanelData ?? new UI_ContactUsForIosReviewPanelData();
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

    #region Data

    private UI_ContactUsForIosReviewPanelData mPrivateData = null;

    public UI_ContactUsForIosReviewPanelData mData
    {
        // The getter creates the data object lazily so reads never see null, but that object is
        // not written to mUIData. The setter writes both fields so they stay in step.
        get => mPrivateData ?? (mPrivateData = new UI_ContactUsForIosReviewPanelData());
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }

    #endregion
}
