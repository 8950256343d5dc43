/*
 * Chat settings for one IM contact: shows the avatar, nickname and ID, and links to the contact's
 * profile, a report page, a QR business card and a confirmed clear of the chat history. InitUI and
 * OnResume both store the new data and call SetupData, so the texts and avatar follow the latest
 * holder. Clearing goes through a common dialog whose yes action wipes the cached history for the
 * contact's imId and broadcasts an IMChange message.
 */
using LitJson;
using UnityEngine.UI;
using UnityEngine;

public class UI_IMChatSettingPanelData : UIPanelData
{
    public UserVO data;
    public bool isSelf; 
    public string imId;
    public long userId;
    public string nickName;
    public string headUrl;
    public bool blacklisted;
    public AvatarBackAction backAction;
    public long planetNo;
}
public class UI_IMChatSettingPanel : UIPanel
{
    public const string NAME = "UI_IMChatSettingPanel";
    [SerializeField] public Button IconBg;
    [SerializeField] public Image Avatar;
    [SerializeField] public Text NickName;
    [SerializeField] public Text IDText;
    [SerializeField] public Button ClearChatHistory;
    [SerializeField] public Button Report;
    [SerializeField] public Button QRCodeSection;
    private UI_IMChatSettingPanelData mPrivateData = null;

    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_IMChatSettingPanelData ?? new UI_IMChatSettingPanelData();
        IconBg.onClick.AddListener(OnAvatarClick);
        ClearChatHistory.onClick.AddListener(DeleteChat);
        Report.onClick.AddListener(OnReportClick);
        QRCodeSection.onClick.AddListener(OnQRCodeSectionClick);
        SetupData();
    }

    private void SetupData()
    {
        NickName.text = mData.data.nickName;
        IconBg.image.color = AppUtils.AvatarBgColor;
        // The head URL is cropped for the header size at middle device level before loading, and
        // the avatar sprite is set only when the load callback fires.
        this.Load(mData.data.headUrl.CropQiNiuImageUrl(ImageUtils.CropImagePage.Header,DeviceLevel.Middle), (x) =>
        {
            Avatar.sprite = x.ToSprite();
        }, LRUCacheGCLevel.High);
        IDText.text = mData.data.id.ToString();
    }

    protected override void OnResume(IUIData uiData = null)
    {
        base.OnResume(uiData);
        if (uiData != null)
        {
            // A uiData of another type casts to null, after which the mData getter rebuilds an
            // empty holder.
            mData = uiData as UI_IMChatSettingPanelData;
            SetupData();
        }
    }

    protected override void OnUpdate()
    {

    }

    protected override void OnShow()
    {
        base.OnShow();
        // Moving the panel to the last sibling draws it above the other children of the same
        // parent.
        transform.rectTransform().SetAsLastSibling();
    }

    protected override void RegisterUIEvent()
    {

    }

    /// <summary>
    /// 头像点击
    /// </summary>
    void OnAvatarClick()
    {
        var data = new UI_AvatarInfoPanelData();
        data.userId = mData.data.id;
        UIAdapter.JumpToPage("UI_AvatarInfoPanel", true, data, false, true);
    }
    /// <summary>
    /// 清除聊天记录
    /// </summary>
    void OnClearChatHistoryClick()
    {
        Singleton<IMCacheModel>.Instance.ClearOneMsgHistory(mData.data.imId);
        // Listeners of IMChange receive ChatChangeState.Clear as the only argument.
        MsgMgr.SendMessage(UIEventID.IMChange, new object[] { ChatChangeState.Clear });
        MessageBoxExtension.ShowTip("清除成功", 30, 1.5f);

    }
    /// <summary>
    /// 删除聊天记录
    /// </summary>
    void DeleteChat()
    {
        var dialogData = new UI_AppCommonDialogData();
        dialogData.CancelTextString = "取消";
        dialogData.SureTextString = "删除";
        dialogData.ContentTextString = "确定删除和" + mData.data.nickName + "的聊天记录";
        dialogData.ShowCancel = true;
        // The clear runs only from the dialog's yes action; the returned page is cast to
        // UI_AppCommonDialog so that action can be attached.
        var dialog = UIAdapter.JumpToPage("UI_AppCommonDialog", false, dialogData, false, true) as UI_AppCommonDialog;
        dialog.didTapYES = () =>
        {
            OnClearChatHistoryClick();
        };
    }

    /// <summary>
    /// 举报
    /// </summary>
    void OnReportClick()
    {
        var data = new UI_ReportInfoPanelData();
        data.reportUserData = mData.data;
        UIAdapter.JumpToPage("UI_ReportInfoPanel", true, data, false, false);
    }
    /// <summary>
    /// 点击个人名片
    /// </summary>
    void OnQRCodeSectionClick()
    {
        // The card takes the top-level imId, userId, nickName and planetNo fields rather than
        // mData.data, and reuses the avatar sprite already loaded here; a planetNo of 0 makes the
        // QR panel fetch the number itself.
        var data = new UI_QRCodePanelData();
        data.imId = mData.imId;
        data.userId = mData.userId;
        data.nickName = mData.nickName;
        data.sprite = Avatar.sprite;
        data.planetNo = mData.planetNo;
        UIAdapter.JumpToPage("UI_QRCodePanel", true, data, false, true);
    }

    protected override void OnBackBtnClick()
    {
        UIAdapter.BackToPage(GetBackPageData(), true);
    }

    protected override void ClearUIComponents()
    {
        IconBg = null;
        Avatar = null;
        NickName = null;
        IDText = null;
        ClearChatHistory = null;
        Report = null;
    }

    /// <summary>
    /// Reads create an empty holder on demand; writes keep the base mUIData in step.
    /// </summary>
    public UI_IMChatSettingPanelData mData
    {
        get
        {
            return mPrivateData ?? (mPrivateData = new UI_IMChatSettingPanelData());
        }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }
}
