/*
 * Data for the login panel: Type chooses between registering and binding a phone and defaults to
 * regist, alongside a user sign and a login platform.
 */
using DG.Tweening;
using Mopsicus.Plugins;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using XLua;

public class UI_LoginPanelData : UIPanelData
{
    public MobileType Type = MobileType.regist;
    string userSign;
    public string UserSign
    {
        get => userSign;
        set => userSign = value;
    }
    public LoginPlatform Platform;

    public enum MobileType
    {
        regist,
        bind
    }
}
