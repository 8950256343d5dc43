/*
 * Lets the user type the verification code sent by the register panel and submits it, either to
 * bind the phone to a third-party account or to log in with the phone. UI_MobileVerifyPannelData
 * carries the number, countdown seconds, mode, user sign and platform into InitUI. A TimeControler
 * drives the resend countdown, and typing four or more characters submits without a button press.
 * The link-in response updates the start config, then sends the user to the login page, the gender
 * panel or the default page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_MobileVerifyPannelData : UIPanelData
{
    /// <summary>
    /// Seconds before a new code may be requested; zero or less shows the regain button straight
    /// away.
    /// </summary>
    public int remainingTime;
    public string mobileNum;
    public UI_LoginPanelData.MobileType Type;

    public string UserSign;
    public LoginPlatform Platform;
}

public class UI_MobileVerifyPannel : UIPanel
{
    public const string NAME = "UI_MobileVerifyPannel";

    [SerializeField] public Text MobileNumText;
    [SerializeField] public Button CompleteButton;
    [SerializeField] public Text AndroidLeftTimeText;
    [SerializeField] public Button AndroidRegainButton;
    [SerializeField] public Text AndroidRegainText;
    [SerializeField] public Image AndroidRegainBottomLine;
    [SerializeField] public InputField AndroidInputText;
    public Mopsicus.Plugins.MobileInputField AndroidMobileInputField;

    string mobileNum;

    /// 页面数据
    private UI_MobileVerifyPannelData mPrivateData = null;
    private UI_LoginPanelData.MobileType _MobileType;
    private string _UserSign;
    /// <summary>
    /// Last code submitted; compared with new input to avoid resubmitting the same four characters.
    /// </summary>
    private string codeNum;
    private TimeControler CurTC;
    private LoginPlatform _platform;

    /// <summary>
    /// 页面数据
    /// </summary>
    public UI_MobileVerifyPannelData mData
    {
        get
        {
            if (mPrivateData == null)
                mPrivateData = new UI_MobileVerifyPannelData();

            return mPrivateData;
        }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }

    /// <summary>
    /// 页面数据初始化
    /// </summary>
    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_MobileVerifyPannelData ?? new UI_MobileVerifyPannelData();
        // The countdown component is attached to this panel's GameObject and reused by
        // StartCountDown when a code is resent.
        CurTC = gameObject.AddComponent<TimeControler>();

        mobileNum = mData.mobileNum;
        _MobileType = mData.Type;
        _UserSign = mData.UserSign;
        _platform = mData.Platform;
        MobileNumText.text = "已发送验证码至 +86 " + mobileNum;
        StartCountDown(mData.remainingTime);
        AndroidInputText.onValueChanged.AddListener(OnTextChangeListener);
        // Pre-filled text of four or more characters is submitted here immediately.
        OnTextChangeListener(AndroidInputText.text);
        AndroidMobileInputField.SetFocus(true);
    }

    /// <summary>
    /// Under four characters the complete button is disabled; otherwise it is enabled and the code
    /// is submitted. For example, typing "1234" hides the keyboard, stores codeNum and calls
    /// OnCompleteBtnClick, while a later change event still reading "1234" returns early.
    /// </summary>
    private void OnTextChangeListener(string code)
    {
        if (code.IsNullOrEmpty() || code.Length < 4)
        {
            StartCoroutine(WaitToSetTrue(false));
            return;
        }
        StartCoroutine(WaitToSetTrue(true));

        // Only an exact four-character repeat is skipped; five or more characters are resubmitted
        // on every change.
        if (code.Length == 4 && codeNum == code) return;
        AndroidMobileInputField.Hide();
        Canvas.ForceUpdateCanvases();
        codeNum = code;
        OnCompleteBtnClick();
    }

    /// <summary>
    /// Each change starts its own 0.2 second delay; with equal delays they finish in start order,
    /// so the latest state is applied last.
    /// </summary>
    IEnumerator WaitToSetTrue(bool interactable)
    {
        yield return new WaitForSeconds(0.2f);
        CompleteButton.interactable = interactable;
    }

    /// <summary>
    /// Updates the labels at once, then hands SetRemainingTime and ChangRegainButton to the
    /// TimeControler as callbacks.
    /// </summary>
    public void StartCountDown(int time)
    {
        changeViewState(time);
        CurTC.InitTotalSecond(time, SetRemainingTime, ChangRegainButton);
    }

    private void changeViewState(int time)
    {
        // With 60 the label reads "60s" and the regain button is disabled; at 0 or below the label
        // empties and "重新获取" is shown. The bottom line stays hidden either way.
        if (time > 0)
        {
            AndroidLeftTimeText.text = $"{time}s";
            AndroidRegainButton.enabled = false;
            AndroidRegainText.text = "";
            AndroidRegainBottomLine.gameObject.SetActive(false);
        }
        else
        {
            AndroidLeftTimeText.text = "";
            AndroidRegainButton.enabled = true;
            AndroidRegainText.text = "重新获取";
            AndroidRegainBottomLine.gameObject.SetActive(false);
        }
    }

    private void SetRemainingTime(string time)
    {
        // int.Parse throws if the text is not a whole number.
        changeViewState(int.Parse(time));
    }

    private void ChangRegainButton()
    {
        changeViewState(0);
    }

    /// <summary>
    /// The complete button submits codeNum, which changes only when typed text reaches four
    /// characters.
    /// </summary>
    protected override void RegisterUIEvent()
    {
        CompleteButton.onClick.AddListener(OnCompleteBtnClick);
        AndroidRegainButton.onClick.AddListener(OnRegainBtnClick);
    }

    private void OnRegainBtnClick()
    {
        MessageBoxExtension.ShowWaiting(this, false);
        // Resends to the number shown on this panel; a successful response restarts the countdown.
        Singleton<UserModelCtrl>.Instance.SendIdentifyCode(mobileNum, OnResponseCallback);
    }

    private void OnResponseCallback(bool success, int remainTime, string msg)
    {
        MessageBoxExtension.ShowTip(msg);
        if (success)
        {
            StartCountDown(remainTime);
        }

        MessageBoxExtension.HideWaiting(this);
    }

    /// <summary>
    /// Submits the stored codeNum rather than the field's text; both paths report to
    /// OnLinkInResponseCallback.
    /// </summary>
    private void OnCompleteBtnClick()
    {
        MessageBoxExtension.ShowWaiting(this, false);
        if (_MobileType == UI_LoginPanelData.MobileType.bind)
        {
            // The platform enum is passed as its integer value, with the user sign from the login
            // panel.
            Singleton<UserModelCtrl>.Instance.BindMobile(codeNum, mobileNum, _UserSign, (int)_platform, OnLinkInResponseCallback);
        }
        else
        {
            Singleton<UserModelCtrl>.Instance.MobileLinkIn(codeNum, mobileNum, OnLinkInResponseCallback);
        }
    }

    /// <summary>
    /// Reports a statistic when needGenFace is set, always hides the waiting box and shows msg,
    /// then routes a returned user by blacklist state and the LoginSuccess result.
    /// </summary>
    private void OnLinkInResponseCallback(BaseUserModel userModel, string msg, int bizStatus)
    {
        if (userModel != null)
        {
            if (userModel.needGenFace)
            {
                var statisticsModel = new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_CLICK, "mobileCheckCode", "", mobileNum, userModel.id.ToString(), GetType().ToString(), "", null);
                MonoSingleton<StatisticsManager>.Instance.Report(statisticsModel, true);
            }
        }
        MessageBoxExtension.HideWaiting(this);
        MessageBoxExtension.ShowTip(msg);
        // Clearing codeNum too lets the user retype the same four characters and have them
        // submitted again.
        if (bizStatus == 4)
        {
            AndroidMobileInputField.Text = "";
            AndroidMobileInputField.SetFocus(true);
            codeNum = "";
        }
        if (userModel != null)
        {
            Singleton<UserModelCtrl>.Instance.UpdateStartConfig(userModel);
            if (Singleton<UserModelCtrl>.Instance.IsBlack())
            {
                // The UI is disposed before opening the login page and then the common dialog.
                UIAdapter.Dispose();
                UIAdapter.JumpToPage("UI_LoginPanel");
                UIAdapter.JumpToPage("UI_AppCommonDialog", false, null, false, true);
            }
            else
            {
                // Exactly "false" from LoginSuccess opens the gender panel; any other value goes
                // to the default page.
                Singleton<UserModelCtrl>.Instance.LoginSuccess((x)=> {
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
    }

    protected override void OnUpdate()
    {
    }

    protected override void OnBackBtnClick()
    {
        UIAdapter.BackToPage();
    }

    protected void OnDestroy()
    {
        // Releases the native code input when this panel's object is destroyed.
        UnityCallOtherPlatform.DestroyInputCode();
    }

    protected override void OnShow()
    {
        base.OnShow();
        AndroidMobileInputField.SetVisible(true);

        // The Android status bar is visible only while this panel is shown; OnHide hides it again.
        AndroidStatusBar.statusBarState = AndroidStatusBar.States.Visible;
    }

    protected override void OnHide()
    {
        base.OnHide();
        AndroidMobileInputField.SetVisible(false);

        AndroidStatusBar.statusBarState = AndroidStatusBar.States.Hidden;
    }

    protected override void ClearUIComponents()
    {
        MobileNumText = null;
        AndroidLeftTimeText = null;
        CompleteButton = null;
        AndroidRegainButton = null;
        AndroidRegainText = null;
        AndroidRegainBottomLine = null;
        AndroidInputText = null;
        AndroidMobileInputField = null;
    }
}
