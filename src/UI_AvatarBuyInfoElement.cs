/*
 * Popup showing one clothing item's name, price and cover image with a buy button and a wear-now
 * toggle. Create loads the prefab and wires the listeners, updateInfo fills it per item, and the
 * buy button hands the item and the toggle state to buyCallback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_AvatarBuyInfoElement : MonoBehaviour {
    public Action<UI_AvatarClothItemData, bool> buyCallback;

    private static string PATH = "Prefab/UIPrefab/Element/UI_AvatarBuyInfoElement";

    [SerializeField]
    public Button BuyInfoBg;

    [SerializeField]
    public Button BuyInfoBuyButton;

    [SerializeField]
    public Image BuyInfoImage;

    [SerializeField]
    public Text BuyInfoName;

    [SerializeField]
    public Text BuyInfoPrice;

    [SerializeField]
    public Toggle BuyInfoToggle;

    private UI_AvatarClothItemData _data;

    /// <summary>
    /// Mirrors the toggle and is sent with the item to buyCallback.
    /// </summary>
    private bool _wearImmediately;

    public void Init() {
        BuyInfoBg.onClick.AddListener(OnBuyInfoBgClick);
        BuyInfoBuyButton.onClick.AddListener(OnBuyInfoBuyButtonClick);
        BuyInfoToggle.onValueChanged.AddListener(OnBuyInfoToggleClick);
        _wearImmediately = BuyInfoToggle.GetComponent<Toggle>().isOn;
    }

    public static UI_AvatarBuyInfoElement Create() {
        var obj = ResLoader.LoadAndCreat(PATH);
        var element = obj.GetComponent<UI_AvatarBuyInfoElement>();
        element.Init();
        return element;
    }

    public void updateInfo(UI_AvatarClothItemData data) {
        _data = data;
        // Each new item starts with the toggle on, so the wear flag resets to true.
        BuyInfoToggle.GetComponent<Toggle>().isOn = true;
        _wearImmediately = true;
        BuyInfoName.text = _data.materialGroupData.name;
        BuyInfoPrice.text = _data.materialGroupData.coin.ToString();
        // The cover image loads only while the element has a parent; the sprite is set when the
        // load returns.
        if (transform.parent != null)
            this.Load(_data.materialGroupData.coverUrl,
                delegate(string x) { BuyInfoImage.sprite = x.ToSprite(); }, LRUCacheGCLevel.High);
    }

    /// <summary>
    /// Tapping the background only deactivates the popup; it is not destroyed.
    /// </summary>
    public void OnBuyInfoBgClick() {
        gameObject.SetActive(false);
    }

    public void OnBuyInfoBuyButtonClick() {
        if (buyCallback != null) {
            buyCallback(_data, _wearImmediately);
        }
    }

    //试穿
    public void OnBuyInfoToggleClick(bool on) {
        _wearImmediately = on;
    }
}
