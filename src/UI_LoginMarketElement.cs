/*
 * Third-party login chooser: Create loads the prefab, and Init binds every button and the agree
 * toggle. Each login button forwards its LoginType to the Delegate, and each terms button forwards
 * its TermsType. Nothing happens while Delegate is null. Toggling agreement reports the new state
 * to the Delegate and enables or disables the four login buttons together, while the two terms
 * buttons stay usable.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/**
 * 市场账号登录页面
 */
public class UI_LoginMarketElement : MonoBehaviour
{
    static string PATH = "Prefab/UIPrefab/Element/UI_LoginMarketElement";

    /// <summary>
    /// This receives all clicks. Handlers read it at click time, so it can be assigned after
    /// Create.
    /// </summary>
    public IMarketLoginClickable Delegate;
    
    [SerializeField]
    public Button MobileButton;
    [SerializeField]
    public Button UserTermsButton;
    [SerializeField]
    public Button PrivacyTermsButton;
    [SerializeField]
    public Button WeiXinLoginButton;
    [SerializeField]
    public Button QQLoginButton;
    [SerializeField]
    public Button WeiBoLoginButton;
    /// <summary>
    /// 我已阅读并同意
    /// </summary>
    [SerializeField]
    public Toggle AgreeToggle;

    public void Init()
    {
        MobileButton.onClick.AddListener(OnMobileButtonClick);
        UserTermsButton.onClick.AddListener(OnUserTermsButtonClick);
        PrivacyTermsButton.onClick.AddListener(OnPrivacyTermsButtonClick);
        WeiXinLoginButton.onClick.AddListener(OnWeiXinLoginButtonClick);
        QQLoginButton.onClick.AddListener(OnQQLoginButtonClick);
        WeiBoLoginButton.onClick.AddListener(OnWeiBoLoginButtonClick);
        // Init does not apply the toggle's starting value to the buttons; their interactable state
        // changes only when the toggle fires.
        AgreeToggle.onValueChanged.AddListener(OnAgreeToggleClick);
    }

    public static UI_LoginMarketElement Create()
    {
        UI_LoginMarketElement element = ResLoader.LoadAndCreat(PATH, false).GetComponent<UI_LoginMarketElement>();
        element.Init();
        return element;
    }

    /// <summary>
    /// 手机登录
    /// </summary>
    private void OnMobileButtonClick()
    {
        Delegate?.ClickLogin(LoginType.Mobile);
    }
    /// <summary>
    /// 用户协议
    /// </summary>
    private void OnUserTermsButtonClick()
    {
        Delegate?.ClickTerms(TermsType.User);
    }
    /// <summary>
    /// 隐私协议
    /// </summary>
    private void OnPrivacyTermsButtonClick()
    {
        Delegate?.ClickTerms(TermsType.Privacy);
    }
    /// <summary>
    /// 微信登录
    /// </summary>
    private void OnWeiXinLoginButtonClick()
    {
        Delegate?.ClickLogin(LoginType.WeiXin);
    }
    /// <summary>
    /// QQ登录
    /// </summary>
    private void OnQQLoginButtonClick()
    {
        Delegate?.ClickLogin(LoginType.QQ);
    }
    /// <summary>
    /// 微博登录
    /// </summary>
    private void OnWeiBoLoginButtonClick()
    {
        Delegate?.ClickLogin(LoginType.WeiBo);
    }
    /// <summary>
    /// 我已阅读并同意
    /// </summary>
    private void OnAgreeToggleClick(bool isOn)
    {
        Delegate?.ClickCheckoutTerms(isOn);
        // The delegate is told about the change before the buttons are updated.
        MobileButton.interactable = isOn;
        WeiXinLoginButton.interactable = isOn;
        QQLoginButton.interactable = isOn;
        WeiBoLoginButton.interactable = isOn;
    }
}
