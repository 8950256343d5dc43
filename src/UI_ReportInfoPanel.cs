/*
 * Runs a report screen for a contact: it holds the user being reported and, when a reason entry is
 * chosen, opens the complaint panel with that reason id and user. Data arrives through InitUI and
 * may be replaced on resume; mData mirrors whatever is set into the base mUIData.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ReportInfoPanelData : UIPanelData
{
    public UserVO reportUserData;
}

/// <summary>
/// 联系人-》资料》：举报信息界面
/// </summary>
public class UI_ReportInfoPanel : UIPanel
{
    public const string NAME = "UI_ReportInfoPanel";

    [SerializeField] public Button BackBtn;
    [SerializeField] public RectTransform TopPanel;
    [SerializeField] public RectTransform ContentPanel;

    private UI_ReportInfoPanelData mPrivateData = null;

    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_ReportInfoPanelData ?? new UI_ReportInfoPanelData();
        BackBtn.onClick.AddListener(OnBackBtnClick);
    }

    protected override void RegisterUIEvent()
    {
    }

    protected override void OnResume(IUIData uiData = null)
    {
        base.OnResume(uiData);

        // A resume argument of another data type casts to null, and the mData getter then supplies
        // an empty object, dropping the reported user.
        if (uiData != null)
        {
            mData = uiData as UI_ReportInfoPanelData;
        }
    }

    protected override void OnUpdate()
    {
    }
    
    /// <summary>
    /// Copies the reported user by reference into the complaint data together with the chosen
    /// reason id.
    /// </summary>
    public void OnReasonItemClick(int id)
    {
        UI_ComplaintPanelData data = new UI_ComplaintPanelData();
        data.reasonId = id;
        data.reportUserData = this.mData.reportUserData;
        UIAdapter.JumpToPage(UI_ComplaintPanel.NAME, true, data, false, true);
    }

    protected override void ClearUIComponents()
    {
        BackBtn = null;
    }

    public UI_ReportInfoPanelData mData
    {
        // Creates a default data object on first read when none was set.
        get { return mPrivateData ?? (mPrivateData = new UI_ReportInfoPanelData()); }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }
}
