/*
 * Shows a coin tip popup. Tapping its background hides it; tapping the get-coin button runs
 * gainCoinCallback, if set, and then opens the daily task panel. Init, called from Create, wires
 * both buttons.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_AvatarCoinTipElement : MonoBehaviour
{
    [SerializeField] public Button CoinTipBg;
    [SerializeField] public Button CoinTipGetCoinButton;
    [SerializeField] public Text CoinTipTipText;
    private static string PATH = "Prefab/UIPrefab/Element/UI_AvatarCoinTipElement";

    public void Init()
    {
        CoinTipBg.onClick.AddListener(OnBgClick);
        CoinTipGetCoinButton.onClick.AddListener(OnGetCoinButtonClick);
    }

    public static UI_AvatarCoinTipElement Create()
    {
        var view = ResLoader.LoadAndCreat(PATH, false).GetComponent<UI_AvatarCoinTipElement>();

        view.Init();

        return view;
    }
    
    private void OnBgClick()
    {
        // Only deactivates the popup's object, so the same instance can be shown again.
        gameObject.SetActive(false);
    }
    
    private void OnGetCoinButtonClick()
    {
        if (gainCoinCallback != null)
        {
            gainCoinCallback();
        }
        // 金币任务面板
        UIAdapter.JumpToPage("UI_CommonDailyTaskPanel", true, new UI_CommonDailyTaskPanelData(), false, true);
    }

    public Action gainCoinCallback;
}
