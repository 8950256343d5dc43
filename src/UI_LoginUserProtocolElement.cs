/*
 * Login terms-agreement element: Create loads the prefab at PATH and calls the private Init, which
 * attaches click listeners to both terms buttons and a value listener to the agree toggle.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/**
 * 登录-账户协议
 */
public class UI_LoginUserProtocolElement : MonoBehaviour
{
    private static string PATH = "Scripts/User/UI/Element/UI_LoginUserProtocolElement";

    [SerializeField]
    public Button UserTermsButton;
    [SerializeField]
    public Button PrivacyTermsButton;
    [SerializeField]
    public Toggle AgreeToggle;

    /// <summary>
    /// Init is private and Awake does not call it, so only an instance made through Create has its
    /// listeners attached.
    /// </summary>
    void Init()
    {
        UserTermsButton.onClick.AddListener(OnUserTermsButtonClick);
        PrivacyTermsButton.onClick.AddListener(OnPrivacyTermsButton);
        AgreeToggle.onValueChanged.AddListener(OnAgreeToggleClick);
    }

    public static UI_LoginUserProtocolElement Create()
    {
        UI_LoginUserProtocolElement element = ResLoader.LoadAndCreat(PATH,false).GetComponent<UI_LoginUserProtocolElement>();
        element.Init();
        return element;
    }
    
    private void OnUserTermsButtonClick()
    {
    }
    
    private void OnPrivacyTermsButton()
    {
    }
    
    private void OnAgreeToggleClick(bool isOn)
    {
    }
}
