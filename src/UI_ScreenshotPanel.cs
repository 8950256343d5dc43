/*
 * Lays out a shareable avatar card in full-body or half-body form. UpdateScreenShotInfo shows one
 * of the two body containers and loads the matching QR sprite. It then requests the body image
 * from its file path, assigns it when the load callback fires, and calls the caller's completion
 * with true.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UObject = UnityEngine.Object;

public class UI_ScreenshotPanel : UIPanel
{
    public const string NAME = "UI_ScreenshotPanel";

    [SerializeField]
    public Image QRImage;
    [SerializeField]
    public Text NameText;
    //半身
    [SerializeField]
    public RectTransform HalfGameObject;
    [SerializeField]
    public Image HalfBgImage;
    [SerializeField]
    public Image HalfBodyImage;

    //全身
    [SerializeField]
    public RectTransform FullGameObject;
    [SerializeField]
    public Image FullBodyImage;


    private UI_ScreenshotPanelData mPrivateData = null;
    /// <summary>
    /// Same pattern as the other panels: the getter creates an empty object when none is set, and
    /// the setter writes mUIData and mPrivateData together.
    /// </summary>
    public UI_ScreenshotPanelData mData { get { if (mPrivateData == null) { mPrivateData = new UI_ScreenshotPanelData(); } return mPrivateData; } set { mUIData = value; mPrivateData = value; } }

    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_ScreenshotPanelData ?? new UI_ScreenshotPanelData();
    }

    protected override void OnResume(IUIData uiData = null)
    {
    }

    protected override void RegisterUIEvent()
    {
    }

    protected override void OnUpdate()
    {
    }

    public void UpdateScreenShotInfo(UI_ScreenshotPanelData shotInfo, System.Action<bool> completion)
    {
        // IsFullBody alone picks which container, QR sprite and file path are used.
        if (shotInfo.IsFullBody)
        {
            //展示全身
            FullGameObject.gameObject.SetActive(true);
            HalfGameObject.gameObject.SetActive(false);
            QRImage.sprite = ResLoader.Load<Sprite>("UI/Page/UI_AvatarInfoPanel/fullBodyQR");
            // Completion runs only from inside this load callback, after the sprite has been
            // assigned.
            ImageManagerExtension.Load(this, shotInfo.FullBodyFilePath,(x)=>
            {
                Debug.Log(">>>>>>>>>>>>>>>>>");
                FullBodyImage.sprite = x.ToSprite();
                completion(true);
            }, LRUCacheGCLevel.High);
        }
        else
        {
            //展示半身
            FullGameObject.gameObject.SetActive(false);
            HalfGameObject.gameObject.SetActive(true);
            QRImage.sprite = ResLoader.Load<Sprite>("UI/Page/UI_AvatarInfoPanel/halfBodyQR");
            ImageManagerExtension.Load(this, shotInfo.HalfBodyFilePath,(x)=>
            {
                Debug.Log(">>>>>>>>>>>>>>>>>");
                var sprite = x.ToSprite();
                HalfBodyImage.sprite = sprite;
                // The half-body image is fixed at 750 wide, with its height scaled to keep the
                // sprite's aspect ratio. A 1500x2000 sprite gives 750/1500*2000 = 1000.
                var width = 750.0f;
                var height = width / sprite.rect.width * sprite.rect.height;
                HalfBodyImage.rectTransform.sizeDelta = new Vector2(width, height);
                completion(true);
            }, LRUCacheGCLevel.High);
        }

        // The name is set in both modes, once the image load has been requested.
        NameText.text = shotInfo.Name;
    }

    protected override void ClearUIComponents()
    {
        QRImage = null;
        NameText = null;
        HalfGameObject = null;
        HalfBgImage = null;
        HalfBodyImage = null;
        FullGameObject = null;
        FullBodyImage = null;
        NameText = null;
    }

}
