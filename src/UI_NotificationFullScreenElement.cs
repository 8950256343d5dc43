/*
 * Shows a full-screen notification image that closes itself when tapped. Init raises the BaseModel
 * flag that marks a full-screen notification as visible, and it loads the image. A tap on the
 * background clears that flag, follows the schema if there is one, tells the owner through
 * DismissCallback, destroys the view and removes the notification from the IM cache.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_NotificationFullScreenElement : MonoBehaviour
{
    static string PATH = "Prefab/UIPrefab/Element/UI_NotificationFullScreenElement";

    [SerializeField] public Button BgButton;
    [SerializeField] public Button CloseButton;
    [SerializeField] public Image FullScreenImage;

    private FullScreenNotification _notification;
    public Action DismissCallback;

    private void Init(FullScreenNotification notification)
    {
        Singleton<BaseModel>.Instance.IsShowFullScreenNotification = true;
        BgButton.onClick.AddListener(OnBgButtonClick);
        _notification = notification;
        // With a null notification, no image is loaded and the prefab sprite stays.
        if (_notification != null)
        {
            ImageManagerExtension.Load(this, _notification.imageUrl, x =>
            {
                if (x != null)
                {
                    Sprite s = x.ToSprite();
                    FullScreenImage.sprite = s;
                }
            }, LRUCacheGCLevel.High);
        }
    }

    #region 动态创建

    public static UI_NotificationFullScreenElement Create(FullScreenNotification notification)
    {
        UI_NotificationFullScreenElement element =
            ResLoader.LoadAndCreat(PATH, false).GetComponent<UI_NotificationFullScreenElement>();
        element.Init(notification);
        return element;
    }

    #endregion

    #region 点击事件

    private void OnBgButtonClick()
    {
        Singleton<BaseModel>.Instance.IsShowFullScreenNotification = false;
        if (_notification.schemaUrl != null)
        {
            UIAdapter.JumpByScheme(_notification.schemaUrl);
        }

        DismissCallback?.Invoke();
        
        // Destroy takes effect at the end of the frame, so the cache removal below still runs.
        Destroy(gameObject);
       
        Singleton<IMCacheModel>.Instance.RemoveNotification(_notification);
    }

    #endregion
}
