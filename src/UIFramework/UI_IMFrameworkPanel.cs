/*
 * InitUI builds the hall's two pages under Content and hides both; ShowPage then decides which one
 * is visible from mData.defaultPage. mCurrentPage records the page on screen, and ShowPage returns
 * early when asked for that page again. For this reason OnShow, the friend-fetch callback and
 * Avatar2Guide1 reset it to None first to force a redraw. The unread badge is refreshed on show
 * and on the two MsgMgr events hooked in RegisterUIEvent and unhooked in OnClose. mData writes
 * through to the base mUIData, so the base Close and PageData save the same object that tracks the
 * selected page.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 大厅（主界面）。底部两个页签：大厅（UI_HomeHallElement）和消息（UI_ChatFriendsElement，
/// 里面再分聊天列表 / 好友列表两页）。右上角 QRBtn 弹出菜单（搜索好友 / 扫一扫 / 我的二维码），
/// AvatarBtn 进入自己的形象页。
/// 打开即算大厅初始化完成（BaseModel.hasInitHome，NotificationCenter 等它）；
/// 入场动画（Avatar2Hall / Avatar2HallSimple）通过 Avatar2Guide1 / Avatar2Guide2 通知进度，
/// 没有动画时由打开者直接调 OnShowAnimationComplete。
/// </summary>
public class UI_IMFrameworkPanel : UIPanel
{
    /// <summary>
    /// The panel's name, the same kind of key this panel passes to UIAdapter.JumpToPage for other
    /// panels.
    /// </summary>
    public const string NAME = "UI_IMFrameworkPanel";

    #region UI

    /// <summary>
    /// 各页签内容的父节点
    /// </summary>
    [SerializeField] public RectTransform Content;

    /// <summary>
    /// 底部页签：大厅
    /// </summary>
    [SerializeField] public Toggle HallToggle;

    /// <summary>
    /// 底部页签：消息（聊天 + 好友）
    /// </summary>
    [SerializeField] public Toggle ChatToggle;

    /// <summary>
    /// 消息页签上的未读数
    /// </summary>
    [SerializeField] public RectTransform UnreadSign;

    /// <summary>
    /// Shows the unread count, which UpdateUnreadNumber caps as "99+".
    /// </summary>
    [SerializeField] public Text UnreadText;

    /// <summary>
    /// 消息页签上的新好友红点
    /// </summary>
    [SerializeField] public RectTransform FriendSign;

    /// <summary>
    /// 右上角弹出菜单按钮
    /// </summary>
    [SerializeField] public Button QRBtn;

    /// <summary>
    /// 我的形象
    /// </summary>
    [SerializeField] public Button AvatarBtn;

    #endregion

    /// <summary>
    /// Created in InitUI and kept for the panel's lifetime; OnHide null-checks it because Close can
    /// reach OnHide before InitUI has run.
    /// </summary>
    private UI_HomeHallElement mHallElement;

    private UI_ChatFriendsElement mChatFriendsElement;

    /// <summary>
    /// None means nothing is drawn yet; ShowPage treats this value as what is currently displayed.
    /// </summary>
    private UI_IMFrameworkPanelData.IM_FW_Page mCurrentPage = UI_IMFrameworkPanelData.IM_FW_Page.None;

    #region UIPanel

    protected override void InitUI(IUIData uiData = null)
    {
        // Falls back to default data when uiData is null or of another type, so mData is never
        // null after InitUI.
        mData = uiData as UI_IMFrameworkPanelData ?? new UI_IMFrameworkPanelData();

        mHallElement = UI_HomeHallElement.Create();
        mHallElement.transform.SetParent(Content, false);
        // Both pages start hidden; ShowPage chooses the visible one later.
        mHallElement.Hide();

        // This panel is handed to the message element when it is created.
        mChatFriendsElement = UI_ChatFriendsElement.Create(this);
        mChatFriendsElement.transform.SetParent(Content, false);
        mChatFriendsElement.Hide();
        // 消息页签的好友和感兴趣的人从服务器取（登录时只有本地缓存）
        Singleton<FriendModel>.Instance.UpdFriendsList(null);
        // 取回感兴趣的人时消息页已开着：重新显示它（ShowPage 重画感兴趣的人）
        Singleton<FriendModel>.Instance.InterestUserList(code =>
        {
            // Redraws only when the message page is already visible; the callback's code is not
            // consulted.
            if (mChatFriendsElement.gameObject.activeSelf)
            {
                // Reset so that ShowPage redraws the same page instead of returning early.
                mCurrentPage = UI_IMFrameworkPanelData.IM_FW_Page.None;
                ShowPage(mData.defaultPage);
            }
        });
    }

    protected override void RegisterUIEvent()
    {
        // The toggle listeners react only when a toggle turns on; see OnHallToggleChanged and
        // OnChatToggleChanged.
        HallToggle.onValueChanged.AddListener(OnHallToggleChanged);
        ChatToggle.onValueChanged.AddListener(OnChatToggleChanged);
        QRBtn.onClick.AddListener(OnQRBtnClick);
        AvatarBtn.onClick.AddListener(OnAvatarBtnClick);

        // Both events end in the same badge refresh, because the badge shows either the unread
        // messages or the new-friend dot.
        MsgMgr.AddListener(UIEventID.ImUpdateUnreadMessageNumber, OnUpdateUnreadNumber);
        MsgMgr.AddListener(UIEventID.NewFriendMsg, OnUpdateUnreadNumber);
    }

    protected override void OnShow()
    {
        // The base OnShow redraws the header before the page is chosen.
        base.OnShow();
        // 页签状态以数据为准（好友页切换聊天/好友时会改 defaultPage）
        mCurrentPage = UI_IMFrameworkPanelData.IM_FW_Page.None;
        // defaultPage may have changed while the panel was covered, so the page is rebuilt from
        // the data and not from mCurrentPage.
        ShowPage(mData.defaultPage);
        UpdateUnreadNumber();
        UnityCallOtherPlatform.HideNavigation(true);
        // 大厅已经打开（登出时 UI_LoginPanel 置回 false），记下这个用户到过大厅
        Singleton<BaseModel>.Instance.hasInitHome = true;
        Singleton<HomeHallModel>.Instance.ArrivedHall();
    }

    /// <summary>
    /// 被别的页面盖住时停掉大厅页（横幅轮播）；再显示时 OnShow 重新打开当前页
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();
        // Only the hall element is hidden here; the message element keeps its state until ShowPage
        // switches pages.
        if (mHallElement != null)
        {
            mHallElement.Hide();
        }
    }

    protected override void OnResume(IUIData uiData = null)
    {
        // Null or foreign data is ignored and the current mData is kept.
        var data = uiData as UI_IMFrameworkPanelData;
        if (data == null)
        {
            return;
        }
        mData = data;
        // 从自己的形象页返回：形象页已经滑走，大厅直接可用
        if (data.animType == HallAnimationType.Avatar)
        {
            data.animType = HallAnimationType.None;
            // Finishes the entry at once, which enables input and runs the notice chain.
            OnShowAnimationComplete();
        }
    }

    protected override void OnUpdate()
    {
    }

    /// <summary>
    /// 大厅是最底层的界面：消息页先回到大厅页，大厅页把应用退到后台
    /// </summary>
    protected override void OnBackBtnClick()
    {
        // Any page other than Hall, None included, switches to Hall first; only a back press while
        // on Hall quits. For example, from Chat the first press goes to Hall and the second press
        // quits.
        if (mCurrentPage != UI_IMFrameworkPanelData.IM_FW_Page.Hall)
        {
            mData.defaultPage = UI_IMFrameworkPanelData.IM_FW_Page.Hall;
            ShowPage(UI_IMFrameworkPanelData.IM_FW_Page.Hall);
            return;
        }
        AppUtils.QuitApp();
    }

    protected override void OnClose()
    {
        // Removes exactly the two handlers added in RegisterUIEvent, so MsgMgr stops calling into
        // this panel after Close.
        MsgMgr.RemoveListener(UIEventID.ImUpdateUnreadMessageNumber, OnUpdateUnreadNumber);
        MsgMgr.RemoveListener(UIEventID.NewFriendMsg, OnUpdateUnreadNumber);
    }

    protected override void ClearUIComponents()
    {
        // Runs from the base OnDestroy and drops the serialized component references.
        Content = null;
        HallToggle = null;
        ChatToggle = null;
        UnreadSign = null;
        UnreadText = null;
        FriendSign = null;
        QRBtn = null;
        AvatarBtn = null;
    }

    #endregion

    #region 页签

    /// <summary>
    /// 切到某一页；None 按大厅处理
    /// </summary>
    public void ShowPage(UI_IMFrameworkPanelData.IM_FW_Page page)
    {
        if (page == UI_IMFrameworkPanelData.IM_FW_Page.None)
        {
            // None and Hall both end on the hall page, so an unset defaultPage shows the hall.
            page = UI_IMFrameworkPanelData.IM_FW_Page.Hall;
        }
        // The comparison comes after the None mapping, so asking for None while on Hall is also a
        // no-op.
        if (page == mCurrentPage)
        {
            return;
        }
        mCurrentPage = page;
        // Keeps the data in step so that a later OnShow or a saved page restores this same page.
        mData.defaultPage = page;

        bool isHall = page == UI_IMFrameworkPanelData.IM_FW_Page.Hall;
        // 先改页签再切内容，页签回调看到的已是当前页，不会重复切换
        HallToggle.isOn = isHall;
        // Setting isOn can fire the toggle callbacks synchronously; by then mCurrentPage is
        // updated, so they do nothing more.
        ChatToggle.isOn = !isHall;
        if (isHall)
        {
            mChatFriendsElement.Hide();
            mHallElement.Show();
        }
        else
        {
            mHallElement.Hide();
            // UI_ChatFriendsElement.Show: 1 聊天列表，2 好友列表
            mChatFriendsElement.Show((int)page);
            // OnShow follows Show so the element's own refresh runs after its page index is set.
            mChatFriendsElement.OnShow();
            // 感兴趣的人元素只在 Init 时画（那时还没取回）：显示时按取回的列表重画，行在显示中才找得到所在页面
            mChatFriendsElement.gameObject.SendMessage("InterestListPanel", null);
        }
    }

    private void OnHallToggleChanged(bool isOn)
    {
        // A toggle turning off is only the side effect of the other toggle turning on, so it is
        // ignored.
        if (isOn)
        {
            ShowPage(UI_IMFrameworkPanelData.IM_FW_Page.Hall);
        }
    }

    private void OnChatToggleChanged(bool isOn)
    {
        // Only a switch away from Hall opens Chat; when a message page such as Friends is current,
        // the event is ignored and that page stays.
        if (isOn && mCurrentPage == UI_IMFrameworkPanelData.IM_FW_Page.Hall)
        {
            ShowPage(UI_IMFrameworkPanelData.IM_FW_Page.Chat);
        }
    }

    private void OnUpdateUnreadNumber(EventMessage message)
    {
        UpdateUnreadNumber();
    }

    /// <summary>
    /// 消息页签角标：未读消息数（超过 99 显示 99+），没有未读时显示新好友红点
    /// </summary>
    private void UpdateUnreadNumber()
    {
        // With no logged-in user yet, the badge is left untouched.
        if (Singleton<BaseModel>.Instance.selfInfo == null || Singleton<BaseModel>.Instance.selfInfo.user == null)
        {
            return;
        }
        int unreadCount = Singleton<IMCacheModel>.Instance.UnreadMessageSum();
        UnreadSign.gameObject.SetActive(unreadCount > 0);
        // The text is set even when the sign is hidden; e.g. 150 shows "99+", 7 shows "7", and 0
        // hides the sign.
        UnreadText.text = unreadCount > 99 ? "99+" : unreadCount.ToString();
        // The new-friend dot appears only when there are no unread messages, so the two never show
        // together.
        FriendSign.gameObject.SetActive(unreadCount <= 0 && Singleton<FriendModel>.Instance.NewFriendSign);
    }

    #endregion

    #region 按钮

    private void OnQRBtnClick()
    {
        // A new menu is created on every click, parented to this panel and moved last so it draws
        // above the pages.
        UI_HomePopMenuElement menu = UI_HomePopMenuElement.Create();
        menu.transform.SetParent(transform, false);
        menu.transform.SetAsLastSibling();
        menu.PopMenuAction = OnPopMenuClick;
    }

    private void OnPopMenuClick(UI_HomePopMenuElement.PopMenuType type)
    {
        switch (type)
        {
            case UI_HomePopMenuElement.PopMenuType.SearchFriend:
                UIAdapter.JumpToPage("UI_SearchUserPanel");
                break;
            case UI_HomePopMenuElement.PopMenuType.ScanQRCode:
                UIAdapter.JumpToPage(UI_WebCamPanel.NAME);
                break;
            case UI_HomePopMenuElement.PopMenuType.MyQRCode:
                // The QR page data is built from the logged-in user's profile.
                var user = Singleton<BaseModel>.Instance.selfInfo.user;
                UIAdapter.JumpToPage(UI_QRCodePanel.NAME, true, new UI_QRCodePanelData
                {
                    imId = user.imId,
                    userId = Singleton<BaseModel>.Instance.userId,
                    nickName = user.nickName,
                    planetNo = user.planetNo,
                    headBodyImg = user.figure == null ? null : user.figure.headBodyImg
                });
                break;
        }
    }

    /// <summary>
    /// 进入自己的形象页，返回时滑回大厅
    /// </summary>
    private void OnAvatarBtnClick()
    {
        UIAdapter.JumpToPage(UI_AvatarInfoPanel.NAME, true, new UI_AvatarInfoPanelData
        {
            userId = Singleton<BaseModel>.Instance.userId,
            backAction = AvatarBackAction.AnimationToHall
        });
    }

    #endregion

    #region 入场动画

    /// <summary>
    /// 入场动画第一步：形象回到原位，大厅内容出现（此时被动画的截图盖着）
    /// </summary>
    public void Avatar2Guide1()
    {
        // The panel is now visible but still ignores clicks; input opens only in
        // OnShowAnimationComplete.
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = false;
        // Reset so ShowPage redraws the stored page even if it equals the current one.
        mCurrentPage = UI_IMFrameworkPanelData.IM_FW_Page.None;
        ShowPage(mData.defaultPage);
    }

    /// <summary>
    /// 入场动画结束
    /// </summary>
    public void Avatar2Guide2()
    {
        OnShowAnimationComplete();
    }

    /// <summary>
    /// 入场动画结束（没有动画时打开者直接调用）：大厅可以操作
    /// </summary>
    public void OnShowAnimationComplete()
    {
        canvasGroup.alpha = 1;
        // Input is enabled here, at the end of the entry sequence.
        canvasGroup.blocksRaycasts = true;
        mData.animType = HallAnimationType.None;
        // Marks the hall animation as finished for the rest of the app.
        Singleton<BaseModel>.Instance.IsFinishedHallAnimator = true;
        // 大厅可以操作后跑一次升级链：强制升级弹出升级框
        MonoSingleton<NotificationCenter>.Instance.HandleNotice();
    }

    #endregion

    #region 参数区

    public UI_IMFrameworkPanelData mData
    {
        // The getter creates default data lazily but does not copy it to mUIData, so the base
        // class sees it only after the setter runs.
        get { return mPrivateData ?? (mPrivateData = new UI_IMFrameworkPanelData()); }
        set
        {
            // Writing both fields keeps the base class's copy the same object as this panel's.
            mUIData = value;
            mPrivateData = value;
        }
    }

    private UI_IMFrameworkPanelData mPrivateData = null;

    #endregion
}
