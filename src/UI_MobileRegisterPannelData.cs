/*
 * Holds the data for the mobile registration page: the remaining verification-code time, the phone
 * number, register or bind mode, and the user id and platform used for binding.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LitJson;
using XLua;

[XLua.Hotfix]
public class UI_MobileRegisterPannelData : UIPanelData
{
    /// <summary>
    /// 验证码时间
    /// </summary>
    public int remainingTime;
    /// <summary>
    /// 手机号
    /// </summary>
    public string mobileNum;
    /// <summary>
    /// 注册类型
    /// </summary>
    public UI_LoginPanelData.MobileType Type;

    public string UserSign;

    public LoginPlatform Platform = LoginPlatform.Unkown;
}
