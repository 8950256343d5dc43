/*
 * Shows a user's avatar, nickname and planet number, with a QR code built from their imId. InitUI
 * and OnResume store the incoming data and call SetupData. SetupData takes the avatar from a
 * passed sprite or loads headBodyImg, fetches the planet number when it is 0, and renders a 256 by
 * 256 code through ZXing.
 */
using ZXing;
using ZXing.QrCode;
using UnityEngine.UI;
using UnityEngine;


public class UI_QRCodePanel : UIPanel
{
    private const int length = 256;
    public const string NAME = "UI_QRCodePanel";
    [SerializeField] public RawImage QRCode;
    [SerializeField] public Image IconBg;
    [SerializeField] public Image Avatar;
    [SerializeField] public Text NickName;
    [SerializeField] public Text IDText;
    private UI_QRCodePanelData mPrivateData = null;

    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_QRCodePanelData ?? new UI_QRCodePanelData();
        SetupData(); 
    }

    protected override void OnResume(IUIData uiData = null)
    {
        base.OnResume(uiData);
        if (uiData != null)
        {
            mData = uiData as UI_QRCodePanelData;
            SetupData();
        }
    }

    private void SetupData()
    {
        IconBg.color = AppUtils.AvatarBgColor;
        // Unity's object test is false for a null or destroyed sprite, which sends the avatar down
        // the load path instead.
        if (mData.sprite)
        {
            Avatar.sprite = mData.sprite;
        }
        else
        {
            this.Load(mData.headBodyImg,(x)=> {
                Avatar.sprite = x.ToSprite();
            }, LRUCacheGCLevel.High);
        }
        NickName.text = mData.nickName;
        // Zero means no planet number was passed; IDText is filled only if the asynchronous fetch
        // reports success, and otherwise keeps its previous text.
        if (mData.planetNo == 0)
        {
            Singleton<FriendModel>.Instance.FetchUserInfo(mData.imId, (bool x) =>
            {
                if (x)
                {
                    mData.planetNo = Singleton<FriendModel>.Instance[mData.imId].planetNo;
                    IDText.text = mData.planetNo.ToString();
                }
            });
        }
        else
        {
            IDText.text = mData.planetNo.ToString();
        }
        QRCode.texture = Encode(mData.imId, length, length);
    }

    protected override void RegisterUIEvent()
    {

    }

    protected override void OnUpdate()
    {

    }

    protected override void OnBackBtnClick()
    {
        UIAdapter.BackToPage(GetBackPageData(), true);
    }

    protected override void OnShow()
    {
        base.OnShow();
    }

    private Texture2D Encode(string textForEncoding, int width, int height)
    {
        // With no imId the method returns null, so the RawImage ends up with no texture.
        if (textForEncoding.IsNullOrEmpty()) return null;
        var texture = new Texture2D(width, height);
        var writer = new BarcodeWriter
        {
            Format = BarcodeFormat.QR_CODE,
            Options = new QrCodeEncodingOptions
            {
                Height = height,
                Width = width
            }
        };
        // writer.Write yields one Color32 per pixel, 256 × 256 = 65,536 here, which matches the
        // texture size that SetPixels32 expects; Apply then uploads the pixels.
        texture.SetPixels32(writer.Write(textForEncoding));
        texture.Apply();
        return texture;
    }

    protected override void ClearUIComponents()
    {
        QRCode = null;
        IconBg = null;
        Avatar = null;
        NickName = null;
        IDText = null;
    }




    public UI_QRCodePanelData mData
    {
        get
        {
            return mPrivateData ?? (mPrivateData = new UI_QRCodePanelData());
        }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }
}
