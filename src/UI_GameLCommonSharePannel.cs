/*
 * Shows a sliding share dialog that sends a share to an in-app friend picked from a generated
 * list, to one of four external platforms through ShareUtils, or on to the phone-book page. InitUI
 * reads the panel data, wires the buttons, fills the friend list and sets which platform rows are
 * visible. Most actions end by destroying the panel, and OnDestroy then sends the ChangeUIPanel
 * message, removes the capture listener, cancels or unregisters any recorder and runs the close
 * callback. Recording state lives in _hasClickSave and _recording, which the start, stop, cancel
 * and failure paths set and clear together.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using System;
using System.Collections;
using System.IO;

public class UI_GameLCommonSharePannel : UIPanel, IPointerClickHandler, LoadAvatarPic
{
    /// <summary>
    /// Set by ShowDialogUI from the dialog's current rect height and used as the slide-in start
    /// offset.
    /// </summary>
    private float DialogHeight;
    private SharePosition sharePosition;
    private ShareInfoModel infoModel;

    private GameObject friendItemPrefab;

    // 录制相关
    private bool _hasClickSave;
    /// <summary>
    /// True only from the delayed StartRecord coroutine until StopRecord, the cancel button or the
    /// failure handler clears it.
    /// </summary>
    private bool _recording;
    /// <summary>
    /// Matched against the id in an animation-start message; ReleaseResource resets it to an empty
    /// string.
    /// </summary>
    private string _playUniId;
    private AvatarRecord _recorder;
    private PlatformType _platformType;
    /// <summary>
    /// Filled from the second parameter of an AvatarIMCapture message.
    /// </summary>
    private string _capturePath = null;

    private UploadService _uploadService;

    private Action closeCallBack;

    /// <summary>
    /// Path of a finished recording, which ReleaseResource deletes from disk whenever it is set.
    /// </summary>
    private string _saveLocalPath = null;
    
    public const string NAME = "UI_GameLCommonSharePannel";
    
    [SerializeField]
    public RectTransform DialogArea;
    [SerializeField]
    public Button CloseButton;
    [SerializeField]
    public Button ShareCircleButton;
    [SerializeField]
    public Button ShareFriendButton;
    [SerializeField]
    public Button ShareQQButton;
    [SerializeField]
    public Button ShareSinaButton;
    [SerializeField]
    public Button SharePhoneButton;
    [SerializeField]
    public RectTransform FriendsList;
    [SerializeField]
    public RawImage AnimationRImg;
    
    [SerializeField]
    public Button Loading;
    [SerializeField]
    public Image Circle;

    /// <summary>
    /// Backing field for mData, which the getter fills with a default instance if nothing has been
    /// assigned.
    /// </summary>
    private UI_CommonSharePannelData mPrivateData = null;

    protected override void InitUI(IUIData uiData = null)
    {
        // The cast gives null when uiData is missing or of another type, and the fallback below
        // then supplies empty data.
        mData = uiData as UI_CommonSharePannelData;
        if (mData == null)
        {
            mData = new UI_CommonSharePannelData ();
        }

        // Loaded once here and instantiated once per friend in ShowFriendList.
        friendItemPrefab = Resources.Load<GameObject>("Prefab/IM/FriendListItem");
        
        CloseButton.onClick.AddListener(OnBackBtnClick);
        ShareCircleButton.onClick.AddListener(() => OnShareButtonClick(PlatformType.WxCircle));
        ShareFriendButton.onClick.AddListener(() => OnShareButtonClick(PlatformType.WeChat));
        ShareQQButton.onClick.AddListener(() => OnShareButtonClick(PlatformType.QQ));
        ShareSinaButton.onClick.AddListener(() => OnShareButtonClick(PlatformType.Sina));
        Loading.onClick.AddListener(CancelShareVideoLoading);
        
        // The phone-book button is shown and given a listener only when contacts permission is
        // already granted.
        if (UnityCallOtherPlatform.hasContactsPermission())
        {
            SharePhoneButton.Show();
            SharePhoneButton.onClick.AddListener(OnSharePhoneButtonClick);
        }
        else
        {
            SharePhoneButton.Hide();
        }
        
        ShowFriendList();
        SetShareInfo(mData.sharePosition, mData.infoModel);
        // The INFO position skips this message, and OnDestroy uses the same test before sending
        // true, so the two messages always come as a pair.
        if (sharePosition != SharePosition.INFO)
        {
            MsgMgr.SendMessage(UIEventID.ChangeUIPanel, false);
        }
        // Removed again in OnDestroy.
        MsgMgr.AddListener(UIEventID.AvatarIMCapture, AvatarIMCapture);
        
        // Fixed width of 420 and twice the root canvas height, e.g. a canvas 1334 tall gives a
        // 2668-high area.
        DialogArea.sizeDelta = new Vector2(420, UIAdapter.RootCanvas.rectTransform().rect.height * 2);
    }

    private void ShowFriendList()
    {
        // Adds one item per friend; an empty list leaves FriendsList with no items.
        var friends = Singleton<FriendModel>.Instance.friendsList;
        foreach (var friend in friends)
        {
            var item = Instantiate(friendItemPrefab).GetComponent<FriendsItem>();
            item.SetData(friend, OnItemClick);
            // Passing false keeps the item's local layout relative to FriendsList instead of its
            // world position.
            item.transform.SetParent(FriendsList, false);
            item.LocalScale(Vector3.one);
        }
    }

    private void OnItemClick(UserVO obj)
    {
        // With a callback set, the chosen user goes to it and the panel closes without sending a
        // chat message.
        if (mData.callBack != null)
        {
            mData.callBack(obj);
            Destroy(gameObject);
        }
        else
        {
            // PHOTOROOM builds a photo-room chat from infoModel; every other position builds a
            // game chat from the current BaseModel ids.
            var chatType = mData.sharePosition == SharePosition.PHOTOROOM ? ChatType.PhotoRoom : ChatType.Game;
            var chatData = MonoSingleton<NetDataLogin>.Instance.CreateChatData(obj.imId, chatType);
            // The casts assume CreateChatData returns a PhotoRoomInfo for PhotoRoom and a
            // GameInfo otherwise; a different type would throw InvalidCastException.
            if (mData.sharePosition == SharePosition.PHOTOROOM)
            {
                ((PhotoRoomInfo) chatData.CurBaseInfo).RoomId = infoModel.roomId;
                ((PhotoRoomInfo) chatData.CurBaseInfo).ShareContent = infoModel.shareContent;
                ((PhotoRoomInfo) chatData.CurBaseInfo).AndroidUrl = infoModel.resourceUrl;
                ((PhotoRoomInfo) chatData.CurBaseInfo).IOSUrl = infoModel.resourceUrl2;
            }
            else
            {
                ((GameInfo) chatData.CurBaseInfo).CurGameId = Singleton<BaseModel>.Instance.gameId;
                ((GameInfo) chatData.CurBaseInfo).CurGroupId = Singleton<BaseModel>.Instance.groupId;
                ((GameInfo) chatData.CurBaseInfo).CurRoomId = Singleton<BaseModel>.Instance.roomId;
                ((GameInfo) chatData.CurBaseInfo).CurGameType = infoModel.gameType;
            }
            //黑名单不发消息
            if (Singleton<FriendModel>.Instance.BlackUserListed.Contains(obj.id))
            {
                // Blacklisted users get the two-argument call with false and no confirmation tip.
                Singleton<SessionMessageModel>.Instance.SendMessage(chatData,false);
            }
            else
            {
                Singleton<SessionMessageModel>.Instance.SendMessage(chatData);
                MessageBoxExtension.ShowTip("消息已发送", 30, 1.5f);
            }
            Destroy(gameObject);
        }
    }

    private void ShowDialogUI()
    {
        // Places the dialog one full height below its rest point and tweens it up to y = 0 over
        // 0.5 seconds, e.g. a height of 2668 starts at -2668.
        var pos = DialogArea.transform.localPosition;
        DialogHeight = DialogArea.rect.height;
        pos.y = -DialogHeight;
        DialogArea.transform.localPosition = pos;
        DialogArea.gameObject.SetActive(true);
        DialogArea.transform.DOLocalMoveY(0, 0.5f);
    }

    protected override void OnBackBtnClick()
    {
        ReleaseResource();
        // Unregisters the recorder only after a save was started, then closes.
        if (_hasClickSave)
        {
            _recorder?.UnReg();
            _hasClickSave = false;
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Only the four listed platforms reach ShareUtils; any other type just closes the panel.
    /// </summary>
    private void OnShareButtonClick(PlatformType type)
    {
        _platformType = type;
        if (type == PlatformType.WeChat || type == PlatformType.WxCircle || type == PlatformType.Sina ||
            type == PlatformType.QQ)
        {
            // Thumbnail source is chosen in order: upload data, record data, local image path,
            // then no image.
            if (mData.uploadData != null)
            {
                var thumImgPath = mData.uploadData?.ThumImgPath ?? "";
                bool isLocalPath = mData.uploadData?.IsLocalThum ?? false;
                ShareUtils.GetShareInfo(this, mData.sharePosition, type, mData.infoModel, thumImgPath, isLocalPath);
            }
            else if (mData.recordData != null)
            {
                var thumImgPath = mData.recordData?.ThumImgPath ?? "";
                bool isLocalPath = mData.recordData?.IsLocalThum ?? false;
                ShareUtils.GetShareInfo(this, mData.sharePosition, type, mData.infoModel, thumImgPath, isLocalPath);
            }
            else if (mData.shareLocalImgPath.IsNullOrEmpty())
            {
                ShareUtils.GetShareInfo(this, mData.sharePosition, type, mData.infoModel);
            }
            else
            {
                // The local image path is passed twice, with the trailing flag set to true.
                ShareUtils.GetShareInfo(this, mData.sharePosition, type, mData.infoModel, mData.shareLocalImgPath, mData.shareLocalImgPath, true);
            }
        }
        Destroy(gameObject);
    }

    private void OnSharePhoneButtonClick()
    {
        // WaitForData runs once the contacts request reports back.
        MonoSingleton<APPInit>.Instance.RequestContactsData(WaitForData);
    }

    private void WaitForData()
    {
        Singleton<FriendModel>.Instance.PhoneBookUsers(x =>
        {
            MessageBoxExtension.HideWaiting(this);
            // A result of 0 opens the phone-book page; any other value shows a tip, and the panel
            // closes either way.
            if (x == 0)
            {
                UIAdapter.JumpToPage("UI_PhoneBookPanel", true, null, false, true);
            }
            else
            {
                MessageBoxExtension.ShowTip("数据获取失败", 30, 1.5f);
            }

            Destroy(gameObject);
        });
    }

    private void SetShareInfo(SharePosition sharePosition, ShareInfoModel infoModel)
    {
        this.sharePosition = sharePosition;
        this.infoModel = infoModel;
        // OwnPlatform is shown only for RECORD and PHOTOROOM, and OtherPlatform only when
        // infoModel is present.
        if (sharePosition == SharePosition.RECORD || sharePosition == SharePosition.PHOTOROOM)
        {
            DialogArea.Find("OwnPlatform").GetComponent<Image>().gameObject.SetActive(true);
        }
        else
        {
            DialogArea.Find("OwnPlatform").GetComponent<Image>().gameObject.SetActive(false);
        }

        if (infoModel != null)
        {
            DialogArea.Find("OtherPlatform").GetComponent<Image>().gameObject.SetActive(true);
        }
        else
        {
            DialogArea.Find("OtherPlatform").GetComponent<Image>().gameObject.SetActive(false);
        }
    }

    public void loadAvatarPic(Action<Texture2D> callback)
    {
        MessageBoxExtension.ShowWaiting(this);
        // Keeps the waiting indicator up until the full-body picture load calls back.
        this.Load(infoModel.fullBodyUrl, x =>
        {
            // A failed load hands on no texture, and the callback makes the picture without it.
            MessageBoxExtension.HideWaiting(this);
            if (callback != null)
            {
                callback(x != null ? x.ToTexture2D() : null);
            }
        }, LRUCacheGCLevel.High);
    }

    /// <summary>
    /// A click that reaches the panel itself closes it the same way as the close button.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        OnBackBtnClick();
    }

    void OnDestroy()
    {
        if (sharePosition != SharePosition.INFO)
        {
            MsgMgr.SendMessage(UIEventID.ChangeUIPanel, true);
        }

        MsgMgr.RemoveListener(UIEventID.AvatarIMCapture, AvatarIMCapture);
        // A recording still in progress is cancelled; the recorder is unregistered in every case.
        if (_hasClickSave && _recording)
        {
            _recorder?.CancelRecord();
        }

        _recorder?.UnReg();
        _hasClickSave = false;
        _recording = false;
        ReleaseResource();

        // The close callback runs last, after all recording state and resources are released.
        if (null != closeCallBack)
        {
            closeCallBack();
        }
    }
    
    protected override void OnUpdate()
    {
        // Spins the loading circle at 20 degrees per second while a save is running and the
        // loading button is visible.
        if (_hasClickSave && Loading.IsActive())
        {
            Circle.transform.Rotate(new Vector3(0, 0, 20 * Time.deltaTime));
        }
    }

    private void ShowShareVideoLoading()
    {
        Loading.Show();
    }

    private void HideShareVideoLoading()
    {
        Loading.Hide();
    }

    /// <summary>
    /// Cancelling stops both the recorder and the upload and resets both flags so a new save can
    /// start.
    /// </summary>
    private void CancelShareVideoLoading()
    {
        HideShareVideoLoading();
        _recorder?.CancelRecord();
        _uploadService?.CancelUpload();
        _hasClickSave = false;
        _recording = false;
    }

    /// <summary>
    /// Sets the save flag once; repeated calls return early.
    /// </summary>
    private void StartRecord()
    {
        if (_hasClickSave)
        {
            return;
        }

        _hasClickSave = true;
    }

    private void StartPlayAnim(EventMessage evt)
    {
        if (evt.Params != null && evt.Params[0] != null)
        {
            string curPlayId = (string) evt.Params[0];
            // Params[1] is a float in seconds turned into milliseconds, e.g. 2.5 becomes 2500.
            int playTime = (int) ((float) evt.Params[1] * 1000);

            // Only the animation whose id matches _playUniId starts a recording.
            if (_playUniId.Equals(curPlayId))
            {
                StartCoroutine(StartRecord(playTime));
            }
        }
    }

    IEnumerator StartRecord(int duration)
    {
        // Waits one frame, then starts only if a save is pending and nothing is recording, so a
        // repeated message is ignored.
        yield return null;
        if (_hasClickSave && !_recording)
        {
            _recording = true;
            _recorder?.StartRecord(duration, (int)SaveFileType.Video);
        }
    }

    public void StopRecord()
    {
        if (_hasClickSave && _recording)
        {
            _recording = false;
            _recorder?.StopRecord();
            // Off mobile the save flag is also cleared here; on mobile it stays set after
            // recording stops.
            if (!Application.isMobilePlatform)
            {
                _hasClickSave = false;
            }
        }
    }

    private void AnimPlayOver(EventMessage evt)
    {
        StopRecord();
    }
    
    private void AvatarIMCapture(EventMessage msg)
    {
        // Needs at least two parameters; only the second, the local path, is kept.
        if (msg.Params.Length >= 2)
        {
            var path =  (string)msg.Params[0];
            var localPath = (string)msg.Params[1];
            _capturePath = localPath;
        }
    }

    private void ReleaseResource()
    {
        if (_saveLocalPath != null)
        {
            File.Delete(_saveLocalPath);
        }

        _playUniId = "";

        // Detaches all three recorder handlers before dropping the reference, so this panel gets
        // no more recorder callbacks.
        if (_recorder)
        {
            _recorder.ProgressHandler = null;
            _recorder.RecordCompleteHandler = null;
            _recorder.RecordFailedHandler = null;
            _recorder = null;
        }
    }

    void onRecordComplete(string mediaFile)
    {
        // Storing the path lets ReleaseResource delete the file later.
        _saveLocalPath = mediaFile;
        UploadFile(mediaFile, 1);
    }

    void UploadFile(string filePath, int type)
    {
        // Returns at once when no save is pending.
        if (!_hasClickSave)
        {
            return;
        }
    }

    void onRecordProgress(float progress)
    {
    }

    /// <summary>
    /// Hides the spinner, shows a tip and clears both flags so the user can try again.
    /// </summary>
    void onRecordFailed(string reason)
    {
        HideShareVideoLoading();
        MessageBoxExtension.ShowTip("分享失败", 30, 1.5f);
        _hasClickSave = false;
        _recording = false;
    }

    /// <summary>
    /// Holds a single callback; a later call replaces the earlier one.
    /// </summary>
    public void AddCloseListener(Action action)
    {
        closeCallBack = action;
    }

    protected override void ClearUIComponents()
    {
        DialogArea = null;
        CloseButton = null;
        ShareCircleButton = null;
        ShareFriendButton = null;
        ShareQQButton = null;
        ShareSinaButton = null;
        SharePhoneButton = null;
        FriendsList = null;
    }
    
    /// <summary>
    /// The setter stores the value in both the base mUIData and the private field so the two stay
    /// the same.
    /// </summary>
    public UI_CommonSharePannelData mData
    {
        get
        {
             return mPrivateData ?? (mPrivateData = new UI_CommonSharePannelData ());
        }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }
}
