/*
 * Provides a prefab-based element whose refresh button invokes refreshAction when one is assigned.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_NonNetElement : MonoBehaviour
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_NonNetElement";
    public Action refreshAction;
    [SerializeField] public Button RefreshButton;

    void Init()
    {
        RefreshButton.onClick.AddListener(OnRefreshButtonClick);
    }

    public static UI_NonNetElement Create()
    {
        // Init runs here so that each created instance gets its button listener once.
        var element = ResLoader.LoadAndCreat(PATH).GetComponent<UI_NonNetElement>();
        element.Init();
        return element;
    }

    void OnRefreshButtonClick()
    {
        refreshAction?.Invoke();
    }
}
