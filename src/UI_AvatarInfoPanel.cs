/*
 * Shows a user's avatar profile page in one of three layouts: the signed-in user's own page,
 * another user's page, or a first-guide page where a new user enters a nickname. InitUI wires the
 * buttons and message-bus listeners. OnShow and OnResume then reach PageUpdate, which either
 * rebuilds from AvatarCenterCacheService or calls FetchHomeInfo. The home data flows into
 * ActiveAvatarRect, which places and dresses the 3D character on the shared avatar stage, and into
 * SetupUI, which fills the name, level, coins, medals and friend widgets. Shared flags such as
 * _userClose, _finishWear, _needRequest and _isTweening let asynchronous callbacks stop early once
 * the panel has been left. OnClose removes the five listeners that InitUI adds.
 */
using System;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Avatar;
using Mopsicus.Plugins;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using Debug = UnityEngine.Debug;

public class UI_AvatarInfoPanel : UIPanel
{
    public const string NAME = "UI_AvatarInfoPanel";
    private UI_AvatarCoinElement _coinView;
    private UI_EditNameElement _editView;
    /// <summary>
    /// Set to true by OnClose and OnBackBtnClick and back to false by OnShow. The fetch callback,
    /// the dressing callbacks, PageUpdate, SetupHeader and the delayed tip animation all check it,
    /// so a result that arrives after the user has left does not rebuild the page.
    /// </summary>
    private bool _userClose;
    /// <summary>
    /// Recomputed in InitUI and OnResume by comparing mData.userId with the signed-in user id. It
    /// picks the own-page or other-user layout and decides whether the character is dressed from
    /// the local profile or from fetched data.
    /// </summary>
    private bool _isSelf;
    private long _userId;
    /// <summary>
    /// Forced to true in InitUI and recomputed by NeedRequest in OnResume. PageUpdate reads it to
    /// choose between the cache and a server request.
    /// </summary>
    private bool _needRequest;
    private bool _isFriend;
    /// <summary>
    /// Armed on the first OnShow and again when going back to a UI_IMFrameworkPanelData page.
    /// OnShow clears it after playing the slide-in, so the slide runs once per arming.
    /// </summary>
    private bool _doUpDownAnim;
    /// <summary>
    /// True while the OnShow slide-in tween runs. An Escape-key back press is ignored during that
    /// time.
    /// </summary>
    private bool _isTweening;
    private AvatarHomeData _userData;
    /// <summary>
    /// Becomes true only when both clothing and face resources have finished loading in
    /// ActiveAvatarRect. It is reset when a new request starts, when the cache holds no character
    /// control, or when an async save fails, so the next ActiveAvatarRect dresses the character
    /// again instead of only re-showing the stage.
    /// </summary>
    private bool _finishWear;
    /// <summary>
    /// Holds the name passed to OnSaveButtonClick until FullInfoCallback applies it after the
    /// server accepts it.
    /// </summary>
    private string _saveNickName;
    private AvatarResService _avatarResService;
    private AvatarCenterCacheService _cacheService;
    private bool _addListener;
    /// <summary>
    /// Static, so the value survives between panel instances. It flips on every share click, so
    /// successive shares alternate between full-body and half-body screenshots.
    /// </summary>
    private static bool _isFullBody;

    #region ui component

    [SerializeField] public RectTransform LevelElement;
    [SerializeField] public RectTransform FriendsElement;
    [SerializeField] public UI_AvatarMealsElement MealsElement;
    [SerializeField] public RectTransform CoinElement;
    [SerializeField] public RectTransform AvatarGroup;

    [SerializeField] public CanvasGroup ContainerGroup;
    [SerializeField] public RectTransform AvatarRect;
    [SerializeField] public RectTransform UserInfoView;
    [SerializeField] public RectTransform AvatarGuidAlert;
    [SerializeField] public RectTransform EditNameElement;

    [SerializeField] public MobileInputField InputScript;

    [SerializeField] public Text TopCoinText;
    [SerializeField] public Button TopAddCoin;
    [SerializeField] public Button AvatarFaceEditButton;
    [SerializeField] public Button AvatarFaceMakeupButton;
    [SerializeField] public Button AvatarClothEditButton;
    [SerializeField] public Button TakePhotoButton;
    [SerializeField] public Button GoHallBtn;
    [SerializeField] public Button[] AvatarShareButton;
    [SerializeField] public Button AvatarSayHiButton;
    [SerializeField] public Button AvatarAddFriendButton;
    [SerializeField] public Button AvatarSendMsgButton;
    [SerializeField] public Text NickNameText;
    [SerializeField] public Button AvatarOtherFriendsButton;
    [SerializeField] public RectTransform AvatarLoadingTip;
    [SerializeField] public Text LevelText1;
    [SerializeField] public Text LevelText2;
    [SerializeField] public GameObject selfObj;
    [SerializeField] public GameObject otherObj;
    [SerializeField] public Button levelBgBtn;
    [SerializeField] public GameObject levelDetailsObj;
    [SerializeField] public Button closeLevelDetailBtn;
    [SerializeField] public GameObject noFriendObj;
    [SerializeField] public GameObject addedFriendObj;
    [SerializeField] public UI_NonNetElement NonNetElement;
    [SerializeField] public Button PhotoTogether;
    [SerializeField] public Button AddFriendTip;
    [SerializeField] public Button AddFriend;
    [SerializeField] public Text TimeTestText;

    #endregion

    private void ShowLevelDetails()
    {
        // The level-details animation runs as a coroutine, and the coin element is shown only on
        // the user's own page.
        StartCoroutine(onShowDetailAnimaiton());
        CoinElement.gameObject.SetActive(_isSelf);
    }
    
    private IEnumerator onShowDetailAnimaiton()
    {
        // The background button gets its trigger first. The details object is activated one frame
        // later, so its Animator exists and is active when it receives its own trigger.
        levelBgBtn.GetComponent<Animator>().SetTrigger("open");
        yield return null;
        levelDetailsObj.SetActive(true);
        levelBgBtn.Hide();
        
        // The unsuffixed trigger is used only on the own page once the hall has been reached
        // (go-hall button hidden). Otherwise the "1" variant is used, for example "open1" for
        // another user's page.
        bool isSelf = _isSelf && !GoHallBtn.gameObject.activeSelf;
        string name = "open" + (isSelf ? "" : "1");
        levelDetailsObj.GetComponent<Animator>().SetTrigger(name);
    }

    private void CloseLevelDetails()
    {
        StartCoroutine(onCloseDetailAnimaiton());
    }
    
    private IEnumerator onCloseDetailAnimaiton()
    {
        bool isSelf = _isSelf && !GoHallBtn.gameObject.activeSelf;
        string name = "close" + (isSelf ? "" : "1");
        levelDetailsObj.GetComponent<Animator>().SetTrigger(name);
        // Waits 0.3 seconds for the close animation before deactivating the details and bringing
        // back the level button.
        yield return new WaitForSeconds(0.3f);
        levelDetailsObj.SetActive(false);
        
        levelBgBtn.Show();
        levelBgBtn.GetComponent<Animator>().SetTrigger("close");
    }

    #region private function

    /// <summary>
    /// On the first OnShow the slide-in runs before PageUpdate. On later slide-ins PageUpdate
    /// starts together with the tween.
    /// </summary>
    private bool _firstInit = true;
    /// <summary>
    /// When false, InitHeader passes a fresh default config instead of PanelCfg, and OnBackBtnClick
    /// ignores back presses. This is the case in first-guide mode and before the hall has been
    /// reached.
    /// </summary>
    private bool _containsHeader = true;
    /// <summary>
    /// Switched to CommonMoreHead while offline and back to CommonMoreHead2 on reconnect.
    /// InitHeader writes it into PanelCfg.Header.
    /// </summary>
    private UIPanelHeader _panelHeader = UIPanelHeader.CommonMoreHead2;

    #endregion

    /// <summary>
    /// Null when the character company has no stage, which is why every caller uses the
    /// null-conditional operator.
    /// </summary>
    private GameObject AvatarStage => Avatar.AvCharacterCompany.Instance.CharacterStage?.gameObject;

    #region public get set

    private UI_AvatarInfoPanelData mPrivateData = null;

    public UI_AvatarInfoPanelData mData
    {
        // Creates an empty data object on first read, so code that runs after OnHide has set mData
        // to null still gets a non-null object with default fields, such as userId 0.
        get
        {
            UI_AvatarInfoPanelData tData = mPrivateData;
            if (tData == null)
            {
                mPrivateData = tData = new UI_AvatarInfoPanelData();
            }
            return tData;
        }
        set
        {
            // Writes both the base class's mUIData and the private backing field. Assigning null
            // clears only the private field until the next read recreates it.
            mUIData = value; mPrivateData = value;
        }
    }

    #endregion

    #region UIPanel implementation

    public static string AvatarInfoScheme(long userId)
    {
        // Appends the numeric user id to a fixed scheme prefix. For example, 42 produces the
        // prefix followed by "42".
        return "zenraro://activity/avatar/info?id=" + userId;
    }

    protected override void InitUI(IUIData uiData = null)
    {
        // On iPhone X devices the other-user block moves up 68 local units and the user info view
        // moves down 64.
        if (Singleton<GameCfg>.Instance.IsIphoneXDevice)
        {
            Vector3 pos = otherObj.transform.localPosition;
            pos.y += 68;
            otherObj.transform.localPosition = pos;

            Vector3 tmpPos = UserInfoView.transform.localPosition;
            tmpPos.y -= 64;
            UserInfoView.transform.localPosition = tmpPos;

        }
        // Falls back to a new default data object when uiData is missing or of another type. The
        // first init always requests data from the server.
        mData = uiData as UI_AvatarInfoPanelData ?? new UI_AvatarInfoPanelData();
        _userId = mData.userId;
        _needRequest = true;
        if (mData.firstGuide)
        {
            MonoSingleton<StatisticsManager>.Instance.Report(
                new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_SHOW, "personFigure", "", _userId.ToString(),
                    "", GetType().ToString(), ""));
        }
        _avatarResService = new AvatarResService();
        _cacheService = new AvatarCenterCacheService();
        _coinView = CoinElement.GetComponent<UI_AvatarCoinElement>();
        // The coin element's gain callback is set to an empty action.
        _coinView.gainCoinCallback = () => { };
        _editView = EditNameElement.GetComponent<UI_EditNameElement>();
        _editView.onEndEditCallback = OnSaveButtonClick;
        MealsElement.OnClickAction = OnMedalAreaClick;
        TopAddCoin.onClick.AddListener(OnTopAddCoinClick);
        AvatarFaceEditButton.onClick.AddListener(OnAvatarFaceEditButtonClick);
        AvatarFaceMakeupButton.onClick.AddListener(OnAvatarFaceMakeupButtonClick);
        AvatarClothEditButton.onClick.AddListener(OnAvatarClothEditButtonClick);
        TakePhotoButton.onClick.AddListener(OnTakePhotoButtonClick);
        AvatarAddFriendButton.onClick.AddListener(OnAddFriendClick);
        AddFriend.onClick.AddListener(OnAddFriendClick);
        AddFriendTip.onClick.AddListener(() => { AddFriendTip.Hide(); });
        AvatarSayHiButton.onClick.AddListener(OnSayHiClick);
        AvatarSendMsgButton.onClick.AddListener(OnSendMsgClick);
        GoHallBtn.onClick.AddListener(FirstGoHallHandle);
        AvatarOtherFriendsButton.onClick.AddListener(OnAvatarOtherFriendsButtonClick);
        // Every share button in the array shares one handler, which toggles between full-body and
        // half-body capture.
        foreach (var shareButton in AvatarShareButton)
        {
            shareButton.onClick.AddListener(OnAvatarShareButtonClick);
        }
        PhotoTogether.onClick.AddListener(OnPhotoTogetherClick);
        levelBgBtn.onClick.AddListener(ShowLevelDetails);
        closeLevelDetailBtn.onClick.AddListener(CloseLevelDetails);
        NorrovelAdaptMobileKeyBoard.CreateAndAddComponent(gameObject, _editView.InputView, _editView.Bg.gameObject);
		
        
        // Each of these five listeners has a matching RemoveListener in OnClose. Adding one here
        // without removing it there would leave the closed panel subscribed.
        MsgMgr.AddListener(UIEventID.FriendDataChanged, UpdateFriendUI);
        MsgMgr.AddListener(UIEventID.NetConnect, NetConnect);
        MsgMgr.AddListener(UIEventID.NetDisconnect, NetDisconnect);
        MsgMgr.AddListener(UIEventID.AvatarAsynSaveFail, AvatarAsynSaveFail);
        MsgMgr.AddListener(UIEventID.UpdateBlackList, UpdateBlackStatus);
        _isSelf = Singleton<BaseModel>.Instance.userId == mData.userId;
        // Without a network connection the no-network element is shown and the header switches to
        // CommonMoreHead. NetConnect reverses both.
        if (!Util.NewAvailable)
        {
            ShowNonNetElement();
            _panelHeader = UIPanelHeader.CommonMoreHead;
        }

        SetPageState();
        TimeTestText.text = "";
    }

    /// <summary>
    /// With new data, mData and _userId are replaced. Without it, the current mData is kept and
    /// only the request decision is recomputed.
    /// </summary>
    protected override void OnResume(IUIData uiData = null) //面板重新显示时调用
    {
        base.OnResume(uiData);
        TimeTestText.text = "";
        if (uiData != null)
        {
            mData = uiData as UI_AvatarInfoPanelData;
            _needRequest = NeedRequest();
            _userId = mData.userId;
        }
        else
        {
            _needRequest = NeedRequest();
        }

        _isSelf = Singleton<BaseModel>.Instance.userId == mData.userId;
        SetPageState();
    }

    /// <summary>
    /// Activates the avatar stage and hides the loading tip, then lays out one of three states.
    /// First-guide shows only the nickname editor, with no header, and focuses the input after 0.5
    /// seconds. The own page and the other-user page each show their block, with user info hidden
    /// until SetupUI runs.
    /// </summary>
    private void SetPageState()
    {
        Avatar.AvCharacterCompany.Instance.ActiveShowStage(true);
        AvatarLoadingTip.Hide();
        if (mData.firstGuide)
        {
            selfObj.SetActive(false);
            otherObj.SetActive(false);
            UserInfoView.Hide();
            EditNameElement.gameObject.SetActive(true);
            _containsHeader = false;
            InitHeader();
            // Uses initNickName as the placeholder and falls back to the current nickname when it
            // is null.
            _editView.Placeholder.text = Singleton<BaseModel>.Instance.selfInfo.user.figure.initNickName ?? Singleton<BaseModel>.Instance.selfInfo.user.nickName;
            StartCoroutine(WaitToShow());
        }
        else if (_isSelf)
        {
            selfObj.SetActive(true);
            otherObj.SetActive(false);
            UserInfoView.Hide();
            EditNameElement.gameObject.SetActive(false);
            // On the own page, the first share button replaces the go-hall button only after the
            // hall has been reached. FullInfoCallback repeats the same choice.
            if (Singleton<HomeHallModel>.Instance.IsArriveHall)
            {
                GoHallBtn.Hide();
                AvatarShareButton[0].Show();
            }
            else
            {
                GoHallBtn.Show();
                AvatarShareButton[0].Hide();
            }

        }
        else
        {
            selfObj.SetActive(false);
            otherObj.SetActive(true);
            UserInfoView.Hide();
            EditNameElement.gameObject.SetActive(false);
            AvatarOtherFriendsButton.gameObject.SetActive(true);
            // Both friend-state objects stay hidden until UpdateFriendUI knows whether this user
            // is a friend.
            noFriendObj.SetActive(false);
            addedFriendObj.SetActive(false);
        }
    }

    private IEnumerator WaitToShow()
    {
        yield return new WaitForSeconds(0.5f);
        InputScript.SetFocus(true);
    }

    protected override void InitHeader()
    {
        // The header value is always written to PanelCfg. Only the config handed to
        // UIAdapter.UpdateHeader depends on _containsHeader.
        UIPanelCfg tmpUICfg;
        if (_containsHeader)
        {
            tmpUICfg = PanelCfg;
        }
        else
        {
            tmpUICfg = new UIPanelCfg();
        }
        PanelCfg.Header = _panelHeader;
        UIAdapter.UpdateHeader(tmpUICfg, OnBackBtnClick, OnMoreBtnClick);
    }

    private bool NeedRequest()
    {
        // A request is needed when there is no data, no cache entry for the user, a cache entry
        // without HomeData, or forceUpdate is set. For example, a cached entry with HomeData and
        // forceUpdate false gives false, so PageUpdate renders from the cache.
        return mData == null ||
               _cacheService.CacheData(mData.userId) == null ||
               _cacheService.CacheData(mData.userId).HomeData == null || mData.forceUpdate;
    }

    protected override IUIData GetBackPageData()
    {   
        // When returning to an IM framework page, this user's memory cache is cleared so the next
        // visit refetches. On the own page, the back data is also tagged with the Avatar hall
        // animation. Every other case returns the previous page data unchanged.
        bool isSelf = Singleton<BaseModel>.Instance.IsSelf(mData.userId);
        if (UIAdapter.PrevUIData as UI_IMFrameworkPanelData != null)
        {
            _cacheService.ClearMemoryCacheData(_userId);
            if (isSelf)
            {
                var backData = UIAdapter.PrevUIData as UI_IMFrameworkPanelData;
                if (backData != null) backData.animType = HallAnimationType.Avatar;
                return backData;
            }
        }

        return UIAdapter.PrevUIData;
    }

    protected override void OnClose()
    {
        // Hides the stage and disables pinching first. _userClose is set before the base close, so
        // callbacks that fire later see the panel as left.
        Avatar.AvCharacterCompany.Instance.ActiveShowStage(false);
        Avatar.AvCharacterCompany.Instance.DisablePinch();
        _userClose = true;
        base.OnClose();
        _avatarResService.DestroyService();
        MsgMgr.RemoveListener(UIEventID.FriendDataChanged, UpdateFriendUI);
        MsgMgr.RemoveListener(UIEventID.NetConnect, NetConnect);
        MsgMgr.RemoveListener(UIEventID.NetDisconnect, NetDisconnect);
        MsgMgr.RemoveListener(UIEventID.AvatarAsynSaveFail, AvatarAsynSaveFail);
        MsgMgr.RemoveListener(UIEventID.UpdateBlackList, UpdateBlackStatus);
    }

    protected override void OnShow()
    {
        // The added-friend Animator stays disabled until AddAnimController loads a controller and
        // enables it, so its effect does not play on show.
        addedFriendObj.GetComponent<Animator>().enabled = false;
        // Ensures a cache entry exists for this user before PageUpdate reads it.
        _cacheService.CreateUser(_userId);
        if (AppConfig.ENABLE_LOG)
        {
            TimeTestText.Show();
        }
        else
        {
            TimeTestText.Hide();
        }

        Avatar.AvCharacterCompany.Instance.ActiveShowStage(true);
        Avatar.AvCharacterCompany.Instance.ActivePostProcess(true);
        if (_firstInit)
        {
            _doUpDownAnim = true;
        }

        _userClose = false;
        _isTweening = false;
        ContainerGroup.interactable = true;
        // The slide-in plays only for the user's own page when the back action returns to the hall
        // and the flag is armed. It offsets the panel's rect by its own height, then tweens both
        // offsets back to zero over UIUtils.duration.
        if (CanDoUpDownAnim())
        {
            _doUpDownAnim = false;
            RectTransform avatarRect = transform.rectTransform();
            float height = avatarRect.GetHeight();
            avatarRect.SetTop(-height);
            avatarRect.SetBottom(height);
            // On the first show, both the header and PageUpdate wait until the tween completes. On
            // later slides PageUpdate starts immediately and only the header waits.
            if (_firstInit)
            {
                _isTweening = true;
                _firstInit = false;
                DOTween.To(() => avatarRect.offsetMin, x => avatarRect.offsetMin = x, Vector2.zero, UIUtils.duration).SetEase(UIUtils.tweenType);
                DOTween.To(() => avatarRect.offsetMax, x => avatarRect.offsetMax = x, Vector2.zero, UIUtils.duration).SetEase(UIUtils.tweenType).OnComplete(() =>
                {
                    SetupHeader();
                    PageUpdate();
                    _isTweening = false;
                });
            }
            else
            {
                _isTweening = true;

                PageUpdate();
                DOTween.To(() => avatarRect.offsetMin, x => avatarRect.offsetMin = x, Vector2.zero,
                    UIUtils.duration).SetEase(UIUtils.tweenType);
                DOTween.To(() => avatarRect.offsetMax, x => avatarRect.offsetMax = x, Vector2.zero,
                        UIUtils.duration).SetEase(UIUtils.tweenType)
                    .OnComplete(() =>
                    {
                        SetupHeader();
                        _isTweening = false;
                    });
            }
        }
        else
        {
            SetupHeader();
            PageUpdate();
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        // Hides any waiting indicator and the add-friend tip, and turns off pinch and
        // post-processing. mData is cleared, so the next read of the property creates a fresh
        // empty object.
        MessageBoxExtension.HideWaiting(this);
        if (AddFriendTip.IsActive())
        {
            AddFriendTip.Hide();
        }

        Avatar.AvCharacterCompany.Instance.DisablePinch();
        Avatar.AvCharacterCompany.Instance.ActivePostProcess(false);
        mData = null;
    }

    bool CanDoUpDownAnim()
    {
        // True only for the own page, with AnimationToHall as the back action and _doUpDownAnim
        // armed.
        return _isSelf && mData.backAction == AvatarBackAction.AnimationToHall && _doUpDownAnim;
    }

    void SetupHeader()
    {
        if (_userClose)
            return;

        // The header is hidden during the first guide and until the hall has been reached.
        // Otherwise it is shown.
        if (mData.firstGuide || !Singleton<HomeHallModel>.Instance.IsArriveHall)
        {
            _containsHeader = false;
        }
        else
        {
            _containsHeader = true;
        }

        InitHeader();
    }

    void PageUpdate()
    {
        if (_userClose)
            return;
        // The photo-together button is hidden while the user is in a game.
        PhotoTogether.gameObject.SetActive(!Singleton<BaseModel>.Instance.HasInGame);
        if (!_needRequest)
        {
            // Cache path: the character is placed and the UI is filled from cached home data, with
            // no server request.
            _userData = _cacheService.CacheHomeData(_userId);
            ActiveAvatarRect(true);
            SetupUI(_userData);
        }
        else
        {
            // Clears forceUpdate so a later resume does not refetch because of this same flag.
            // Also resets _finishWear so the character is dressed again.
            mData.forceUpdate = false;
            _finishWear = false;

            // userId为0 不请求服务器
            if (mData.userId == 0)
            {
                MessageBoxExtension.ShowTip("啊哦,好像出错了~");
                return;
            }
            
            // Before fetching, all characters are dismissed, a new resource service replaces the
            // old one, and this user's cached home data and control are cleared. Stale data
            // therefore cannot be shown while the request is pending.
            Avatar.AvCharacterCompany.Instance.AllLeave();
            _avatarResService = new AvatarResService();
            _cacheService.UpdateCacheHomeData(_userId, null);
            _cacheService.UpdateCacheControl(_userId, null);
            _userData = null;
            FetchHomeInfo();
        }
    }

    void ActiveAvatarRect(bool active = true)
    {
        // Times character creation. The elapsed time is appended to TimeTestText, which OnShow
        // shows only when logging is enabled.
        Stopwatch stopwatch = Stopwatch.StartNew();
        if (_userClose || !active)
            return;
        var cacheData = _cacheService.CacheData(_userId);
        // Without a fetched figure, or own-user data, the character falls back to female with an
        // empty user id.
        var gender = AvatarGender.Female;
        string userId = string.Empty;
        if (_userData?.figure != null)
        {
            userId = _userData.figure.userId.ToString();
            gender = _userData.figure.Gender == GenderType.Boy ? AvatarGender.Male : AvatarGender.Female;
        }
        else if (_isSelf)
        {
            userId = Singleton<BaseModel>.Instance.userId.ToString();
            gender = Singleton<BaseModel>.Instance.gender == GenderType.Boy ? AvatarGender.Male : AvatarGender.Female;
        }

        // The stage stays hidden until dressing finishes or is cut short. Each exit path of the
        // callback calls Show again.
        AvatarStage?.Hide();
        if (!_isSelf)
        {
            Avatar.AvCharacterCompany.Instance.MyActive(false, true);
        }

        // Places the avatar stage over AvatarRect for the chosen gender. The Service callback
        // receives the created character control.
        Avatar.AvCharacterCompany.Instance.SetStage(StageType.Avatar, AvatarRect, true, 0, gender).Service(_isSelf, new AvatarRequireData(gender, userId), control =>
        {
            Avatar.AvCharacterCompany.Instance.EnablePinch();
            // A missing cached control means the character is new, so dressing must run even if an
            // earlier pass had finished.
            if (cacheData?.CharacterControl == null)
            {
                _finishWear = false;
            }

            // If the panel was left, or the character is already dressed, only the stage is
            // re-shown and the resources are not applied again.
            if (_userClose || _finishWear)
            {
                AvatarStage?.Show();
                return;
            }

            if (!control.gameObject.activeSelf)
            {
                control.gameObject.SetActive(true);
            }

            stopwatch.Stop();

            TimeTestText.text += "创建角色时间 = " + stopwatch.ElapsedMilliseconds + "\r\n";
            _avatarResService.SetCharacterCtrl(control);
            // The control is stored both in the resource service and in the cache. OnBackBtnClick
            // later drops the cached copy for other users.
            _cacheService.UpdateCacheControl(_userId, control);

            // The own page dresses from the local profile figure. Another user's page dresses from
            // the fetched home data figure.
            UserFigureVO vo = _isSelf ? Singleton<BaseModel>.Instance.selfInfo.user.figure : _userData?.figure;
            Stopwatch clothStopWatch = Stopwatch.StartNew();
            bool clothFinish = false, faceFinish = false;
            var tmpCtl = control;

            // Called once by each of the two resource callbacks, in either order. Only the call
            // that finds both flags set finishes the dressing, restores interaction, hides the
            // loading tip and shows the stage.
            Action checkAction = () =>
            {
                if (clothFinish && faceFinish)
                {
                    if (_userClose || tmpCtl == null)
                    {
                        AvatarStage?.Show();
                        return;
                    }
                    clothStopWatch.Stop();

                    _finishWear = true;
                    TimeTestText.text += "资源下载穿戴时间 = " + clothStopWatch.ElapsedMilliseconds + "\r\n";
                    if (!tmpCtl.gameObject.activeSelf)
                    {
                        tmpCtl.gameObject.SetActive(true);
                    }

                    AvatarLoadingTip.Hide();
                    ContainerGroup.interactable = true;
                    AvatarStage?.Show();
                    Avatar.AvCharacterCompany.Instance.B2A();
                }
            };
            // The first callback reports clothing completion and the second reports face
            // completion.
            _avatarResService.SetAllRes(vo, (suc) =>
            {
                clothFinish = true;
                checkAction.Invoke();
            }, (suc) =>
            {
                faceFinish = true;
                checkAction.Invoke();
            });
        });
        
    }

    protected override void OnBackBtnClick()
    {
        // An Escape press during the slide-in tween is ignored. Back-button clicks are not
        // affected by this check.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (_isTweening)
            {
                return;
            }
        }
        
        // Back is ignored while no header is shown, that is, in the first guide or before the hall
        // has been reached.
        if (_containsHeader == false)
        {
            return;
        }

        // Going back to the IM framework page arms the slide so the next OnShow of this panel
        // plays it.
        if (GetBackPageData() != null && GetBackPageData() is UI_IMFrameworkPanelData)
        {
            _doUpDownAnim = true;
        }

        // Marks the panel as left, dismisses the characters and replaces the resource service. The
        // cached character control is discarded only for other users, so the own control stays
        // cached.
        _userClose = true;
        Avatar.AvCharacterCompany.Instance.DisablePinch();
        Avatar.AvCharacterCompany.Instance.AllLeave();
        AvatarStage?.Show();
        _avatarResService = new AvatarResService();
        if (!_isSelf)
        {
            _cacheService.UpdateCacheControl(_userId, null);
        }

        ActiveAvatarRect(false);
        if (levelDetailsObj.activeSelf)
        {
            CloseLevelDetails();
        }

        // Own page returning to the hall: if the hall has been reached but no IM framework panel
        // exists yet, the panel closes and jumps straight to it. Otherwise the base back runs
        // while this panel, kept at alpha 1, slides up by its height. On completion the offsets
        // are reset, alpha is set to 0 and the hall-to-avatar flag is cleared.
        if (_isSelf && mData.backAction == AvatarBackAction.AnimationToHall)
        {
            if (Singleton<HomeHallModel>.Instance.IsArriveHall == true &&
                UIAdapter.GetUI<UI_IMFrameworkPanel>() == null)
            {
                OnClose();
                UIAdapter.JumpToPage(UI_IMFrameworkPanel.NAME, true, null, false, true);
                return;
            }

            Singleton<BaseModel>.Instance.IsHallToAvater = true;
            base.OnBackBtnClick();
            canvasGroup.alpha = 1;
            RectTransform avatarRect = transform.rectTransform();
            float height = avatarRect.GetHeight();
            DOTween
                .To(() => avatarRect.offsetMin, x => avatarRect.offsetMin = x, new Vector2(0, height),
                    UIUtils.duration).SetEase(UIUtils.tweenType);
            DOTween.To(() => avatarRect.offsetMax, x => avatarRect.offsetMax = x, new Vector2(0, height),
                    UIUtils.duration).SetEase(UIUtils.tweenType)
                .OnComplete(() =>
                {
                    avatarRect.offsetMin = Vector2.zero;
                    avatarRect.offsetMax = Vector2.zero;
                    canvasGroup.alpha = 0;
                    Singleton<BaseModel>.Instance.IsHallToAvater = false;
                });
        }
        else
        {
            base.OnBackBtnClick();
        }
    }

    void FetchHomeInfo()
    {
        Stopwatch stopwatch = Stopwatch.StartNew();
        Action<AvatarHomeData, string> callback = (data, msg) =>
        {
            // Returns if the Unity object was destroyed or the user left before the response
            // arrived.
            if (!this || _userClose)
                return;
            stopwatch.Stop();

            TimeTestText.text = "请求数据时间 = " + stopwatch.ElapsedMilliseconds + "\r\n";

            // A null result shows the server message, if there is one, and leaves the page as it
            // is.
            if (data == null)
            {
                if (!string.IsNullOrEmpty(msg))
                {
                    MessageBoxExtension.ShowTip(msg);
                }

                return;
            }

            // Copies the fetched nickname into the friend model's entry so other views show the
            // current name.
            var user = Singleton<FriendModel>.Instance.GetUserDataByImid(data.imId);
            if (user != null)
            {
                user.nickName = data.nickName;
            }

            _userData = data;
            _cacheService.UpdateCacheHomeData(_userId, data);
            // Another user's character is dressed only now, because its figure comes from this
            // response. The own character was already placed before the request.
            if (!_isSelf)
            {
                ActiveAvatarRect(true);
            }

            SetupUI(data);

            HideNonNetElement();
        };

        if (_isSelf)
        {
            ActiveAvatarRect(true);
        }

        // Until dressing completes, the loading tip is shown and the container blocks input.
        // checkAction in ActiveAvatarRect undoes both.
        if (!_finishWear)
        {
            AvatarLoadingTip.Show();
            ContainerGroup.interactable = false;
        }

        // The stored share user id is cleared once it is valid, but it is sent with the request
        // either way.
        long shareUserId = Singleton<BaseModel>.Instance.FetchShareUserId();
        if (Singleton<BaseModel>.Instance.IsValidShareUserId(shareUserId))
        {
            Singleton<BaseModel>.Instance.ClearShareUserId();
        }

        Debug.Log("读取  FetchHomeInfo shareUserId : " + shareUserId);
        Singleton<AvatarModelService>.Instance.GetAvatarHomeInfo(mData.userId, shareUserId, callback);
    }

    void SetupUI(AvatarHomeData data)
    {
        if (!mData.firstGuide)
        {
            UserInfoView.Show();
        }

        // Medals are filled in every case. The user info view is shown both before and after the
        // field updates whenever the page is not in first-guide mode.
        MealsElement.setData(data.medals, _isSelf);
        if (_isSelf)
        {
            NickNameText.text = Singleton<BaseModel>.Instance.selfInfo.user.nickName;

            // Coin count and level prefer the local profile's detail info and fall back to the
            // fetched data. For example, level 5 shows "Lv 5" on both level labels.
            string coinNums = Singleton<BaseModel>.Instance.selfInfo.user.userDetailInfo?.coinNumView ?? data.coinNumView;
            _coinView.UpdateTopCoin(coinNums);
            var text = "Lv " + (Singleton<BaseModel>.Instance.selfInfo.user.userDetailInfo != null ? Singleton<BaseModel>.Instance.selfInfo.user.userDetailInfo.level.level : data.level.level);
            LevelText2.text = LevelText1.text = text;
        }
        else
        {
            NickNameText.text = data.nickName;
            
            var text = "Lv " + data.level.level;
            LevelText2.text = LevelText1.text = text;

            // The fetched figure is written into the friend model before the friend widgets
            // refresh. If the user is not yet known there, it is fetched first, and a failure
            // shows a retry tip.
            var userVo = Singleton<FriendModel>.Instance.GetUserDataByImid(data.imId);
            if (userVo != null)
            {
                userVo.figure = data.figure;
                UpdateFriendUI();
            }
            else
            {
                Singleton<FriendModel>.Instance.FetchUserInfo(data.imId, (success) =>
                {
                    if (success)
                    {
                        userVo = Singleton<FriendModel>.Instance.GetUserDataByImid(data.imId);
                        userVo.figure = data.figure;
                        UpdateFriendUI();
                    }
                    else
                    {
                        MessageBoxExtension.ShowTip("服务异常，请重试");
                    }
                });
            }
        }

        if (!mData.firstGuide)
        {
            UserInfoView.Show();
        }
    }

    private void UpdateFriendUI(EventMessage eventMessage = null)
    {
        // Runs only for another user's page whose home data has arrived. It is also triggered by
        // FriendDataChanged events.
        if (_userData == null || _isSelf)
            return;
        otherObj.Show();
        // The callback given to IsFriend calls this method again, so the widgets refresh from that
        // callback as well.
        _isFriend = Singleton<FriendModel>.Instance.IsFriend(_userData.imId, () => { UpdateFriendUI(); });
        addedFriendObj.SetActive(_isFriend);
        noFriendObj.SetActive(!_isFriend);
        // Add-friend and say-hi appear only for non-friends, and send-message only for friends.
        // Say-hi and send-message are both hidden while in a game.
        AvatarAddFriendButton.gameObject.SetActive(!_isFriend);
        AvatarSayHiButton.gameObject.SetActive(!_isFriend && !Singleton<BaseModel>.Instance.HasInGame);
        AvatarSendMsgButton.gameObject.SetActive(_isFriend && !Singleton<BaseModel>.Instance.HasInGame);
        PhotoTogether.gameObject.SetActive(!Singleton<BaseModel>.Instance.HasInGame);
        ShowTipAnim();
    }

    private void ShowTipAnim()
    {
        // Only a showTip value of 1 plays the added-friend effect. It starts 0.67 seconds later,
        // if the panel still exists and has not been left.
        if (mData.showTip == 1)
        {
            this.Delay(0.67f, () =>
            {
                if (this == null || _userClose)
                    return;

                AddAnimController();
            });
        }
    }

    private void AddAnimController()
    {
        Animator anim = addedFriendObj.GetComponent<Animator>();
        if (anim == null)
            return;
        // Clearing the controller first makes the null check pass, so the controller is loaded
        // from Resources on every call before the Animator is enabled.
        anim.runtimeAnimatorController = null;
        if (anim.runtimeAnimatorController == null)
        {
            anim.runtimeAnimatorController =
                Resources.Load<RuntimeAnimatorController>(
                    "FX/Anim/fx_controller_UI_AvatarInfoPanel_AddedFriend_01");
        }

        anim.enabled = true;
    }

    protected override void RegisterUIEvent() //ui界面组件注册监听事件
    {
    }

    protected override void OnUpdate() //当逻辑给界面传递事件或数据时用
    {
    }

    protected override IUIData GetMorePageData()
    {
        UI_AvatarSettingPanelData pageData = new UI_AvatarSettingPanelData
        {
            isSelf = _isSelf,
            userId = mData.userId
        };
        // The own page reads identity fields from the local profile. For another user, each field
        // falls back to an empty string, 0 or false while home data is missing.
        if (_isSelf)
        {
            pageData.headUrl = Singleton<BaseModel>.Instance.selfInfo.user.figure.headBodyImg;
            pageData.nickName = Singleton<BaseModel>.Instance.selfInfo.user.nickName;
            pageData.planetNo = Singleton<BaseModel>.Instance.selfInfo.user.planetNo;
            pageData.imId = Singleton<BaseModel>.Instance.selfInfo.user.imId;
        }
        else
        {
            pageData.headUrl = _userData != null ? _userData.figure.headBodyImg : "";
            pageData.nickName = _userData != null ? _userData.nickName : "";
            pageData.blacklisted = _userData != null && _userData.blacklisted;
            pageData.planetNo = _userData != null ? _userData.planetNo : 0;
            pageData.imId = _userData != null ? _userData.imId : "";
        }

        pageData.backAction = mData.backAction;
        return pageData;
    }

    #endregion

    #region 界面按钮点击事件

    /// <summary>
    /// 加金币点击
    /// </summary>
    private void OnTopAddCoinClick()
    {
    }

    /// <summary>
    /// 加好友按钮点击
    /// </summary>
    private void OnAddFriendClick()
    {
        if (_userData == null)
            return;
        // Hides the add-friend tip if it is showing, then opens the add-friend page with the
        // friend model's entry for this user.
        if (AddFriendTip.gameObject.activeSelf) AddFriendTip.Hide();
        var userVo = Singleton<FriendModel>.Instance.GetUserDataByImid(_userData.imId);
        UIAdapter.JumpToPage(UI_AddFriendPanel.NAME, true,
            new UI_AddFriendPanelData { userVo = userVo }, false, true);
    }

    /// <summary>
    /// 打招呼按钮点击
    /// </summary>
    private void OnSayHiClick()
    {
        // Say-hi uses the same path as send-message.
        OnSendMsgClick();
    }

    /// <summary>
    /// 发送消息按钮点击
    /// </summary>
    private void OnSendMsgClick()
    {
        if (_userData == null)
            return;

        // If the previous page is already a chat with this same user, going back is used instead
        // of opening a second chat page.
        if (UIAdapter.PrevUIData as UI_IMChatPanelData != null)
        {
            var backData = UIAdapter.PrevUIData as UI_IMChatPanelData;
            if (backData != null && backData.UserInfo.imId == _userData.imId)
            {
                OnBackBtnClick();
                return;
            }
        }

        UserVO userVo = Singleton<FriendModel>.Instance.GetUserDataByImid(_userData.imId);

        UI_IMChatPanelData data = new UI_IMChatPanelData
        {
            UserInfo = userVo
        };
        UIAdapter.JumpToPage(UI_IMChatPanel.NAME, true, data, false, true);
    }

    /// <summary>
    /// 编辑形象按钮点击
    /// </summary>
    private void OnAvatarFaceEditButtonClick()
    {
        // Face editing always starts from the signed-in user's figure.
        UI_AvatarEditFacePanelData pageData = new UI_AvatarEditFacePanelData();
        pageData.userFigureVo = Singleton<BaseModel>.Instance.figure;
        UIAdapter.JumpToPage(UI_AvatarEditFacePanel.NAME, true, pageData, false, false);
    }

    /// <summary>
    /// 编辑妆容按钮点击
    /// </summary>
    private void OnAvatarFaceMakeupButtonClick()
    {
        UI_AvatarEditFacePanelData pageData = new UI_AvatarEditFacePanelData();
        pageData.makeupFlag = true;
        pageData.userFigureVo = Singleton<BaseModel>.Instance.figure;
        UIAdapter.JumpToPage(UI_AvatarEditFacePanel.NAME, true, pageData, false, false);
    }

    /// <summary>
    /// 编辑服装按钮点击
    /// </summary>
    private void OnAvatarClothEditButtonClick()
    {
        UI_AvatarEditBodyPanelData pageData = new UI_AvatarEditBodyPanelData();
        pageData.figureVo = Singleton<BaseModel>.Instance.figure;
        // Requests a refresh after purchase when the fetched data carries the new-user guide flag.
        if (_userData != null && _userData.showNewUserGuide) pageData.refreshAfterBuy = true;
        UIAdapter.JumpToPage(UI_AvatarEditBodyPanel.NAME, true, pageData, false, false);
    }

    /// <summary>
    /// 拍照按钮点击
    /// </summary>
    private void OnTakePhotoButtonClick()
    {
        ActiveAvatarRect(false);
        MonoSingleton<StatisticsManager>.Instance.Report(
            new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_CLICK, "photoList", "", "", "",
                GetType().ToString(), ""), false);
        UIAdapter.JumpToPage(UI_TakePhotoSceneListPanel.NAME, true, new UI_TakePhotoSceneListPanelData { from = GetType().ToString() }, false, true);
    }

    /// <summary>
    /// 其他好友按钮点击
    /// </summary>
    private void OnAvatarOtherFriendsButtonClick()
    {
        // Opens the other user's friend list only when home data with a friend list has arrived.
        if (_userData == null || _userData.friends == null)
            return;
        var list = _userData.friends;
        if (list != null)
            UIAdapter.JumpToPage(UI_OtherFriendListPanel.NAME, true,
                new UI_OtherFriendListPanelData { friendList = list }, false, true);
    }

    private void OnPhotoTogetherClick()
    {
        // Non-friends get the add-friend tip instead. For friends, the partner id is stored in a
        // static field before the photo scene list opens.
        if (!_isFriend)
        {
            AddFriendTip.Show();
            return;
        }

        ActiveAvatarRect(false);
        UI_TakePhotoSceneListPanel.PhotoTogetherUserId = _userId;
        UIAdapter.JumpToPage(UI_TakePhotoSceneListPanel.NAME, true, new UI_TakePhotoSceneListPanelData { from = GetType().ToString()}, false, true);
    }

    /// <summary>
    /// 生成分享图按钮点击
    /// </summary>
    private void OnAvatarShareButtonClick()
    {
        // Sharing needs fetched home data for the nickname and gender on the screenshot.
        if (_userData == null)
        {
            MessageBoxExtension.ShowTip("啊哦,好像出错了~");
            return;
        }

        Avatar.AvCharacterCompany.Instance.DisablePinch();
        Avatar.AvCharacterCompany.Instance.EnablePinch();
        _isFullBody = !_isFullBody;
        StartCoroutine(Capture());
    }

    IEnumerator Capture()
    {
        // Waits one second after the pinch reset before taking the screenshot. ShowSharePanel
        // receives the saved file path.
        yield return new WaitForSeconds(1);
        MonoSingleton<ScreenShotHandler>.Instance.AvatarScreenShot(_isFullBody, _userData.nickName, _userData.figure.Gender,
            ShowSharePanel);
    }

    void ShowSharePanel(string filePath)
    {
        Debug.Log("screen shot file path : " + filePath);
        var shareInfo = new ShareInfoModel();
        shareInfo.userId = mData.userId;
        // Opens the share panel as a fake dialog. A tip with showTime -1 is shown when a channel
        // starts and is hidden after a successful request, but only if this panel still exists.
        AlertExtension.Dialog(
            UIAdapter.GetUI<UI_CommonSharePannel>(new UI_CommonSharePannelData
            {
                sharePosition = SharePosition.INFO,
                infoModel = shareInfo,
                shareLocalImgPath = filePath,
                ChannelStartAction = () => { MessageBoxExtension.ShowTip("图片加载中～", showTime: -1); },
                RequestFinishAction = suc => { if (this && suc) MessageBoxExtension.HideTip(this); }
            }, isFakeDialog: true));
        canvasGroup.alpha = 1;
        MonoSingleton<StatisticsManager>.Instance.Report(
            new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_SHARE, "personalImage", "",
                _isFullBody ? "quanshen" : "banshen", "", "", ""), false);
    }

    #endregion

    public void OnMedalAreaClick()
    {
        var pageData = new UI_MedalWallPanelData();
        pageData.userId = mData.userId;
        // Opens the medal wall without pushing this panel onto the navigation stack.
        UIAdapter.JumpToPage(UI_MedalWallPanel.NAME, isPush: false, uiData: pageData);
    }

    private void FirstGoHallHandle()
    {
        // Marks the hall as reached and calls UIAdapter.Dispose before jumping to the IM framework
        // page with the new-user-guide animation. The resulting panel is handed to
        // Avatar2Hall.Create.
        Singleton<HomeHallModel>.Instance.ArrivedHall();
        UIAdapter.Dispose();
        UI_IMFrameworkPanelData homeData = new UI_IMFrameworkPanelData {animType = HallAnimationType.NewUserGuide};
        var ui = (UIAdapter.JumpToPage(UI_IMFrameworkPanel.NAME, true,
            homeData, true, true)) as UI_IMFrameworkPanel;
        Avatar2Hall.Create(ui);
    }

    private void FullInfoCallback(bool success, string msg, int bizStatus)
    {
        // The loading indicator from OnSaveButtonClick is hidden on both success and failure.
        MessageBoxExtension.HideAvatarLoading(this);
        if (success)
        {
            // On success the saved name is copied into the home data, the friend model entry, the
            // local profile, the label and the start config. The page then leaves first-guide
            // mode, showing the own layout with the hall-dependent button.
            if (_userData != null)
            {
                _userData.nickName = _saveNickName;

                var tmpUserVo = Singleton<FriendModel>.Instance.GetUserDataByImid(_userData.imId);
                if (tmpUserVo != null)
                {
                    tmpUserVo.nickName = _saveNickName;
                }
            }

            Singleton<BaseModel>.Instance.selfInfo.user.nickName = _saveNickName;
            NickNameText.text = _saveNickName;
            UserInfoView.Show();
            Singleton<UserModelCtrl>.Instance.UpdateStartConfig(Singleton<BaseModel>.Instance.selfInfo.user);
            mData.firstGuide = false;
            EditNameElement.Hide();
            selfObj.SetActive(true);
            if (Singleton<HomeHallModel>.Instance.IsArriveHall)
            {
                GoHallBtn.Hide();
                AvatarShareButton[0].Show();
            }
            else
            {
                GoHallBtn.Show();
                AvatarShareButton[0].Hide();
            }
        }
        else
        {
            // On failure, only the server message is shown, and the editor stays open.
            if (!string.IsNullOrEmpty(msg))
            {
                MessageBoxExtension.ShowTip(msg);
            }
        }
    }

    void OnSaveButtonClick(string name)
    {
        MessageBoxExtension.ShowAvatarLoading(this);
        _saveNickName = name;
        Singleton<UserModelCtrl>.Instance.AccountFullInfo(name, FullInfoCallback);
    }

    #region network change handle

    void NetConnect(EventMessage message)
    {
        // An alpha of almost zero means the panel is not visible, so network changes are ignored.
        if (Math.Abs(canvasGroup.alpha) < 0.0001)
        {
            return;
        }

        // On reconnect the home data is fetched again and the online header is restored.
        HideNonNetElement();
        FetchHomeInfo();
        _panelHeader = UIPanelHeader.CommonMoreHead2;
        InitHeader();
    }

    void NetDisconnect(EventMessage message)
    {
        if (Math.Abs(canvasGroup.alpha) < 0.0001)
            return;
        ShowNonNetElement();
        _panelHeader = UIPanelHeader.CommonMoreHead;
        InitHeader();
    }

    void AvatarAsynSaveFail(EventMessage message)
    {
        if (gameObject.activeSelf && canvasGroup.alpha != 0)
        {
            // Restores head and accessories and dresses the character again. _finishWear is
            // cleared first so ActiveAvatarRect does not stop at its already-dressed check.
            _finishWear = false;
            _avatarResService.AvatarCharacter.RestoreHead();
            _avatarResService.AvatarCharacter.RestoreAccessories();
            ActiveAvatarRect();
        }
    }

    void UpdateBlackStatus(EventMessage message)
    {
        // Expects two parameters, a user id and a bool. A missing, unparsable or non-positive id
        // leaves TryParse with 0 or less and is ignored. Only cached home data is updated, and
        // only if an entry exists. For example, ("123", true) marks cached user 123 as
        // blacklisted.
        if (message.Params.Length < 2)
            return;
        long userId;
        long.TryParse(message.Params[0].ToString(), out userId);
        if (userId <= 0)
            return;
        bool isBlack = (bool)message.Params[1];
        var tmpAvatarData = _cacheService.CacheHomeData(userId);
        if (tmpAvatarData != null)
        {
            tmpAvatarData.blacklisted = isBlack;
        }
    }

    #endregion

    #region 断网

    public void Refresh()
    {
        // Fetches again only when the network is available. Otherwise it shows a tip.
        if (Util.NewAvailable)
        {
            FetchHomeInfo();
        }
        else
        {
            MessageBoxExtension.ShowTip("网络已经断开");
        }
    }

    private void ShowNonNetElement()
    {
        if (NonNetElement == null)
        {
            return;
        }

        NonNetElement.gameObject.SetActive(true);
    }

    private void HideNonNetElement()
    {
        if (NonNetElement == null)
        {
            return;
        }

        // Deactivates only if currently active, and does nothing when no element is assigned.
        if (!NonNetElement.gameObject.activeSelf)
        {
            return;
        }

        NonNetElement.gameObject.SetActive(false);
    }

    #endregion


    #region Clear UI Component References

    protected override void ClearUIComponents()
    {
        // Clears serialized component references so the panel no longer holds them.
        LevelElement = null;
        FriendsElement = null;
        MealsElement = null;
        CoinElement = null;
        AvatarGroup = null;
        AvatarRect = null;
        UserInfoView = null;

        TopCoinText = null;
        TopAddCoin = null;

        EditNameElement = null;

        AvatarFaceEditButton = null;
        AvatarClothEditButton = null;
        TakePhotoButton = null;
        AvatarShareButton = null;
        noFriendObj = null;
        addedFriendObj = null;
        AvatarSayHiButton = null;
        AvatarAddFriendButton = null;
        AvatarSendMsgButton = null;
        NickNameText = null;
        AvatarOtherFriendsButton = null;
        InputScript = null;
        PhotoTogether = null;
    }

    #endregion
}
