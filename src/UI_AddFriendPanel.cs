/*
 * Panel that sends a friend request to the user in mData, or a phone invitation when that user is
 * an invitable contact. OnShow prefills a greeting in both the plain and mobile input fields.
 * Sending shows a waiting box, and the matching callback hides it and shows a tip. The
 * friend-request callback goes back after two seconds whatever the result; the invite callback
 * goes back only on success.
 */
using System;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_AddFriendPanel : UIPanel
{
    public const string NAME = "UI_AddFriendPanel";
    [SerializeField] public Button SendBtn;
    [SerializeField] public InputField AddMsg;

    public Mopsicus.Plugins.MobileInputField InputText;

    private UI_AddFriendPanelData mPrivateData;

    protected override void InitUI(IUIData uiData = null)
    {
        // If no data or the wrong data type is passed, this falls back to an empty data object;
        // the mData setter also stores it as the base mUIData.
        this.mData = uiData as UI_AddFriendPanelData ?? new UI_AddFriendPanelData();
        this.SendBtn.onClick.AddListener(new UnityAction(this.OnSendBtnClick));
    }

    protected override void OnUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            base.OnBackBtnClick();
        }
    }

    private void OnSendBtnClick()
    {
        // A target with id 0 that is still CanInvite gets a phone invite instead of a request by
        // id.
        if (IsContactsInvitation())
        {
            MessageBoxExtension.ShowWaiting(this, false);
            ContactsInvitation();
            return;
        }

        MessageBoxExtension.ShowWaiting(this, false);
        JsonData data1 = new JsonData()
        {
            ["optUserId"] = Singleton<BaseModel>.Instance.userId,
            ["optedUserId"] = this.mData.userVo.id,
            ["type"] = 2
        };
        // Sender nickname, head image and uid are the user's own, but desc comes from the target's
        // record; nulls become empty strings.
        JsonData data2 = new JsonData()
        {
            ["nickName"] =
                (Singleton<BaseModel>.Instance.nickName ?? ""),
            ["headUrl"] =
                (Singleton<BaseModel>.Instance.selfInfo.user.figure.headBodyImg ?? "")
        };
        data2["desc"] = (this.mData.userVo.desc ?? "");
        data2["uid"] = Singleton<BaseModel>.Instance.userId;
        // The length check sums serialized inner JSON, typed message, key name and 6, e.g. 150 +
        // 20 + 12 + 6 = 188. The total is rejected only above the limit. On rejection, the waiting
        // box is hidden here because no request goes out.
        var length1 = data2.ToJson().Length;
        var length2 = AddMsg.text.Length;
        if (length1 + length2 + "validMessage".Length + 6
            > ConstData.AddFriendTextLimitMaxByteLength) //非ascii算6个字符
        {
            MessageBoxExtension.HideWaiting(this);
            MessageBoxExtension.ShowTip("验证消息过长~", 30, 1.5f);
            return;
        }

        data2["validMessage"] = AddMsg.text;
        data1["msgContent"] = data2;

        string _data = IMHttpMsgFactory.OperateUserMsg(data1);
        Singleton<FriendModel>.Instance.OptFriends(_data, new Action<int>(this.OptFriendCallback));
    }

    protected override void InitHeader()
    {
        UIAdapter.UpdateHeader(this.PanelCfg, new UnityAction(this.OnBackBtnClick), new UnityAction(this.OnMoreBtnClick));
        UIAdapter.AlignY2Head(this.SendBtn.rectTransform());
    }

    protected override void OnBackBtnClick()
    {
        UIAdapter.BackToPage(this.GetBackPageData());
    }

    /// <summary>
    /// Code 0 sets the target's friendStatus to 2, 20001 gives the already-friends tip, and any
    /// other code gives a failure tip.
    /// </summary>
    private void OptFriendCallback(int code)
    {
        MessageBoxExtension.HideWaiting(this);
        var tips = string.Empty;
        if (code == 0)
        {
            this.mData.userVo.friendStatus = 2;
            tips = "已发送";
        }
        else if (code == 20001)
        {
            tips = "你已经是好友了";
        }
        else
        {
            tips = "申请失败\r\n请联系管理员";
        }

        MessageBoxExtension.ShowTip(tips, 30, 1.5f);

        this.Delay(2f, this.OnBackBtnClick);
    }

    protected override void OnShow()
    {
        base.OnShow();
        // An empty nickname gets a fixed fallback greeting, which is then mirrored into the mobile
        // input field.
        if (string.IsNullOrEmpty(Singleton<BaseModel>.Instance.nickName))
            this.AddMsg.text = "我是 空名字";
        else
            this.AddMsg.text = "我是" + Singleton<BaseModel>.Instance.nickName;
        this.InputText.Text = this.AddMsg.text;
        this.InputText.SetVisible(true);
    }

    protected override void OnHide()
    {
        base.OnHide();
        // Clears and hides the mobile input field so it does not stay on screen after the panel
        // hides.
        this.InputText.Text = "";
        this.InputText.SetVisible(false);
    }

    protected override void OnResume(IUIData uiData = null)
    {
        base.OnResume(uiData);
        UI_AddFriendPanelData addFriendPanelData = uiData as UI_AddFriendPanelData;
        if (addFriendPanelData == null)
            return;
        this.mData = addFriendPanelData;
    }

    /// <summary>
    /// 是否是联系人邀请
    /// 一个标记，UserID和inviteStatus一起标记了邀请的状态
    /// </summary>
    /// <returns></returns>
    private bool IsContactsInvitation()
    {
        if (this.mData.userVo.id != 0 || this.mData.userVo.inviteStatus != InviteStatus.CanInvite)
            return false;
        return true;
    }

    private void ContactsInvitation()
    {
        // Spaces are stripped from the phone number. On failure, only a tip shows and the panel
        // stays open.
        Singleton<FriendModel>.Instance.InviteNewUser(this.mData.userVo.phoneNumber.Replace(" ", ""),
            (Action<bool>) (x =>
            {
                MessageBoxExtension.HideWaiting(this);
                if (x)
                {
                    this.mData.userVo.inviteStatus = InviteStatus.Invited;
                    MessageBoxExtension.ShowTip("已发送", 30, 1.5f);
                    Singleton<FriendModel>.Instance.UpdatePhoneList(this.mData.userVo);
                    this.Delay(2f, this.OnBackBtnClick);
                }
                else
                {
                    MessageBoxExtension.ShowTip("发送失败", 30, 1.5f);
                }
            }));
    }

    protected override void ClearUIComponents()
    {
        this.SendBtn = (Button) null;
        this.AddMsg = (InputField) null;
    }

    /// <summary>
    /// The getter lazily creates the data, so mData is never null when read.
    /// </summary>
    public UI_AddFriendPanelData mData
    {
        get
        {
            return this.mPrivateData ?? (this.mPrivateData = new UI_AddFriendPanelData());
        }
        set
        {
            this.mUIData = (IUIData) value;
            this.mPrivateData = value;
        }
    }
}
