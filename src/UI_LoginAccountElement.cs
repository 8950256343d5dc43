/*
 * Username and password login form: Create loads the prefab and Init hooks the button. A click
 * reads both fields and passes them to loginAction if one is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LoginAccountElement : MonoBehaviour
{
    static string PATH = "Prefab/UIPrefab/Element/UI_LoginAccountElement";

    [SerializeField]
    public InputField accountTextField;
    [SerializeField]
    public InputField passwordTextField;
    [SerializeField]
    public Button loginButton;
    
    public System.Action<string,string> loginAction;
    
    public void Init()
    {
        loginButton.onClick.AddListener(onAccountLoginButtonClick);
    }

    public static UI_LoginAccountElement Create()
    {
        UI_LoginAccountElement element = ResLoader.LoadAndCreat(PATH, false).GetComponent<UI_LoginAccountElement>();
        element.Init();
        return element;
    }

    private void onAccountLoginButtonClick()
    {
        // The values are passed exactly as typed, without trimming, so empty fields arrive as
        // empty strings.
        var username = accountTextField.text;
        var password = passwordTextField.text;
        loginAction?.Invoke(username,password);
    }
}
