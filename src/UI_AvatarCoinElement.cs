/*
 * Displays the user's coin count in a top bar. A click anywhere on the element runs
 * gainCoinCallback, if set, and then opens the daily task panel.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_AvatarCoinElement : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] public Button TopAddCoin;
    [SerializeField] public Text TopCoinText;
    private static string PATH = "Prefab/UIPrefab/Element/UI_AvatarCoinElement";
    public void Init()
    {
    }

    private void Awake()
    {
    }

    public static UI_AvatarCoinElement Create()
    {
        var view = ResLoader.LoadAndCreat(PATH, false).GetComponent<UI_AvatarCoinElement>();

        view.Init();

        return view;
    }
    
    private void OnTopAddCoinClick()
    {
        if (gainCoinCallback != null)
        {
            gainCoinCallback();
        }
        
        UIAdapter.JumpToPage("UI_CommonDailyTaskPanel", true, new UI_CommonDailyTaskPanelData(), false, true);
    }

    public void UpdateTopCoin(string coin)
    {
        // A null count is shown as "0".
        TopCoinText.text = coin ?? "0";
    }

    public Action gainCoinCallback;
    /// <summary>
    /// Clicks are handled for the whole element through the pointer handler, not through a button
    /// listener.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        OnTopAddCoinClick();
    }
}
