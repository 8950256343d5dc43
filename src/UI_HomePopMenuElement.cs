/*
 * Builds a small drop-down menu with search-friend, scan-QR and my-QR-code entries, placed just
 * below the current page's QR button. Choosing an entry reports its PopMenuType through
 * PopMenuAction and destroys the menu. Tapping the background destroys it without any callback.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Newtonsoft.Json;

public class UI_HomePopMenuElement : MonoBehaviour
{
    private static string PATH = "Prefab/Home/UI_HomePopMenuElement";

    /// <summary>
    /// 点击按钮的回调事件
    /// </summary>
    public Action<PopMenuType> PopMenuAction;

    [SerializeField]
    public Button BgButton;

    [SerializeField]
    public Button SearchFriendButton;

    [SerializeField]
    public Button ScanQRButton;

    [SerializeField]
    public Button MyQRCodeButton;

    [SerializeField]
    public RectTransform PopImage;

    private void Init()
    {
        BgButton.onClick.AddListener(OnBgButtonClicked);
        SearchFriendButton.onClick.AddListener(OnSearchFriendButtonClicked);
        ScanQRButton.onClick.AddListener(OnScanQRButtonClicked);
        MyQRCodeButton.onClick.AddListener(OnMyQRCodeButtonClicked);

        // Requires UIAdapter.CurrPage to be a UI_IMFrameworkPanel, since any other page makes this
        // cast throw. The popup is offset 80 units left and 90 down, or 110 down when isIphoneX
        // reports true.
        var pos = ((UI_IMFrameworkPanel)(object)UIAdapter.CurrPage).QRBtn.GetComponent<RectTransform>().position;
        pos.y -= (UnityCallOtherPlatform.isIphoneX() ? 110 : 90);
        pos.x -= 80;
        PopImage.position = pos;
    }

    /// <summary>
    /// 弹出菜单类型
    /// </summary>
    public enum PopMenuType
    {
        /// <summary>
        /// Numbering starts at 1, so ScanQRCode is 2 and MyQRCode is 3.
        /// </summary>
        SearchFriend = 1,
        ScanQRCode,
        MyQRCode,
    }

    //打开弹出菜单
    public static UI_HomePopMenuElement Create()
    {
        var go = ResLoader.LoadAndCreat(PATH);
        UI_HomePopMenuElement homePopMenuModel = go.GetComponent<UI_HomePopMenuElement>();
        homePopMenuModel.Init();
        return homePopMenuModel;
    }

    private void OnBgButtonClicked()
    {
        Destroy(gameObject);
    }

    private void OnSearchFriendButtonClicked()
    {
        // The callback runs before Destroy, while the menu object still exists.
        PopMenuAction?.Invoke(PopMenuType.SearchFriend);
        Destroy(gameObject);
    }

    private void OnScanQRButtonClicked()
    {
        PopMenuAction?.Invoke(PopMenuType.ScanQRCode);
        Destroy(gameObject);
    }

    private void OnMyQRCodeButtonClicked()
    {
        PopMenuAction?.Invoke(PopMenuType.MyQRCode);
        Destroy(gameObject);
    }
}
