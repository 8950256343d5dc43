/*
 * Runs the login screen: it wires the agreement toggle, the terms links, account login, mobile
 * registration and the third-party market and saved-account elements into one login flow. Each
 * login route first checks whether UserModelCtrl has a user id; if not, it calls StartConfig and
 * continues from that callback. Account login and platform auth both end in
 * OnLinkInResponseCallback, which opens the blacklist dialog, the gender panel, the default page
 * or the mobile binding page. _loginPlatform and userSign carry state from the click to the
 * asynchronous callbacks. On iOS, a repeating timer polls StartConfig, and a saved "allow_reg"
 * preference chooses between the market group and the review group.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using JetBrains.Annotations;
using LitJson;
using System.Text;
using XLua;
using Spine.Unity;
using DG.Tweening;

[XLua.Hotfix]
public class UI_LoginPanel : UIPanel,IUserTermViewable,IMarketLoginClickable{

    /// <summary>
    /// Id read from the last successful platform auth; it is copied into mData when link-in
    /// succeeds with no user model, so the mobile page can bind to it.
    /// </summary>
    private string userSign;

    /// <summary>
    /// Stops the once-per-second CheckReviewStatus timer from starting a second StartConfig while
    /// one is pending; it is reset when offline or in the StartConfig callback.
    /// </summary>
    private bool _requestingStartconfig = false;

    /// <summary>
    /// Set by PlatformLogin before the asynchronous StartConfig or authLogin calls, and read later
    /// by OnStartConfigResponse, onAuthSuccess and the binding branch; the account and mobile paths
    /// reset it to Unkown.
    /// </summary>
    private LoginPlatform _loginPlatform = LoginPlatform.Unkown;
    public const string NAME = "UI_LoginPanel";

    [SerializeField]
    public Transform AccountGroup;
    [SerializeField]
    public Transform PasswordGroup;
    [SerializeField]
    public Toggle AgreeToggle;
    [SerializeField]
    public Button UseITermsButton;
    [SerializeField]
    public Button UseIProtocolButton;
    [SerializeField]
    public Button TestReviewButton;

    [SerializeField]
    public Button IMTest;

    [SerializeField]
    public Button TestShare;
    [SerializeField]
    public InputField accountTextField;
    [SerializeField]
    public InputField passwordTextField;
    /// <summary>
    /// 账号登录按钮
    /// </summary>
    [SerializeField]
    public Button loginButton;
    /// <summary>
    /// 手机号注册登录按钮
    /// </summary>
    [SerializeField]
    public Button mobileButton;
    /// <summary> 审核 </summary>
    [SerializeField]
    public GameObject reviewGroup;
    /// <summary> 第三方市场登录 </summary>
    [SerializeField]
    public UI_LoginMarketElement LoginMarketGroup;   /// <summary> 账号登录 </summary>
    [SerializeField]
    public UI_LoginAccountElement LoginAccountElement;

    private UI_LoginPanelData mPrivateData = null;

    /// <summary>
    /// The getter creates an empty data object on first read, so callers never get null; the setter
    /// also points the base field mUIData at the same object.
    /// </summary>
    [XLua.BlackList]
    public UI_LoginPanelData mData
    {
        get
        {
            if (mPrivateData==null)
            {
                mPrivateData = new UI_LoginPanelData();
            }

            return mPrivateData;
        }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }

    protected override void InitUI(IUIData uiData = null)
    {
        AppUtils.SetPortrait();
        Singleton<BaseModel>.Instance.hasInitHome = false;
        gameObject.name = NAME;

        // Null or any other data type is replaced by a fresh UI_LoginPanelData.
        if (uiData != null && uiData is UI_LoginPanelData)
        {
            mData = uiData as UI_LoginPanelData;
        }
        else
        {
            mData = new UI_LoginPanelData();
        }

        AgreeToggle.onValueChanged.AddListener(OnAgreeToggleClick);
        UseITermsButton.onClick.AddListener(OnUseTermsButtonClick);
        UseIProtocolButton.onClick.AddListener(OnUseProtocolButtonClick);
        loginButton.onClick.AddListener(onAccountLoginButtonClick);
        mobileButton.onClick.AddListener(OnMoblieButtonClick);

        LoginMarketGroup.Init();
        LoginMarketGroup.Delegate = this;
        LoginAccountElement.Init();
        // Picking a saved account fills both fields and runs the same validation and login path as
        // the login button.
        LoginAccountElement.loginAction = (account, password) =>
        {
            accountTextField.text = account; passwordTextField.text = password;
            onAccountLoginButtonClick();
        };
        // On iOS, review-status messages refresh the UI, and while there is no user id
        // CheckReviewStatus runs every second, starting after one second; the listener is removed
        // in OnClose.
        if (UnityCallOtherPlatform.isIos())
        {
            MsgMgr.AddListener(UIEventID.ReceiveReviewStatus, ReceiviReviewStatusCallback);
            if (!Singleton<UserModelCtrl>.Instance.HasNorrovelUserId)
            {
                InvokeRepeating("CheckReviewStatus", 1.0f, 1.0f);
            }
            // Chooses the market or review group at once; the other platforms always show the
            // market group and hide the review group.
            ChangeReviewUi();

            LoginAccountElement.gameObject.SetActive(AppConfig.ShowAccountLogin);
        }
        else
        {
            if (UnityCallOtherPlatform.isAndroid())
            {
                LoginMarketGroup.gameObject.SetActive(true);
                reviewGroup.SetActive(false);
                LoginAccountElement.gameObject.SetActive(AppConfig.ShowAccountLogin);
            }
            else
            {
                reviewGroup.SetActive(false);
                LoginMarketGroup.gameObject.SetActive(true);
                LoginAccountElement.gameObject.SetActive(AppConfig.ShowAccountLogin);
            }
        }
    }

    protected override void OnClose()
    {
        base.OnClose();
        if (UnityCallOtherPlatform.isIos())
        {
            MsgMgr.RemoveListener(UIEventID.ReceiveReviewStatus, ReceiviReviewStatusCallback);
        }
    }
    protected override void OnShow()
    {
        base.OnShow();
        
        LoginAccountElement.gameObject.SetActive(AppConfig.ShowAccountLogin);
    }

    protected override void RegisterUIEvent()
    {
    }


    /// <summary>
    /// Ensures the page-show statistic is sent once per panel instance, on the first frame where
    /// IsFirst returns false.
    /// </summary>
    bool reported = false;


    protected override void OnUpdate()
    {
        if (!MonoSingleton<StatisticsManager>.Instance.IsFirst()&&!reported)
        {
            MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(
                 StatisticsConstant.STATISTICS_ACTION_SHOW,
                 "loginPage",
                 "",
                 Singleton<BaseModel>.Instance.selfInfo?.jcnuserid,
                 "",
                 this.GetType().ToString(),
                 "",
                 null), true);

            reported = true;
        }

        // Escape, the Android back key, quits the app from this screen.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AppUtils.QuitApp();
        }
    }

    private void onAccountLoginButtonClick()
    {
        _loginPlatform = LoginPlatform.Unkown;
        // Empty account or password stops here with a tip and no request.
        if (accountTextField.text == null || accountTextField.text.IsNullOrEmpty())
        {
            MessageBoxExtension.ShowTip("请正确填写账户");
            return;
        }
        else
        {
            if (passwordTextField.text == null || passwordTextField.text.IsNullOrEmpty())
            {
                MessageBoxExtension.ShowTip("请正确填写密码");
                return;
            }
            else
            {
                string account = accountTextField.text;
                string password = passwordTextField.text;
                // Without a user id, start config is fetched first; on result 0,
                // OnAccountLoginStartConfigResponse calls this method again, which re-reads the
                // fields.
                if (!Singleton<UserModelCtrl>.Instance.HasNorrovelUserId)
                {
                        MessageBoxExtension.ShowWaiting(this);
                        Singleton<UserModelCtrl>.Instance.StartConfig(OnAccountLoginStartConfigResponse);
                }
                else
                {
                        MessageBoxExtension.ShowWaiting(this);
                        Singleton<UserModelCtrl>.Instance.AccountLogin(account, password, this.OnLinkInResponseCallback);
                }
            }
        }
    }

    private void OnMoblieButtonClick()
    {
        // Mobile registration is not tied to a platform, so the page gets Type regist and Platform
        // Unkown.
        _loginPlatform = LoginPlatform.Unkown;
        mData.Type = UI_LoginPanelData.MobileType.regist;
        mData.Platform = _loginPlatform;
        UIAdapter.JumpToPage(UI_MobileRegisterPannel.NAME, true, mData, false, true);
    }

    private void OnAccountLoginStartConfigResponse(int configModel)
    {
        MessageBoxExtension.HideWaiting(this);
        // Only result 0 counts as success; any other value shows the failure tip and ends the
        // login.
        if (configModel == 0)
        {
            onAccountLoginButtonClick();
        }
        else
        {
            MessageBoxExtension.ShowTip("获取启动数据失败");
        }
    }

    private void OnStartConfigResponse(int configModel)
    {
        // Same check for the platform path; no waiting indicator is shown here, so none is hidden.
        if (configModel == 0)
        {
            UnityCallOtherPlatform.authLogin(_loginPlatform);
        }
        else
        {
            MessageBoxExtension.ShowTip("获取启动数据失败");
        }
    }

    public void onAuthSuccess(string userInfoString)
    {
        // Expects a JSON object with an "id" field; that id is stored in userSign and linked in
        // under _loginPlatform cast to its int value.
        JsonData userInfo = JsonMapper.ToObject(userInfoString);
        MessageBoxExtension.ShowWaiting(this);
        userSign = userInfo["id"].ToString();
        Singleton<UserModelCtrl>.Instance.PlatformLinkIn((int)_loginPlatform, userInfo["id"].ToString(), this.OnLinkInResponseCallback);
    }

    private void OnLinkInResponseCallback(BaseUserModel userModel, bool isSuccess)
    {
        MessageBoxExtension.HideWaiting(this);
        if (isSuccess)
        {
            // A successful response with a null model means the platform account has no phone
            // number yet; the else branch opens the mobile page in bind mode with userSign and the
            // platform.
            if (userModel != null)
            {
                Singleton<UserModelCtrl>.Instance.UpdateStartConfig(userModel);
                if (Singleton<UserModelCtrl>.Instance.IsBlack())
                {
                    UIAdapter.JumpToPage("UI_AppCommonDialog", false, null, false, true);
                }
                else {
                    // LoginSuccess passes a string: exactly "false" opens the gender panel, and
                    // any other value, null included, goes to the default page.
                    Singleton<UserModelCtrl>.Instance.LoginSuccess(x =>
                    {
                        // 如果进入游戏时没有选过性别
                        if ("false".Equals(x))
                        {
                            UIAdapter.JumpToPage("UI_GenderPanel", true, null, false, false);
                        }
                        else
                        {
                            Singleton<UserModelCtrl>.Instance.DefaultJumpPage();
                        }
                    });
                }
            }
            else
            {
                MessageBoxExtension.ShowTip("需要绑定手机号");
                mData.Type = UI_LoginPanelData.MobileType.bind;
                mData.UserSign = userSign;
                mData.Platform = _loginPlatform;
                UIAdapter.JumpToPage(UI_MobileRegisterPannel.NAME, true, mData, false, true);
            }
        }
        else
        {
            MessageBoxExtension.ShowTip("登录失败");
        }
    }

    public void onAuthFail(string errCodeString)
    {
        Debug.Log("onAuthFail : " + errCodeString);
    }

    private void OnAgreeToggleClick(bool isOn)
    {
        // Unticking the agreement disables both input fields and both login buttons; ticking it
        // enables them again.
        accountTextField.interactable = isOn;
        passwordTextField.interactable = isOn;
        loginButton.interactable = isOn;
        mobileButton.interactable = isOn;
    }

    private void OnUseTermsButtonClick()
    {
        OpenWebView("https://docs.example/doc-server.html");
    }

    private void OnUseProtocolButtonClick()
    {
        OpenWebView("https://docs.example/doc-private.html");
    }

    private void OpenWebView(string uri)
    {
        // Wraps the address in page data and opens the web view page.
        UI_WebViewPanelData webViewData = new UI_WebViewPanelData(uri);
        UIAdapter.JumpToPage(UI_WebViewPanel.NAME, true, webViewData, false, false);
    }
    /// <summary> 改变审核UI显示 </summary>
    void ChangeReviewUi()
    {
        //进入审核申请登录
        if (!Singleton<UserModelCtrl>.Instance.HasNorrovelUserId)
        {
            LoginMarketGroup.gameObject.SetActive(false);
            reviewGroup.SetActive(true);
        }
        else
        {
            // With a user id, the saved allow_reg value decides whether the review group or the
            // market group is shown.
            if (IsReviewing())
            {
                Debug.Log("allowReg 审核中...");
                LoginMarketGroup.gameObject.SetActive(false);
                reviewGroup.SetActive(true);
            }
            else
            {
                Debug.Log("allowReg 审核通过");
                LoginMarketGroup.gameObject.SetActive(true);
                reviewGroup.SetActive(false);
            }
        }
    }

    private bool IsReviewing()
    {
        // Returns false only when the pref equals false.ToString(), which is "False"; the
        // comparison is case-sensitive. Example: "" gives true, "True" gives true, "false" in
        // lower case gives true, and "False" gives false.
        string allowReg = PlayerPrefs.GetString("allow_reg");
        Debug.Log("allowReg begin :  " + allowReg);
        if (allowReg.IsNullOrEmpty())
        {
            Debug.Log("allowReg end :  " + true);
            return true;
        }
        else
        {
            if (allowReg.Equals(true.ToString()))
            {
                Debug.Log("allowReg end :  " + true);
                return true;
            }
            else if (allowReg.Equals(false.ToString()))
            {
                Debug.Log("allowReg end :  " + false);
                return false;
            }
            else
            {
                Debug.Log("allowReg end :  " + true);
                return true;
            }
        }
    }

    private void ReceiviReviewStatusCallback(EventMessage msg)
    {
        ChangeReviewUi();
    }


    private void CheckReviewStatus()
    {
        // Offline ticks clear the pending flag and wait for the next tick.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            _requestingStartconfig = false;
            return;
        }
        if (_requestingStartconfig)
        {
            return;
        }
        _requestingStartconfig = true;
        if (!Singleton<UserModelCtrl>.Instance.HasNorrovelUserId)
        {
            MessageBoxExtension.ShowWaiting(this);
            // Whatever result StartConfig returns, the callback stops the repeating timer, clears
            // the flag and refreshes the review UI.
            Singleton<UserModelCtrl>.Instance.StartConfig(i =>
            {
                CancelInvoke("CheckReviewStatus");
                MessageBoxExtension.HideWaiting(this);
                _requestingStartconfig = false;
                ChangeReviewUi();
            });
        }
    }


    /// <summary> 协议选择点击 </summary>
    /// <param name="isAgree"></param>
    public void ClickCheckoutTerms(bool isAgree)
    {
        // Interface entry from the market element; it has the same effect on the inputs as the
        // toggle, but AgreeToggle's own state is not changed.
        OnAgreeToggleClick(isAgree);
    }

    /// <summary> 用户协议/隐私条款点击 </summary>
    /// <param name="termsType"></param>
    public void ClickTerms(TermsType termsType)
    {
        // Any other terms type does nothing.
        switch (termsType)
        {
            case TermsType.User:
                OnUseTermsButtonClick();
                break;
            case TermsType.Privacy:
                OnUseProtocolButtonClick();
                break;
        }
    }

    public void ClickLogin(LoginType loginType)
    {
        // Each LoginType maps to a LoginPlatform; any value not listed is ignored.
        switch (loginType)
        {
            case LoginType.Mobile:
                OnMoblieButtonClick();
                break;
            case LoginType.WeiXin:
                PlatformLogin(LoginPlatform.WeiXin);
                break;
            case LoginType.QQ:
                PlatformLogin(LoginPlatform.QQ);
                break;
            case LoginType.WeiBo:
                PlatformLogin(LoginPlatform.WeiBo);
                break;
        }
    }

    private void PlatformLogin(LoginPlatform platform)
    { 
        if (platform == LoginPlatform.Unkown)
        {
            MessageBoxExtension.ShowTip("登录平台未知");
            return;
        }
        // Stored here because OnStartConfigResponse and onAuthSuccess read the platform from this
        // field and do not receive it as an argument.
        _loginPlatform = platform;
        if (!Singleton<UserModelCtrl>.Instance.HasNorrovelUserId)
        {
            Singleton<UserModelCtrl>.Instance.StartConfig(OnStartConfigResponse);
        }
        else
        {
            UnityCallOtherPlatform.authLogin(platform);
        }
    }

    protected override void ClearUIComponents()
    {
        // Drops the references to these serialized components when the panel is cleared.
        AgreeToggle = null;
        UseITermsButton = null;
        UseIProtocolButton = null;
        TestReviewButton = null;
        IMTest = null;
        TestShare = null;
    }

}
