/*
 * Builds one index-letter button from a prefab. Create loads the prefab and calls Init, which
 * clears the selection, sets the label and makes a click pass this element to the callback.
 * Selection lives only in the Selector object's active flag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class UI_NavigateCharElement : MonoBehaviour
{
    [SerializeField]
    public Image Selector;

    [SerializeField]
    public Text Char;

    private Button clickBtn;
    private Action<UI_NavigateCharElement> callBack;
    private UI_ChatFriendsElement charParent;
    private static string PATH = "Prefab/UIPrefab/Element/UI_NavigateCharElement";

    private void Init(char key, Action<UI_NavigateCharElement> _callBack)
    {
        Selected = false;
        Label = key.ToString();
        callBack = _callBack;
        clickBtn = GetComponent<Button>();
        // The Button must sit on this same object. Init runs once per Create, so the handler is
        // added once.
        clickBtn.onClick.AddListener(OnBtnClick);
    }

    public static UI_NavigateCharElement Create(char key, Action<UI_NavigateCharElement> _callBack)
    {
        var ins = ResLoader.LoadAndCreat(PATH).GetComponent<UI_NavigateCharElement>();
        ins.Init(key, _callBack);
        return ins;
    }

    private void OnBtnClick()
    {
        callBack?.Invoke(this);
    }

    public bool Selected
    {
        get { return Selector.gameObject.activeSelf; }
        set { Selector.gameObject.SetActive(value); }
    }

    public string Label
    {
        get { return Char.text; }
        // A '[' key is shown as "#", and the getter returns the shown text, so that key reads back
        // as "#".
        set { Char.text = value == "[" ? "#" : value; }
    }
}
