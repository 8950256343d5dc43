/*
 * Shows a coin amount next to a buy button; Create loads the prefab and hooks the button's click
 * before returning the component, and UpdateCoinText sets the shown amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_AvatarBuyElement : MonoBehaviour {
    private static string PATH = "Prefab/UIPrefab/Element/UI_AvatarBuyElement";

    [SerializeField]
    public Button ShowBuyInfoButton;

    [SerializeField]
    public Text CoinText;

    public void Init() {
        ShowBuyInfoButton.onClick.AddListener(OnShowBuyInfoButtonClick);
    }

    public static UI_AvatarBuyElement Create() {
        var obj = ResLoader.LoadAndCreat(PATH);
        var element = obj.GetComponent<UI_AvatarBuyElement>();
        element.Init();
        return element;
    }

    void OnShowBuyInfoButtonClick() {
    }

    public void UpdateCoinText(string coin) {
        CoinText.text = coin;
    }
}
