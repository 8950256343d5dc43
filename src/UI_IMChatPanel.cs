/*
 * Runs a one-to-one chat screen between the local user and one other user. OnShow resolves that
 * user through FriendModel, by imid when known and otherwise by uid. LoadUserInfoComplete then
 * subscribes to MsgMgr events and loads a first page of up to 20 messages into LoopChatLogic. It
 * also fills the header, the friend banner and the unread badge. IMChange events edit
 * LoopChatLogic's shown list in place, matching items by Uuid, and then redraw it. While an avatar
 * action animation or a save/share dialog is active, those events are queued in
 * TmpAniPlayingMsgList and replayed later by AniEndCheckTmpMsg. The bottom bar switches between
 * text and hold-to-talk modes and opens gift, game and action drawers; every send path first asks
 * FriendModel.CanChat. OnHide unsubscribes and drops mData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Avatar;
using Mopsicus.Plugins;
using System;
using LitJson;

public class UI_IMChatPanel : UIPanel
{
    public const string NAME = "UI_IMChatPanel";

    /// <summary>
    /// Its bottom offset (offsetMin.y) is the value raised and lowered when the keyboard or a
    /// drawer opens; _offsetY records its resting value in InitUI.
    /// </summary>
    [SerializeField] public RectTransform ScrollView;

    /// <summary>
    /// Owns the shown message list; this panel reads and edits GetShowChatList() directly, then
    /// calls SetShowData to redraw it.
    /// </summary>
    [SerializeField] public LoopChatLogic LoopChatLogic;

    [SerializeField] public RectTransform Top;

    [SerializeField] public Image BottomBg;

    /// <summary>
    /// The input bar; its world position is captured into BottonPos one frame after InitUI and
    /// treated as its resting place.
    /// </summary>
    [SerializeField] public RectTransform Bottom;

    [SerializeField] public RawImage AnimationRImgBg;

    [SerializeField] public Button NewMessageBtn;

    [SerializeField] public Button GitfBtn;

    [SerializeField] public Button GameBtn;

    [SerializeField] public Button VoiceBtn;

    [SerializeField] public Button SpeakBtn;

    [SerializeField] public Button ChatBtn;

    [SerializeField] public InputField InputField;

    [SerializeField] public Toggle SoloAnimationBtn;

    [SerializeField] public Toggle DoubleAnimationBtn;

    [SerializeField] public Toggle AddBtn;

    /// <summary>
    /// Marker for the raised position that the bottom bar and the action drawer jump to when an
    /// action toggle opens a drawer.
    /// </summary>
    [SerializeField] public RectTransform UpPos;

    [SerializeField] public GameObject AddFriendPanel;

    [SerializeField] public GameObject AgreeFriendPanel;

    [SerializeField] public Button shieldBtn;

    [SerializeField] public Button addFriendBtn;

    [SerializeField] public Button agreeFriendBtn;

    /// <summary>
    /// Shown while an action animation plays; its anchored y follows the scroll view's bottom
    /// offset so it stays above the bar.
    /// </summary>
    [SerializeField] public RawImage AnimationRImg;

    [SerializeField] public Image AnimationMaskBg;

    [SerializeField] public RawImage AnimationAvatar;

    /// <summary>
    /// Image that flies from a chat item to the screen origin when playback starts, and back to the
    /// item when it ends.
    /// </summary>
    [SerializeField] public RawImage AnimationEndFly;

    [SerializeField] public Animator AnimationEndFlySingle;

    [SerializeField] public Animator AnimationEndFlyDouble;

    [SerializeField] public Button SendBtn;

    [SerializeField] public Text NewMessageText;

    [SerializeField] public Text UnreadText;

    [SerializeField] public Text Placeholder;

    [SerializeField] public Text BannedText;

    [SerializeField] public GameObject BannedImage;

    [SerializeField] public Image AniFlyIcon;

    /// <summary>
    /// Single1/Single2 and Double1/Double2 are frame pairs that ReadyPlayAnim swaps to make the
    /// single or double action icon blink.
    /// </summary>
    [SerializeField] public GameObject Single1;

    [SerializeField] public GameObject Single2;

    [SerializeField] public GameObject Double1;

    [SerializeField] public GameObject Double2;

    /// <summary>
    /// Native input overlay; it is hidden whenever a drawer or dialog covers the bar and shown
    /// again afterwards, and it is destroyed when the user is banned.
    /// </summary>
    public MobileInputField InputText;

    /// <summary>
    /// Completion callback for the fade in StartPlayAnim: it hides the fly image, restores full
    /// alpha so its next Show is opaque, and drops the texture.
    /// </summary>
    void duo()
    {
        AnimationEndFly.Hide();
        AnimationEndFly.ColorAlpha(1);
        AnimationEndFly.texture = null;
    }

    /// <summary>
    /// Backing field for mData; the getter never returns null, because it lazily stores a new empty
    /// UI_IMChatPanelData when this field is null.
    /// </summary>
    private UI_IMChatPanelData mPrivateData = null;
    /// <summary>
    /// The setter also writes the base class's mUIData, so both references point to the same
    /// object; OnHide assigns null here, and the next read yields a fresh empty object.
    /// </summary>
    public UI_IMChatPanelData mData
    {
        get
        {
            return mPrivateData ?? (mPrivateData = new UI_IMChatPanelData());
        }
        set
        {
            this.mUIData = value;
            mPrivateData = value;
        }
    }
    /// <summary>
    /// Tracks which action drawer is open. None means closed; HideAnimationElement and
    /// WaitToOpenOption only move the scroll view when they cross the None boundary.
    /// </summary>
    public UIModelState curUIModelState = UIModelState.None;

    /// <summary>
    /// 存储打开页面获取第一页的数据
    /// </summary>
    public List<ChatItemInfo> FirstPageChatDataList = new List<ChatItemInfo>();

    /// <summary>
    /// Created on the first gift click and reused afterwards through Show/Hide; ClearUIEvent
    /// deletes it.
    /// </summary>
    public UI_IMGiftElement GifrElement = null;

    public UI_IMGameElement GameElemetn = null;

    public UI_IMAnimationParentElement AnimationElement = null;

    public UI_IMVoiceCancelElement VoiceCancelElement = null;

    /// <summary>
    /// Seconds handed to TimeC as the recording limit; when the countdown ends, SpeakCountDownOver
    /// releases the speak button.
    /// </summary>
    public int VoiceMaxLength = 60; // 语音最大长度(S)

    public int CurShowIntervalTime = 300;// 和上条消息间隔超过此时间(S)后显示新的时间分割线

    /// <summary>
    /// State of the hold-to-talk gesture: press sets ClickDown, sliding off sets ClickExit, sliding
    /// back sets ClickDown again, and release sends (ClickDown) or cancels (ClickExit) before
    /// returning to None.
    /// </summary>
    public VoiceState CurVoiceState = VoiceState.None;

    /// <summary>
    /// Recording indicator loaded on the first press and kept for reuse; ClearUIEvent destroys it.
    /// </summary>
    public GameObject SendObj = null;

    public TimeControler TimeC;

    /// <summary>
    /// Unread count for this conversation when the page loaded, shown on the new-message button;
    /// HideNewMsgBtn zeroes it, and IMChange adjusts it while the button is visible.
    /// </summary>
    public int NewMsgNum = 0;

    public bool IsAvatarEnter = false;

    public bool IsPlaying = false;

    /// <summary>
    /// While true, IMChange queues incoming events instead of applying them; AniEndCheckTmpMsg
    /// clears it and flushes the queue.
    /// </summary>
    public bool IsAnimationPlaying = false;

    public bool IsShowNewMsgBtn = false;

    public bool IsFirstEnter = false;

    public bool IsStopping = false; // 是否正在抢断

    /// <summary>
    /// Resting world position of Bottom; OnUpdate treats a higher y as "bar raised by a drawer",
    /// and HideAnimationElement snaps back to it.
    /// </summary>
    public Vector3 BottonPos;

    /// <summary>
    /// Parent of the unread badge; SetUIContent re-parents it under the shared header, and OnHide
    /// moves it back under this panel and hides it.
    /// </summary>
    Transform unReadParent;

    Avatar.NrAssetBundleService _assetBundleService;

    NorrovelAdaptMobileKeyBoard _norrovelAdapt;

    /// <summary>
    /// Resting bottom offset of the scroll view, restored whenever the keyboard or a drawer closes.
    /// </summary>
    float _offsetY;

    /// <summary>
    /// Scroll bottom offset while an action drawer is open: UpPos y plus the resting offset, e.g.
    /// UpPos at 400 and _offsetY 120 give 520.
    /// </summary>
    float _animTargetY;

    CommonHeader headLogic;

    bool KeyboardIsShow;

    /// <summary>
    /// Set once BottonPos has been captured; until then HideAnimationElement does not move Bottom,
    /// since BottonPos would still be the zero vector.
    /// </summary>
    bool IsGetHeight;

    /// <summary>
    /// IMChange events received while IsAnimationPlaying is true, replayed by AniEndCheckTmpMsg.
    /// </summary>
    List<EventMessage> TmpAniPlayingMsgList = new List<EventMessage>();

    /// <summary>
    /// Index in the shown list of the item whose animation is playing, or -1 when none;
    /// CheckIMCahtPlayState and AniEndToReset branch on it.
    /// </summary>
    public float dataIndex = -1f;

    /// <summary>
    /// One-time setup: it captures layout values before anything moves them, wires the buttons and
    /// toggles, adds the keyboard adapter and a TimeControler, and then waits a frame for the bar's
    /// resting position.
    /// </summary>
    protected override void InitUI(IUIData uiData = null)
    {
        // Must be read before any ScrollViewMoveAnimation or ChangeScrollViewHeight call, because
        // every later move returns to this value.
        _offsetY = ScrollView.offsetMin.y;
        _animTargetY = UpPos.anchoredPosition.y + _offsetY;
        mData = uiData as UI_IMChatPanelData ?? new UI_IMChatPanelData();
        VoiceBtn.onClick.AddListener(OnVoiceBtnClick);
        shieldBtn.onClick.AddListener(OnShieldBtnClick);
        addFriendBtn.onClick.AddListener(OnAddFriendClick);
        agreeFriendBtn.onClick.AddListener(OnAgreeFriendClick);
        NewMessageBtn.onClick.AddListener(OnNewMessageBtnClick);
        // The speak button uses raw pointer down/enter/exit/up rather than a click, so that
        // holding records and sliding off then releasing cancels.
        EventTriggerListener.Get(SpeakBtn.gameObject).onDown = OnSpeakPointerDown;
        EventTriggerListener.Get(SpeakBtn.gameObject).onEnter = OnSpeakEnter;
        EventTriggerListener.Get(SpeakBtn.gameObject).onExit = OnSpeakPointerExit;
        EventTriggerListener.Get(SpeakBtn.gameObject).onUp = OnSpeakPointerUp;
        ChatBtn.onClick.AddListener(delegate
        {
            OnChatBtnClick();
        });
        EventTriggerListener.Get(SoloAnimationBtn.gameObject).onClick = OnSoloAnimationBtnClick;
        EventTriggerListener.Get(DoubleAnimationBtn.gameObject).onClick = OnDoubleAnimationBtnClick;
        EventTriggerListener.Get(AddBtn.gameObject).onClick = OnAddBtnClick;
        SendBtn.onClick.AddListener(SendTextMsg);
        // The adapter is given the input field and the bar background.
        _norrovelAdapt = NorrovelAdaptMobileKeyBoard.CreateAndAddComponent(gameObject, InputField, BottomBg.gameObject);
        // Moves the bar last among its siblings so it renders above the scroll view.
        Bottom.SetAsLastSibling();
        AnimationRImg.Hide();
        unReadParent = UnreadText.transform.parent;


        // Adds a timer component only when none was assigned, so voice countdowns have a driver.
        if (TimeC == null)
        {
            TimeC = gameObject.AddComponent<TimeControler>();
        }

        PanelCfg.Title = "";
        InitHeader();
        AppUtils.SetPortrait();
        Screen.fullScreen = true;
        StartCoroutine(WaitGetHeight());
    }

    /// <summary>
    /// Waits one frame so the layout has positioned Bottom before its world position and height are
    /// read.
    /// </summary>
    IEnumerator WaitGetHeight()
    {
        yield return null;
        BottonPos = Bottom.position;
        // Places the playback image just above the bar, using the bar's height as the y offset.
        AnimationRImg.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, Bottom.GetHeight());
        IsGetHeight = true;
    }
    /// <summary>
    /// Called only from LoadUserInfoComplete, after UserInfo is known, because handlers such as
    /// IMChange dereference mData.UserInfo; each listener here has a matching removal in
    /// ClearUIEvent.
    /// </summary>
    void AddUIEvent()
    {
        MsgMgr.AddListener(UIEventID.IMChange, IMChange);
        MsgMgr.AddListener(UIEventID.IMAnimSaveClick, IMAnimSaveClick);
        MsgMgr.AddListener(UIEventID.IMAnimShareClick, IMAnimShareClick);
        MsgMgr.AddListener(UIEventID.FriendDataChanged, FriendDataChanged);
        MsgMgr.AddListener(UIEventID.NewFriendMsg, FriendDataChanged);
        MsgMgr.AddListener(UIEventID.LogOut, LogOut);
        MsgMgr.AddListener(UIEventID.CheckIMCahtPlayState, CheckIMCahtPlayState);
        MsgMgr.AddListener(UIEventID.AvatarIMCapture, AvatarIMCapture);
        MsgMgr.AddListener(UIEventID.StopPlayVoice, StopPlayVoice);
        MsgMgr.AddListener(UIEventID.AddMessage, AddMessage);
        MsgMgr.AddListener(UIEventID.IMChatSnedSucceed, IMChatSnedSucceed);
        MsgMgr.AddListener(UIEventID.IMChatSendFailed, IMChatSendFailed);
        MsgMgr.AddListener(UIEventID.StartPlayAnim, StartPlayAnim);
        MsgMgr.AddListener(UIEventID.PlayAnimationOver, PlayAnimationOver);
        MsgMgr.AddListener(UIEventID.CHAT_KEYBOARD_SHOW, ShowKeyboardChangeScrollViewHeight);
        MobileInput.OnShowKeyboard += OnShowKeyboard;
    }

    /// <summary>
    /// Runs from OnHide; besides unsubscribing, it tears down the gift and game drawers, destroys
    /// the recording indicator, and stops voice and chat gift playback.
    /// </summary>
    void ClearUIEvent()
    {
        MsgMgr.RemoveListener(UIEventID.IMChange, IMChange);
        MsgMgr.RemoveListener(UIEventID.IMAnimSaveClick, IMAnimSaveClick);
        MsgMgr.RemoveListener(UIEventID.IMAnimShareClick, IMAnimShareClick);
        MsgMgr.RemoveListener(UIEventID.FriendDataChanged, FriendDataChanged);
        MsgMgr.RemoveListener(UIEventID.NewFriendMsg, FriendDataChanged);
        MsgMgr.RemoveListener(UIEventID.LogOut, LogOut);
        MsgMgr.RemoveListener(UIEventID.CheckIMCahtPlayState, CheckIMCahtPlayState);
        MsgMgr.RemoveListener(UIEventID.AvatarIMCapture, AvatarIMCapture);
        MsgMgr.RemoveListener(UIEventID.StopPlayVoice, StopPlayVoice);
        MsgMgr.RemoveListener(UIEventID.AddMessage, AddMessage);
        MsgMgr.RemoveListener(UIEventID.IMChatSnedSucceed, IMChatSnedSucceed);
        MsgMgr.RemoveListener(UIEventID.IMChatSendFailed, IMChatSendFailed);
        MsgMgr.RemoveListener(UIEventID.StartPlayAnim, StartPlayAnim);
        MsgMgr.RemoveListener(UIEventID.PlayAnimationOver, PlayAnimationOver);
        MsgMgr.RemoveListener(UIEventID.CHAT_KEYBOARD_SHOW, ShowKeyboardChangeScrollViewHeight);

        if (GifrElement)
        {
            GifrElement.DeleteIMGiftElement();
        }
        if (GameElemetn)
        {
            GameElemetn.DeleteIMGameElement();
        }
        UnityEngine.GameObject.Destroy(SendObj);
        MonoSingleton<VoiceLogic>.Instance.StopPlayVoice();      // 页面销毁时停止播放语音
        MonoSingleton<PlayGiftLogic>.Instance.DestroyGift();     // 页面销毁时停止播放聊天礼物
        MobileInput.OnShowKeyboard -= OnShowKeyboard;
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
    }

    /// <summary>
    /// Resets the list and hides the friend banner until UpdatePopPage decides what to show, makes
    /// all avatars leave, reports a show statistic, shows the waiting indicator and starts the user
    /// lookup; the rest continues in LoadUserInfoComplete.
    /// </summary>
    protected override void OnShow()
    {
        HideNewMsgBtn();
        LoopChatLogic.Reset();
        LoopChatLogic.scroller.ReloadData();

        AddFriendPanel.transform.parent.gameObject.SetActive(false);

        Avatar.AvCharacterCompany.Instance.AllLeave();

        MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_SHOW, "chat", "chatShow", Singleton<BaseModel>.Instance.Self.id.ToString(), "", GetType().ToString()));
        this.ShowWaiting(false);

        // Fills a missing imid from any UserInfo passed in, so the lookup below can use the IM id.
        if (string.IsNullOrEmpty(mData.imid) && mData.UserInfo != null)
        {
            mData.imid = mData.UserInfo.imId;
        }
        // With no imid, the fetch uses uid and the result is looked up by uid.
        if (string.IsNullOrEmpty(mData.imid))
        {
            // imid為空则说明非聊天列表进入，向服务器获取用户信息
            Singleton<FriendModel>.Instance.FetchUserInfo(mData.uid, LoadUserInfoComplete);
        }
        else
        {
            // The same key is used again in LoadUserInfoComplete to read the fetched user back.
            Singleton<FriendModel>.Instance.FetchUserInfo(mData.imid, LoadUserInfoComplete);
        }
    }

    /// <summary>
    /// On success it reads the user back by the key used for the fetch. A null result, like a
    /// failed fetch, shows a tip, hides the waiting indicator and leaves the page. Otherwise it
    /// subscribes, takes imid and uid from the loaded user, pre-downloads that user's assets,
    /// rebuilds the list and fetches the figure. SetUIContent runs only when the figure fetch
    /// returns code 0.
    /// </summary>
    void LoadUserInfoComplete(bool success)
    {
        if (success)
        {
            mData.UserInfo = string.IsNullOrEmpty(mData.imid) ? Singleton<FriendModel>.Instance.GetUserDataById(mData.uid) : Singleton<FriendModel>.Instance.GetUserDataByImid(mData.imid);
            if (mData.UserInfo == null)
            {
                MessageBoxExtension.ShowTip("获取用户数据失败");
                this.HideWaiting();
                OnBackBtnClick();
                return;
            }
            // Subscribing happens here rather than in OnShow, because the handlers need
            // mData.UserInfo to be set.
            AddUIEvent();
            // Both ids are overwritten from the loaded record, so later calls use a consistent
            // pair whichever one the page was opened with.
            mData.imid = mData.UserInfo.imId;
            mData.uid = mData.UserInfo.id;
            Singleton<FigureDownloadService>.Instance.PreDown(mData.UserInfo.id);
            Reset();
            Singleton<FriendModel>.Instance.FetchUserFigure(mData.uid, false, (code) =>
            {
                this.HideWaiting();
                if (code == 0)
                {
                    if (mData.UserInfo.figure == null)
                    {
                        Debug.LogWarning("没有形象数据 ： " + mData.uid);
                    }
                    // A missing figure only logs a warning; the UI is still filled.
                    SetUIContent();
                }
                else
                {
                    Debug.LogWarning("~~~~~~~~~~~~~~~~获取形象数据失败~~~~~~~~~~~~~~~~~~~~ ： " + mData.uid);
                }
            });
        }
        else
        {
            MessageBoxExtension.ShowTip("获取用户数据失败");
            this.HideWaiting();
            OnBackBtnClick();
            Debug.LogFormat("load user info failed!");
        }
    }

    /// <summary>
    /// Refreshes the friend banner and the new-message text, and moves the unread badge under the
    /// first CommonHeader found at a fixed offset. It also updates the badge, resets this
    /// conversation's message counter and brings the panel to the front. IMChange calls it again
    /// after changing NewMsgNum.
    /// </summary>
    void SetUIContent()
    {
        UpdatePopPage();

        // The count is capped for display: 1200 shows as 999+, while 5 shows as 5.
        NewMessageText.text = NewMsgNum > 999 ? "999+条未读消息" : NewMsgNum.ToString() + "条未读消息";
        headLogic = GameObject.FindObjectOfType<CommonHeader>();
        unReadParent.SetParent(headLogic.transform);
        unReadParent.rectTransform().anchoredPosition = new Vector3(90f, 28f, 0);
        InitUnreadNumber();

        Singleton<IMCacheModel>.Instance.ResetMsgCounter(mData.UserInfo.imId);
        transform.rectTransform().SetAsLastSibling();

        // Banned users keep the native input hidden.
        if (!Singleton<UserModelCtrl>.Instance.IsBanned())
        {
            InputText.SetVisible(true);
        }
        PanelCfg.Title = mData.UserInfo.nickName;
        InitHeader();
        Singleton<FigureDownloadService>.Instance.PreDown(mData.UserInfo.id);
    }

    /// <summary>
    /// Unsubscribes first so no event touches the page while it is torn down. It then stops a
    /// pending AniEndToReset, restores the badge and the scroll offset, and clears mData and
    /// dataIndex. It also clears the animation flag and re-enables scrolling on the list.
    /// </summary>
    protected override void OnHide()
    {
        ClearUIEvent();
        if (AnimationElement)
        {
            AnimationElement.HideAnimPreviewElement();
        }
        if (AniOvertoClearCoroutine != null)
        {
            StopCoroutine(AniOvertoClearCoroutine);
            AniOvertoClearCoroutine = null;
        }
        base.OnHide();
        unReadParent.SetParent(transform);
        unReadParent.gameObject.SetActive(false);
        AnimationRImg.Hide();
        ChangeScrollViewHeight(_offsetY);

        Avatar.AvCharacterCompany.Instance.AllLeave();

        IsPlaying = false;
        // Because the mData getter never yields null, the UserInfo check is the one that skips a
        // page whose user never loaded.
        if (mData != null && mData.UserInfo != null)
        {
            Singleton<IMCacheModel>.Instance.ResetMsgCounter(mData.UserInfo.imId);
            Singleton<FigureDownloadService>.Instance.StopPreDown(mData.UserInfo.id);
        }

        if (!Singleton<UserModelCtrl>.Instance.IsBanned())
        {
            InputText.SetVisible(false);
        }
        mData = null;
        dataIndex = -1;
        IsAnimationPlaying = false;
        LoopChatLogic.scroller.GetComponent<ScrollRect>().enabled = true;
        this.HideNewMsgBtn();
    }

    /// <summary>
    /// When resumed with new chat data, it swaps mData, closes any action drawer and clears the
    /// title; the message list is not reloaded here.
    /// </summary>
    protected override void OnResume(IUIData uiData = null)
    {
        base.OnResume(uiData);

        AppUtils.SetPortrait();
        Screen.fullScreen = true;

        if (uiData is UI_IMChatPanelData)
        {
            mData = uiData as UI_IMChatPanelData ?? new UI_IMChatPanelData();
            this.HideAnimationElement();
            PanelCfg.Title = "";
            InitHeader();
        }
    }

    /// <summary>
    /// Tap-to-dismiss: it only acts while the keyboard is up or the bar is raised above its rest
    /// position, and not while an animation preview is open. The loop looks at the first touch
    /// only, because of the break.
    /// </summary>
    protected override void OnUpdate()
    {
        if(Input.touchCount > 0)
        {
            if (KeyboardIsShow || Bottom.transform.position.y > BottonPos.y)
            {
                // 隐藏键盘和动作菜单
                if (UIAdapter.Instance.UIRoot.GetComponentInChildren<UI_IMAnimationPreviewElement>() == null)
                {
                    for (int i = 0; i < Input.touches.Length; i++)
                    {
                        // Touch positions are flipped to a top-left origin to match the rect
                        // returned by GetScreenRectFromRectTransform; point is shifted 300 px left
                        // so touches up to 300 px right of the field also count as inside.
                        Vector2 point = new Vector2(Input.touches[i].position.x - 300, Screen.height - Input.touches[i].position.y);
                        Vector2 point1 = new Vector2((Input.touches[i].position.x), Screen.height - Input.touches[i].position.y);
                        Rect rect = MobileInputField.GetScreenRectFromRectTransform(InputField.GetComponent<RectTransform>());
                        // With the send button hidden, any touch outside the field dismisses the
                        // keyboard. With it shown, a touch also passes if it lies within 300 px to
                        // the right; e.g. field x 100–560 and touch at 700 gives point x 400,
                        // inside, so nothing is hidden.
                        if (!rect.Contains(point1) && !SendBtn.IsActive() ||
                            ((!rect.Contains(point1) && !rect.Contains(point)) && SendBtn.IsActive()))
                        {
                            StartCoroutine(WaitToHide(true));
                        }

                        // A touch above the field's top edge while the keyboard is hidden closes
                        // the action drawer instead.
                        if (Screen.height - (Input.touches[i].position.y) < rect.y && !KeyboardIsShow)
                        {
                            StartCoroutine(WaitToHide(false));
                        }
                        break;
                    }
                }

            }
        }
    }

    /// <summary>
    /// Delays 0.1 s before acting. True hides the native keyboard only if it is still shown, and
    /// false closes the action drawer.
    /// </summary>
    IEnumerator WaitToHide(bool intputHide)
    {
        yield return new WaitForSeconds(0.1f);
        Debug.Log("监听到点击" + intputHide);
        if (intputHide && KeyboardIsShow)
        {
            InputText.Hide();
        }
        else if (!intputHide)
        {
            HideAnimationElement();
        }
    }

    /// <summary>
    /// Chooses the top banner. Friends get none and a zero top inset. Otherwise the agree panel
    /// appears when a pending new-friend message has state 2, and the add-friend panel appears in
    /// every other case. The scroll view's top inset equals the height of the panel shown. It
    /// passes itself as the callback given to IsFriend.
    /// </summary>
    void UpdatePopPage()
    {
        if (this.mData == null || this.mData.UserInfo == null) return;

        if (Singleton<FriendModel>.Instance.IsFriend(this.mData.UserInfo.imId, UpdatePopPage))
        {
            AddFriendPanel.transform.parent.gameObject.SetActive(false);
            ScrollView.SetTop(0);
            return;
        }

        var agree = false;
        var newFMg = Singleton<IMCacheModel>.Instance.GetNewFriendMsg(this.mData.UserInfo.imId);
        if (newFMg != null && newFMg.state == 2)
        {
            agree = true;
        }
        AgreeFriendPanel.gameObject.SetActive(agree);
        AddFriendPanel.gameObject.SetActive(!agree);
        AddFriendPanel.transform.parent.gameObject.SetActive(true);
        if (agree)
        {
            ScrollView.SetTop(AgreeFriendPanel.GetComponent<RectTransform>().sizeDelta.y);
        }
        else
        {
            ScrollView.SetTop(AddFriendPanel.GetComponent<RectTransform>().sizeDelta.y);
        }
    }

    /// <summary>
    /// Builds the chat settings page data from the loaded user; it expects UserInfo to be set.
    /// </summary>
    protected override IUIData GetMorePageData()
    {
        return new UI_IMChatSettingPanelData()
        {
            data = mData.UserInfo,
            imId = mData.UserInfo.imId,
            userId = mData.UserInfo.id,
            nickName = mData.UserInfo.nickName,
            planetNo = mData.UserInfo.planetNo
        };
    }

    /// <summary>
    /// Treats the app going to background as releasing the speak button, so a recording in progress
    /// is sent or cancelled according to CurVoiceState, and the countdown stops.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            OnSpeakPointerUp();
        }
    }

    private void LogOut(EventMessage msg)
    {

    }

    /// <summary>
    /// Clears the play flags and flushes queued events, but only when no item is marked as playing
    /// and the playback image is not active.
    /// </summary>
    private void CheckIMCahtPlayState(EventMessage msg)
    {
        IsPlaying = false;
        if (dataIndex == -1 && AnimationRImg != null && !AnimationRImg.isActiveAndEnabled)
        {
            IsAnimationPlaying = false;
            AniEndCheckTmpMsg();
        }
    }

    /// <summary>
    /// Restarts AniEndToReset. Coroutines cannot start on an inactive object, so it is only started
    /// while the panel is alive and active.
    /// </summary>
    void PlayAnimationOver(EventMessage msg)
    {
        if (AniOvertoClearCoroutine != null)
        {
            StopCoroutine(AniOvertoClearCoroutine);
        }
        if (this != null && isActiveAndEnabled)
        {
            AniOvertoClearCoroutine = StartCoroutine(AniEndToReset());
        }
    }

    /// <summary>
    /// After 1.5 s, if an item was marked playing, it hides the playback without an item, which
    /// scrolls back or re-enables scrolling. A further 5 s later it clears IsAnimationPlaying if
    /// that is still set.
    /// </summary>
    IEnumerator AniEndToReset()
    {
        yield return new WaitForSeconds(1.5f);
        if (dataIndex != -1)
        {
            IsAnimationPlaying = false;
            IsShowAnimation(false);
        }
        yield return new WaitForSeconds(5f);
        if (IsAnimationPlaying)
        {
            IsAnimationPlaying = false;
        }
    }

    public void FriendDataChanged(EventMessage msg)
    {
        UpdatePopPage();
    }

    /// <summary>
    /// Expects the message Uuid, a captured image path and a Texture2D in Params. It stores the
    /// path on the first shown animation message with that Uuid, persists the message and shows the
    /// texture on the fly image.
    /// </summary>
    void AvatarIMCapture(EventMessage msg)
    {
        if (msg.Params.Length >= 2)
        {
            var uuid = (string)msg.Params[0];
            for (int i = 0; i < LoopChatLogic.GetShowChatList().Count; i++)
            {
                var tmpCD = LoopChatLogic.GetShowChatList()[i].CurChatData;
                if (tmpCD.CurBaseInfo.Uuid == uuid)
                {
                    (tmpCD.CurBaseInfo as ModelAnimationInfo).ImgPath = (string)msg.Params[1];
                    Singleton<IMCacheModel>.Instance.RewriteFriendMsg(tmpCD);
                    AnimationEndFly.texture = (Texture2D)msg.Params[2];
                    break;
                }
            }
        }
    }

    /// <summary>
    /// The first parameter is a voice file path; the playing flag is cleared on the first shown
    /// voice item with that path.
    /// </summary>
    void StopPlayVoice(EventMessage msg)
    {
        for (int i = 0; i < LoopChatLogic.GetShowChatList().Count; i++)
        {
            var tmpCD = LoopChatLogic.GetShowChatList()[i].CurChatData;
            if (tmpCD.CurType == ChatType.Voice && (string)msg.Params[0] == (tmpCD.CurBaseInfo as VoiceInfo).CurPath)
            {
                LoopChatLogic.GetShowChatList()[i].IsPlaying = false;
                break;
            }
        }
    }

    /// <summary>
    /// Refreshes the header badge for any new message, but only once a user is loaded.
    /// </summary>
    void AddMessage(EventMessage msg)
    {
        if (mData != null && mData.UserInfo != null)
        {
            InitUnreadNumber();
        }
    }

    /// <summary>
    /// Success and failure share one path: the event's ChatData carries the new SendState, which is
    /// copied onto the shown item with the same Uuid.
    /// </summary>
    void IMChatSnedSucceed(EventMessage msg)
    {
        ChangeChatState((ChatData)msg.Params[0]);
    }

    void IMChatSendFailed(EventMessage msg)
    {
        ChangeChatState((ChatData)msg.Params[0]);
    }

    /// <summary>
    /// Stops the blinking icon, resets its frames and fades the fly image out over 0.2 s, after
    /// which duo resets it.
    /// </summary>
    void StartPlayAnim(EventMessage msg)
    {
        if (AnimationEndFly != null)
        {
            ActiveAnimCoroutine(false);
            AnimationEndFly.DOFade(0f, 0.2f).OnComplete(duo);
        }
    }

    void OnAddFriendClick()
    {
        UIAdapter.JumpToPage("UI_AddFriendPanel", true, new UI_AddFriendPanelData
        {
            userVo = this.mData.UserInfo
        }, false);
    }

    /// <summary>
    /// Sends a friend operation of type 3 from the local user to this user; the answer arrives in
    /// OptFriendCallback.
    /// </summary>
    void OnAgreeFriendClick()
    {
        this.ShowWaiting(false);
        var dataStr = IMHttpMsgFactory.OperateUserMsg(new JsonData
        {
            ["optUserId"] = Singleton<BaseModel>.Instance.userId,
            ["optedUserId"] = this.mData.UserInfo.id,
            ["type"] = 3,
            ["msgContent"] = "",
            ["validMessage"] = ""
        });
        Singleton<FriendModel>.Instance.OptFriends(dataStr, OptFriendCallback);
    }

    /// <summary>
    /// On code 0 the pending new-friend message, if cached, is set to state 3 and marked read, and
    /// the friend list is refreshed for this IM id; any other code shows a tip.
    /// </summary>
    void OptFriendCallback(int code)
    {
        this.HideWaiting();
        if (code == 0)
        {
            var msg = Singleton<IMCacheModel>.Instance.GetNewFriendMsg(this.mData.UserInfo.imId);
            if (msg != null)
            {
                msg.state = 3;
                msg.IsReaded = true;
                Singleton<IMCacheModel>.Instance.UpdNewFriendState(msg);
            }
            Singleton<FriendModel>.Instance.UpdateFriendListAndState(this.mData.UserInfo.imId);
        }
        else
        {
            MessageBoxExtension.ShowTip("添加失败");
        }
    }

    // 点击底部的新消息
    void OnNewMessageBtnClick()
    {
        // Scrolls to the first unread message using the count, and only then zeroes it via
        // HideNewMsgBtn.
        LoopChatLogic.JumpToUnRead(NewMsgNum);
        HideNewMsgBtn();
    }

    // 点击礼物按钮
    public void OnGitfBtnClick()
    {
        if (Singleton<UserModelCtrl>.Instance.IsBanned())
        {
            return;
        }

        HideAnimationElement();
        if (!GifrElement)
        {
            GifrElement = UI_IMGiftElement.Create(transform.parent, mData.UserInfo, () =>
            {
                MsgMgr.SendMessage(UIEventID.StopPlayAnimation);
                Avatar.AvCharacterCompany.Instance.AllActive(false);
            });
            GifrElement.Bottom.sizeDelta = new Vector2(GifrElement.Bottom.sizeDelta.x, 0);
            GiftMoveAnimation(0, GifrElement.CurHeight, 0.1f);
            ScrollViewMoveAnimation(_offsetY, GifrElement.CurMoveHeight, 0.1f);
        }
        else if (!GifrElement.gameObject.activeSelf)
        {
            GifrElement.Show();
            GifrElement.Bottom.sizeDelta = new Vector2(GifrElement.Bottom.sizeDelta.x, 0);
            GiftMoveAnimation(0, GifrElement.CurHeight, 0.1f);
            ScrollViewMoveAnimation(_offsetY, GifrElement.CurMoveHeight, 0.1f);
        }
        InputText.SetVisible(false);
    }

    /// <summary>
    /// Reverses OnGitfBtnClick: the drawer shrinks to 0 and is hidden when the tween ends, the
    /// scroll view returns to its resting offset and the input reappears; GifrElement must already
    /// exist.
    /// </summary>
    public void OnHideGiftClick()
    {
        GiftMoveAnimation(GifrElement.CurHeight, 0, 0.1f, () =>
        {
            GifrElement.Hide();
        });
        ScrollViewMoveAnimation(GifrElement.CurMoveHeight, _offsetY, 0.1f);
        InputText.SetVisible(true);
    }

    /// <summary>
    /// Same flow as the gift drawer, applied to the game drawer's ScrollView height.
    /// </summary>
    public void OnGameBtnClick()
    {
        if (Singleton<UserModelCtrl>.Instance.IsBanned())
        {
            return;
        }

        HideAnimationElement();
        if (!GameElemetn)
        {
            GameElemetn = UI_IMGameElement.Create(transform.parent, mData.UserInfo, () =>
            {
                MsgMgr.SendMessage(UIEventID.StopPlayAnimation);
                Avatar.AvCharacterCompany.Instance.AllActive(false);
            });
            GameElemetn.ScrollView.sizeDelta = new Vector2(GameElemetn.ScrollView.sizeDelta.x, 0);
            GameMoveAnimation(0, GameElemetn.CurHeight, 0.1f);
            ScrollViewMoveAnimation(_offsetY, GameElemetn.CurMoveHeight, 0.1f);
        }
        else if (!GameElemetn.gameObject.activeSelf)
        {
            GameElemetn.Show();
            GameElemetn.ScrollView.sizeDelta = new Vector2(GameElemetn.ScrollView.sizeDelta.x, 0);
            GameMoveAnimation(0, GameElemetn.CurHeight, 0.1f);
            ScrollViewMoveAnimation(_offsetY, GameElemetn.CurMoveHeight, 0.1f);
        }
        InputText.SetVisible(false);
    }

    public void OnHideGameClick()
    {
        GameMoveAnimation(GameElemetn.CurHeight, 0, 0.1f, () =>
        {
            GameElemetn.Hide();
        });
        ScrollViewMoveAnimation(GameElemetn.CurMoveHeight, _offsetY, 0.1f);
        InputText.SetVisible(true);
    }

    // 点击语音切换按钮
    void OnVoiceBtnClick()
    {
        VoiceBtn.Hide();
        ChatBtn.Show();
        InputField.Show();

        if (InputField.text.Length > 0)
        {
            SoloAnimationBtn.gameObject.SetActive(false);
            DoubleAnimationBtn.gameObject.SetActive(false);
            AddBtn.gameObject.SetActive(false);
        }
        MsgMgr.SendMessage(UIEventID.StopPlayAnimation);
        Avatar.AvCharacterCompany.Instance.AllActive(false);
        StartCoroutine(ChangFocus());
    }

    IEnumerator ChangFocus()
    {
        yield return new WaitForSeconds(0.1f);
        InputText.SetFocus(true);
    }

    // 点击按住说话按钮
    void OnSpeakPointerDown()
    {
        LoopChatLogic.JumpToLast();
        if (!UnityCallOtherPlatform.hasRecordPermission())
        {
            UnityCallOtherPlatform.requestRecordPermission();
            return;
        }

        CurVoiceState = VoiceState.ClickDown;
        MonoSingleton<VoiceLogic>.Instance.StartVoice();
        if (SendObj == null)
        {
            SendObj = ResLoader.LoadAndCreat("Prefab/IM/VoiceSend", transform);
            SendObj.transform.LocalPosition(new Vector3(0, 0, -1));
            SendObj.transform.LocalScale(Vector3.one);
        }
        SpeakBtn.transform.GetChild(0).GetComponent<Text>().text = "  松开   取消";
        SendObj.Show();
        if (TimeC != null)
        {
            TimeC.InitTotalSecond(VoiceMaxLength, SpeakCountDown, SpeakCountDownOver);
        }
    }

    /// <summary>
    /// Sliding back onto the button during a recording restores the send indicator, hides the
    /// cancel hint and returns to ClickDown.
    /// </summary>
    void OnSpeakEnter()
    {
        if (!UnityCallOtherPlatform.hasRecordPermission())
        {
            UnityCallOtherPlatform.requestRecordPermission();
            return;
        }

        if (CurVoiceState == VoiceState.ClickDown || CurVoiceState == VoiceState.ClickExit)
        {
            if (SendObj != null)
            {
                SendObj.Show();
            }
            if (VoiceCancelElement != null)
            {
                VoiceCancelElement.Hide();
            }
            CurVoiceState = VoiceState.ClickDown;
        }
    }

    /// <summary>
    /// Sliding off during a recording switches to ClickExit, so releasing now cancels; the cancel
    /// element is created on first use and shown in its non-countdown state.
    /// </summary>
    void OnSpeakPointerExit()
    {
        if (!UnityCallOtherPlatform.hasRecordPermission())
        {
            UnityCallOtherPlatform.requestRecordPermission();
            return;
        }

        if (CurVoiceState == VoiceState.ClickDown)
        {
            CurVoiceState = VoiceState.ClickExit;
            if (SendObj != null)
            {
                SendObj.Hide();
            }
            if (VoiceCancelElement == null)
            {
                VoiceCancelElement = UI_IMVoiceCancelElement.Create(transform);
            }
            VoiceCancelElement.ChangeState(false);
        }
    }

    /// <summary>
    /// Shared by a real release, the countdown end and app pause. It stops the timer and hides both
    /// overlays. ClickExit cancels the recording, ClickDown stops and keeps it, and None does
    /// neither; then the label is reset.
    /// </summary>
    void OnSpeakPointerUp()
    {
        if (TimeC != null)
        {
            TimeC.StopCountDown();
        }
        if (SendObj != null)
        {
            SendObj.Hide();
        }
        if (VoiceCancelElement != null)
        {
            VoiceCancelElement.Hide();
        }
        if (CurVoiceState == VoiceState.ClickExit)
        {
            MonoSingleton<VoiceLogic>.Instance.CancelVoice();
        }
        else if (CurVoiceState == VoiceState.ClickDown)
        {
            MonoSingleton<VoiceLogic>.Instance.StopVoice();
        }
        CurVoiceState = VoiceState.None;
        SpeakBtn.transform.GetChild(0).GetComponent<Text>().text = "  按住   说话";
    }

    // 点击聊天输入按钮
    void OnChatBtnClick()
    {
        if (!UnityCallOtherPlatform.hasRecordPermission())
        {
            UnityCallOtherPlatform.requestRecordPermission();
        }
        VoiceBtn.Show();
        SoloAnimationBtn.gameObject.SetActive(true);
        DoubleAnimationBtn.gameObject.SetActive(true);
        AddBtn.gameObject.SetActive(true);
        SoloAnimationBtn.isOn = false;
        DoubleAnimationBtn.isOn = false;
        AddBtn.isOn = false;
        ChatBtn.Hide();
        InputField.Hide();
        HideAnimationElement();
    }

    // 点击单人动作按钮
    void OnSoloAnimationBtnClick()
    {
        SoloAnimationBtn.isOn = true;
        DoubleAnimationBtn.isOn = false;
        AddBtn.isOn = false;
        if (curUIModelState != UIModelState.One)
        {
            StartCoroutine(WaitToOpenOption(UIModelState.One));
        }
    }

    // 点击双人动作按钮
    void OnDoubleAnimationBtnClick()
    {
        SoloAnimationBtn.isOn = false;
        DoubleAnimationBtn.isOn = true;
        AddBtn.isOn = false;
        if (curUIModelState != UIModelState.Two)
        {
            StartCoroutine(WaitToOpenOption(UIModelState.Two));
        }
    }

    // 点击展开动作按钮
    void OnAddBtnClick()
    {
        SoloAnimationBtn.isOn = false;
        DoubleAnimationBtn.isOn = false;
        AddBtn.isOn = true;
        if (curUIModelState != UIModelState.Add)
        {
            StartCoroutine(WaitToOpenOption(UIModelState.Add));
        }
    }

    /// <summary>
    /// Waits 0.2 s when the keyboard is up, otherwise 0.25 s, then creates or re-shows the action
    /// element in the chosen state. It places the element and the bar at UpPos instantly, with 68
    /// units extra on devices flagged as iPhone X. The scroll view is only raised when coming from
    /// None, since switching between drawers keeps the same height. Last, it switches the bar to
    /// text mode.
    /// </summary>
    IEnumerator WaitToOpenOption(UIModelState state)
    {
        yield return new WaitForSeconds(KeyboardIsShow ? 0.2f : 0.25f);
        Debug.Log("操作面板" + state);
        if (AnimationElement)
        {
            AnimationElement.ShowElement(state);
        }
        else
        {
            AnimationElement = UI_IMAnimationParentElement.Create(transform, state);
        }

        if (Singleton<GameCfg>.Instance.IsIphoneXDevice)
        {
            AnimationElement.transform.DOLocalMoveY(UpPos.localPosition.y + 68, 0, true);
        }
        else
        {
            AnimationElement.transform.DOLocalMoveY(UpPos.localPosition.y, 0, true);
        }
        Bottom.DOMoveY(UpPos.position.y, 0);

        if (curUIModelState == UIModelState.None)
        {
            ScrollViewMoveAnimation(_offsetY, _animTargetY, 0);
        }
        curUIModelState = state;

        VoiceBtn.Hide();
        ChatBtn.Show();
        InputField.Show();
    }

    // 监听输入框文字改变
    public void OnInputChange()
    {
        if (!string.IsNullOrEmpty(InputField.text))
        {
            SendBtn.gameObject.SetActive(true);
            SoloAnimationBtn.gameObject.SetActive(false);
            DoubleAnimationBtn.gameObject.SetActive(false);
            AddBtn.gameObject.SetActive(false);
            InputField.GetComponent<RectTransform>().SetSizeWidth(460);
        }
        else
        {
            SendBtn.gameObject.SetActive(false);
            SoloAnimationBtn.gameObject.SetActive(true);
            DoubleAnimationBtn.gameObject.SetActive(true);
            AddBtn.gameObject.SetActive(true);
            InputField.GetComponent<RectTransform>().SetSizeWidth(300);
        }
    }

    public void SetInputVisible(bool isVisible)
    {
        InputText.SetVisible(isVisible);
    }

    /// <summary>
    /// Drops the serialized references when the base class clears components.
    /// </summary>
    protected override void ClearUIComponents()
    {
        ScrollView = null;
        LoopChatLogic = null;
        Top = null;
        BottomBg = null;
        Bottom = null;
        NewMessageBtn = null;
        GitfBtn = null;
        GameBtn = null;
        VoiceBtn = null;
        SpeakBtn = null;
        ChatBtn = null;
        InputField = null;
        SoloAnimationBtn = null;
        DoubleAnimationBtn = null;
        UpPos = null;
        AnimationRImg = null;
        NewMessageText = null;
        UnreadText = null;
    }

    //清理生成的chatelement，并清空数组，再用loopchatlogic初始化第一页数据
    void Reset()
    {
        // Puts the scroll view back at its resting bottom before the list is rebuilt.
        ScrollView.SetBottom(_offsetY);
        IsFirstEnter = true;
        IsPlaying = false;
        AnimationRImg.Hide();
        AnimationEndFly.Hide();
        AnimationAvatar.Hide();
        InitChatInfo();
        // Unread count for this conversation, taken before the list is drawn so the new-message
        // button can use it.
        NewMsgNum = Singleton<IMCacheModel>.Instance.NewMsgNumber(mData.UserInfo.imId);
        // The first page holds at most 20 items, so more unread messages than loaded items are
        // logged as an error.
        if (FirstPageChatDataList.Count < NewMsgNum)
        {
            Debug.LogError("未读消息数量小于消息总数");
        }
        // If the first unread position holds a time separator, the count is reduced by one. For
        // example, 20 items with 3 unread index item 17; if item 17 is a Time entry, NewMsgNum
        // becomes 2.
        if (FirstPageChatDataList.Count > 0 && NewMsgNum > 0 && FirstPageChatDataList.Count >= NewMsgNum &&
            FirstPageChatDataList[FirstPageChatDataList.Count - NewMsgNum].CurChatData.CurType == ChatType.Time)
        {
            NewMsgNum -= 1;
        }
        LoopChatLogic.Reset();
        LoopChatLogic.InitData(mData.UserInfo, FirstPageChatDataList, false, 0, false, 0);
        NewMessageBtn.gameObject.SetActive(NewMsgNum > 0 ? true : false);
        // Asks the server about game invitations still waiting, now that the list is filled.
        CheckGameRoomState();

        // The native input keeps the keyboard open after a send.
        InputText.isHideWhenSend = false;

        // Banned users get the banner with their status text, and the native input is destroyed
        // rather than hidden.
        if (Singleton<UserModelCtrl>.Instance.IsBanned())
        {
            BannedImage.Show();
            BannedText.text = Singleton<BaseModel>.Instance.selfInfo.user.statusDesc;
            InputText.DestroySelf();
        }
    }

    // 初始化新未读消息数量
    void InitUnreadNumber()
    {
        if (mData == null || mData.UserInfo == null)
        {
            Debug.LogError("当前用户为空");
            return;
        }

        int num = Singleton<IMCacheModel>.Instance.UnreadMessageSum() - (Singleton<FriendModel>.Instance.IsSayHiChat(mData.UserInfo.imId) ? 0 : Singleton<IMCacheModel>.Instance.NewMsgNumber(mData.UserInfo.imId));
        UnreadText.text = num > 99 ? "99+" : num.ToString();
        unReadParent.gameObject.SetActive(num > 0 ? true : false);
    }

    // 初始化聊天数据
    void InitChatInfo()
    {
        FirstPageChatDataList.Clear();
        List<ChatData> list = GetNewChatList();

        for (int i = 0; i < list.Count; i++)
        {
            var itemInfo = new ChatItemInfo(list[i]);
            FirstPageChatDataList.Add(itemInfo);
        }
    }

    /// <summary>
    /// First page: offset 0, 20 messages, for this user's IM id.
    /// </summary>
    List<ChatData> GetNewChatList()
    {
        return Singleton<SessionMessageModel>.Instance.GetPageMessageListWithFriendId(mData.UserInfo.imId,
            0, 20);
    }

    /// <summary>
    /// Native keyboard callback, ignored while an animation preview is open or the panel is
    /// inactive. Showing the keyboard closes the action drawer. Hiding it with no action toggle on
    /// scrolls to the newest message and restores the resting bottom, while an open drawer keeps
    /// its layout.
    /// </summary>
    void OnShowKeyboard(bool isShow, int height)
    {
        if (UIAdapter.Instance.UIRoot.GetComponentInChildren<UI_IMAnimationPreviewElement>() != null)
        {
            return;
        }
        if (!gameObject.activeSelf)
        {
            return;
        }
        KeyboardIsShow = isShow;

        if (isShow == true)
        {
            HideAnimationElement();
        }
        else
        {
            if (!SoloAnimationBtn.isOn && !DoubleAnimationBtn.isOn && !AddBtn.isOn)
            {
                LoopChatLogic.JumpToLast();
                ChangeScrollViewHeight(_offsetY);
            }
        }
    }

    /// <summary>
    /// The first parameter is the keyboard height as a float; the scroll bottom is set at once to
    /// rest plus height, e.g. 120 + 600 = 720.
    /// </summary>
    void ShowKeyboardChangeScrollViewHeight(EventMessage msg)
    {
        float height = (float)msg.Params[0];
        ScrollViewMoveAnimation(_offsetY, _offsetY + height, 0);
    }

    /// <summary>
    /// Moves the scroll view's bottom and the playback image together; any non-zero height also
    /// snaps the list to its bottom (normalized position 0).
    /// </summary>
    void ChangeScrollViewHeight(float height)
    {
        ScrollView.SetBottom(height);
        AnimationRImg.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, height);
        if (height != 0)
        {
            LoopChatLogic.scroller.GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
        }
    }

    void OnShieldBtnClick()
    {
        MessageBoxExtension.ShowTip("该版本暂不支持", 30, 1.5f);
    }

    public void HideNewMsgBtn()
    {
        NewMsgNum = 0;
        NewMessageBtn.Hide();
    }

    /// <summary>
    /// A no-op while the panel is inactive, since coroutines cannot start then. True restarts the
    /// blink at 0.1 s and false stops it. Both then reset the frames so frame 1 is shown and frame
    /// 2 hidden.
    /// </summary>
    void ActiveAnimCoroutine(bool active)
    {
        if (!isActiveAndEnabled)
        {
            return;
        }
        if (active)
        {
            if (AnimCoroutine != null)
            {
                StopCoroutine(AnimCoroutine);
            }
            AnimCoroutine = null;
            AnimCoroutine = StartCoroutine(ReadyPlayAnim(0.1f));
        }
        else
        {
            if (AnimCoroutine != null)
            {
                StopCoroutine(AnimCoroutine);
            }
            AnimCoroutine = null;
        }
        Single1.SetActive(true);
        Double1.SetActive(true);
        Single2.SetActive(false);
        Double2.SetActive(false);
    }

    /// <summary>
    /// Endless loop that swaps each frame pair every time seconds, only while that pair's parent is
    /// active; it ends only through StopCoroutine.
    /// </summary>
    IEnumerator ReadyPlayAnim(float time)
    {
        while (true)
        {
            if (Single1.transform.parent.gameObject.activeSelf)
            {
                Single1.SetActive(!Single1.activeSelf);
                Single2.SetActive(!Single1.activeSelf);
            }
            if (Double1.transform.parent.gameObject.activeSelf)
            {
                Double1.SetActive(!Double1.activeSelf);
                Double2.SetActive(!Double1.activeSelf);
            }
            yield return new WaitForSeconds(time);
        }
    }

    //列表点击播放动画准备
    bool IsMoveScroll = false;
    /// <summary>
    /// World-space vertical distance from the playing item's animation anchor to the mask
    /// background; a negative value means the item sits below it.
    /// </summary>
    float MoveScrolloffestY = 0;
    /// <summary>
    /// The same distance in local UI units, used to scroll the list toward the item and later back
    /// by the same amount.
    /// </summary>
    float MoveScrollLocalOffestY = 0;
    private Coroutine AniOvertoClearCoroutine = null;
    private Coroutine AnimCoroutine = null;
    /// <summary>
    /// Set when the played item is the newest shown message, passed to the scroll-back so it can
    /// treat that case separately.
    /// </summary>
    bool isNewAniMsg = false;
    /// <summary>
    /// Prepares playback for a tapped action message. It cancels a pending reset, records the item
    /// index, shows the playback image and hides the item's own background and name. The fly image
    /// starts on the item at scale 0.2, with the single or double icon inside at scale 5, so the
    /// icon nets out at 1. It then moves to the world origin over 0.33 s while the icon blinks.
    /// </summary>
    public void ReadyToPlayAni(UI_IMChatElement item)
    {
        if (AniOvertoClearCoroutine != null)
        {
            StopCoroutine(AniOvertoClearCoroutine);
            AniOvertoClearCoroutine = null;
        }
        dataIndex = item.dataIndex;
        AnimationRImg.Show();
        MoveScrolloffestY = item.AniPoint.rectTransform().position.y - AnimationMaskBg.rectTransform().position.y;
        AnimationEndFly.Show();
        item.AnimationBg.Hide();
        item.ActNameText.Hide();
        var animInfo = item.ChatItem.CurChatData.CurBaseInfo as ModelAnimationInfo;
        ActionInfoVO animInfotVO = Singleton<ChatModel>.Instance.GetActionInfoById(animInfo.CurAnimationId, "");
        AnimationEndFly.texture = Resources.Load<Texture2D>("UI/Common/Bg/common_bg_circle");
        AnimationEndFly.color = new Color(0.35f, 0.28f, 0.95f, 0.7f);
        // Action type 1 selects the single icon; any other type selects the double one.
        if (animInfotVO.actionType == 1)
        {
            AnimationEndFlySingle.Show();
            AnimationEndFlyDouble.Hide();
        }
        else
        {
            AnimationEndFlySingle.Hide();
            AnimationEndFlyDouble.Show();
        }
        ActiveAnimCoroutine(true);
        AnimationEndFly.transform.position = item.AnimationBg.rectTransform().position;
        Vector3 size = new Vector3(0.2f, 0.2f, 1);
        AnimationEndFly.transform.localScale = size;
        AnimationEndFlySingle.transform.localScale = new Vector3(5, 5, 1);
        AnimationEndFlyDouble.transform.localScale = new Vector3(5, 5, 1);
        AnimationEndFly.transform.DOMove(Vector3.zero, 0.33f).OnComplete(() =>
        {
        });
        item.Ac2Mask.Show();
        item.AcMask.Show();
        // Only an item below the mask center scrolls the list, moving it up by the local distance
        // and marking IsMoveScroll so IsShowAnimation(false) scrolls back.
        if (MoveScrolloffestY < 0)
        {
            IsMoveScroll = true;
            // 动画位置的偏移量 = 动画第一帧位置 - 聊天窗口Y轴中轴点
            MoveScrollLocalOffestY = Util.UIVerticalDistanceByWorld(item.AniPoint.rectTransform().position, AnimationMaskBg.rectTransform().position);
            LoopChatLogic.jumpScorllByPosY(-MoveScrollLocalOffestY, true);
            // 如果播放新消息的动画，确定下是否为新消息
            if (item.AnimationText.gameObject.activeSelf && item.dataIndex == LoopChatLogic.GetShowChatList().Count - 1)
            {
                isNewAniMsg = true;
            }
        }
    }

    /// <summary>
    /// Ends playback visually. The fly image shows the message's captured image, starting at local
    /// (0, 138) and full scale. Over 0.5 s it shrinks to 304/750 ≈ 0.405 while moving back onto the
    /// item, then hides and restores the item's background and name. The texture arrives through an
    /// async load that may finish after the tween starts.
    /// </summary>
    public void ReadyToStopAni(UI_IMChatElement item)
    {
        ModelAnimationInfo aniInfo = item.ChatItem.CurChatData.CurBaseInfo as ModelAnimationInfo;
        AnimationEndFly.Show();
        AnimationEndFlySingle.Hide();
        AnimationEndFlyDouble.Hide();
        AnimationEndFly.color = Color.white;
        this.Load(aniInfo.ImgPath,
            (str) =>
            {
                AnimationEndFly.texture = str.ToTexture2D();
            },
            LRUCacheGCLevel.High
            );
        AnimationEndFly.transform.localScale = Vector3.one;
        AnimationEndFly.rectTransform().localPosition = new Vector3(0, 138, 0);
        Vector3 size = new Vector3(304f / 750, 304f / 750, 1);
        AnimationEndFly.transform.DOScale(size, 0.5f).OnComplete(() =>
        {
            AnimationEndFly.Hide();
            item.AnimationBg.Show();
            item.ActNameText.Show();
        });
        AnimationEndFly.transform.DOMove(item.AnimationBg.rectTransform().position, 0.5f);
    }


    /// <summary>
    /// Toggles the playback images. On hide it undoes the scroll made in ReadyToPlayAni. If the
    /// item still shows its animation text, the item is refreshed and the scroll returns after
    /// three frames; otherwise it scrolls back directly. Queued events are flushed after 0.8 s.
    /// When no scroll was made, it refreshes the item without rolling, re-enables scrolling and
    /// flushes after 0.1 s.
    /// </summary>
    public void IsShowAnimation(bool isShow, UI_IMChatElement item = null)
    {
        AnimationRImg.gameObject.SetActive(isShow);
        AnimationAvatar.gameObject.SetActive(isShow);
        if (!isShow)
        {
            if (IsMoveScroll)
            {
                IsMoveScroll = false;
                if (item != null && item.AnimationText.gameObject.activeSelf)
                {
                    StartCoroutine(RefreshChatView(LoopChatLogic.GetShowChatList()[item.dataIndex].CurChatData, true));
                }
                else
                {
                    //动画终点位置偏移量 = 聊天窗口Y轴中轴点
                    LoopChatLogic.jumpScorllByPosY(MoveScrollLocalOffestY, false, isNewAniMsg);
                    isNewAniMsg = false;
                }
                Invoke("AniEndCheckTmpMsg", 0.8f);
            }
            else
            {
                if (item != null && item.AnimationText.gameObject.activeSelf)
                {
                    StartCoroutine(RefreshChatView(LoopChatLogic.GetShowChatList()[item.dataIndex].CurChatData, false));
                }
                LoopChatLogic.scroller.GetComponent<ScrollRect>().enabled = true;
                Invoke("AniEndCheckTmpMsg", 0.1f);
                isNewAniMsg = false;
            }
        }
    }

    /// <summary>
    /// Copies the send state onto the first shown item whose Uuid matches; unknown Uuids are
    /// ignored.
    /// </summary>
    void ChangeChatState(ChatData chatData)
    {
        for (int i = 0; i < LoopChatLogic.GetShowChatList().Count; i++)
        {
            if (chatData.CurBaseInfo.Uuid == LoopChatLogic.GetShowChatList()[i].CurChatData.CurBaseInfo.Uuid)
            {
                LoopChatLogic.GetShowChatList()[i].CurChatData.SendState = chatData.SendState;
                break;
            }
        }
    }

    /// <summary>
    /// 礼物面板显示隐藏动画
    /// </summary>
    void GiftMoveAnimation(float startPos, float endPos, float time, TweenCallback callback = null)
    {
        // Skips the tween when the drawer is already at endPos, in which case the callback never
        // runs. Otherwise it tweens the local copy and writes it into the drawer height each
        // update; the callback is attached to a second tween of the same span and duration.
        if (GifrElement.Bottom.sizeDelta.y != endPos)
        {
            DOTween.To(() => startPos, x => startPos = x, endPos, time).onUpdate = () =>
            {
                GifrElement.Bottom.sizeDelta = new Vector2(GifrElement.Bottom.sizeDelta.x, startPos);
            };
            if (callback != null)
            {
                DOTween.To(() => startPos, x => startPos = x, endPos, time).OnComplete(callback);
            }
        }
    }

    void GameMoveAnimation(float startPos, float endPos, float time, TweenCallback callback = null)
    {
        // Same mechanism as GiftMoveAnimation, applied to the game drawer's ScrollView height.
        if (GameElemetn.ScrollView.sizeDelta.y != endPos)
        {
            DOTween.To(() => startPos, x => startPos = x, endPos, time).onUpdate = () =>
            {
                GameElemetn.ScrollView.sizeDelta = new Vector2(GameElemetn.ScrollView.sizeDelta.x, startPos);
            };
            if (callback != null)
            {
                DOTween.To(() => startPos, x => startPos = x, endPos, time).OnComplete(callback);
            }
        }
    }

    /// <summary>
    /// Receives the remaining seconds as text; below 10 the recording indicator gives way to the
    /// cancel element in countdown mode, e.g. "9" shows 9.
    /// </summary>
    void SpeakCountDown(string str)
    {
        if (int.Parse(str) < 10)
        {
            if (SendObj != null)
            {
                SendObj.Hide();
            }
            if (VoiceCancelElement == null)
            {
                VoiceCancelElement = UI_IMVoiceCancelElement.Create(transform);
            }
            VoiceCancelElement.ChangeState(true);
            VoiceCancelElement.SetTime(str);
        }
    }

    /// <summary>
    /// The countdown running out is handled exactly like releasing the button.
    /// </summary>
    void SpeakCountDownOver()
    {
        OnSpeakPointerUp();
    }

    /// <summary>
    /// 隐藏动画面板
    /// </summary>
    public void HideAnimationElement()
    {
        // Unchecks all toggles and snaps the bar to its resting y once that is known. The element
        // slides there over 0.1 s and is deactivated when the slide ends, using a null-conditional
        // in case it was destroyed meanwhile. The scroll view is only restored when a drawer was
        // open.
        SoloAnimationBtn.isOn = false;
        DoubleAnimationBtn.isOn = false;
        AddBtn.isOn = false;
        if (IsGetHeight)
        {
            Bottom.DOMoveY(BottonPos.y, 0);
        }

        Debug.Log("隐藏动画:" + BottonPos.y);
        if (AnimationElement)
        {
            AnimationElement.transform.DOMoveY(BottonPos.y, 0.1f).OnComplete(() =>
            {
                AnimationElement?.gameObject.SetActive(false);
            });
        }
        if (curUIModelState != UIModelState.None)
        {
            ScrollViewMoveAnimation(_animTargetY, _offsetY, 0);
        }
        curUIModelState = UIModelState.None;
    }

    /// <summary>
    /// The time argument is replaced with 0, so the move is applied without visible animation.
    /// Nothing happens when the scroll view is already at endPos. Otherwise it clears IsMoveScroll,
    /// so a pending IsShowAnimation(false) will not scroll back, and jumps to the newest message
    /// before writing the new height.
    /// </summary>
    void ScrollViewMoveAnimation(float startPos, float endPos, float time)
    {
        time = 0;
        if (ScrollView.offsetMin.y != endPos)
        {
            IsMoveScroll = false;
            LoopChatLogic.JumpToLast();
            DOTween.To(() => startPos, x => startPos = x, endPos, time).onUpdate = () =>
            {
                ChangeScrollViewHeight(startPos);
            };
        }
    }

    /// <summary>
    /// Collects every shown game message still in Wait state and posts their group, room, game and
    /// message ids; no request is sent when there are none. For each returned entry with a non-zero
    /// status, the matching message is set to Over, persisted and announced through IMGameChange.
    /// </summary>
    void CheckGameRoomState()
    {
        GroupRoomState grs = new GroupRoomState();
        grs.list = new List<GroupRoomStateData>();
        for (int i = 0; i < LoopChatLogic.GetShowChatList().Count; i++)
        {
            if (LoopChatLogic.GetShowChatList()[i].CurChatData.CurType == ChatType.Game &&
                (LoopChatLogic.GetShowChatList()[i].CurChatData.CurBaseInfo as GameInfo).CurState == GameState.Wait)
            {
                GroupRoomStateData grsd = new GroupRoomStateData();
                grsd.groupId = (LoopChatLogic.GetShowChatList()[i].CurChatData.CurBaseInfo as GameInfo).CurGroupId;
                grsd.msgId = LoopChatLogic.GetShowChatList()[i].CurChatData.CurBaseInfo.Uuid;
                grsd.gameId = (LoopChatLogic.GetShowChatList()[i].CurChatData.CurBaseInfo as GameInfo).CurGameId;
                grsd.roomId = (LoopChatLogic.GetShowChatList()[i].CurChatData.CurBaseInfo as GameInfo).CurRoomId;
                grsd.gameType = (LoopChatLogic.GetShowChatList()[i].CurChatData.CurBaseInfo as GameInfo).CurGameType;
                grs.list.Add(grsd);
            }
        }
        if (grs.list.Count > 0)
        {
            MonoSingleton<NetMain>.Instance.Send(JsonMapper.ToJson(grs), AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_SEND_GROUP_ROOM_STATE_URI, (json, code) => {
                this.HideWaiting();
                if (code == 0 && json != null)
                {
                    GroupRoomState list = JsonMapper.ToObject<GroupRoomState>(JsonMapper.ToJson(json));
                    List<ChatData> changedList = new List<ChatData>();
                    for (int j = 0; j < list.list.Count; j++)
                    {
                        var tmpData = list.list[j];
                        for (int i = 0; i < LoopChatLogic.GetShowChatList().Count; i++)
                        {
                            if (LoopChatLogic.GetShowChatList()[i].CurChatData.CurBaseInfo.Uuid == tmpData.msgId && tmpData.status != 0)
                            {
                                changedList.Add(LoopChatLogic.GetShowChatList()[i].CurChatData);
                                (LoopChatLogic.GetShowChatList()[i].CurChatData.CurBaseInfo as GameInfo).CurState = GameState.Over;
                                Singleton<IMCacheModel>.Instance.RewriteFriendMsg(LoopChatLogic.GetShowChatList()[i].CurChatData);
                                MsgMgr.SendMessage(UIEventID.IMGameChange, LoopChatLogic.GetShowChatList()[i]);
                            }
                        }
                    }
                }
            }, BestHTTP.HTTPMethods.Post);
        }
    }

    /// <summary>
    /// Checks with CanChat before sending. When allowed and the field is non-empty, it sends with
    /// the say-hi flag set when the hello status is LessThanLimit. A hello-limit refusal shows a
    /// tip and drops focus, keeping the text. Other refusals still create the message with the send
    /// flag false.
    /// </summary>
    void SendTextMsg()
    {
        Singleton<FriendModel>.Instance.CanChat(mData.UserInfo.id, (x, y, status) =>
        {
            // 能否聊天返回
            if (x)
            {
                if (!string.IsNullOrEmpty(InputField.text))
                {
                    bool isSayHi = status == FriendModel.HelloStatus.LessThanLimit ? true : false;
                    StartCoroutine(CreateTextMsg(true, isSayHi));
                }
            }
            else
            {
                // 没资格聊天
                if (y == FriendModel.CanChatType.Hello)
                {
                    // 受限类型：打招呼限制（爱心值限制也按照此文案）
                    MessageBoxExtension.ShowTip("对方没有回复时，每天打招呼3条，送礼物不限制");
                    InputText.SetFocus(false);
                }
                else // 黑名单、X天后、对方设置拒绝聊天
                {
                    StartCoroutine(CreateTextMsg(false));
                }
            }
        });
    }

    /// <summary>
    /// Builds a text ChatData from the field and clears both the Unity and native fields; with only
    /// a yield break it runs to completion inside StartCoroutine.
    /// </summary>
    IEnumerator CreateTextMsg(bool isSend = true, bool isSayHi = false)
    {
        Singleton<SessionMessageModel>.Instance.SendMessage(
             MonoSingleton<NetDataLogin>.Instance.CreateChatData(mData.UserInfo.imId, ChatType.Text, InputField.text, isSayHi), isSend);
        InputField.text = "";
        InputText.Text = "";
        yield break;
    }

    /// <summary>
    /// Same CanChat branching as SendTextMsg, for a recorded file with its length and size.
    /// </summary>
    public void SendVoiceMsg(string path, int length, int size)
    {
        Singleton<FriendModel>.Instance.CanChat(mData.UserInfo.id, (x, y, status) =>
        {
            // 能否聊天返回
            if (x)
            {
                bool isSayHi = status == FriendModel.HelloStatus.LessThanLimit ? true : false;
                CreateVoiceMsg(path, length, size, true, isSayHi);
            }
            else
            {
                // 没资格聊天
                if (y == FriendModel.CanChatType.Hello)
                {
                    // 受限类型：打招呼限制（爱心值限制也按照此文案）
                    MessageBoxExtension.ShowTip("对方没有回复时，每天打招呼3条，送礼物不限制");
                }
                else // 黑名单、X天后、对方设置拒绝聊天
                {
                    CreateVoiceMsg(path, length, size);
                }
            }
        });
    }

    void CreateVoiceMsg(string path, int length, int size, bool isSend = true, bool isSayHi = false)
    {
        Singleton<SessionMessageModel>.Instance.SendMessage(
           MonoSingleton<NetDataLogin>.Instance.CreateChatData(mData.UserInfo.imId, ChatType.Voice, path, length, size, isSayHi), isSend);
    }

    /// <summary>
    /// The user id is parsed through its string form into a long. The blacklist flag is passed to
    /// SendIMGiftMsg, and any non-zero result code shows the returned text as a tip.
    /// </summary>
    public void SendGiftMsg(int id, int num)
    {
        long uid = long.Parse(mData.UserInfo.id.ToString());
        bool isFriend = !Singleton<FriendModel>.Instance.IsFriend(uid, null);
        ChatData chatData = MonoSingleton<NetDataLogin>.Instance.CreateChatData(mData.UserInfo.imId, ChatType.Gift, id, num, uid, isFriend);
        bool isBLack = Singleton<FriendModel>.Instance.BlackUserListed.Contains(mData.UserInfo.id);
        Singleton<ChatModel>.Instance.SendIMGiftMsg(chatData, isBLack, uid, (x, y) =>
        {
            if (x != 0)
            {
                MessageBoxExtension.ShowTip(y);
            }
        });
    }

    // 发送动作消息
    public void SendAnimationMsg(int id, string showName, string showText, int setDefault, int tagId, int aType)
    {
        // Same CanChat branching as SendTextMsg; a refused send other than the hello limit still
        // builds the message, with both flags false.
        Singleton<FriendModel>.Instance.CanChat(mData.UserInfo.id, (x, y, status) =>
        {
            // 能否聊天返回
            if (x)
            {
                bool isSayHi = status == FriendModel.HelloStatus.LessThanLimit ? true : false;
                CreateAnimationMsg(id, showName, showText, setDefault, tagId, true, isSayHi, aType);
            }
            else
            {
                // 没资格聊天
                if (y == FriendModel.CanChatType.Hello)
                {
                    // 受限类型：打招呼限制（爱心值限制也按照此文案）
                    MessageBoxExtension.ShowTip("对方没有回复时，每天打招呼3条，送礼物不限制");
                }
                else // 黑名单、X天后、对方设置拒绝聊天
                {
                    CreateAnimationMsg(id, showName, showText, setDefault, tagId, false, false,aType);
                }
            }
        });
    }

    // 发送动作消息
    void CreateAnimationMsg(int id, string showName, string showText, int setDefault, int tagId, bool isSend = true, bool isSayHi = false, int aType = 1)
    {
        ChatData sendData = MonoSingleton<NetDataLogin>.Instance.CreateChatData(mData.UserInfo.imId, ChatType.ModelAnimation, id, showName, showText, mData.UserInfo.id, isSayHi, tagId,aType);

        // SendAnimationMsg receives the inverse of isSend; a non-zero result code shows the
        // returned text.
        Singleton<ChatModel>.Instance.SendAnimationMsg(sendData, !isSend, setDefault, mData.UserInfo.id, (x, y) =>
        {
            if (x != 0)
            {
                MessageBoxExtension.ShowTip(y);
            }
        });
        IsPlaying = false;
    }
    /// <summary>
    /// Expects part ids, an action id as int, a name and a cost. It sets IsAnimationPlaying so
    /// incoming messages queue while the save dialog is open, reports a click statistic and opens
    /// the dialog with GIF and video options. Closing the dialog restores the input and flushes the
    /// queue.
    /// </summary>
    void IMAnimSaveClick(EventMessage msg)
    {
        if (msg.Params.Length != 0)
        {
            IsAnimationPlaying = true;
            List<long> parts = (List<long>)msg.Params[0];
            long id = (int)msg.Params[1];
            string name = (string)msg.Params[2];
            int Cost = (int)msg.Params[3];

            MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_CLICK,
                StatisticsConstant.STATISTICS_TYPE_ACTION, "saveAction", id.ToString(), Cost.ToString(), GetType().ToString()));
            var saveAniPanelData = new UI_SaveAnimPanelData(parts, id, name, Cost, new List<ShowItem> { ShowItem.Gif, ShowItem.Video });
            saveAniPanelData.From = GetType().ToString();
            UI_SaveAnimPanel ui = UIAdapter.GetUI<UI_SaveAnimPanel>(saveAniPanelData);
            AlertExtension.Dialog(ui);
            ui.AddCloseListener(() =>
            {
                InputText.SetVisible(true);
                AniEndCheckTmpMsg();
            });
            canvasGroup.alpha = 1;
            InputText.SetVisible(false);
        }
    }

    /// <summary>
    /// Same pattern as IMAnimSaveClick, for the share dialog; the fourth parameter is the action
    /// text.
    /// </summary>
    void IMAnimShareClick(EventMessage msg)
    {
        if (msg.Params.Length != 0)
        {
            IsAnimationPlaying = true;
            List<long> parts = (List<long>)msg.Params[0];
            long id = (int)msg.Params[1];
            string name = (string)msg.Params[2];
            string showText = (string)msg.Params[3];
			ShareInfoModel model = new ShareInfoModel();
			model.actionId = id;
			model.actionText = showText;
			model.from = this.GetType().ToString();
            UI_CommonSharePannel uiComponent = UIAdapter.GetUI<UI_CommonSharePannel>(new UI_CommonSharePannelData(id, parts, showText, name, ShareRecordData.ShareType.LocalFile)
            {
                sharePosition = SharePosition.IM_ACTION,
                infoModel = model
            });
            AlertExtension.Dialog(uiComponent);
            uiComponent.AddCloseListener(() =>
            {
                InputText.SetVisible(true);
                AniEndCheckTmpMsg();
            });
            canvasGroup.alpha = 1;
            InputText.SetVisible(false);
        }
    }

    /// <summary>
    /// Clears the playing flag and replays queued events. Only events for this conversation, by
    /// imId or otherId, are kept; each refreshes its send state from the cache and is appended
    /// unless its Uuid is already shown. Then the list is redrawn and the queue emptied.
    /// </summary>
    void AniEndCheckTmpMsg()
    {
        IsAnimationPlaying = false;
        if (TmpAniPlayingMsgList.Count > 0)
        {
            List<ChatItemInfo> chatItemList = new List<ChatItemInfo>();
            for (int i = 0; i < TmpAniPlayingMsgList.Count; i++)
            {
                var tempMsg = TmpAniPlayingMsgList[i];
                ChatData chatData = (ChatData)tempMsg.Params[0];
                ChatChangeState state = (ChatChangeState)tempMsg.Params[1];
                if (mData.UserInfo != null && (mData.UserInfo.imId == chatData.CurBaseInfo.imId || mData.UserInfo.imId == chatData.CurBaseInfo.otherId))
                {
                    chatData.SendState = Singleton<IMCacheModel>.Instance.GetMsgSendState(chatData);
                    var chatItem = new ChatItemInfo(chatData);
                    chatItemList.Add(chatItem);
                }
            }
            this.GetSameMsgIndex(chatItemList, true);
            LoopChatLogic.SetShowData(false, 0, 0);
            TmpAniPlayingMsgList.Clear();
        }
    }


    /// <summary>
    /// Waits a frame, puts the given data at the item with the same Uuid and redraws at the current
    /// scroll position; with IsRoll it waits two more frames before scrolling back by the stored
    /// offset.
    /// </summary>
    IEnumerator RefreshChatView(ChatData tempCD, bool IsRoll)
    {
        yield return null;
        LoopChatLogic.GetShowChatList()[GetSameMsgIndex(new ChatItemInfo(tempCD), false)].CurChatData = tempCD;
        LoopChatLogic.SetShowData(false, 0, LoopChatLogic.scroller.ScrollPosition);
        if (IsRoll)
        {
            yield return null;
            yield return null;
            LoopChatLogic.jumpScorllByPosY(MoveScrollLocalOffestY, false, isNewAniMsg);
            isNewAniMsg = false;
        }
    }

    /// <summary>
    /// Params hold a ChatData and a ChatChangeState. While playback runs, events are queued. An Add
    /// whose imId is the local user's also stops all avatars and sets IsStopping. Otherwise only
    /// events for this conversation are applied, after resetting its counter. Events with fewer
    /// than two params hide the new-message button and reset the list.
    /// </summary>
    void IMChange(EventMessage msg)
    {
        if (IsAnimationPlaying)
        {
            if (msg.Params.Length > 1 &&
                (ChatChangeState)msg.Params[1] == ChatChangeState.Add &&
                ((ChatData)msg.Params[0]).CurBaseInfo.imId == Singleton<BaseModel>.Instance.imId)
            {
                IsStopping = true;
                Avatar.AvCharacterCompany.Instance.AllStop();
            }
            TmpAniPlayingMsgList.Add(msg);
            return;
        }

        if (msg.Params.Length > 1)
        {
            var chatData = (ChatData)msg.Params[0];
            if (chatData == null || chatData.CurBaseInfo == null)
            {
                return;
            }
            var state = (ChatChangeState)msg.Params[1];
            if (mData.UserInfo.imId == chatData.CurBaseInfo.imId || mData.UserInfo.imId == chatData.CurBaseInfo.otherId)
            {
                Singleton<IMCacheModel>.Instance.ResetMsgCounter(mData.UserInfo.imId);

                var chatItem = new ChatItemInfo(chatData);
                switch (state)
                {
                    // New messages are appended unless already shown. Unread ones may auto-play
                    // after layout, and while the new-message button is up the count grows and its
                    // text is refreshed.
                    case ChatChangeState.Add:
                        GetSameMsgIndex(chatItem);
                        if (!chatData.IsRead)
                        {
                            SetLastChatState(chatItem);
                        }
                        if (NewMessageBtn.gameObject.activeSelf)
                        {
                            ++NewMsgNum;
                            SetUIContent();
                        }
                        LoopChatLogic.SetShowData(false, 0, 0);
                        break;
                    case ChatChangeState.SendSuccess:
                        var sendSuccessIndex = GetSameMsgIndex(chatItem, false);
                        if (sendSuccessIndex >= 0)
                        {
                            LoopChatLogic.GetShowChatList()[sendSuccessIndex].CurChatData.SendState = ChatSendState.Success;
                        }
                        LoopChatLogic.SetShowData(false, 0, 0);
                        break;
                    case ChatChangeState.SendFail:
                        var sendFailIndex = GetSameMsgIndex(chatItem, false);
                        if (sendFailIndex >= 0)
                        {
                            LoopChatLogic.GetShowChatList()[sendFailIndex].CurChatData.SendState = ChatSendState.Faile;
                        }
                        LoopChatLogic.SetShowData(false, 0, 0);
                        break;
                    // After removing the item, one older stored message is pulled in to refill the
                    // page.
                    case ChatChangeState.Remove:
                        int index = GetSameMsgIndex(chatItem, false);
                        if (index >= 0)
                        {
                            if (NewMessageBtn.gameObject.activeSelf)
                            {
                                --NewMsgNum;
                                SetUIContent();
                            }
                            LoopChatLogic.GetShowChatList().RemoveAt(index);
                            //不能直接用remove，eventmessage会持有chatdata，remove并不能让session被销毁，如果想销毁要用chatdata信息匹配session，deleteraw
                            AddOneLastMsg();
                            LoopChatLogic.SetShowData(false, 0, 0);
                        }
                        break;
                    case ChatChangeState.Clear:
                        Reset();
                        break;
                }
            }
        }
        else
        {
            HideNewMsgBtn();
            LoopChatLogic.Reset();
        }
        IsFirstEnter = false;
    }

    /// <summary>
    /// Fetches one message at an offset equal to the current count and inserts it at index 0. For
    /// example, 19 remaining items fetch offset 19.
    /// </summary>
    void AddOneLastMsg()
    {
        List<ChatData> list = Singleton<SessionMessageModel>.Instance.GetPageMessageListWithFriendId(mData.UserInfo.imId, LoopChatLogic.GetShowChatList().Count, 1);
        if (list.Count > 0)
        {
            LoopChatLogic.GetShowChatList().Insert(0, new ChatItemInfo(list[0]));
        }
    }

    // 添加消息
    int GetSameMsgIndex(ChatItemInfo chatItemInfo, bool isAdd = true)
    {
        int index = -1;
        var lst = LoopChatLogic.GetShowChatList();
        for (int i = 0; i < lst.Count; i++)
        {
            if (chatItemInfo.CurChatData.CurBaseInfo.Uuid.Equals(lst[i].CurChatData.CurBaseInfo.Uuid))
            {
                index = i;
                break;
            }
        }
        if (index < 0 & isAdd)
        {
            LoopChatLogic.GetShowChatList().Add(chatItemInfo);
        }
        return index;
    }
    /// <summary>
    /// Batch version: each item not already present by Uuid is appended, in input order.
    /// </summary>
    void GetSameMsgIndex(List<ChatItemInfo> chatItemList, bool isAdd = true)
    {
        int index = -1;
        var lst = LoopChatLogic.GetShowChatList();
        for (int j = 0; j < chatItemList.Count; j++)
        {
            index = -1;
            for (int i = 0; i < lst.Count; i++)
            {
                if (chatItemList[j].CurChatData.CurBaseInfo.Uuid.Equals(lst[i].CurChatData.CurBaseInfo.Uuid))
                {
                    index = i;
                    break;
                }
            }
            if (index < 0 & isAdd)
            {
                LoopChatLogic.GetShowChatList().Add(chatItemList[j]);
            }
        }
    }

    /// <summary>
    /// Expects a JSON array with compressPath, thumbPath, path, width and height per image. Width
    /// or height that fail to parse log an error and stay 0. Each image runs its own CanChat check
    /// with the same branching as text messages.
    /// </summary>
    public void SelectPhotoResult(string json)
    {
        if (!string.IsNullOrEmpty(json))
        {
            List<JsonData> list = LitJson.JsonMapper.ToObject<List<JsonData>>(json);

            if (list != null && list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    int ww;
                    int hh = 0;
                    JsonData JD = list[i];
                    string compressPath = JD["compressPath"].ToString();
                    string thumbPath = JD["thumbPath"].ToString();
                    string path = JD["path"].ToString();

                    if (!int.TryParse(JD["width"].ToString(), out ww))
                    {
                        Debug.LogError("[IMChatPanel] 发送照片 Native没有传递[Width]信息");
                    }

                    if (!int.TryParse(JD["height"].ToString(), out hh))
                    {
                        Debug.LogError("[IMChatPanel] 发送照片 Native没有传递[Height]信息");
                    }

                    Singleton<FriendModel>.Instance.CanChat(mData.UserInfo.id, (x, y, status) =>
                    {
                        // 能否聊天返回
                        if (x)
                        {
                            bool isSayHi = status == FriendModel.HelloStatus.LessThanLimit ? true : false;
                            Singleton<SessionMessageModel>.Instance.SendMessage(MonoSingleton<NetDataLogin>.Instance.CreateChatData(mData.UserInfo.imId, ChatType.Image, compressPath, thumbPath, ww, hh, path, isSayHi), true);
                        }
                        else
                        {
                            // 没资格聊天
                            if (y == FriendModel.CanChatType.Hello)
                            {
                                // 受限类型：打招呼限制（爱心值限制也按照此文案）
                                MessageBoxExtension.ShowTip("对方没有回复时，每天打招呼3条，送礼物不限制");
                            }
                            else // 黑名单、X天后、对方设置拒绝聊天
                            {
                                Singleton<SessionMessageModel>.Instance.SendMessage(MonoSingleton<NetDataLogin>.Instance.CreateChatData(mData.UserInfo.imId, ChatType.Image, compressPath, thumbPath, ww, hh, path), false);
                            }
                        }
                    });
                }
            }
        }
    }

    /// <summary>
    /// Defers the auto-play check for a new unread message to the coroutine below.
    /// </summary>
    void SetLastChatState(ChatItemInfo chatItem)
    {
        StartCoroutine(UpdateGiftOrAnimation(chatItem));
    }

    /// <summary>
    /// Waits three frames so the list has laid out the new item. Only when the newest message is
    /// visible and the user is not dragging does it send ClickChatElement for an unread gift or
    /// action message, along with the list's first-enter flag.
    /// </summary>
    IEnumerator UpdateGiftOrAnimation(ChatItemInfo chatItem)
    {
        yield return null;
        yield return null;
        yield return null;
        if (LoopChatLogic.IsShowLastMsg() && !LoopChatLogic.IsDragging())
        {
            ChatType chatType = chatItem.CurChatData.CurType;
            if (chatType == ChatType.Gift || chatType == ChatType.ModelAnimation)
            {
                if (!chatItem.CurChatData.IsRead)
                {
                    Debug.Log("ClickChatElement1");
                    MsgMgr.SendMessage(UIEventID.ClickChatElement, chatItem, LoopChatLogic.IsFirstEnter(), !LoopChatLogic.IsShowLastMsg());
                }
            }
        }
    }




}
