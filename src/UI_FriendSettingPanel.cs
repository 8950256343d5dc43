/*
 * Shows one friend's name and ID, with buttons to report the friend or delete the friendship.
 * InitUI stores the passed UserVO holder and wires the buttons. OnShow fills the texts from
 * mData.data, so the data must be in place before the panel is shown. Delete sends an operate
 * request through FriendModel, and its callback updates the cached friend status, refreshes the
 * friend list and then navigates back.
 */
using LitJson;
using UnityEngine.UI;
using UnityEngine;


public class UI_FriendSettingPanelData : UIPanelData
{
    public UserVO data;
}

public class UI_FriendSettingPanel : UIPanel
{
    public const string NAME = "UI_FriendSettingPanel";
    [SerializeField] public Button BackBtn;
    [SerializeField] public Image IconBg;
    [SerializeField] public Image Avatar;
    [SerializeField] public Text NickName;
    [SerializeField] public Text IDText;
    [SerializeField] public Button BlackListBtn;
    [SerializeField] public Button Report;
    [SerializeField] public Button DeleteBtn;
    private UI_FriendSettingPanelData mPrivateData = null;

    protected override void InitUI(IUIData uiData = null)
    {
        // A missing or wrongly typed uiData falls back to an empty holder whose data field is
        // null.
        mData = uiData as UI_FriendSettingPanelData ?? new UI_FriendSettingPanelData();
        BackBtn.onClick.AddListener(OnBackBtnClick);
        BlackListBtn.onClick.AddListener(OnBlackListBtnClick);
        Report.onClick.AddListener(OnReportClick);
        DeleteBtn.onClick.AddListener(OnDeleteBtnClick);
    }

    protected override void OnShow()
    {

        base.OnShow();
        IconBg.color = AppUtils.AvatarBgColor;
        NickName.text = mData.data.nickName;
        IDText.text = mData.data.id.ToString();
    }

    protected override void RegisterUIEvent()
    {

    }

    protected override void OnUpdate()
    {

    }

    /// <summary>
    /// Blacklisting is not offered here; the click only shows a fixed tip.
    /// </summary>
    void OnBlackListBtnClick()
    {
        MessageBoxExtension.ShowTip("该版本暂不支持", 30, 1.5f);
    }

    void OnReportClick()
    {
        var data = new UI_ReportInfoPanelData();
        data.reportUserData = mData.data;
        UIAdapter.JumpToPage("UI_ReportInfoPanel", true, data, false, false);
    }

    void OnDeleteBtnClick()
    {
        // The waiting overlay stays up until OptFriendCallback hides it, whatever the result code
        // is.
        MessageBoxExtension.ShowWaiting(this, false);
        var json = new JsonData();
        json["optUserId"] = Singleton<BaseModel>.Instance.userId;
        json["optedUserId"] = mData.data.id;
        json["type"] = 5;
        var message = IMHttpMsgFactory.OperateUserMsg(json);
        Singleton<FriendModel>.Instance.OptFriends(message, OptFriendCallback);
    }

    private void OptFriendCallback(int code)
    {
        MessageBoxExtension.HideWaiting(this);
        if (code == 0)
        {
            // A zero code is the success path: the cached user found by imId is marked with
            // friendStatus 0 before the friend list is fetched again.
            Singleton<FriendModel>.Instance.GetUserDataByImid(mData.data.imId).friendStatus = 0;
            Singleton<FriendModel>.Instance.UpdFriendsList((x) =>
            {
                if (x == 0)
                {
                    Debug.Log("删除好友后，好友列表更新成功");
                }
                // Navigation back runs once the refresh answers, whether or not it returned 0,
                // while the tip below is shown at once.
                OnBackBtnClick();
            });
            MessageBoxExtension.ShowTip("删除成功", 30, 1.5f);
        }
        else
        {
            MessageBoxExtension.ShowTip("删除失败", 30, 1.5f);
        }
    }

    protected override void ClearUIComponents()
    {
        BackBtn = null;
        IconBg = null;
        Avatar = null;
        NickName = null;
        IDText = null;
        BlackListBtn = null;
        Report = null;
        DeleteBtn = null;
    }

    /// <summary>
    /// Reading lazily creates an empty holder; the setter also stores the value in the base
    /// mUIData, so both refer to the same object.
    /// </summary>
    public UI_FriendSettingPanelData mData
    {
        get
        {
            return mPrivateData ?? (mPrivateData = new UI_FriendSettingPanelData());
        }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }
}
