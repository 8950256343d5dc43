/*
 * Creates a contact alert with cancel, yes and link buttons. Init connects each button to a
 * handler that invokes the matching public callback. Callbacks are assigned after Create, and a
 * button whose callback is still null does nothing when clicked.
 */
using System;
using UnityEngine;
using Core;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using XLua;

[Hotfix]
public class UI_ContactAlertElement : MonoBehaviour
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_ContactAlertElement";

    [SerializeField]
    public Button cancelButton;
    [SerializeField]
    public Button yesButton;
    [SerializeField]
    public Button linkButton;
    
    public Action cancelCallback;
    public Action yesCallback;
    public Action linkCallback;

    private void Init()
    {
        cancelButton.onClick.AddListener(OncancelButtonClick);
        yesButton.onClick.AddListener(OnyesButtonClick);
        linkButton.onClick.AddListener(OnlinkButtonClick);
    }

    public static UI_ContactAlertElement Create()
    {
        UI_ContactAlertElement view = ResLoader.LoadAndCreat(PATH).GetComponent<UI_ContactAlertElement>();
        view.Init();
        return view;
    }


    /// <summary>
    /// The callback fields are read at click time, so values assigned after Create still take
    /// effect.
    /// </summary>
    private void OncancelButtonClick()
    {
        if (cancelCallback != null)
            cancelCallback();
    }

    private void OnyesButtonClick()
    {
        if (yesCallback != null)
            yesCallback();
    }

    private void OnlinkButtonClick()
    {
        if (linkCallback != null)
            linkCallback();
    }
}
