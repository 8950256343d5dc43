/*
 * Collects a phone number, then asks UserModelCtrl to send a verification code, either for plain
 * mobile registration or for binding a phone to a third-party account. The mode, user sign and
 * platform come from the login panel's data and are handed on, with the number and the countdown
 * seconds, to UI_MobileVerifyPannel when a code has been sent. When no user id exists yet, the
 * start config is requested first and the code is sent from its callback. Each path opens a
 * waiting box and relies on a response callback to hide it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_MobileRegisterPannel : UIPanel
{
    public const string NAME = "UI_MobileRegisterPannel";

    [SerializeField] public InputField InputMobile;
    [SerializeField] public Button SubmitButton;
    public Mopsicus.Plugins.MobileInputField InputText;


    /// 页面数据
    private UI_MobileRegisterPannelData mPrivateData = null;    
    /// <summary>
    /// Read from the login panel's data in InitUI and passed unchanged to the verification panel.
    /// </summary>
    private UI_LoginPanelData.MobileType _MobileType;
    private string _UserSign;
    private LoginPlatform _platform;


    /// <summary>
    /// 页面数据
    /// </summary>
    public UI_MobileRegisterPannelData mData 
    {
        get
        {
            if(mPrivateData == null)
                mPrivateData = new UI_MobileRegisterPannelData();

            return mPrivateData;
        }
        // Assigning writes both mUIData and the private field so they hold the same object;
        // assigning null makes the next get create an empty instance.
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }

    /// <summary>
    /// 页面数据初始化
    /// </summary>
    protected override void InitUI(IUIData uiData = null){
        // Data of any other type is replaced by an empty instance; the mode, user sign and
        // platform are read from PanelInfo.UIData instead.
        mData = uiData as UI_MobileRegisterPannelData ?? new UI_MobileRegisterPannelData();

        // Requires PanelInfo.UIData to be a UI_LoginPanelData; for any other type the as cast
        // yields null and the member access throws.
        _MobileType = (PanelInfo.UIData as UI_LoginPanelData).Type;
        _UserSign = (PanelInfo.UIData as UI_LoginPanelData).UserSign;
        _platform = (PanelInfo.UIData as UI_LoginPanelData).Platform;

        PanelCfg.Title = _MobileType == UI_LoginPanelData.MobileType.bind ? "绑定手机号" : "手机注册";

        InputMobile.onValueChanged.AddListener(OnInputChanged);
        SubmitButton.onClick.AddListener(OnGetCodeBtnClick);

        // Applies the length rule once to any pre-filled text, so the button state is right before
        // the first keystroke.
        OnInputChanged(InputMobile.text);
        InputText.SetFocus(true);

        InitHeader();
    }

    private void OnInputChanged(string mobile)
    {
        // Needs at least 11 characters: a 10-character entry leaves the button disabled, and 11 or
        // more enable it, since longer input is not rejected.
        if (mobile.IsNullOrEmpty() || mobile.Length < 11)
        {
            SubmitButton.interactable = false;
            return;
        }

        SubmitButton.interactable = true;
    }

    private void OnGetCodeBtnClick()
    {
        if (InputMobile.text.IsNullOrEmpty())
        {
            Debug.Log("请输入手机号");
            return;
        }
        
        // The waiting box stays up until OnStartConfigResponse, OnResponseCallback or
        // OnCheckResponseCallback hides it.
        MessageBoxExtension.ShowWaiting(this, false);
        // Without a user id, OnStartConfigResponse sends the code through SendIdentifyCode
        // whatever the mode, so the bind check below runs only when an id already exists.
        if (!Singleton<UserModelCtrl>.Instance.HasNorrovelUserId)
        {
            Singleton<UserModelCtrl>.Instance.StartConfig(OnStartConfigResponse);
        }
        else
        {
            if (_MobileType == UI_LoginPanelData.MobileType.bind)
            {
                string platformStr = null;
                // Only WeiXin, WeiBo and QQ map to a statistics label; other platforms skip the
                // report but still reach the check below unless they are Unkown.
                if (_platform == LoginPlatform.WeiXin)
                {
                    platformStr = "weChatLogin";
                }
                else if (_platform == LoginPlatform.WeiBo)
                {
                    platformStr = "weiBoLogin";
                }
                else if (_platform == LoginPlatform.QQ)
                {
                    platformStr = "QQLogin";
                }

                if (platformStr.IsNotNullAndEmpty())
                {
                    MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_CLICK, platformStr, "", InputMobile.text, "", GetType().ToString(), "", null), true);
                }

                // With platform Unkown in bind mode no request is sent, so nothing hides the waiting
                // box.
                if (_platform != LoginPlatform.Unkown)
                {
                    Singleton<UserModelCtrl>.Instance.CheckMobileSendIdentifyCode(InputMobile.text, _platform, OnCheckResponseCallback);
                }
            }
            else
            {
                MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_CLICK, "mobileLogin", "", InputMobile.text, "", GetType().ToString(), "", null), true);
                Singleton<UserModelCtrl>.Instance.SendIdentifyCode(InputMobile.text, OnResponseCallback);
            }
        }
    }

    private void OnStartConfigResponse(int code)
    {
        if (code == 0)
        {
            Singleton<UserModelCtrl>.Instance.SendIdentifyCode(InputMobile.text, OnResponseCallback);
        }
        else
        {
            MessageBoxExtension.ShowTip("获取启动数据失败");
            MessageBoxExtension.HideWaiting(this);
        }
    }

    /// <summary>
    /// Used both for direct sends and for the bind dialog's confirm button; on success the verify
    /// panel gets the countdown plus all the context it needs to finish registering or binding.
    /// </summary>
    private void OnResponseCallback(bool success, int remainTime, string msg)
    {
        MessageBoxExtension.ShowTip(msg);
        if (success)
        {
            MessageBoxExtension.ShowTip(msg);
            UI_MobileVerifyPannelData verifyPannelData = new UI_MobileVerifyPannelData();
            verifyPannelData.remainingTime = remainTime;
            verifyPannelData.mobileNum = InputMobile.text;
            verifyPannelData.Type = _MobileType;
            verifyPannelData.UserSign = _UserSign;
            verifyPannelData.Platform = _platform;
            UIAdapter.JumpToPage(nameof(UI_MobileVerifyPannel), true, verifyPannelData, false, true);
        }

        MessageBoxExtension.HideWaiting(this);
    }
    
    /// <summary>
    /// Status 0 goes to verification, 1 and 2 open dialogs, and any other status only hides the
    /// waiting box.
    /// </summary>
    private void OnCheckResponseCallback(int remainTime, int status)
    {
        //发送验证码
        if (status == 0)
        {
            // With status 0 and a negative remainTime no page opens.
            if (remainTime >= 0)
            {
                Debug.Log("获取验证码成功 "+remainTime);
                UI_MobileVerifyPannelData verifyPannelData = new UI_MobileVerifyPannelData();
                verifyPannelData.remainingTime = remainTime;
                verifyPannelData.mobileNum = InputMobile.text;
                verifyPannelData.Type = _MobileType;
                verifyPannelData.UserSign = _UserSign;
                verifyPannelData.Platform = _platform;
                UIAdapter.JumpToPage(nameof(UI_MobileVerifyPannel), true, verifyPannelData, false, true);
            }    
        }
        else if (status == 1)
        {
            // The first button clears the native field for another number; the second sends a code
            // for the same number, handled by OnResponseCallback after this method has already
            // hidden the waiting box.
            AlertExtension.Dialog(UI_CommonAlert.Create(
                    "手机号已注册过2号星球账号，是否与当前账号绑定？",
                    null,
                    "输入新手机号",
                    "绑定", 
                    () =>
                {
                    InputText.Text = "";
                }, () =>
                {
                    Singleton<UserModelCtrl>.Instance.SendIdentifyCode(InputMobile.text, OnResponseCallback);
                }, false, false), 1);
        }
        else if (status == 2)
        {
            AlertExtension.Dialog(UI_CommonAlert.Create(
                "该手机号已被其他账号绑定",
                null,
                "输入新手机号",
                "使用手机号登录",
                () =>
                {
                    InputText.Text = "";
                }, () =>
                {
                    // Leaving through OnBackBtnClick returns to the previous page.
                    OnBackBtnClick();
                }, false, false), 1);
        }
        
        
        MessageBoxExtension.HideWaiting(this);
        
    }

    protected override void OnBackBtnClick()
    {
        UIAdapter.BackToPage();
    }

    protected override void RegisterUIEvent(){}

    protected override void OnUpdate(){}

    protected override void OnShow()
    {
        base.OnShow();
        // The native input is shown 0.1 seconds after the panel appears, while OnHide hides it at
        // once.
        StartCoroutine(WaitToShow());
    }

    IEnumerator WaitToShow()
    {
        yield return new WaitForSeconds(0.1f);
        InputText.SetVisible(true);
    }

    protected override void OnHide()
    {
        base.OnHide();
        InputText.SetVisible(false);
    }

    protected override void ClearUIComponents()
    {
        InputMobile = null;
        SubmitButton = null;
    }

}
