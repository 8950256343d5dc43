using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// List cell for one conversation entry: shows name, avatar, last message, time and unread badge,
/// and opens or deletes the chat.
/// </summary>
public class UI_ChatListElement : InfinityScrollCellView
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_ChatListElement";
    public Sprite[] defaultHalfImage;

    [SerializeField]
    public Sprite[] bgData;

    [SerializeField]
    public Button deleteButton;

    [SerializeField]
    public Image bg;

    [SerializeField]
    public Image Avatar;

    [SerializeField]
    public Image Mask;

    [SerializeField]
    public Image RealAvatar;

    [SerializeField]
    public Image ChatTextContent;

    [SerializeField]
    public Image ChatVoiceContent;

    [SerializeField]
    public Text NickName;

    [SerializeField]
    public Text TimeText;

    [SerializeField]
    public Text ChatLueText;

    [SerializeField]
    public Text VoiceLengthText;

    [SerializeField]
    public Text MsgCountText;

    [SerializeField]
    public Image MsgPanel;

    private ChatData data;

    private const float UPDATE_TIME = 1f;

    private UserVO userInfo;


    public enum ChatListBg
    {
        Up,
        Normal,
        Down,
    }

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(this.GoChatPanel);
        deleteButton.onClick.AddListener(this.DeleteChat);
    }

    public void Reload(ChatData _data, int index, int count)
    {
        this.UpdateData(_data);
        UpdateMsgCount();
    }

    /// <summary>
    /// Runs action once userInfo is known, fetching it by imId first if it is neither cached here
    /// nor in FriendModel; on fetch failure the action never runs.
    /// </summary>
    private void ProcessAction(Action action)
    {
        if (null == this.userInfo)
        {
            // Important-notice entries take their imId from the notification, all others from the
            // chat's otherId.
            string imId = data.CurType == ChatType.ImportantNotice ? (data.notification.imId.ToString()) : data.CurBaseInfo.otherId;
            if (null == imId)
            {
                Debug.LogFormat("imId is null!");
                return;
            }
           
            userInfo = Singleton<FriendModel>.Instance.GetUserDataByImid(imId);
            if (null == userInfo)
            {
                Singleton<FriendModel>.Instance.FetchUserInfo(imId, success =>
                {
                    if (success)
                    {
                        userInfo = Singleton<FriendModel>.Instance.GetUserDataByImid(imId);
                        action();
                    }
                    else
                    {
                        Debug.LogFormat("load user info failed!");
                    }
                });
            }
            else
            {
                action();
            }
        }
        else
        {
            action();
        }
    }

    /// <summary>
    /// Cell click: important notices and say-hi chats open their own panels; a normal chat needs
    /// userInfo, which ProcessAction may still be fetching.
    /// </summary>
    private void GoChatPanel()
    {   
        if (data.CurType == ChatType.ImportantNotice)
        {
            UIAdapter.JumpToPage("UI_ImportantNoticePanel");
        }
        else if (data.IsSayHiChat())
        {
            //用户打开了SayHiChat，那么该聊天窗口的所有未读聊天清零
            Singleton<FriendModel>.Instance.ClearSayHiUnreadChatNumber();
           
            UIAdapter.JumpToPage("UI_SayHiChatPanel");
            MsgMgr.SendMessage(UIEventID.ImUpdateUnreadMessageNumber); 
        }
        else
        {
            if (userInfo != null)
            {
                var panelData = new UI_IMChatPanelData { imid = userInfo.imId };
                UIAdapter.JumpToPage("UI_IMChatPanel", true, panelData);
            }
            else
            {
                MessageBoxExtension.ShowTip("用户数据丢失");
                Debug.LogError("ChatListElement，服务器没有返回正确的用户数据");
            }
        }
    }
    private void DeleteChat()
    {
        var data = new UI_AppCommonDialogData()
        {
            CancelTextString = "取消",
            SureTextString = "删除",
            ContentTextString = "删除后，聊天记录会被清空",
            ShowCancel = true
        };

        var appCommonDialog = UIAdapter.GetUI<UI_AppCommonDialog>(data);
        AlertExtension.Dialog(appCommonDialog);
        // Confirm handler reads this.data, not the dialog data declared above, which hides the
        // field inside this method.
        appCommonDialog.didTapYES = () =>
        {
            if (this.data.CurType == ChatType.ImportantNotice)
            {
                Singleton<IMCacheModel>.Instance.RemoveAllImportantNotifications();
                MsgMgr.SendMessage(UIEventID.ImRemoveImportantNoticeChat);
            }
            else if (this.data.IsSayHiChat())
            {
                Singleton<FriendModel>.Instance.RemoveAllSayHiChat();
                MsgMgr.SendMessage(UIEventID.ImRemoveOneChat, this.data.CurBaseInfo.otherId);
            }
            else
            {
                MsgMgr.SendMessage(UIEventID.ImRemoveOneChat, this.data.CurBaseInfo.otherId);
            }

            // Sent for every chat type after the removal, followed by the unread-number update
            // once the dialog is destroyed.
            MsgMgr.SendMessage(UIEventID.ImUpdateSayHiChatList);

            GameObject.Destroy(appCommonDialog.gameObject);
            MsgMgr.SendMessage(UIEventID.ImUpdateUnreadMessageNumber);

        };
        appCommonDialog.didTapCancel = () =>  GameObject.Destroy(appCommonDialog.gameObject);

    }
  
    /// <summary>
    /// Rebinds the cell to new chat data; cells are recycled, so text, time updates and badge are
    /// all rewritten here.
    /// </summary>
    private void UpdateData(ChatData cData)
    {
        bg.transform.localPosition = Vector3.zero;
        this.data = cData;

        // May finish later via the fetch callback; InitShowUI then checks the imId still matches,
        // so a recycled cell is not overwritten by a stale result.
        this.ProcessAction(InitShowUI);

        // Cancels any earlier repeat before starting a new one, so time updates never stack on a
        // reused cell.
        CancelInvoke("UpdateTime");
        InvokeRepeating("UpdateTime", 0f, 1f);
        UpdateMsgCount();
        if (this.data.CurType == ChatType.ImportantNotice || this.data.IsSayHiChat())
        {
            // Notice and say-hi rows are drawn right away here as well; the say-hi branch of
            // InitShowUI still returns early until userInfo is loaded.
            InitShowUI();

        }
        else
        {
            // Placeholder subtitle until the user info arrives and InitShowUI fills the name and
            // avatar.
            ChatLueText.text = this.data.SubTitle(null);
        }
        if (this.gameObject.activeInHierarchy)
        {
            this.RefreshLayout(this.ChatLueText.transform);
        }
    }

    private void InitShowUI()
    {
        if (this.data.CurType == ChatType.ImportantNotice)
        {
            this.NickName.text = "重要通知";
            this.ChatLueText.text = this.data.SubTitle(this.userInfo);
            this.Avatar.sprite = defaultHalfImage[4];



            this.Mask.gameObject.SetActive(false);
            return;
        }

        // Drops the call when userInfo belongs to another conversation, as can happen after the
        // cell is reused.
        if (this.userInfo == null || this.data.CurBaseInfo.otherId != this.userInfo.imId)
            return;

        if (this.data.IsSayHiChat())
        {
            this.NickName.text = "收到招呼";
            // IsSayHiChat is already true in this branch, so the greeting text is always used.
            this.ChatLueText.text = this.data.IsSayHiChat() ? this.userInfo.nickName + "跟你打了个招呼" : this.data.SubTitle(null);
            this.Avatar.sprite = defaultHalfImage[2];
            this.Mask.gameObject.SetActive(false);
            return;
        }

        this.NickName.text = userInfo.nickName;
        this.Avatar.sprite = defaultHalfImage[3];
        this.Avatar.color = Singleton<FriendModel>.Instance.GetChatListBgColor(userInfo.imId);

        this.Mask.gameObject.SetActive(true);


        // defaultHalfImage indices used here: 0 boy, 1 other genders, 2 say-hi, 3 avatar base, 4
        // important notice.
        Sprite spr = userInfo.gender == GenderType.Boy ? defaultHalfImage[0] : defaultHalfImage[1];

        this.SetAvatarMaskShader(spr);

        // With no head URL, the figure is fetched first; its headBodyImg becomes headUrl before
        // the image load.
        if (string.IsNullOrEmpty(this.userInfo.headUrl))
        {
            this.GetFigure(false, () =>
            {
                 ImageManagerExtension.Load(this,ImageUtils.CropQiNiuImageUrl(this.userInfo.headUrl,
                     ImageUtils.CropImagePage.Header), (url) =>
                 {
                    RealAvatar.sprite = url.ToSprite();
                     SetAvatarMaskShader(RealAvatar.sprite);
                 });

            });
        }
        else
        {
           ImageManagerExtension.Load(this,ImageUtils.CropQiNiuImageUrl(this.userInfo.headUrl,
                   ImageUtils.CropImagePage.Header), (url) =>
            {
                 RealAvatar.sprite = url.ToSprite();
                  SetAvatarMaskShader(RealAvatar.sprite);
            });
        }
       

    }

    /// <summary>
    /// On success copies figure.headBodyImg into userInfo.headUrl and runs cb; a nonzero code or an
    /// empty figure only logs a warning and cb is not run.
    /// </summary>
    private void GetFigure(bool isGame, Action cb)
    {
        Singleton<FriendModel>.Instance.FetchUserFigure(this.userInfo.id, isGame,(int code) =>
        {
            if (code == 0)
            {

                // userInfo may be cleared by Reset while the request is pending.
                if (this.userInfo == null) return;

                if (this.userInfo.figure != null && !string.IsNullOrEmpty(this.userInfo.figure.headBodyImg))
                {
                    this.userInfo.headUrl = this.userInfo.figure.headBodyImg;
                    cb?.InvokeSafe();
                }
                 else
                {
                    Debug.LogWarning("没有形象数据 ： " + this.userInfo.id);
                }
            }
            else
            {
                Debug.LogWarning("~~~~~~~~~~~~~~~~获取形象数据失败~~~~~~~~~~~~~~~~~~~~ ： " + this.userInfo.id);
            }
        });
    }




    /// <summary>
    /// Restarts the once-per-second time refresh that OnDisable stopped while the cell was hidden.
    /// </summary>
    private void OnEnable()
    {
        this.RefreshLayout(this.ChatLueText.transform);
        this.CancelInvoke("UpdateTime");
        this.InvokeRepeating("UpdateTime", 0f, 1f);
    }

    private void OnDisable()
    {
        this.CancelInvoke("UpdateTime");
    }

    /// <summary>
    /// bgData must hold at least three sprites, in Up, Normal, Down order.
    /// </summary>
    public void Background(ChatListBg chatBg)
    {
        switch (chatBg)
        {
            case ChatListBg.Up:
                this.bg.sprite = this.bgData[0];
                break;
            case ChatListBg.Normal:
                this.bg.sprite = bgData[1];
                break;
            case ChatListBg.Down:
                this.bg.sprite = bgData[2];
                break;
        }
    }

    private void SetAvatarMaskShader(Sprite tempSprite)
    {
    }


    /// <summary>
    /// Called by name through InvokeRepeating; renaming it breaks the time refresh silently.
    /// </summary>
    public void UpdateTime()
    {
        if (data == null)
            return;
        TimeText.text = AppUtils.ParseDataTime(this.data.CurStartTime);
    }

    /// <summary>
    /// Badge text: 0 hides the panel, 1..99 shows the number, above 99 shows "99+" (e.g. 150 gives
    /// "99+").
    /// </summary>
    public void UpdateMsgCount()
    {
        int count = 0;

        if (this.data.CurType == ChatType.ImportantNotice)
        {
            count = Singleton<IMCacheModel>.Instance.FetchImportNotificationUnreadCount();
        }
        else
        {
            count = this.data.IsSayHiChat() ? Singleton<FriendModel>.Instance.SayHiUnreadChatNumber() : Singleton<IMCacheModel>.Instance.NewMsgNumber(this.data.CurBaseInfo.otherId);
        }

        var countStr = count.ToString();
        if (count == 0)
        {
            countStr = "";
        }
        else if (count > 99)
        {
            countStr = "99+";
        }

        MsgCountText.text = countStr;
        MsgPanel.gameObject.SetActive(countStr != "");
    }

    /// <summary>
    /// Clears cached userInfo so a recycled cell refetches for its next conversation.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        userInfo = null;
    }
}
