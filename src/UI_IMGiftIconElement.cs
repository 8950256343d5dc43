/*
 * Defines a gift tile for the chat gift panel and the small wrapper that carries its config. Init
 * creates a download overlay, fills in price and name, loads the icon, and sets the overlay from
 * the gift's local resource state. A tap downloads the gift if needed and raises OnClickGift only
 * after that completes. Selection highlighting is applied only to gifts whose resources are local.
 */
using System.Collections . Generic ;
using Avatar . DownloadPlugin ;
using System ;
using UnityEngine ;
using UnityEngine . UI ;
using System . Collections ;
/// <summary>
/// Wraps a GiftConfigData so the panel and its tiles share one selection object per gift.
/// </summary>
public class UI_IMGiftIconElementData
{
    public GiftConfigData NetData;
    public UI_IMGiftIconElementData(GiftConfigData data)
    {
        NetData = data;
    }
}
public class UI_IMGiftIconElement : MonoBehaviour
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_IMGiftIconElement";

    [SerializeField]
    public Image SelectImg;

    [SerializeField]
    public Button IconBtn;

    [SerializeField]
    public Text PriceText;

    [SerializeField]
    public Text NameText;

    public UI_IMGiftIconElementData GiftData;

    private UI_AvatarDownloadElement _downloadElement;

    /// <summary>
    /// Subscribed by the gift panel to update its selection; raised with this tile's data once the
    /// gift is available.
    /// </summary>
    public Action<UI_IMGiftIconElementData> OnClickGift;
    private void Init(UI_IMGiftIconElementData data)
    {
        _downloadElement = UI_AvatarDownloadElement.Create(transform);
        GiftData = data;
        // The overlay starts from the current download state, so gifts already on the device show
        // no progress.
        GiftData.NetData.id.CheckGift(state => UpdateDownloadUI(state.ExchangeStatus()));
        this.Load(GiftData.NetData.iconUrl, str => {
            IconBtn.image.sprite = str.ToSprite();
        }, LRUCacheGCLevel.High);
        IconBtn.onClick.AddListener(OnIconBtnClick);
        PriceText.text = GiftData.NetData.coinPrice.ToString();
        NameText.text = GiftData.NetData.name;
        SelectImg.Hide();
    }
    private void OnIconBtnClick()
    {
        // The first callback raises OnClickGift after the gift is available. The second callback
        // reports state changes to the overlay while a download runs.
        GiftData.NetData.id.CheckAndDownGift(string.Empty, (s, extra) => {
            OnClickGift.InvokeGracefully(GiftData);
        }, state => { UpdateDownloadUI(state.ExchangeStatus()); });
    }
    public void IsShowSelect(bool isShow)
    {
        GiftData.NetData.id.CheckGift(state => {
            // Requests for gifts that are not local are ignored, so undownloaded tiles never show
            // the highlight.
            if (state == ResLocalState.Local)
            {
                SelectImg.gameObject.SetActive(isShow);
            }
        });
    }
    public static UI_IMGiftIconElement Create(Transform parent, UI_IMGiftIconElementData giftData)
    {
        UI_IMGiftIconElement element = ResLoader.LoadAndCreat(PATH, parent, isWorldStays: false).GetComponent<UI_IMGiftIconElement>();
        element.LocalScale(Vector3.one);
        element.Init(giftData);
        return element;
    }
    /// <summary>
    /// Updates the download overlay on top of the icon image for the given state.
    /// </summary>
    private void UpdateDownloadUI(ResDownloadState status)
    {
        _downloadElement.UpdateUI(status, IconBtn.image);
    }
}
