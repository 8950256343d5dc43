/*
 * Runs a confirmation panel shown after a report is sent, where the back and close buttons both
 * lead through one back-navigation override. That override calls UIAdapter.BackSkipTo with the
 * back-page data and the value 2 instead of the base class's back behavior. The panel data carries
 * no fields, and mData only keeps the typed and base data references in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ReportInfoOkPanelData : UIPanelData
{
}

/// <summary>
/// 举报信息界面》发送信息成功
/// </summary>
public class UI_ReportInfoOkPanel : UIPanel
{
    public const string NAME = "UI_ReportInfoOkPanel";

    [SerializeField] public Button BackBtn;
    [SerializeField] public Button CloseBtn;
    [SerializeField] public RectTransform TopPanel;
    [SerializeField] public RectTransform ContentPanel;

    private UI_ReportInfoOkPanelData mPrivateData = null;

    protected override void InitUI(IUIData uiData = null)
    {
        // Opened with null data by the submit panel, so this falls back to a new empty data
        // object.
        mData = uiData as UI_ReportInfoOkPanelData ?? new UI_ReportInfoOkPanelData();
        BackBtn.onClick.AddListener(OnCloseBtnClick);
        CloseBtn.onClick.AddListener(OnCloseBtnClick);
    }

    protected override void RegisterUIEvent()
    {
    }

    protected override void OnUpdate()
    {
    }

    protected override void OnBackBtnClick()
    {
        UIAdapter.BackSkipTo(GetBackPageData(), 2, false, false);
    }

    private void OnCloseBtnClick()
    {
        OnBackBtnClick();
    }

    protected override void ClearUIComponents()
    {
        BackBtn = null;
        CloseBtn = null;
    }

    public UI_ReportInfoOkPanelData mData
    {
        // Creates a default data object on first read when none was set.
        get { return mPrivateData ?? (mPrivateData = new UI_ReportInfoOkPanelData()); }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }
}
