/*
 * Complaint form that collects up to nine photos and optional text, uploads the photos one at a
 * time, then submits the complaint. Photos arrive as JSON from a native picker and fill a fixed
 * grid of nine slot buttons. Text is edited on the multiline text panel and comes back through its
 * callbacks. Submission runs on a task queue, where a semaphore makes the worker wait for each
 * upload's success, failure or cancel callback before starting the next one. The collected URLs
 * then go to the accusation request, and the _needClear flag decides whether resuming the panel
 * wipes the form.
 */
using System.Collections.Generic;
using System.Threading;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public partial class UI_ComplaintPanel : UIPanel
{
    /// <summary>
    /// Number of slot buttons, looked up as AddButton0 to AddButton8, and also the cap on held
    /// photos.
    /// </summary>
    private const int MaxImageNumber = 9;
    /// <summary>
    /// Limit passed to the text editor; UpdateText writes the same limit as a literal in its
    /// counter.
    /// </summary>
    private const int MaxTextNumber = 200;
    private const string Placeholder = "填写投诉内容";
    public const string NAME = "UI_ComplaintPanel";

    [SerializeField]
    public Text ImageNum;
    [SerializeField]
    public Text TextNum;
    [SerializeField]
    public Button SubmitButton;
    [SerializeField]
    public RectTransform ImageContainer;
    [SerializeField]
    public RectTransform ComScrollView;
    [SerializeField]
    public Button InputButton;
    [SerializeField]
    public Text ComText;

    private string _text;
    private UI_ComplaintPanelData mPrivateData;
    /// <summary>
    /// Selected photos in slot order; entry i feeds slot button i.
    /// </summary>
    private readonly List<ImageJsonInfo> _imageList = new List<ImageJsonInfo>(MaxImageNumber);
    /// <summary>
    /// Starts with no free count and a maximum of one, so WaitOne blocks the worker until the
    /// current upload's callback releases it.
    /// </summary>
    private readonly Semaphore _semaphore = new Semaphore(0, 1);
    /// <summary>
    /// Filled by upload success callbacks in completion order; failed or canceled photos leave no
    /// entry.
    /// </summary>
    private readonly List<string> _uploadImageUrls = new List<string>(MaxImageNumber);
    /// <summary>
    /// When true, the next resume empties the form; the text panel can set it false, and every
    /// resume sets it back to true.
    /// </summary>
    private bool _needClear = true;

    /// <summary>
    /// Getter creates an empty data object on first use; the setter also stores the value into the
    /// base panel's mUIData.
    /// </summary>
    public UI_ComplaintPanelData mData
    {
        get
        {
            if (mPrivateData == null)
            {
                mPrivateData = new UI_ComplaintPanelData();
            }
            return mPrivateData;
        }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }

    protected override void InitUI(IUIData uiData = null)
    {
        // Falls back to an empty data object when nothing, or data of another type, is passed.
        mData = uiData as UI_ComplaintPanelData ?? new UI_ComplaintPanelData();
        for (int i = 0; i < MaxImageNumber; i++)
        {
            // Copies the loop counter so each listener keeps its own slot number; capturing i
            // directly would hand every button the final value 9.
            int index = i;
            Button button = GetImageButton(i);
            if (ClassExtention.IsNotNull<Button>(button))
            {
                button.onClick.AddListener(() => ClickImageButton(index));
            }
        }
        SubmitButton.onClick.AddListener(OnSubmitButtonClick);
        InputButton.onClick.AddListener(OnInputButtonClick);
        UpdateImages();
    }

    protected override void OnResume(IUIData uiData = null)
    {
        // The form survives only a resume that follows Done on the text panel.
        if (_needClear)
        {
            _imageList.Clear();
            _text = null;
        }
        _needClear = true;
        UpdateImages();
        UpdateText();
    }

    protected override void RegisterUIEvent()
    {
    }

    protected override void OnUpdate()
    {
    }

    private void OnSubmitButtonClick()
    {
        // At least one photo is required, while the text may be empty.
        if (_imageList.Count <= 0)
        {
            MessageBoxExtension.ShowTip("请选择图片", 30, 1.5f);
            return;
        }
        MessageBoxExtension.ShowWaiting(this, false);
        // Drops URLs left over from an earlier attempt, such as one whose submission failed.
        _uploadImageUrls.Clear();
        // Hands the blocking upload loop to the task queue.
        GRTools.Multithreading.TaskQueue.DefaultConcurrentQueue.RunAsync(UploadImagesAndSubmit);
    }

    private void UploadImagesAndSubmit()
    {
        // Uploads run strictly one after another: each start is followed by WaitOne, which returns
        // only after one of the three handlers calls Release.
        for (int i = 0; i < _imageList.Count; i++)
        {
            int index = i;
            ImageJsonInfo info = _imageList[i];
            new UploadService(info.compressPath, UploadMineType.image, "jpg", "")
            {
                CompleteHandler = (url, service) =>
                {
                    _uploadImageUrls.Add(url);
                    Debug.Log("<color=red>  upload success " + url + "</color>");
                    _semaphore.Release();
                    Debug.Log("upload 第" + (index + 1) + "上传成功");
                },
                FailedHandler = (error, service) =>
                {
                    Debug.Log("<color=red>  upload failed " + error + "</color>");
                    // Releases even on failure so the loop moves on; the failed photo is simply
                    // absent from the URL list.
                    _semaphore.Release();
                    string message = "upload 第" + (index + 1) + "张上传失败";
                    Debug.Log(message);
                    MessageBoxExtension.ShowTip(message, 30, 1.5f);
                },
                CancelHandler = (canceled, service) =>
                {
                    Debug.Log("<color=red>  upload canceled " + canceled.ToString() + "</color>");
                    _semaphore.Release();
                    string message = "upload 第" + (index + 1) + "张上传取消";
                    Debug.Log(message);
                    MessageBoxExtension.ShowTip(message, 30, 1.5f);
                }
            }.StartUpload();
            Debug.Log("<color=red> upload start: " + info.compressPath + "</color>");
            _semaphore.WaitOne();
            Debug.Log("<color=red> upload index: " + i + "</color>");
        }
        Debug.Log("<color=red> upload 结束</color>");
        // Submits once every upload has ended, with whichever URLs succeeded; with 3 photos and 1
        // failure, two URLs are sent, and the result arrives in OnAccuseResult.
        Singleton<FriendModel>.Instance.AccusedUser(mData.reasonId, mData.reportUserData.id, _text, _uploadImageUrls, OnAccuseResult);
    }

    /// <summary>
    /// 0 为举报成功，打开举报成功页；其他结果提示失败，表单留着可以再提交
    /// </summary>
    private void OnAccuseResult(int code)
    {
        if (code == 0)
        {
            UIAdapter.JumpToPage(UI_ReportInfoOkPanel.NAME, true, null, false, true);
        }
        else
        {
            MessageBoxExtension.ShowTip("提交失败");
        }
        // The waiting overlay is hidden on both outcomes.
        MessageBoxExtension.HideWaiting(this);
    }

    private void OnInputButtonClick()
    {
        // Opens the editor seeded with the current text and the 200-character limit.
        UI_MultilineTextPanelData data = new UI_MultilineTextPanelData
        {
            Placeholder = Placeholder,
            Title = "投诉",
            Limit = MaxTextNumber,
            Text = _text
        };
        UI_MultilineTextPanel panel = (UI_MultilineTextPanel)UIAdapter.JumpToPage(UI_MultilineTextPanel.NAME, true, data, false, true);
        // Lets the editor stop the next resume from wiping the form.
        panel.NeedClear = needClear => _needClear = needClear;
        // Stores the edited text and refreshes the label and counter.
        panel.Delegate = text =>
        {
            _text = text;
            UpdateText();
        };
    }

    private void ClickImageButton(int index)
    {
        Debug.Log(index);
        // Only the slot just after the last photo acts as the add slot and opens the native
        // picker; with 4 photos that is slot 4, and taps on filled slots only log.
        if (index == _imageList.Count)
        {
            Debug.Log("调用相册 添加图片");
            UnityCallOtherPlatform.selectPhotoForComplaint();
            return;
        }
        Debug.Log("是否处理删除");
    }

    private void UpdateImages()
    {
        // Slots below the photo count show thumbnails, the slot equal to the count shows the add
        // icon, and later slots are hidden. With 3 photos, slots 0 to 2 show thumbnails, slot 3
        // shows the add icon, and 4 to 8 are hidden; with 9 photos no add slot appears.
        for (int i = 0; i < MaxImageNumber; i++)
        {
            Button button = GetImageButton(i);
            if (!ClassExtention.IsNotNull<Button>(button))
            {
                continue;
            }
            Image addImage = button.transform.Find("AddImage").GetComponent<Image>();
            if (i < _imageList.Count)
            {
                ImageJsonInfo info = _imageList[i];
                button.gameObject.SetActive(true);
                // The thumbnail sprite is assigned only when the load callback fires.
                ImageManagerExtension.Load(this, info.thumbPath, x =>
                {
                    button.image.sprite = ImageManagerExtension.ToSprite(x);
                }, LRUCacheGCLevel.High);
                if (ClassExtention.IsNotNull<Image>(addImage))
                {
                    addImage.gameObject.SetActive(false);
                }
            }
            else if (i == _imageList.Count)
            {
                button.gameObject.SetActive(true);
                button.image.sprite = null;
                if (ClassExtention.IsNotNull<Image>(addImage))
                {
                    addImage.gameObject.SetActive(true);
                }
            }
            else
            {
                button.gameObject.SetActive(false);
                button.image.sprite = null;
                if (ClassExtention.IsNotNull<Image>(addImage))
                {
                    addImage.gameObject.SetActive(false);
                }
            }
        }
        // Counter reads like 3/9.
        ImageNum.text = _imageList.Count + "/" + MaxImageNumber;
    }

    private void UpdateText()
    {
        // Entered text is drawn at alpha 0.4 and the placeholder at 0.8, and the counter shows the
        // character count, such as 57/200.
        if (StringExtention.IsNotNullAndEmpty(_text))
        {
            ComText.text = _text;
            ComText.color = new Color(0f, 0f, 0f, 0.4f);
            TextNum.text = _text.Length + "/200";
            return;
        }
        ComText.text = Placeholder;
        ComText.color = new Color(0f, 0f, 0f, 0.8f);
        TextNum.text = "0/200";
    }

    private Button GetImageButton(int index)
    {
        // Finds the slot by child name under the container.
        Button button = ImageContainer.transform.Find("AddButton" + index).GetComponent<Button>();
        if (!button)
        {
            return null;
        }
        return button;
    }

    public void SelectComplaintPhotoSuccess(string json)
    {
        Debug.Log(json);
        // Parses the picker's JSON array of image entries with LitJson.
        List<ImageJsonInfo> images = JsonMapper.ToObject<List<ImageJsonInfo>>(json);
        Debug.Log("获取本地图片地址 " + images);
        foreach (ImageJsonInfo image in images)
        {
            // Adds photos until nine are held and drops the rest: with 7 held and 4 picked, only
            // the first 2 are kept.
            if (_imageList.Count + 1 <= MaxImageNumber)
            {
                _imageList.Add(image);
            }
        }
        UpdateImages();
    }

    private void LoadTestData()
    {
        // Runs only in the editor, filling seven slots with the same test image.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            ImageJsonInfo info = new ImageJsonInfo();
            info.compressPath = "Assets/Resources/UI/ForCoder/Test/avatar_test_upload.png";
            _imageList.Add(info);
            _imageList.Add(info);
            _imageList.Add(info);
            _imageList.Add(info);
            _imageList.Add(info);
            _imageList.Add(info);
            _imageList.Add(info);
            UpdateImages();
        }
    }

    protected override void ClearUIComponents()
    {
        // Drops references to the serialized widgets.
        ImageNum = null;
        TextNum = null;
        SubmitButton = null;
        ImageContainer = null;
        ComScrollView = null;
        InputButton = null;
        ComText = null;
    }
}
