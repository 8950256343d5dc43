/*
 * Shows one user's profile: avatar, nickname, numeric ID, planet number and app version. The
 * layout changes depending on whether the profile is the signed-in user's own or someone else's.
 * InitUI wires every button once and renders through UpdatePage, and OnResume re-renders when new
 * data arrives. Every handler reads the shared mData. On your own profile you can rename inline,
 * with _requesting blocking duplicate saves until FullInfoCallback runs, and you can log out. On
 * another user's profile you can blacklist, report, recommend or delete the friend. Each of these
 * goes through FriendModel and reports back through callbacks and MsgMgr messages.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using LitJson;

/// <summary>
/// 页面数据
/// </summary>
public class UI_AvatarSettingPanelData : UIPanelData
{
    /// <summary>
    /// Chooses the layout in UpdatePage and decides whether BottomButton logs out or deletes a
    /// friend.
    /// </summary>
    public bool isSelf;
    /// <summary>
    /// Key for the friend-list check, user fetch, recommendation lookup and the message history
    /// cleared after deletion.
    /// </summary>
    public string imId;
    /// <summary>
    /// Shown as the ID text, sent in blacklist and delete requests, and checked in OnShow to decide
    /// whether the update button appears.
    /// </summary>
    public long userId;
    public string nickName;
    public string headUrl;
    /// <summary>
    /// Starting state of AddToBlackToggle, applied only when showing another user.
    /// </summary>
    public bool blacklisted;
    /// <summary>
    /// Passed on unchanged to the black list panel.
    /// </summary>
    public AvatarBackAction backAction = AvatarBackAction.Close;
    /// <summary>
    /// Shown after a fixed prefix and handed to the QR code panel.
    /// </summary>
    public long planetNo;
}



/// <summary>
/// Profile and settings page whose sections are shown or hidden per profile owner and driven by the
/// click handlers below.
/// </summary>
public class UI_AvatarSettingPanel : UIPanel
{
    public const string NAME = "UI_AvatarSettingPanel";

    [SerializeField]
    public Image IconBg;
    [SerializeField]
    public Image Avatar;
    [SerializeField]
    public Text NickName;
    [SerializeField]
    public Text IDText;
    [SerializeField]
    public Button AddToBlackSection;
    [SerializeField]
    public Text AddToBlackText;
    [SerializeField]
    public Button ReportSection;
    [SerializeField]
    public Button AboutUsSection;
    [SerializeField]
    public Text VersionText;
    [SerializeField]
    public Button ServiceSection;
    [SerializeField]
    public Button BottomButton;
    [SerializeField]
    public Text BottomText;
    [SerializeField]
    public Toggle AddToBlackToggle;
    [SerializeField]
    public Button ToggleCtrol;
    [SerializeField]
    public Button EditButton;
    [SerializeField]
    public Button SaveButton;
    [SerializeField]
    public InputField EditInputField;
    [SerializeField]
    public Button BlackListSection;
    [SerializeField]
    public Button QRCodeSection;
    [SerializeField]
    public Text planetNumber;
    /// <summary>
    /// Native text input paired with EditInputField; its visibility is switched by hand in OnShow
    /// and OnHide.
    /// </summary>
    public Mopsicus.Plugins.MobileInputField InputText;
    [SerializeField]
    public Button RecommendSection;
    [SerializeField]
    public Button AppVersionUpdate;

    private UI_AvatarSettingPanelData mPrivateData;

    /// <summary>
    /// Hides the base mData with the typed data; the getter creates an empty instance on first read
    /// so handlers never see null before InitUI.
    /// </summary>
    public new UI_AvatarSettingPanelData mData
    {
        get
        {
            return mPrivateData ?? (mPrivateData = new UI_AvatarSettingPanelData());
        }
        set
        {
            // Writing the base mUIData too keeps the base panel and this class pointing at the
            // same object.
            mUIData = value;
            mPrivateData = value;
        }
    }

    /// <summary>
    /// Raised after a friend deletion completes and the friend list refresh returns.
    /// </summary>
    public Action deleteCallback;
    /// <summary>
    /// Raised with true after a successful blacklist add and false after a successful removal.
    /// </summary>
    public Action<bool> addBlackCallback;

    protected override void InitUI(IUIData uiData = null)
    {
        // Falls back to empty data so UpdatePage has an object to read when the panel opens
        // without matching data.
        mData = uiData as UI_AvatarSettingPanelData ?? new UI_AvatarSettingPanelData();

        // Listeners are added here and not in OnResume, so resuming does not stack duplicate
        // handlers.
        AddToBlackSection.onClick.AddListener(OnAddToBlackSectionClick);
        ReportSection.onClick.AddListener(OnReportSectionClick);
        ServiceSection.onClick.AddListener(OnServiceSectionClick);
        AboutUsSection.onClick.AddListener(OnAboutUsClick);
        BottomButton.onClick.AddListener(OnBottomButtonClick);
        EditButton.onClick.AddListener(OnEditButtonClick);
        SaveButton.onClick.AddListener(OnSaveButtonClick);
        EditInputField.onEndEdit.AddListener(OnEndEdit);
        EditInputField.onValueChanged.AddListener(OnValueChanged);

        BlackListSection.onClick.AddListener(OnBlackListSectionClick);
        QRCodeSection.onClick.AddListener(OnQRCodeSectionClick);
        RecommendSection.onClick.AddListener(OnRecommandSectionClick);
        // The toggle is driven through the ToggleCtrol button, so its isOn is changed only by code
        // after the server replies.
        ToggleCtrol.onClick.AddListener(OnAddToBlackToggleClick);
        AppVersionUpdate.onClick.AddListener(OnAppVersionUpdateClick);
        UpdatePage(mData);
    }

    protected override void OnResume(IUIData uiData = null)
    {
        if (uiData != null)
        {
            // Only resume data passed in replaces the current data; a null resume keeps the page
            // as it was.
            mData = uiData as UI_AvatarSettingPanelData;
            UpdatePage(mData);
        }
    }

    /// <summary>
    /// Copies data into mData and refreshes every field and section; safe to call again to
    /// re-render.
    /// </summary>
    public void UpdatePage(UI_AvatarSettingPanelData data)
    {
        mData = data;
        NickName.text = mData.nickName;
        planetNumber.text = $"星球ID：{data.planetNo}";
        VersionText.text = Singleton<BaseModel>.Instance.version.ToString();

        IconBg.color = AppUtils.AvatarBgColor;
        // Loads a cropped avatar URL asynchronously; the sprite is assigned only when the load
        // callback fires.
        this.Load(ImageUtils.CropQiNiuImageUrl(mData.headUrl, ImageUtils.CropImagePage.Header, DeviceLevel.Middle), sprite =>
        {
            Avatar.sprite = sprite.ToSprite();
        }, LRUCacheGCLevel.High);
        IDText.text = mData.userId.ToString();
        // Own profile: edit, QR code, black list and logout are shown, and report, recommend and
        // blacklist are hidden.
        if (mData.isSelf)
        {
            AddToBlackSection.Hide();
            RecommendSection.Hide();
            ReportSection.Hide();
            AboutUsSection.Show();
            ServiceSection.Hide();
            BottomButton.Show();
            BlackListSection.Show();
            QRCodeSection.Show();

            // BottomButton acts as logout here; OnBottomButtonClick checks isSelf again to pick
            // the action.
            BottomText.text = "退出登录";
            EditButton.Show();
            EditInputField.Hide();
            SaveButton.Hide();

        }
        else
        {
            AddToBlackSection.Show();
            RecommendSection.Show();
            AddToBlackToggle.isOn = mData.blacklisted;
            ReportSection.Show();
            AboutUsSection.Hide();
            ServiceSection.Hide();
            EditButton.Hide();
            EditInputField.Hide();
            SaveButton.Hide();
            BlackListSection.Hide();
            QRCodeSection.Hide();
            // For other users BottomButton appears, as delete friend, only when imId is in the
            // friend list.
            if (Singleton<FriendModel>.Instance.IsInFriendList(mData.imId))
            {
                BottomText.text = "删除好友";
                BottomButton.Show();
            }
            else
            {
                BottomButton.Hide();
            }
        }
    }

    protected override void RegisterUIEvent()
    {
    }

    protected override void OnUpdate()
    {
    }

    /// <summary>
    /// Makes the input field's own Text transparent and moves the current nickname into InputText
    /// with focus, then swaps Edit for Save.
    /// </summary>
    private void OnEditButtonClick()
    {
        EditInputField.GetComponentInChildren<Text>().ChangeColor(new Color(0f, 0f, 0f, 0f));
        EditInputField.Show();
        InputText.Text = NickName.text;
        InputText.SetFocus(true);
        EditButton.Hide();
        SaveButton.Show();

    }

    /// <summary>
    /// Set while a nickname save is in flight; cleared in FullInfoCallback on both success and
    /// failure.
    /// </summary>
    private bool _requesting;
    private void OnSaveButtonClick()
    {
        // Focus is dropped before the guard, so a repeated tap still closes the keyboard.
        InputText.SetFocus(false);
        if (_requesting)
        {
            return;
        }
        this.ShowWaiting(false);
        _requesting = true;
        // Sends the text of EditInputField; the result arrives in FullInfoCallback.
        Singleton<UserModelCtrl>.Instance.AccountFullInfo(EditInputField.text, FullInfoCallback);
    }
    /// <summary>
    /// Trims the text, and if its length as measured by UnistrLenth reaches
    /// NickNameLimitMaxByteLength, cuts it to that limit and writes it back to InputText.
    /// </summary>
    private void OnEndEdit(string text)
    {
        text = text.Trim();
        if (Util.UnistrLenth(text) >= ConstData.NickNameLimitMaxByteLength)
        {
            text = Util.SubUnistr(text, ConstData.NickNameLimitMaxByteLength);
            InputText.Text = text;
        }
    }
    /// <summary>
    /// Save is enabled only when the trimmed text is non-empty; on iOS the length check stops here
    /// and only OnEndEdit limits the length.
    /// </summary>
    private void OnValueChanged(string text)
    {
        text = text.Trim();
        int textLength = Util.UnistrLenth(text);
        SaveButton.interactable = text.Length > 0;
        if (UnityCallOtherPlatform.isIos())
        {
            return;
        }
        if (textLength > ConstData.NickNameLimitMaxByteLength)
        {
            // The tip shows half the limit as a count, using integer division: a limit of 21 would
            // display 10.
            MessageBoxExtension.ShowTip($"最多{ConstData.NickNameLimitMaxByteLength / 2}个字", 30, 1.5f);
            text = Util.SubUnistr(text, ConstData.NickNameLimitMaxByteLength);
            InputText.Text = text;
            InputText.SetFocus(false);
        }
    }

    /// <summary>
    /// Ends the waiting state and unlocks saving first, so a failed save can be retried.
    /// </summary>
    private void FullInfoCallback(bool success, string msg, int bizStatus)
    {
        this.HideWaiting();
        _requesting = false;
        if (success)
        {
            MessageBoxExtension.ShowTip("修改成功", 30, 1.5f);
            EditInputField.Hide();
            EditButton.Show();
            SaveButton.Hide();
            // Updates the cached self info, label and mData with the saved name, then writes the
            // user through UpdateStartConfig.
            Singleton<BaseModel>.Instance.selfInfo.user.nickName = EditInputField.text;
            NickName.text = EditInputField.text;
            mData.nickName = EditInputField.text;
            Singleton<UserModelCtrl>.Instance.UpdateStartConfig(Singleton<BaseModel>.Instance.selfInfo.user);
        }
        else
        {
            if (!string.IsNullOrEmpty(msg))
            {
                // Server status 10006 opens a blocking dialog through IllegalNickName; any other
                // message is shown as a short tip.
                if (bizStatus == 10006)
                {
                    IllegalNickName(msg);
                }
                else
                {
                    MessageBoxExtension.ShowTip(msg, 30, 1.5f);
                }
            }
            else
            {
                MessageBoxExtension.ShowTip("修改失败", 30, 1.5f);
            }
        }
    }

    /// <summary>
    /// Hides the input and disables Save, and the label shows the rejected text; Save is enabled
    /// again only when OnValueChanged sees non-empty text.
    /// </summary>
    private void IllegalNickName(string msg)
    {
        EditInputField.Hide();
        SaveButton.interactable = false;
        NickName.text = EditInputField.text;

        var uiData = new UI_AppCommonDialogData();
        uiData.SureTextString = "确定";
        uiData.ContentTextString = msg;
        // NeedCloseSelf is false, so the confirm handler must destroy the dialog itself.
        uiData.NeedCloseSelf = false;
        var appCommonDialog = UIAdapter.GetUI<UI_AppCommonDialog>(uiData, true);
        AlertExtension.Dialog(appCommonDialog, 1.0f);
        appCommonDialog.didTapYES = () =>
        {
            // Confirming reopens the input with focus so the name can be corrected.
            EditInputField.Show();
            InputText.SetFocus(true);
            GameObject.Destroy(appCommonDialog.gameObject);
        };
    }
    /// <summary>
    /// isOn still holds the state before the click. When off, adding is confirmed first and sends
    /// opt code 0; when on, removal sends opt code 1 straight away.
    /// </summary>
    private void OnAddToBlackToggleClick()
    {
        if (!AddToBlackToggle.isOn)
        {
            Debug.Log("拉黑");
            AlertExtension.Dialog(UI_CommonAlert.Create("加入黑名单，你将不再收到对方的消息～",
               null,
                "取消", "确认",
                () =>
                {
                },
                () =>
                {
                    this.ShowWaiting(false);
                    int optCode = 0;
                    Singleton<FriendModel>.Instance.OptBlackUser(optCode, mData.userId, (success) =>
                    {
                        this.HideWaiting();
                        if (success)
                        {
                            // On success the toggle is set, the owner callback fires, and
                            // UpdateBlackList is broadcast with userId and the new state.
                            AddToBlackToggle.isOn = true;
                            addBlackCallback?.Invoke(true);
                            MsgMgr.SendMessage(UIEventID.UpdateBlackList, mData.userId, true);
                        }
                        else
                        {
                            // On failure the toggle is set back to its previous value.
                            AddToBlackToggle.isOn = false;
                        }
                    });
                }, true, false), 1f);
        }
        else
        {
            this.ShowWaiting(false);
            Debug.Log("取消拉黑");
            int optCode = 1;
            Singleton<FriendModel>.Instance.OptBlackUser(optCode, mData.userId,
                (success) =>
                {
                    this.HideWaiting();
                    if (success)
                    {
                        AddToBlackToggle.isOn = false;
                        addBlackCallback?.Invoke(false);
                        MsgMgr.SendMessage(UIEventID.UpdateBlackList, mData.userId, false);
                    }
                    else
                    {
                        AddToBlackToggle.isOn = true;
                    }
                });
        }
    }
    /// <summary>
    /// Shows a tip when there is no update info or the update type is NoNeed; otherwise iOS opens
    /// the store URL, falling back to a fixed link when downUrl is null.
    /// </summary>
    private void OnAppVersionUpdateClick()
    {
        if (Singleton<BaseModel>.Instance.selfInfo?.verUpdate == null ||
          (int)Singleton<BaseModel>.Instance.selfInfo.verUpdate.updateType == (int)VerUpdate.UpdateType.NoNeed)
        {
            MessageBoxExtension.ShowTip("已经是最新版本", 30, 1.5f);
            return;
        }
        if (UnityCallOtherPlatform.isIos())
        {
            UnityCallOtherPlatform.OpenAppStore(Singleton<BaseModel>.Instance.selfInfo.verUpdate.downUrl ?? "https://itunes.apple.com/cn/app/idAPP_STORE_ID?mt=8");
        }
        else
        {
            // On other platforms a closable update dialog opens that starts downloading at once.
            var appUpdateElement = UI_AppUpdateElement.Create(Singleton<BaseModel>.Instance.selfInfo.verUpdate);
            appUpdateElement.ShowCloseButton = true;
            appUpdateElement.StartDonwload = true;
            AlertExtension.Dialog(appUpdateElement, 1.0f);
        }
    }
    private void OnAddToBlackSectionClick()
    {
    }

    private void OnBlackListSectionClick()
    {
        var uiData = new UI_BlackListPanelData();
        uiData.backAction = mData.backAction;
        UIAdapter.JumpToPage(UI_BlackListPanel.NAME, uiData: uiData);
    }
    /// <summary>
    /// Reuses the avatar sprite already loaded instead of loading it again.
    /// </summary>
    private void OnQRCodeSectionClick()
    {
        var uiData = new UI_QRCodePanelData();
        uiData.imId = mData.imId;
        uiData.userId = mData.userId;
        uiData.nickName = mData.nickName;
        uiData.sprite = Avatar.sprite;
        uiData.planetNo = mData.planetNo;
        UIAdapter.JumpToPage(UI_QRCodePanel.NAME, uiData: uiData);
    }

    private void OnRecommandSectionClick()
    {
        var uiData = new UI_ChooseChatPanelData();
        uiData.UserInfo = Singleton<FriendModel>.Instance.GetUserDataByImid(mData.imId);
        UIAdapter.JumpToPage(UI_ChooseChatPanel.NAME, uiData: uiData);
    }

    /// <summary>
    /// Uses the cached user if present; otherwise it fetches by imId, then reads the cache by
    /// userId again. A failed fetch only logs, and no page opens.
    /// </summary>
    private void OnReportSectionClick()
    {
        var uiData = new UI_ReportInfoPanelData();
        var userVo = Singleton<FriendModel>.Instance.GetUserDataById(mData.userId);
        if (userVo == null)
        {
            Singleton<FriendModel>.Instance.FetchUserInfo(mData.imId, (x) =>
            {
                if (x)
                {
                    userVo = Singleton<FriendModel>.Instance.GetUserDataById(mData.userId);
                    uiData.reportUserData = userVo;
                    UIAdapter.JumpToPage(UI_ReportInfoPanel.NAME, uiData: uiData);
                    return;
                }
                else
                {
                    NorrovelDebug.WarningRed("获取用户数据失败 ： " + mData.imId);
                    return;
                }
            });
        }
        else
        {
            uiData.reportUserData = userVo;
            UIAdapter.JumpToPage(UI_ReportInfoPanel.NAME, uiData: uiData);
        }
    }

    private void OnServiceSectionClick()
    {
        var uiData = new UI_WebViewPanelData("https://docs.example/doc-server.html");
        UIAdapter.JumpToPage(UI_WebViewPanel.NAME, uiData: uiData);
    }

    private void OnAboutUsClick()
    {
        var uiData = new UI_WebViewPanelData(ConstData.AboutUrl);
        UIAdapter.JumpToPage(UI_WebViewPanel.NAME, uiData: uiData);
    }

    /// <summary>
    /// Own profile logs out; another user's profile asks for confirmation before deleting the
    /// friend.
    /// </summary>
    private void OnBottomButtonClick()
    {
        if (mData.isSelf)
        {
            Singleton<UserModelCtrl>.Instance.AccountLogout(success =>
            {
                if (success)
                {
                    // LogOut is broadcast and the tip is shown before PopTologin runs.
                    MsgMgr.SendMessage(UIEventID.LogOut);

                    MessageBoxExtension.ShowTip("退出登录", 30, 1.5f);
                    
                    // Clears the image cache, disposes the UI and opens login, then clears the
                    // start config and resets each model's session state.
                    void PopTologin()
                    {
                        LRUCacheManager.ClearImageCache();
                        UIAdapter.Dispose();
                        UIAdapter.JumpToPage(UI_LoginPanel.NAME);
                        Singleton<UserModelCtrl>.Instance.UpdateStartConfig(null);
                        Singleton<BaseModel>.Instance.selfInfo.jcnuserid = "";
                        Singleton<FriendModel>.Instance.DoLogout();
                        Singleton<IMCacheModel>.Instance.DoLogout();
                        Singleton<BaseModel>.Instance.DoLogout();
                        AvatarHelper.DoLogout();
                        Singleton<Main.Model.HomeItemVideoPlayModel>.Instance.DoLogout();
                        URLMap.Clear();
                    }
                    
                    // In the Windows editor PopTologin runs right away; elsewhere it waits for the
                    // NimMgr account switch to finish.
                    if (Application.platform == RuntimePlatform.WindowsEditor)
                    {
                        PopTologin();
                    }
                    else
                    {
                        MonoSingleton<NimMgr>.Instance.SwitchAccount(()=>
                        {
                            PopTologin();
                        });
                    }
                }
                else
                {
                    MessageBoxExtension.ShowTip("退出登录失败", 30, 1.5f);
                }
            });
        }
        else
        {
            var uiData = new UI_AppCommonDialogData();
            uiData.CancelTextString = "取消";
            uiData.SureTextString = "删除";
            uiData.ContentTextString = "是否确认删除该好友";
            uiData.ShowCancel = true;
            // Both buttons destroy the dialog themselves because NeedCloseSelf is false.
            uiData.NeedCloseSelf = false;
            var appCommonDialog = UIAdapter.GetUI<UI_AppCommonDialog>(uiData, true);
            AlertExtension.Dialog(appCommonDialog, 1.0f);
            appCommonDialog.didTapYES = () =>
            {
                OnDeleteBtnClick();
                GameObject.Destroy(appCommonDialog.gameObject);
            };
            appCommonDialog.didTapCancel = () =>
            {
                GameObject.Destroy(appCommonDialog.gameObject);
            };
        }
    }

    /// <summary>
    /// Builds an operation with the current user's id, the shown user's id and type 5, wraps it
    /// with OperateUserMsg and sends it through OptFriends.
    /// </summary>
    private void OnDeleteBtnClick()
    {
        this.ShowWaiting(false);
        var optData = new JsonData();
        optData["optUserId"] = Singleton<BaseModel>.Instance.userId;
        optData["optedUserId"] = mData.userId;
        optData["type"] = 5;
        var msg = IMHttpMsgFactory.OperateUserMsg(optData);
        Singleton<FriendModel>.Instance.OptFriends(msg, OptFriendCallback);
    }

    /// <summary>
    /// Code 0 means success; any other code only shows a failure tip.
    /// </summary>
    private void OptFriendCallback(int code)
    {
        this.HideWaiting();
        if (code == 0)
        {
            // Marks the cached user as not a friend before the list refresh.
            Singleton<FriendModel>.Instance.GetUserDataByImid(mData.imId).friendStatus = (int)FriendStatuType.NotFriendStatu;
            Singleton<FriendModel>.Instance.UpdFriendsList((x) =>
            {
                if (x == 0)
                {
                    Debug.Log("删除好友后，好友列表更新成功");
                }
                // Runs whatever result the refresh returns: it notifies the owner, clears this
                // chat's history and unread counter, then leaves the page.
                deleteCallback?.Invoke();
                Singleton<IMCacheModel>.Instance.ClearOneMsgHistory(mData.imId);
                Singleton<IMCacheModel>.Instance.ResetMsgCounter(mData.imId);
                OnBackBtnClick();
            });
            // Shown straight away, before the friend list refresh finishes.
            MessageBoxExtension.ShowTip("删除成功", 30, 1.5f);
        }
        else
        {
            MessageBoxExtension.ShowTip("删除失败", 30, 1.5f);
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        // Restores the native input only when editing was active as the panel was hidden.
        if (EditInputField.gameObject.active)
        {
            InputText.SetVisible(true);
        }
        if (AppVersionUpdate != null)
        {
            // Uses BaseModel.IsSelf on userId rather than isSelf to decide whether the version
            // update entry appears.
            var ownProfile = Singleton<BaseModel>.Instance.IsSelf(mData.userId);
            AppVersionUpdate.gameObject.SetActive(ownProfile);
        }
    }
    protected override void OnHide()
    {
        base.OnHide();
        // InputText is hidden whenever the panel hides; OnShow brings it back only while editing.
        InputText.SetVisible(false);
    }

    /// <summary>
    /// Drops the references to the serialized components.
    /// </summary>
    protected override void ClearUIComponents()
    {
        IconBg = null;
        Avatar = null;
        NickName = null;
        IDText = null;
        AddToBlackSection = null;
        AddToBlackText = null;
        ReportSection = null;
        AboutUsSection = null;
        VersionText = null;
        ServiceSection = null;
        BottomButton = null;
        BottomText = null;
        AddToBlackToggle = null;
        EditButton = null;
        SaveButton = null;
        EditInputField = null;
        BlackListSection = null;
        QRCodeSection = null;

    }
}
