/*
 * Provides a debug panel for choosing the server environment (online, test or custom), a proxy
 * address, logging, account-login display and a test-resources flag. InitUI copies the current
 * AppConfig state into the controls, and only then attaches the change listeners. Picking an
 * environment only previews its addresses: AppConfig is switched briefly and then put back. The
 * URL button applies the choice after logging out, switching account and clearing cached state.
 * The proxy and test-resources settings are stored in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UI_ChangeEnvironmentPanel : UIPanel
{
    public const string NAME = "UI_ChangeEnvironmentPanel";

    #region Components

    [SerializeField]
    public Toggle ToggleOnline;

    [SerializeField]
    public Toggle ToggleTest;

    [SerializeField]
    public Toggle ToggleCustom;

    [SerializeField]
    public InputField IpInputField;

    [SerializeField]
    public InputField PortInputField;

    [SerializeField]
    public InputField HttpInputField;

    [SerializeField]
    public InputField OldTcpIpInputField;

    [SerializeField]
    public InputField OldTcpPortInputField;

    [SerializeField]
    public InputField NewTcpIpInputField;

    [SerializeField]
    public InputField NewTcpPortInputField;

    [SerializeField]
    public Button SureButton;

    [SerializeField]
    public Button UrlButton;

    [SerializeField]
    public Button CloseButton;

    [SerializeField]
    public Toggle LogToggle;

    [SerializeField]
    public Text LogLabel;

    [SerializeField]
    public Text BuildTimeText;

    [SerializeField]
    public Toggle ShowAccountToggle;

    [SerializeField]
    public Toggle ShowTestResourcesToggle;

    [SerializeField]
    public Text ShowAccountLabel;

    #endregion

    private UI_ChangeEnvironmentPanelData mPrivateData;

    /// <summary>
    /// The as-cast with the ?? fallback means mData is never null, even when no data or data of
    /// another type is passed in.
    /// </summary>
    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_ChangeEnvironmentPanelData ?? new UI_ChangeEnvironmentPanelData();

        SureButton.onClick.AddListener(OnSureButtonClick);
        UrlButton.onClick.AddListener(OnUrlSureButtonClick);
        CloseButton.onClick.AddListener(OnCloseButtonClick);

        if (AppConfig.USE_CUSTOM)
            ToggleCustom.isOn = true;
        else if (AppConfig.IS_TEST_ENVIRONMENT)
            ToggleTest.isOn = true;
        else
            ToggleOnline.isOn = true;

        ShowCurrentUrl(AppConfig.USE_CUSTOM, AppConfig.IS_TEST_ENVIRONMENT);

        if (AppConfig.ENABLE_LOG)
        {
            LogToggle.isOn = true;
            LogLabel.text = "打开日志";
        }
        else
        {
            LogToggle.isOn = false;
            LogLabel.text = "关闭日志";
        }

        if (AppConfig.ShowAccountLogin)
        {
            ShowAccountToggle.isOn = true;
            ShowAccountLabel.text = "账号登录打开了";
        }
        else
        {
            ShowAccountToggle.isOn = false;
            ShowAccountLabel.text = "账号登录关闭了";
        }

        // Test resources count as enabled only when the stored value is exactly 1; a missing key
        // reads as 0.
        ShowTestResourcesToggle.isOn = PlayerPrefs.GetInt("TestResources") == 1;

        // Listeners are attached after the initial isOn values are set, so restoring state above
        // does not run the handlers. If they ran, they would preview URLs or start a logout.
        ToggleOnline.onValueChanged.AddListener(OnOnLineValueChanged);
        ToggleTest.onValueChanged.AddListener(OnTestValueChanged);
        ToggleCustom.onValueChanged.AddListener(OnCustomValueChanged);

        LogToggle.onValueChanged.AddListener(OnLogValueChanged);
        ShowAccountToggle.onValueChanged.AddListener(OnShowAccountValueChanged);
        ShowTestResourcesToggle.onValueChanged.AddListener(OnShowTestResourcesValueChanged);

        var proxyIp = PlayerPrefs.GetString("proxy_ip");
        var proxyPort = PlayerPrefs.GetString("proxy_port");
        if (!proxyIp.IsNullOrEmpty())
        {
            if (proxyPort.IsNullOrEmpty())
                proxyPort = "8888";
            IpInputField.text = proxyIp;
            PortInputField.text = proxyPort;
        }
        BuildTimeText.text = "App打包时间: " + UnityCallOtherPlatform.getBuildTime();
    }
    private void OnCustomValueChanged(bool isOn)
    {
        if (!isOn)
            return;
        ShowCurrentUrl(true);
    }

    /// <summary>
    /// Each environment handler reacts only to the toggle being switched on, so the toggle being
    /// switched off never triggers a second preview.
    /// </summary>
    private void OnTestValueChanged(bool isOn)
    {
        if (!isOn)
            return;
        // isTest is left at its default of true, so this previews the test addresses.
        ShowCurrentUrl(false);
    }

    private void OnOnLineValueChanged(bool isOn)
    {
        if (!isOn)
            return;
        ShowCurrentUrl(false, false);
    }

    /// <summary>
    /// Previews an environment without changing it. It saves the two flags, applies the requested
    /// ones and runs SetAppConfig to get the derived addresses, then copies them into the fields.
    /// Finally it restores the saved flags and runs SetAppConfig again. The address fields are
    /// editable only for the custom environment. For example, the online toggle calls this with
    /// (false, false), showing online addresses as read-only.
    /// </summary>
    private void ShowCurrentUrl(bool useCustom, bool isTest = true)
    {
        var customState = AppConfig.USE_CUSTOM;
        var testState = AppConfig.IS_TEST_ENVIRONMENT;
        AppConfig.USE_CUSTOM = useCustom;
        AppConfig.IS_TEST_ENVIRONMENT = isTest;
        AppConfig.SetAppConfig();


        HttpInputField.text = AppConfig.HTTP_SERVER_URL;
        OldTcpIpInputField.text = AppConfig.GameIp;
        OldTcpPortInputField.text = AppConfig.GamePort.ToString();
        NewTcpIpInputField.text = AppConfig.NewGameIp;
        NewTcpPortInputField.text = AppConfig.NewGamePort.ToString();

        HttpInputField.enabled = useCustom;
        OldTcpIpInputField.enabled = useCustom;
        OldTcpPortInputField.enabled = useCustom;
        NewTcpIpInputField.enabled = useCustom;
        NewTcpPortInputField.enabled = useCustom;

        AppConfig.USE_CUSTOM = customState;
        AppConfig.IS_TEST_ENVIRONMENT = testState;
        AppConfig.SetAppConfig();
    }

    private void OnLogValueChanged(bool arg)
    {
        AppConfig.ENABLE_LOG = arg;
        // Turning logging on or off also turns ShowFpb on or off along with the logger.
        MonoSingleton<YYLog>.Instance.LogEnable = arg;
        MonoSingleton<APPInit>.Instance.ShowFpb(arg);
        if (AppConfig.ENABLE_LOG)
            LogLabel.text = "打开日志";
        else
            LogLabel.text = "关闭日志";
    }

    /// <summary>
    /// Switching account login off also runs the full environment-apply flow, including logout, not
    /// just a label change.
    /// </summary>
    private void OnShowAccountValueChanged(bool arg)
    {
        AppConfig.ShowAccountLogin = arg;
        if (AppConfig.ShowAccountLogin)
            ShowAccountLabel.text = "账号登录打开了";
        else
        {
            ShowAccountLabel.text = "账号登录关闭了";
            OnUrlSureButtonClick();
        }
    }

    private void OnShowTestResourcesValueChanged(bool arg)
    {
        PlayerPrefs.SetInt("TestResources", arg ? 1 : 0);
        // Reassigns the value the toggle already holds, and PlayerPrefs stores it as 1 or 0.
        ShowTestResourcesToggle.isOn = arg;
    }

    protected override void OnResume(IUIData uiData = null)
    {
    }

    protected override void RegisterUIEvent()
    {
    }

    protected override void OnUpdate()
    {
    }


    /// <summary>
    /// Applies the selected environment only after logout succeeds and the account switch has
    /// completed. On failure only a tip is shown and AppConfig is left as it was.
    /// </summary>
    private void OnUrlSureButtonClick()
    {
        MessageBoxExtension.ShowTip("正在切换...", 30, 1.5f);
        Singleton<UserModelCtrl>.Instance.AccountLogout(delegate (bool success)
        {
            if (success)
            {
                MsgMgr.SendMessage(UIEventID.LogOut);
                MessageBoxExtension.ShowTip("退出登录", 30, 1.5f);
                MonoSingleton<NimMgr>.Instance.SwitchAccount(delegate
                {
                    // Clears caches, UI and per-user models before the new environment is written,
                    // so nothing from the old session carries over.
                    LRUCacheManager.ClearImageCache();

                    UIAdapter.Dispose();
                    UIAdapter.JumpToPage("UI_LoginPanel", true);
                    Singleton<UserModelCtrl>.Instance.UpdateStartConfig(null);

                    Singleton<BaseModel>.Instance.selfInfo.jcnuserid = "";
                    Singleton<FriendModel>.Instance.DoLogout();
                    Singleton<IMCacheModel>.Instance.DoLogout();
                    Singleton<BaseModel>.Instance.DoLogout();
                    AvatarHelper.DoLogout();
                    Singleton<Main.Model.HomeItemVideoPlayModel>.Instance.DoLogout();
                    URLMap.Clear();

                    // The toggles decide the environment: when both the custom and test toggles
                    // are off, both flags become false, which selects online.
                    AppConfig.USE_CUSTOM = ToggleCustom.isOn;
                    AppConfig.IS_TEST_ENVIRONMENT = ToggleTest.isOn;

                    if (ToggleCustom.isOn)
                    {
                        AppConfig.HTTP_SERVER_URL = HttpInputField.text;
                        AppConfig.GameIp = OldTcpIpInputField.text;
                        // Convert.ToInt32 throws on text that is not numeric, so both port fields
                        // must hold digits when the custom toggle is on.
                        AppConfig.GamePort = Convert.ToInt32(OldTcpPortInputField.text);
                        AppConfig.NewGameIp = NewTcpIpInputField.text;
                        AppConfig.NewGamePort = Convert.ToInt32(NewTcpPortInputField.text);
                    }

                    // SetAppConfig runs last, after the flags and any custom addresses are
                    // written.
                    AppConfig.SetAppConfig();
                });
            }
            else
            {
                MessageBoxExtension.ShowTip("退出登录失败", 30, 1.5f);
            }
        }
        );
    }

    private void OnSureButtonClick()
    {
        // Both values are saved even when empty; an empty IP is how the proxy is switched off.
        PlayerPrefs.SetString("proxy_ip", IpInputField.text);
        PlayerPrefs.SetString("proxy_port", PortInputField.text);

        if (IpInputField.text.IsNullOrEmpty())
            MessageBoxExtension.ShowTip("你已取消代理", 30, 1.5f);
        else
            MessageBoxExtension.ShowTip("代理设置成功", 30, 1.5f);

        // Goes to the default page and then destroys this panel.
        Singleton<UserModelCtrl>.Instance.DefaultJumpPage();
        OnCloseButtonClick();
    }

    private void OnCloseButtonClick()
    {
        Destroy(gameObject);
    }


    protected override void ClearUIComponents()
    {
        ToggleOnline = null;
        IpInputField = null;
        PortInputField = null;
        SureButton = null;
        CloseButton = null;
        BuildTimeText = null;
        LogToggle = null;
        LogLabel = null;
        ShowAccountToggle = null;
        ShowAccountLabel = null;
        ShowTestResourcesToggle = null;
    }

    /// <summary>
    /// The getter creates an empty data object when none is stored yet, so it never returns null.
    /// The setter updates both the base mUIData and this panel's own copy.
    /// </summary>
    public UI_ChangeEnvironmentPanelData mData
    {
        get
        {
            UI_ChangeEnvironmentPanelData tData = mPrivateData;
            if (null == tData)
            {
                tData = new UI_ChangeEnvironmentPanelData();
                mPrivateData = tData;
            }
            return tData;
        }

        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }
}
