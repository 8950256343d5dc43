/*
 * Runs a panel that submits a report for a user with a chosen reason id. Tapping the item shows a
 * waiting indicator and calls FriendModel.AccusedUser; the callback either opens the report-sent
 * panel or shows a failure tip, and hides the waiting indicator in both cases. Reason id and
 * target user come from the panel data set in InitUI or on resume.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ReportInfoSubmitPanelData : UIPanelData
{
    /// <summary>
    /// Must be set before the item is tapped, because its id is read when submitting.
    /// </summary>
    public UserVO reportUserData;
    public int reasonId;
}

/// <summary>
/// 联系人-》资料》：举报信息填写界面
/// </summary>
public class UI_ReportInfoSubmitPanel : UIPanel
{
    public const string NAME = "UI_ReportInfoSubmitPanel";

    [SerializeField] public Button BackBtn;
    [SerializeField] public Button Item;
    [SerializeField] public RectTransform TopPanel;
    [SerializeField] public RectTransform ContentPanel;

    private UI_ReportInfoSubmitPanelData mPrivateData = null;

    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_ReportInfoSubmitPanelData ?? new UI_ReportInfoSubmitPanelData();
        BackBtn.onClick.AddListener(OnBackBtnClick);
        Item.onClick.AddListener(OnItemClick);
    }

    protected override void RegisterUIEvent()
    {
    }

    protected override void OnResume(IUIData uiData = null)
    {
        base.OnResume(uiData);

        if (uiData != null)
        {
            // A resume argument of another data type casts to null, after which mData returns a
            // fresh empty object with no user.
            mData = uiData as UI_ReportInfoSubmitPanelData;
        }
    }

    protected override void OnUpdate()
    {
    }

    private void OnItemClick()
    {
        MessageBoxExtension.ShowWaiting(this);
        // Sends the reason id and reported user's id, with null for the two middle arguments, and
        // routes the result to AccusedUserCallback.
        Singleton<FriendModel>.Instance.AccusedUser(mData.reasonId, mData.reportUserData.id, null, null, AccusedUserCallback);
    }

    private void AccusedUserCallback(int code)
    {
        // Code 0 means success; the report-sent panel is opened with null data, which that panel
        // replaces with an empty data object.
        if (code == 0)
        {
            UIAdapter.JumpToPage(UI_ReportInfoOkPanel.NAME, true, null, false, true);
        }
        else
        {
            MessageBoxExtension.ShowTip("提交失败");
        }
        // Runs after either branch so the waiting indicator never stays up, whether the submit
        // succeeded or failed.
        MessageBoxExtension.HideWaiting(this);
    }

    protected override void ClearUIComponents()
    {
        BackBtn = null;
        Item = null;
    }

    public UI_ReportInfoSubmitPanelData mData
    {
        // Creates a default data object on first read when none was set.
        get { return mPrivateData ?? (mPrivateData = new UI_ReportInfoSubmitPanelData()); }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }
}
