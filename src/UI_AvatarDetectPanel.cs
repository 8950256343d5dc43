/*
 * Shows a user's face photo with its detection result and, when the score is 60 or more, uploads a
 * cut version before letting the user go on to face editing. InitUI splits the incoming face data
 * string on "~^" into source type, file path, landmark JSON, score and state flags. It then loads
 * the image, from Resources in the editor or from a local file through a coroutine, and crops it
 * around the landmark rectangle for display. A passing score starts the upload, whose callback
 * OnUploadEnd stores the server timestamp and draws the title, score, reasons and button; below 60
 * the UI is drawn at once with no upload. The close flag, set by ClosePanel, keeps late callbacks
 * from touching the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using DG.Tweening;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


using LitJson;

using Core;
using Core.Tool;



public class UI_AvatarDetectPanel : UIPanel
{
    string[] allData;
    string filePath;
    string uploadPath;
    string landMarkString;
    StLandmarkData landMark;
    StLandmarkData newLandMark;
    Texture2D userTexture;
    int type;
    int score;
    int state;

    /// <summary>
    /// Threshold used by the title, score and button code; InitUI repeats the same comparison
    /// literally, so the two must change together.
    /// </summary>
    bool imageValid
    {
        get
        {
            return score >= 60;
        }
    }

    public const string NAME = "UI_AvatarDetectPanel";

    [SerializeField] public Image UserImage;
    [SerializeField] public Text TitleText;
    [SerializeField] public Text LoadingText;
    [SerializeField] public Text ScoreText;
    [SerializeField] public Text ResultText;
    [SerializeField] public Button BackButton;
    [SerializeField] public Button NextButton;
    [SerializeField] public Image LoadingImage;
    [SerializeField] public Text NextButtonText;

    UI_AvatarDetectPanelData mPrivateData;

    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_AvatarDetectPanelData ?? new UI_AvatarDetectPanelData();
        // faceData must hold at least five "~^"-separated fields, because allData[4] is read
        // without a length check.
        allData = mData.faceData.Split(new string[] { "~^" }, StringSplitOptions.None);
        type = allData[0].ToInt(0);
        filePath = allData[1];
        landMarkString = allData[2];
        // landMark keeps the landmarks as they came in; it drives the display crop and the two
        // points passed on from OnNextButtonClick, while newLandMark holds the landmarks returned
        // by the cut in StartUpload.
        landMark = JsonMapper.ToObject<StLandmarkData>(landMarkString);
        score = allData[3].ToInt(0);
        state = allData[4].ToInt(0);

        BackButton.onClick.AddListener(OnBackButtonClick);
        NextButton.onClick.AddListener(OnNextButtonClick);

        TitleText.Hide();
        ScoreText.Hide();
        ResultText.Hide();

        // Both branches wait for the texture to load, because UploadImage sends userTexture and
        // needs it set first.
        LoadUserTexture(() => 
        {
            if(score >= 60) 
            {
                UploadImage();
            }
            else
            {
                UpdateUI();
            }
        });
    }
        
    void UpdateUI()
    {
        UpddateTitle();
        UpdateScore();
        UpdateResult();
        UpodateUseButton();
    }

    private void UpodateUseButton()
    {
        // The listener swap and the label both depend on imageValid; the colour is the same in
        // both branches, so only the label and the action differ.
        NextButton.enabled = true;
        ChangeUseAction(imageValid);
        if (imageValid)
        {
            NextButtonText.text = "确定使用";
            NextButton.image.color = new Color(89f / 255f, 71f / 255f, 245f / 255f);
        }
        else
        {
            // A source type that is neither camera nor album leaves the label empty.
            string buttonText = "";
            if (type == (int)UploadAvatarFrom.Camera)
            {
                buttonText = "拍照";
            }
            else if (type == (int)UploadAvatarFrom.Album)
            {
                buttonText = "相册";
            }
            NextButtonText.text = buttonText;
            NextButton.image.color = new Color(89f / 255f, 71f / 255f, 245f / 255f);
        }
    }

    /// <summary>
    /// Set by ClosePanel and reset by OnResume; the loader coroutine, upload callback, SetTexture
    /// and loading animation check it so work that finishes after the panel is closed does nothing.
    /// </summary>
    bool close = false;

    private void UpdateResult()
    {
        var reasons = GetReasons();
        // A score of exactly 100 hides the reasons even when state flags are set.
        if(reasons.Count == 0 || score == 100)
        {
            ResultText.text = "";
            ResultText.Hide();
        }
        else
        {
            string content = "";
            // Reasons are joined by newlines with none after the last, so two reasons give "A\nB".
            for (int i = 0; i < reasons.Count; i++)
            {
                content += reasons[i];
                if(i != reasons.Count - 1)
                {
                    content += "\n";
                }
            }
            ResultText.text = content;
            ResultText.Show();
        }
    }

    private void UpdateScore()
    {
        string start = "<color=#000000cc><size=36>正脸照分数：</size></color>";
        string end = "<color=#00000066><size=32>/100</size></color>";
        string center = "";

        // Scores of 90 and up are green and 60 to 89 orange; below 60 the text is still built in
        // red, but ScoreText is hidden, so only the title shows the failure.
        if (imageValid)
        {
            if(score >= 90)
            {
                center = "<color=#2FD17CFF><size=42>" + score + "</size></color>";
            }
            else if(score >= 60)
            {
                center = "<color=#FFA700FF><size=42>" + score + "</size></color>";
            }
            ScoreText.Show();
        }
        else
        {
            center = "<color=#F61717FF><size=42>" + score + "</size></color>";
            ScoreText.Hide();
        }

        ScoreText.supportRichText = true;
        ScoreText.text = start + center + end;
    }
        
    private void UpddateTitle()
    {
        if (imageValid)
        {
            if (score >= 90)
            {
                TitleText.text = "完美";
                TitleText.color = new Color(47f / 255f, 209f / 255f, 124f / 255f);
            }
            else if (score >= 60)
            {
                TitleText.text = "勉强可用";
                TitleText.color = new Color(255f / 255f, 167f / 255f, 0f / 255f);
            }
        }
        else
        {
            TitleText.text = "正脸照不可用";
            TitleText.color = new Color(246f / 255f, 23f / 255f, 23f / 255f);
        }
        TitleText.Show();
    }

    void UpdateLoadingUI(bool loading)
    {
        // While loading, the button is disabled, tinted 10% black and its label cleared; when
        // loading ends it points back to retake or reselect, and UpdateUI can switch it to the use
        // action afterwards.
        NextButton.enabled = !loading;

        string buttonText = "";
        if (type == (int)UploadAvatarFrom.Camera && !loading)
        {
            buttonText = "拍照";
        }
        else if (type == (int)UploadAvatarFrom.Album && !loading)
        {
            buttonText = "相册";
        }
        if (loading)
        {
            StarLoadingAnimation();
            LoadingText.Show();
            NextButton.image.color = new Color(0, 0, 0, 0.1f);
        }
        else
        {
            ChangeUseAction(false);
            StopLoadingAnimation();
            LoadingText.Hide();
            NextButton.image.color = new Color(89f / 255f, 71f / 255f, 245f / 255f);
        }
        NextButtonText.text = buttonText;
    }

    /// <summary>
    /// true routes the button to OnNextButtonClick (use this photo), false to OnBackButtonClick
    /// (take or pick another photo).
    /// </summary>
    void ChangeUseAction(bool use)
    {
        if (use)
        {
            NextButton.onClick.RemoveListener(OnBackButtonClick);
            NextButton.onClick.AddListener(OnNextButtonClick);
        }
        else
        {
            NextButton.onClick.RemoveListener(OnNextButtonClick);
            NextButton.onClick.AddListener(OnBackButtonClick);
        }
    }

    protected override void OnResume(IUIData uiData = null)
    {
        close = false;
    }

    protected override void RegisterUIEvent()
    {
    }
     
    protected override void OnUpdate()
    {
    }

    float rote = 0;
    bool stopAnimating = false;

    /// <summary>
    /// Each tween moves rote toward -360 over 2 seconds with OutQuad easing and writes it into
    /// LoadingImage's Z rotation; OnComplete calls this method again, so it repeats until
    /// stopAnimating or close is set or the panel is destroyed.
    /// </summary>
    void StarLoadingAnimation()
    {
        if (close || this == null || stopAnimating)
        {
            return;
        }
        LoadingImage.Show();
        stopAnimating = false;
        DOTween.To(() => 
        {
            return rote;
        }, (x) => 
        {
            rote = x;
        }, -360, 2f).SetEase(Ease.OutQuad).OnUpdate(() => 
        {
            LoadingImage.GetComponent<RectTransform>().GetComponent<RectTransform>().eulerAngles = new Vector3(0,0,rote);
        }).OnComplete(StarLoadingAnimation);
    }
    void StopLoadingAnimation()
    {
        stopAnimating = true;
        LoadingImage.Hide();
    }


    void LoadUserTexture(Action callback)
    {
        // Reference rect 750 units wide with height scaled by the screen's aspect; a 1080x1920
        // screen gives 750x1333.3, and the avatar centre becomes (200, 300) from the width alone.
        Rect screenRect = new Rect(0, 0, 750f, 750f / Screen.width * Screen.height);
        Singleton<AvatarModelService>.Instance.AvatarCenterX = 0.26666668f * screenRect.width;
        Singleton<AvatarModelService>.Instance.AvatarCenterY = 0.4f * screenRect.width;

        // In the editor filePath is treated as a Resources path and the callback runs
        // synchronously; on devices the file is read through WWW and the callback runs later.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            var texture2D = Resources.Load(filePath) as Texture2D;
            userTexture = texture2D;
            var uploadTexture = CropImageForShow(texture2D);
            SetTexture(uploadTexture);
            callback?.CanInvoke()?.Invoke();
        }
        else
        {
            StartCoroutine(LoadUserImage(filePath, callback));
        }
    }

    void UploadImage()
    {
        UpdateLoadingUI(true);
        StartUpload(userTexture);
    }

    IEnumerator LoadUserImage(string filePath, Action callback)
    {
        var www = new WWW("file://" + filePath);
        yield return www;
        // If the panel closed while the file loaded, neither the texture nor the callback is
        // applied.
        if (close) yield break;
        var texture2D = www.texture;
        var uploadTexture = CropImageForShow(texture2D);
        SetTexture(uploadTexture);
        userTexture = texture2D;
        callback?.Invoke();
    }

    void StartUpload(Texture2D txt2d)
    {
        // CutImage writes the file to upload and replaces landMarkString with landmarks for the
        // cut image, so the upload sends those and not the originals.
        AvatarHelper.CutImage(txt2d, landMarkString, out uploadPath, out landMarkString);
        newLandMark = JsonMapper.ToObject<StLandmarkData>(landMarkString);
        Singleton<UserModelCtrl>.Instance.UploadFacePhotoWithBytes(type, uploadPath, landMarkString, OnUploadEnd);
    }

    long timestamp;
    private void OnUploadEnd(AvatarUploadRespV3 resp, string msg)
    {
        if (close) return;
        // Loading UI is cleared on success and failure alike; on success UpdateUI then redraws the
        // result and sets the button action.
        UpdateLoadingUI(false);
        if (resp != null)
        {
            if (!string.IsNullOrEmpty(uploadPath) && File.Exists(uploadPath))
            {
                File.Delete(uploadPath);
            }
            timestamp = resp.timestamp;
            UpdateUI();
        }
        else
        {
            // On failure the cut upload file is deleted, and the source photo at filePath is kept.
            // The button is left pointing back to retake or reselect.
            if (!string.IsNullOrEmpty(uploadPath) && File.Exists(uploadPath))
            {
                File.Delete(uploadPath);
            }
            // An empty message falls back to a generic service error text, shown both in
            // LoadingText and as a tip.
            if (string.IsNullOrEmpty(msg))
                msg = "服务异常";
            LoadingText.text = msg;
            LoadingText.Show();
            MessageBoxExtension.ShowTip(msg, 30, 1.5f);
        }
    }

    void SetTexture(Texture2D txt2d)
    {
        if (close) return;
        // The sprite covers the whole cropped texture with a centred pivot.
        UserImage.sprite = Sprite.Create(txt2d, new Rect(0, 0, txt2d.width, txt2d.height), new Vector2(0.5f, 0.5f));
    }

    void ClosePanel()
    {
        // close is set before the base back navigation so pending callbacks and the animation
        // stop.
        close = true;
        base.OnBackBtnClick();
    }

    void OnBackButtonClick()
    {
        ClosePanel();
        // Any type other than camera opens photo selection.
        if(type == (int)UploadAvatarFrom.Camera)
        {
            UnityCallOtherPlatform.openTakePhoto();
        }  
        else
        {
            UnityCallOtherPlatform.openSelectPhotoForInit();
        }
    }

    void OnNextButtonClick()
    {
        ClosePanel();
        // An existing edit-face panel held by AvatarHelper is reused; otherwise a new one is
        // opened. Both paths pass landmark points 0 and 32 from the original landMark along with
        // the upload timestamp.
        if (AvatarHelper.EditFacePanel)
        {
            AvatarHelper.EditFacePanel.Show2D3DAnimation(timestamp, filePath, landMark.pointsArray[0], landMark.pointsArray[32], false);
        }
        else
        {
            UIAdapter.JumpToPage(UI_AvatarEditFacePanel.NAME, true, new UI_AvatarEditFacePanelData
            {
                pinchFlag = (int)UploadCatgory.One,
                showBottomAnim = true,
                timestamp = timestamp,
                filePath = filePath,
                stPoint0 = landMark.pointsArray[0],
                stPoint32 = landMark.pointsArray[32],
                animation2D3D = true
            });
        }  
    }

    Texture2D CropImageForShow(Texture2D orgTexture)
    {
        float texWidth = orgTexture.width;
        float texHeight = orgTexture.height;
        // The face rectangle is grown by half its height on every side and clamped to the texture
        // edges.
        var margin = (landMark.rect.bottom - landMark.rect.top) * 0.5f;
        var cx = (landMark.rect.right + landMark.rect.left) * 0.5f;
        var cy = (landMark.rect.top + landMark.rect.bottom) * 0.5f;
        var ulx = landMark.rect.left - margin < 0 ? 0 : landMark.rect.left - margin;
        var uly = landMark.rect.top - margin < 0 ? 0 : landMark.rect.top - margin;
        var dlx = landMark.rect.right + margin > texWidth ? texWidth : landMark.rect.right + margin;
        var dly = landMark.rect.bottom + margin > texHeight ? texHeight : landMark.rect.bottom + margin;
        // Each half-extent is the smaller distance from the centre to a clamped edge, keeping the
        // crop centred. With left 50, right 250, top 200, bottom 400: margin 100, centre (150,
        // 300), corners (0, 100)-(350, 500), width 300, height 400.
        var width = Math.Min(cx - ulx, dlx - cx) * 2;
        var height = Math.Min(cy - uly, dly - cy) * 2;
        ulx = cx - width / 2;
        uly = cy - height / 2;
        float size;
        // The longer side is trimmed evenly to make a square; in the example off is 50, uly
        // becomes 150 and size 300.
        if (height > width)
        {
            var off = (height - width) / 2;
            uly = uly + off;
            size = width;
        }
        else if (width > height)
        {
            var off = (width - height) / 2;
            ulx = ulx + off;
            size = height;
        }
        else 
        {
            size = width;
        }
        // y is flipped, treating landmark coordinates as measured from the top while GetPixels
        // counts rows from the bottom; with a 1000-high texture the example reads from y 550.
        var crop = new Rect(ulx, texHeight - uly - size, size, size);
        Texture2D txt2d = new Texture2D((int)crop.width, (int)crop.height);
        Color[] targetColors = orgTexture.GetPixels((int)crop.x, (int)crop.y, (int)crop.width, (int)crop.height);
        txt2d.SetPixels(0, 0, (int)crop.width, (int)crop.height, targetColors);
        txt2d.Apply();
        return txt2d;
    }

    /// <summary>
    /// States below 1000 are bit flags, each set bit adding one reason in bit order, so 0x05 gives
    /// eyes covered and image blurry. States of 1000 and up are single codes, and a code not listed
    /// adds nothing.
    /// </summary>
    List<string> GetReasons()
    {
        List<string> reasons = new List<string>();
        int value = state;
        if (value < 1000)
        {
            if ((value & 0x01) == 0x01)
            {
                reasons.Add("眼睛被遮挡");
            }
            if ((value & 0x02) == 0x02)
            {
                reasons.Add("人脸分辨率过低");
            }
            if ((value & 0x04) == 0x04)
            {
                reasons.Add("图片模糊");
            }
            if ((value & 0x08) == 0x08)
            {
                reasons.Add("面部光线不均匀");
            }
            if ((value & 0x10) == 0x10)
            {
                reasons.Add("侧脸幅度较大");
            }
            if ((value & 0x20) == 0x20)
            {
                reasons.Add("抬头幅度较大");
            }
            if ((value & 0x40) == 0x40)
            {
                reasons.Add("低头幅度较大");
            }
            if ((value & 0x80) == 0x80)
            {
                reasons.Add("表情幅度较大");
            }
            if ((value & 0x100) == 0x100)
            {
                reasons.Add("脸部被遮挡");
            }
        }
        else
        {
            if (value == 1004)
            {
                reasons.Add("距离摄像头太远");
            }
            else if (value == 1005)
            {
                reasons.Add("距离摄像头太近");
            }
            else if (value == 1006)
            {
                reasons.Add("人脸不全");
            }
            else if (value == 1020)
            {
                reasons.Add("存在多个人脸");
            }
        }

        // The not-frontal-enough hint is added only for scores 81 to 89 with no state flags.
        if(score > 80 && score < 90 && value == 0)
        {
            reasons.Add("脸不够正哦");
        }

        return reasons;
    }

    protected override void ClearUIComponents()
    {
        // Drops the serialized references when the base class clears the panel's components.
        UserImage = null;
        TitleText = null;
        LoadingText = null;
        ScoreText = null;
        ResultText = null;
        BackButton = null;
        NextButton = null;
        LoadingImage = null;
        NextButtonText = null;
    }

    public UI_AvatarDetectPanelData mData
    {
        get
        {
            // Getter creates an empty data object on first read; setter also stores the value in
            // the base class's mUIData.
            return mPrivateData ?? (mPrivateData = new UI_AvatarDetectPanelData());
        }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }
}
