/*
 * Shows the first camera device in a RawImage, animates a scan line and polls frames for QR codes.
 * InitUI sizes the mask and starts OpenCamera and Scanning. OpenCamera waits for webcam
 * authorization and the first frame, orients the image, then starts CheckQRCode. CheckQRCode crops
 * a centered square, shrinks it to a grayscale targetWidth by targetHeight image and decodes it
 * with ZXing. The decoded text is looked up as an imid in FriendModel, fetched if unknown, and a
 * user with a nonzero id opens the avatar info panel. finishJump blocks repeated jumps, and
 * checkingQRCode lets OnResume restart the loop.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 添加好友二维码界面数据
/// </summary>
public class UI_WebCamPanelData : UIPanelData
{
}

/// <summary>
/// 添加好友二维码界面
/// </summary>
public class UI_WebCamPanel : UIPanel
{
    /// <summary>
    /// 界面name
    /// </summary>
    public const string NAME = "UI_WebCamPanel";

    [SerializeField]
    public RawImage WebCam;//摄像头纹理
    [SerializeField]
    public RectTransform Scan;//扫描线
    [SerializeField]
    public RawImage Mask;
    [SerializeField]
    public Button BackButton;

    /// <summary>
    /// loopTime is the number of seconds between decode passes, and scanTime is the length of one
    /// scan-line sweep.
    /// </summary>
    public float loopTime = 0.2f;//刷新时间
    public float scanTime = 2f;//滚动时间
    /// <summary>
    /// size and bgSize start as pixel sizes. OpenCamera turns bgSize into the ratio size/bgSize,
    /// for example 500/750 ≈ 0.667, and CheckQRCode then recomputes size from the camera height.
    /// </summary>
    public int size = 500;
    public float bgSize = 750f;
    /// <summary>
    /// These set the size of the image passed to the decoder.
    /// </summary>
    public int targetWidth = 120;
    public int targetHeight = 120;
    private UI_WebCamPanelData mPrivateData = null;
    public UI_WebCamPanelData mData
    {
        get
        {
            return mPrivateData ?? (mPrivateData = new UI_WebCamPanelData());
        }
        set
        {
            this.mUIData = value;
            mPrivateData = value;
        }
    }

    #region Method

    WebCamTexture webCamTexture;//摄像头对象

    /// <summary>
    /// Awake limits this reader to QR_CODE.
    /// </summary>
    private ZXing.BarcodeReader barcodeRender = new ZXing.BarcodeReader();

    private void Awake()
    {
        barcodeRender.Options.PossibleFormats = new List<ZXing.BarcodeFormat>() 
            {
                ZXing.BarcodeFormat.QR_CODE
            };
    }

    protected override void InitUI(IUIData uiData = null)
    {
        BackButton.onClick.AddListener(OnBackBtnClick);
        // Gives the screen aspect relative to 16:9. For 1080x2340, 2340*9/1080/16 = 1.21875, so
        // the uvRect y is -0.109 with height 1.219, while 1080x1920 gives exactly 0..1.
        float height = (float)Screen.height * 9 / (float)Screen.width / 16;
        Mask.uvRect = new Rect(0, (1 - height) / 2, 1, height);
        StartCoroutine(OpenCamera());
        StartCoroutine(Scanning());

    }

    /// <summary>
    /// 开启摄像头
    /// </summary>
    /// <returns></returns>
    public IEnumerator OpenCamera()
    {
        // Waits for the authorization request, and if it is denied the coroutine ends and
        // CheckQRCode never starts.
        yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);
        if (Application.HasUserAuthorization(UserAuthorization.WebCam))
        {
            WebCamDevice[] devices = WebCamTexture.devices;
            if (devices.Length <= 0)
            {
                MessageBoxExtension.ShowTip("没有相机", 30);
                yield break;
            }
            float scaleSize = (float)Screen.width / (float)Screen.height;
            // The screen size is only a requested resolution, and the device may deliver a
            // different one.
            webCamTexture = new WebCamTexture(devices[0].name, Screen.width, Screen.height);
            WebCam.texture = webCamTexture;

            webCamTexture.Play();//开启播放
            // Waits for the first frame so that width, height, rotation and mirroring hold real
            // values.
            yield return new WaitUntil(() => webCamTexture.didUpdateThisFrame);
            var transform = WebCam.GetComponent<RectTransform>();
            bgSize = size / bgSize;
            // For 1080x1920, scaleSize is 0.5625, so the x scale is 1.778 and the y scale is
            // 0.5625, negated when the video is vertically mirrored, and the z rotation undoes
            // videoRotationAngle.
            transform.localScale = new Vector3(1 / scaleSize, webCamTexture.videoVerticallyMirrored ? -scaleSize : scaleSize, 1);
            transform.localEulerAngles = new Vector3(0, 0, -webCamTexture.videoRotationAngle);
            StartCoroutine(CheckQRCode());
        }
    }


    protected override void OnResume(IUIData uiData = null)
    {
        // Re-allows a jump when the panel returns to the front, and restarts the CheckQRCode loop
        // if it ended after a successful jump.
        finishJump = false;
        if (!checkingQRCode && webCamTexture != null)
        {
            StartCoroutine(CheckQRCode());
        }
    }

    /// <summary>
    /// 注册UI事件
    /// </summary>
    protected override void RegisterUIEvent()
    {

    }

    /// <summary>
    /// 帧更新
    /// </summary>
    protected override void OnUpdate()
    {

    }

    /// <summary>
    /// 返回按钮点击
    /// </summary>
    protected override void OnBackBtnClick()
    {
        base.OnBackBtnClick();

    }

    /// <summary>
    /// OnShow is called when the object becomes enabled and active.
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();
    }

    /// <summary>
    /// 初始化Header
    /// </summary>
    protected override void InitHeader()
    {
        UIAdapter.UpdateHeader(PanelCfg, OnBackBtnClick, OnMoreBtnClick);
    }

    /// <summary>
    /// OnDestroy is called when the MonoBehaviour will be destroyed.
    /// </summary>
    private void OnDestroy()
    {
        // Stopping the texture releases the camera when the panel is destroyed.
        if (webCamTexture != null)
        {
            webCamTexture.Stop();
            webCamTexture = null;
        }
    }

    /// <summary>
    /// 不定时闪现扫描效果
    /// </summary>
    /// <returns></returns>
    private IEnumerator Scanning()
    {
        while (true)
        {
            Scan.gameObject.SetActive(true);
            // Records the world position at -half the width as the end point, jumps to +half the
            // width and tweens back over scanTime, and the wait lets each sweep finish.
            Scan.anchoredPosition = new Vector2(Scan.anchoredPosition.x, -Scan.sizeDelta.x / 2);//赋值到中点
            Vector3 nowPos = Scan.transform.position;
            Scan.anchoredPosition = new Vector2(Scan.anchoredPosition.x, Scan.sizeDelta.x / 2);//赋值到中心往上
            Scan.DOMove(nowPos, scanTime);//运动到下方
            yield return new WaitForSeconds(scanTime);
        };
    }

    private bool finishJump = false;
    private bool checkingQRCode = false;

    private IEnumerator CheckQRCode()
    {
        checkingQRCode = true;
        while (true)
        {
            if (webCamTexture != null)
            {
                // Crops a centered square, so a 1280x720 feed at a ratio of 0.667 gives size 480
                // at offsets 400 and 120.
                size = (int)(webCamTexture.height * bgSize);
                //获取摄像头中内容
                Color[] views = webCamTexture.GetPixels((webCamTexture.width - size) / 2, (webCamTexture.height - size) / 2, size, size);
                Color32[] result = new Color32[targetHeight * targetWidth];//目标图片
                // A temporary texture lets GetPixelBilinear resample the crop, and it is destroyed
                // each pass so no texture builds up.
                Texture2D texture2d = new Texture2D(size, size);
                texture2d.SetPixels(views);
                texture2d.Apply();
                for (int i = 0; i < targetHeight; i++)
                {
                    for (int j = 0; j < targetWidth; j++)
                    {
                        //双线性采样
                        Color color = texture2d.GetPixelBilinear((float)j / targetWidth, (float)i / targetHeight);
                        result[i * targetWidth + j] = new Color(color.grayscale / 2, color.grayscale / 2, color.grayscale / 2);
                    }
                }
                Destroy(texture2d);

                // Returns null when no QR code is found in the buffer.
                ZXing.Result data = barcodeRender.Decode(result, targetWidth, targetHeight);
                if (data != null)
                {
                    UserVO userVo;
                    string imId = data.Text;
                    userVo = Singleton<FriendModel>.Instance.GetUserDataByImid(imId);
                    // A known user with a nonzero id jumps once, clears checkingQRCode and ends
                    // the loop so OnResume can start it again.
                    if (userVo != null && userVo.id != 0)
                    {
                        if (!finishJump)
                        {
                            finishJump = true;
                            UIAdapter.JumpToPage(UI_AvatarInfoPanel.NAME, true, new UI_AvatarInfoPanelData() { userId = userVo.id });
                            checkingQRCode = false;
                            yield break;
                        }
                    }
                    else
                    {
                        // An unknown imid is fetched while the loop keeps polling. The callback
                        // jumps only if finishJump is still false, and a failed fetch or one with
                        // no matching user shows an error tip.
                        Singleton<FriendModel>.Instance.FetchUserInfo(imId, delegate (bool success)
                        {
                            if (success)
                            {
                                userVo = Singleton<FriendModel>.Instance.GetUserDataByImid(imId);
                                if (userVo != null && userVo.id != 0)
                                {
                                    if (!finishJump)
                                    {
                                        finishJump = true;
                                        UIAdapter.JumpToPage(UI_AvatarInfoPanel.NAME, true, new UI_AvatarInfoPanelData() { userId = userVo.id });
                                        return;
                                    }
                                }
                                else
                                {
                                    MessageBoxExtension.ShowTip("错误的二维码", 30);
                                    return;
                                }
                            }
                            else
                            {
                                MessageBoxExtension.ShowTip("错误的二维码", 30);
                                return;
                            }
                        });
                    }
                    Debug.LogWarning(data.Text);
                }
            }
            // The wait also runs when no camera texture exists yet.
            yield return new WaitForSeconds(loopTime);
        }
    }


    /// <summary>
    /// 清理UI组件引用
    /// </summary>
    protected override void ClearUIComponents()
    {
        WebCam = null;
        Scan = null;
        Mask = null;
        BackButton = null;
    }

    #endregion
}
