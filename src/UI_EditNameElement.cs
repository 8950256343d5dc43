/*
 * Nickname input element loaded from a prefab: Create instantiates it under a parent, and Awake
 * wires the input's change event and the save button. Each change trims the text and reports it
 * through onValueChangedCallback. Outside iOS, text over the length limit is cut and a tip is
 * shown. Saving trims and cuts again, falls back to the placeholder text when the result is empty,
 * writes it back to InputView and passes it to onEndEditCallback.
 */
using Core.Tool;
using DG.Tweening;
using Mopsicus.Plugins;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_EditNameElement : MonoBehaviour
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_EditNameElement";

    public System.Action<string> onEndEditCallback;
    public System.Action<string> onValueChangedCallback;

    [SerializeField]
    public InputField InputView;
    [SerializeField]
    public Text NickNameText;
    [SerializeField]
    public Text Placeholder;
    public MobileInputField InputText;
    [SerializeField]
    public Image Bg;
    [SerializeField]
    public Button EditSaveButton;

     public void Init()
     {
     }

    void Awake()
    {
        InputView.onValueChanged.AddListener(OnValueChanged);
        EditSaveButton.onClick.AddListener(OnSaveButtonClick);
    }

    public static UI_EditNameElement Create(Transform parent)
    {
        UI_EditNameElement element = ResLoader.LoadAndCreat(PATH, parent, false, false).GetComponent<UI_EditNameElement>();
        element.Init();
        return element;
    }

    private void OnSaveButtonClick()
    {
        OnEndEdit();
    }

    private void OnEndEdit()
    {
        // Length is measured with Util.UnistrLenth against the byte limit, and only the trimmed
        // text is checked.
        string txt = InputView.text.Trim();
        if (Util.UnistrLenth(txt) > ConstData.NickNameLimitMaxByteLength)
        {
            txt = Util.SubUnistr(txt, ConstData.NickNameLimitMaxByteLength);
        }
        // The empty check runs after truncation, so a name that is empty or only spaces becomes
        // the placeholder text.
        if (txt.IsNullOrEmpty())
        {
            txt = Placeholder.text;
        }

        InputView.text = txt;
        onEndEditCallback?.CanInvoke()?.Invoke(txt);
    }

    /// <summary>
    /// 输入字数限制
    /// </summary>
    /// <param name="text"></param>
    private void OnValueChanged(string text)
    {
        text = text.Trim();
        int length = Util.UnistrLenth(text);

        // The callback receives the trimmed text before any cut to the limit is applied.
        onValueChangedCallback?.CanInvoke()?.Invoke(text);
        
        if (UnityCallOtherPlatform.isIos())
        {
            return; // IOS不做处理
        }
        
        if (length >ConstData.NickNameLimitMaxByteLength)
        {
            // The tip shows half the byte limit as a character count; for example, a limit of 20
            // shows 10. The cut text goes to the native InputText field rather than InputView, and
            // focus is dropped.
            MessageBoxExtension.ShowTip("最多" + ConstData.NickNameLimitMaxByteLength / 2 + "个字",30,1.5f);
            text = Util.SubUnistr(text, ConstData.NickNameLimitMaxByteLength);
            InputText.Text = text;
            InputText.SetFocus(false);
        }
    }
}
