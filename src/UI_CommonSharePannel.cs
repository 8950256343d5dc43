/*
 * Shows a slide-up share sheet that lists the user (optionally) and friends, plus buttons for
 * external platforms. Picking a friend sends an in-app chat message carrying room or game info.
 * Picking a platform may first prepare media: it uploads a local file, reuses or records an avatar
 * animation video and uploads it, or opens a GIF/video sheet for a local file. Each of those paths
 * then sets readyToShare and calls OnShareButtonClick again, which hands off to
 * ShareUtils.GetShareInfo and closes the panel. _hasClickShare guards against re-entry while work
 * is in flight, and _platformType carries the chosen platform across the async round trip. During
 * recording, StartPlayAnim starts the recorder and PlayAnimationOver stops it, and the shared
 * progress bar is split into recording then upload halves.
 */
using System;
using System.Collections;
using System.IO;
using Avatar;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_CommonSharePannel : UIPanel, LoadAvatarPic
{
    public const string NAME = "UI_CommonSharePannel";

    #region 组件

    [SerializeField] public RectTransform DialogArea;
    [SerializeField] public Button CloseButton;
    [SerializeField] public Button ShareCircleButton;
    [SerializeField] public Button ShareFriendButton;
    [SerializeField] public Button ShareQQButton;
    [SerializeField] public Button ShareQZoneButton;
    [SerializeField] public Button ShareSinaButton;
    [SerializeField] public Button SharePhoneButton;
    [SerializeField] public RectTransform FriendsList;
    [SerializeField] public RawImage AnimationRImg;
    [SerializeField] public Button Loading;
    [SerializeField] public Image Circle;
    [SerializeField] public RectTransform Progress;
    [SerializeField] public RectTransform ProgressView;
    /// <summary>
    /// Slide distance used when closing. SetupUI sets it from DialogArea's height, and
    /// ShowShareFileUI overwrites it with ShareFileArea's height, so OnBackBtnClick moves whichever
    /// area is active by that area's own height.
    /// </summary>
    private float DialogHeight;
    [SerializeField] public RectTransform OtherPlatform;
    [SerializeField] public Text OtherTitle;
    [SerializeField] public Text OwnTitle;
    [SerializeField] public Text NoFriendText;
    [SerializeField] public Image Bg;
    [SerializeField] public RectTransform ShareFileArea;
    [SerializeField] public RectTransform ShareFileSheet;
    [SerializeField] public Button ShareFileGifButton;
    [SerializeField] public Button ShareFileVideoButton;
    [SerializeField] public Button ShareFileCancelButton;
    [SerializeField] public Image ShareFileProgressView;

    #endregion

    private GameObject friendItemPrefab;
    /// <summary>
    /// Re-entry guard for a share in progress. It is set when an upload or recording begins and
    /// cleared on completion, failure or cancel. Upload and record callbacks return early when it
    /// is false, so results that arrive after a cancel are dropped.
    /// </summary>
    private bool _hasClickShare;
    /// <summary>
    /// True between the recorder starting in RecorderStartRecord and stopping in StopRecord.
    /// ReleaseResource reads it to decide whether a recording must be cancelled.
    /// </summary>
    private bool _recording;
    private AvatarRecord _recorder;
    /// <summary>
    /// The platform chosen on the last click. Upload and record completion callbacks pass it back
    /// into OnShareButtonClick so the final share goes to the same platform.
    /// </summary>
    private PlatformType _platformType;
    /// <summary>
    /// Image path received through the AvatarIMCapture message. It is used as a fallback upload
    /// source when an image upload has no existing local file.
    /// </summary>
    private string _capturePath;
    private UploadService _uploadService;
    private Action closeCallBack;
    private Action recordTaskAction;
    /// <summary>
    /// Path of the media file that was recorded or found already on disk. The local-file share
    /// branch passes it as both the image and the file path.
    /// </summary>
    private string _saveLocalPath;

    /// <summary>
    /// Recording format passed to the recorder as an int. StartRecord sets it only on the
    /// local-file path, and ProgressViewUpdate's callers use it to choose the video or GIF share
    /// call.
    /// </summary>
    private SaveFileType RecordFileType = SaveFileType.Video;

    /// <summary>
    /// Height of OtherPlatform captured in InitUI before SetupUI changes it. It is the base for the
    /// iPhone X height adjustment.
    /// </summary>
    private float shareHeadHeight;
    /// <summary>
    /// Thickness of the progress strip drawn inside the GIF/video buttons. StartRecord sets the
    /// strip's top offset from the parent height minus this value.
    /// </summary>
    private int _shareFileProgressViewH = 8;
    /// <summary>
    /// Chooses between the upload flow and the local-file flow. It affects the record completion
    /// callback, ProgressViewUpdate's geometry, and which branch OnShareButtonClick takes once data
    /// is ready.
    /// </summary>
    private bool ShareLocalFile;

    #region 系统函数

    private UI_CommonSharePannelData mPrivateData = null;
    /// <summary>
    /// The getter creates an empty data object on first access so reads never return null. The
    /// setter also stores the value in the base class's mUIData.
    /// </summary>
    public UI_CommonSharePannelData mData
    {
        get
        {
            return mPrivateData ?? (mPrivateData = new UI_CommonSharePannelData());
        }
        set
        {
            this.mUIData = value;
            mPrivateData = value;
        }
    }

    protected override void InitUI(IUIData uiData = null)
    {
        // Any uiData that is not a UI_CommonSharePannelData (including null) is replaced by a
        // default instance.
        mData = uiData as UI_CommonSharePannelData ?? new UI_CommonSharePannelData();
        // Read here, before SetupUI can resize OtherPlatform on iPhone X devices.
        shareHeadHeight = OtherPlatform.GetComponent<RectTransform>().sizeDelta.y;
        friendItemPrefab = Resources.Load<GameObject>("Prefab/IM/FriendListItem");
        CloseButton.onClick.AddListener(OnBackBtnClick);
        ShareCircleButton.onClick.AddListener(() => OnShareButtonClick(PlatformType.WxCircle));
        ShareFriendButton.onClick.AddListener(() => OnShareButtonClick(PlatformType.WeChat));
        ShareQQButton.onClick.AddListener(() => OnShareButtonClick(PlatformType.QQ));
        ShareQZoneButton.onClick.AddListener(() => OnShareButtonClick(PlatformType.QZone));
        ShareSinaButton.onClick.AddListener(() => OnShareButtonClick(PlatformType.Sina));
        ShareFileGifButton.onClick.AddListener(() => OnShareFileButtonClick(SaveFileType.Gif));
        ShareFileVideoButton.onClick.AddListener(() => OnShareFileButtonClick(SaveFileType.Video));
        ShareFileCancelButton.onClick.AddListener(OnCancelShareFile);
        Loading.onClick.AddListener(CancelShareVideoLoading);

        ShowFriendList();
        SetupUI(mData.sharePosition, mData.infoModel);


        // This pairs with the ChangeUIPanel true message in OnDestroy, which uses the same INFO
        // condition, so the two messages always balance.
        if (mData.sharePosition != SharePosition.INFO)
        {
            MsgMgr.SendMessage(UIEventID.ChangeUIPanel, false);
        }
        // Registered for the panel's whole lifetime and removed in OnDestroy, so a capture path
        // can arrive at any point before a share is clicked.
        MsgMgr.AddListener(UIEventID.AvatarIMCapture, AvatarIMCapture);
        EventTriggerListener.Get(Bg.gameObject).onClick = OnBackBtnClick;
        // The recorder is created up front only when record data was supplied. Every recording
        // path relies on _recorder having been set here.
        if (mData.recordData != null)
        {
            CreateRecorder();
        }

        transform.ScaleByScreenOrientation();
    }

    /// <summary>
    /// Adds the user's own entry first, when requested and when the gender is not filtered out,
    /// then one entry per friend whose gender differs from hideGender. NoFriendText is shown only
    /// when the friends list is null or empty and no self entry was added. The check uses the
    /// list's count, not the number of items actually created.
    /// </summary>
    private void ShowFriendList()
    {
        //如果显示自身则先添加自身信息
        var hadSelf = false;
        if (mData.showSelf)
        {
            if (Singleton<BaseModel>.Instance.Self.gender != mData.hideGender)
            {
                var self = Instantiate(friendItemPrefab).GetComponent<FriendsItem>();
                self.SetData(Singleton<BaseModel>.Instance.Self, OnItemClick);
                self.transform.SetParent(FriendsList, false);
                self.LocalScale(Vector3.one);
                hadSelf = true;
            }
        }

        //添加好友列表信息
        var friendsList = Singleton<FriendModel>.Instance.friendsList;
        if (friendsList != null)
        {
            foreach (var friend in friendsList)
            {
                if (friend.gender != mData.hideGender)
                {
                    var item = Instantiate(friendItemPrefab).GetComponent<FriendsItem>();
                    item.SetData(friend, OnItemClick);
                    item.transform.SetParent(FriendsList, false);
                    item.LocalScale(Vector3.one);
                }
            }
        }

        if(friendsList == null || friendsList.Count == 0)
        {
            if(!hadSelf)
            {
                NoFriendText.gameObject.SetActive(true);
                return;
            }
        }

        NoFriendText.gameObject.SetActive(false);
    }

    /// <summary>
    /// If the caller supplied callBack, the clicked user is handed to it and the panel closes
    /// without sending anything. Otherwise a chat message is built and sent to the user's imId.
    /// </summary>
    private void OnItemClick(UserVO obj)
    {
        if (mData.callBack != null)
        {
            mData.callBack(obj);
            Destroy(gameObject);
            return;
        }
        
        ShareReport();
        
        var chatData = MonoSingleton<NetDataLogin>.Instance.CreateChatData(obj.imId,
            mData.sharePosition == SharePosition.GAME ? ChatType.Game : ChatType.PhotoRoom);
        // The casts assume that CreateChatData returns PhotoRoomInfo for ChatType.PhotoRoom and
        // GameInfo for ChatType.Game. The chat type chosen two lines above selects which cast
        // runs.
        if (mData.sharePosition != SharePosition.GAME)
        {
            ((PhotoRoomInfo) chatData.CurBaseInfo).RoomId = mData.infoModel.roomId;
            ((PhotoRoomInfo) chatData.CurBaseInfo).ShareContent = mData.infoModel.shareContent;
            ((PhotoRoomInfo) chatData.CurBaseInfo).AndroidUrl = mData.infoModel.resourceUrl;
            ((PhotoRoomInfo) chatData.CurBaseInfo).IOSUrl = mData.infoModel.resourceUrl2;
            ((PhotoRoomInfo) chatData.CurBaseInfo).Description = mData.infoModel.actionText;
            ((PhotoRoomInfo) chatData.CurBaseInfo).UserId = mData.infoModel.userId;
            ((PhotoRoomInfo) chatData.CurBaseInfo).TogetherId = mData.infoModel.togetherId;
            ((PhotoRoomInfo) chatData.CurBaseInfo).RoomType = mData.infoModel.gameType;
        }
        else
        {
            ((GameInfo) chatData.CurBaseInfo).CurGameId = Singleton<BaseModel>.Instance.gameId;
            ((GameInfo) chatData.CurBaseInfo).CurGroupId = Singleton<BaseModel>.Instance.groupId;
            ((GameInfo) chatData.CurBaseInfo).CurRoomId = Singleton<BaseModel>.Instance.roomId;
            ((GameInfo) chatData.CurBaseInfo).CurGameType = mData.infoModel.gameType;
            ((GameInfo) chatData.CurBaseInfo).gameFromType = 1;
        }

        // A blacklisted recipient gets SendMessage with false and no "sent" tip. Any other
        // recipient gets true and the tip.
        if (Singleton<FriendModel>.Instance.BlackUserListed.Contains(obj.id))
        {
            Singleton<SessionMessageModel>.Instance.SendMessage(chatData, false);
        }
        else
        {
            Singleton<SessionMessageModel>.Instance.SendMessage(chatData, true);
            MessageBoxExtension.ShowTip("消息已发送", 30, 1.5f);
        }

        Destroy(gameObject);
    }


    /// <summary>
    /// Slides the visible area (the file sheet if it is active, otherwise the dialog) down by
    /// DialogHeight over 0.37 s. Only after the tween completes does it release the recorder and
    /// destroy the panel.
    /// </summary>
    protected override void OnBackBtnClick()
    {
        (ShareFileArea.gameObject.activeSelf ? ShareFileArea : DialogArea).DOLocalMoveY(-DialogHeight, 0.37f).OnComplete(() =>
            {
                ReleaseResource();
                if (_hasClickShare)
                {
                    _hasClickShare = false;
                }
                Destroy(gameObject);
            });
    }

    /// <summary>
    /// Runs in two passes when media must be prepared. Example: with recordData of type Link, QQ,
    /// and readyToShare false, the first pass shows loading and records or uploads. The completion
    /// callback then sets readyToShare and resourceUrl and calls this method again, which falls
    /// through to the final branch and shares.
    /// </summary>
    private void OnShareButtonClick(PlatformType type)
    {
        ShareReport();
        this._platformType = type;
        // An upload still pending takes priority over record data.
        if (mData.uploadData != null && mData.uploadData.readyToShare == false)
        {
            //将本地文件上传。自定义动作使用的自定义图片，上传合成时使用的背景图片
            if (mData.uploadData.MineType == UploadMineType.image &&
                (mData.uploadData.LocalFilePath == null || !File.Exists(mData.uploadData.LocalFilePath)))
            {
                if (_capturePath == null || !File.Exists(_capturePath))
                {
                    MessageBoxExtension.ShowTip("啊哦好像有点问题", 30, 1.5f);
                    return;
                }
                else
                {
                    mData.uploadData.LocalFilePath = _capturePath;
                }
            }

            ShowShareVideoLoading();
            StartUploadLocalData();
        }
        else if (mData.recordData != null && mData.recordData.readyToShare == false)
        {
            // Link shares, and any share to WxCircle, use the record-then-upload path even for
            // LocalFile data. Only LocalFile data on other platforms opens the GIF/video sheet.
            if (mData.recordData.Type == ShareRecordData.ShareType.Link || type == PlatformType.WxCircle)
            {
                ShareLocalFile = false;
                //视频录制
                ShowShareVideoLoading();
                var realFilePath = AvatarRecord.Instance.GetFilePath(mData.recordData.userIds, mData.infoModel.actionId,
                    mData.recordData?.ShowText);
                // GetFilePath takes the same user ids, action id and text that StopRecord passes
                // to SetFileKey. A non-empty result skips recording and uploads that existing
                // file.
                if (realFilePath != "")
                {
                    // Must be set before uploading because UploadFile returns immediately while
                    // _hasClickShare is false.
                    _hasClickShare = true;
                    _saveLocalPath = realFilePath;
                    StartUploadRecordData(realFilePath);
                }
                else
                {
                    StartRecord(SaveFileType.Video);
                }
            }
            else if (mData.recordData.Type == ShareRecordData.ShareType.LocalFile)
            {
                ShareLocalFile = true;

                //本地视频&gif
                ShowShareFileUI();
            }
        }
        else
        {
            if (type == PlatformType.WeChat || type == PlatformType.WxCircle || type == PlatformType.QQ ||
                type == PlatformType.QZone || type == PlatformType.Sina)
            {
                // Caller hooks fire before share info is requested, and only for the five listed
                // platforms.
                recordTaskAction?.Invoke();
                mData.ChannelStartAction?.InvokeSafe();
                if (mData.uploadData != null)
                {
                    string thumImg;
                    bool isLocalThumImg;
                    thumImg = mData.uploadData?.ThumImgPath ?? "";
                    isLocalThumImg = mData.uploadData?.IsLocalThum ?? false;
                    ShareUtils.GetShareInfo(this, mData.sharePosition, type, mData.infoModel, thumImg, isLocalThumImg);
                }
                else if (mData.recordData != null)
                {
                    if (!ShareLocalFile)
                    {
                        string thumImg;
                        bool isLocalThumImg;
                        thumImg = mData.recordData?.ThumImgPath ?? "";
                        isLocalThumImg = mData.recordData?.IsLocalThum ?? false;
                        ShareUtils.GetShareInfo(this, mData.sharePosition, type, mData.infoModel, thumImg,
                            isLocalThumImg);
                    }
                    else
                    {
                        // The saved media path is passed as both the image and the file. The final
                        // argument is true for video and false for GIF.
                        mData.shareLocalImgPath = _saveLocalPath;
                        if (RecordFileType == SaveFileType.Video)
                        {
                            ShareUtils.GetShareInfo(this, mData.sharePosition, type, mData.infoModel,
                                mData.shareLocalImgPath, mData.shareLocalImgPath, true, mData.RequestFinishAction, true);
                        }
                        else
                        {
                            ShareUtils.GetShareInfo(this, mData.sharePosition, type, mData.infoModel,
                                mData.shareLocalImgPath, mData.shareLocalImgPath, true, mData.RequestFinishAction,
                                false);
                        }
                    }
                }
                else
                {
                    // With neither upload nor record data, the caller-provided local image is
                    // shared if present. Otherwise the share uses an empty thumbnail.
                    if (!mData.shareLocalImgPath.IsNullOrEmpty())
                    {
                        ShareUtils.GetShareInfo(this, mData.sharePosition, type, mData.infoModel,
                            mData.shareLocalImgPath, mData.shareLocalImgPath, true, mData.RequestFinishAction,
                            false);
                    }
                    else
                    {
                        ShareUtils.GetShareInfo(this, mData.sharePosition, type, mData.infoModel, "", false,
                            mData.RequestFinishAction);
                    }
                }
            }

            // Reached for any platform type in this branch, so the panel closes even when no share
            // call was made.
            Destroy(gameObject);
        }
    }

    private void OnSharePhoneButtonClick()
    {
        ShareReport();
        // The contact request continues in WaitForData once the platform layer responds.
        MonoSingleton<APPInit>.Instance.RequestContactsData(WaitForData);
    }

    private void WaitForData()
    {
        // A result of 0 opens the phone book page; any other value shows a failure tip. The panel
        // is destroyed in both cases.
        Singleton<FriendModel>.Instance.PhoneBookUsers((x) =>
                                                       {
                                                           MessageBoxExtension.HideWaiting(this);
                                                           if (x == 0)
                                                           {
                                                               UIAdapter.JumpToPage("UI_PhoneBookPanel");
                                                           }
                                                           else
                                                           {
                                                               MessageBoxExtension.ShowTip("数据获取失败", 30, 1.5f);
                                                           }
                                                           Destroy(gameObject);
                                                       });
    }

    /// <summary>
    /// Shows the phone button, with its listener, only when contacts permission exists. It then
    /// places DialogArea one dialog-height below its rest position and tweens it to y = 0 over 0.5
    /// s. The OwnPlatform row appears only for GAME, PHOTOROOM, PHOTO and VIDEO. For other
    /// positions on iPhone X, OtherPlatform grows by 68 over its captured height. The OtherPlatform
    /// row is shown only when infoModel is not null.
    /// </summary>
    private void SetupUI(SharePosition sharePosition, ShareInfoModel infoModel)
    {
        if (UnityCallOtherPlatform.hasContactsPermission())
        {
            SharePhoneButton.Show();
            SharePhoneButton.onClick.AddListener(OnSharePhoneButtonClick);
        }
        else
        {
            SharePhoneButton.Hide();
        }
        var pos = DialogArea.transform.localPosition;
        DialogHeight = DialogArea.rect.height;
        pos.y = -DialogHeight;
        DialogArea.transform.localPosition = pos;
        DialogArea.gameObject.SetActive(true);
        DialogArea.transform.DOLocalMoveY(0, 0.5f);

        switch (sharePosition)
        {
            case SharePosition.GAME:
            case SharePosition.PHOTOROOM:
            case SharePosition.PHOTO:
            case SharePosition.VIDEO:
                DialogArea.Find("OwnPlatform").GetComponent<Image>().gameObject.SetActive(true);
                if (Singleton<GameCfg>.Instance.IsIphoneXDevice)
                {
                    OtherPlatform.SetSizeHeight(shareHeadHeight);
                }
                break;
            default:
                DialogArea.Find("OwnPlatform").GetComponent<Image>().gameObject.SetActive(false);
                if (Singleton<GameCfg>.Instance.IsIphoneXDevice)
                {
                    OtherPlatform.SetSizeHeight(shareHeadHeight + 68f);
                }
                break;
        }
        if (infoModel != null)
            DialogArea.Find("OtherPlatform").GetComponent<Image>().gameObject.SetActive(true);
        else
            DialogArea.Find("OtherPlatform").GetComponent<Image>().gameObject.SetActive(false);
    }

    #endregion

    /// <summary>
    /// Fulfils the LoadAvatarPic contract. It shows a waiting indicator, loads the full-body image
    /// with high cache GC level, and passes a Texture2D, or null when the load yields nothing, to
    /// the callback.
    /// </summary>
    public void loadAvatarPic(Action<Texture2D> callback)
    {
        MessageBoxExtension.ShowWaiting(this);
        this.Load(mData.infoModel.fullBodyUrl,
            (x) =>
            {
                MessageBoxExtension.HideWaiting(this);
                if (callback != null)
                {
                    callback(x != null ? x.ToTexture2D() : null);
                }
            }, LRUCacheGCLevel.High);
    }

    public void OnBgClick()
    {
        OnBackBtnClick();
    }

    /// <summary>
    /// Mirrors InitUI's ChangeUIPanel message and removes every message listener this panel may
    /// have added. StartRecord adds the animation listeners, so they may or may not be present. It
    /// then releases the recorder, resets both flags and notifies the close listener last.
    /// </summary>
    private void OnDestroy()
    {
        if (mData.sharePosition != SharePosition.INFO)
        {
            MsgMgr.SendMessage(UIEventID.ChangeUIPanel, true);
        }
        MsgMgr.RemoveListener(UIEventID.StartPlayAnim, StartPlayAnim);
        MsgMgr.RemoveListener(UIEventID.PlayAnimationOver, AnimPlayOver);
        MsgMgr.RemoveListener(UIEventID.AvatarIMCapture, AvatarIMCapture);
        ReleaseResource();
        _hasClickShare = false;
        _recording = false;
        closeCallBack?.Invoke();
    }

    protected override void OnUpdate()
    {
    }

    #region 分享发送视频优化

    private void ShowShareVideoLoading()
    {
        Loading.Show();
        // Every loading session starts with an empty bar.
        ProgressViewUpdate(0);
    }

    private void HideShareVideoLoading()
    {
        Loading.Hide();
    }

    /// <summary>
    /// Stops both possible in-flight operations and clears the guards. Avatars are told to leave
    /// only when no caller render texture exists, which is the case where StartRecord played the
    /// animation itself.
    /// </summary>
    private void CancelShareVideoLoading()
    {
        HideShareVideoLoading();
        _recorder?.CancelRecord();
        _uploadService?.CancelUpload();
        _hasClickShare = false;
        _recording = false;
        if (!mData.recordData.RenderTxt)
        {
            AvCharacterCompany.Instance.AllLeave();
        }
    }

    /// <summary>
    /// The guard makes repeated clicks during a recording no-ops. On the local-file path, the
    /// progress strip is moved under the pressed button and given offsets that make it
    /// _shareFileProgressViewH tall, then reset to zero width.
    /// </summary>
    private void StartRecord(SaveFileType type)
    {
        if (_hasClickShare)
            return;
        _hasClickShare = true;
        if (ShareLocalFile)
        {
            ShareFileProgressView.rectTransform.SetSizeWidth(0);
            if (type == SaveFileType.Video)
            {
                ShareFileProgressView.transform.SetParent(ShareFileVideoButton.transform);
            }
            else if (type == SaveFileType.Gif)
            {
                ShareFileProgressView.transform.SetParent(ShareFileGifButton.transform);
            }

            var parentRectTransformSizeDel = ShareFileProgressView.transform.parent.rectTransform().sizeDelta;
            ShareFileProgressView.rectTransform.SetBottom(0);
            ShareFileProgressView.rectTransform.SetTop(parentRectTransformSizeDel.y - _shareFileProgressViewH);
            ProgressViewUpdate(0);
            ShareFileProgressView.rectTransform.SetLeft(0);
            ShareFileProgressView.Show();
            RecordFileType = type;

            // Sina never receives a GIF: a GIF request is recorded as video. ShowShareFileUI also
            // hides the GIF button for Sina.
            if (type == SaveFileType.Gif && _platformType == PlatformType.Sina)
            {
                RecordFileType = SaveFileType.Video;
            }
        }

        // These listeners drive the recording. RecorderStartRecord removes the first once
        // recording starts, and StopRecord removes the second once it stops.
        MsgMgr.AddListener(UIEventID.StartPlayAnim, StartPlayAnim);
        MsgMgr.AddListener(UIEventID.PlayAnimationOver, AnimPlayOver);

        // Without a caller render texture, the action animation is downloaded and played here into
        // AnimationRImg. With one, the caller's replay handler is expected to play into its own
        // texture.
        if (!mData.recordData.RenderTxt)
        {
            var animTrans = AnimationRImg.transform;
            DownLoadDataExtend.Play(mData.recordData.userIds, mData.infoModel.actionId, string.Empty, (data, msgID) =>
            {
                if (data == null || !data.Success)
                {
                    MessageBoxExtension.ShowTip("啊哦好像有点问题", 30, 1.5f);
                    return;
                }
                data.ActionShowText = mData.recordData?.ShowText ?? "";
                var mThis = this;
                MonoSingleton<PlayAnimationLogic>.Instance.PlayAnimation(data, StageType.Message, animTrans, msgID, false, (list) =>
                {
                    // Reports true once the panel has been destroyed (Unity's overloaded null
                    // check) or the share has been cancelled. It reports false while the share is
                    // still active.
                    if (mThis == null || mThis._hasClickShare == false)
                    {
                        return true;
                    }

                    return false;

                }, false, false);
            });
        }
        else
        {
            mData?.recordData?.OnReplayHandler?.InvokeSafe();
        }
    }

    /// <summary>
    /// 开始录制
    /// </summary>
    /// <param name="evt"></param>
    private void StartPlayAnim(EventMessage evt)
    {
        // Params[1] is a duration in seconds converted to whole milliseconds, e.g. 2.5f becomes
        // 2500. Messages without a first parameter are ignored.
        if (evt.Params != null && evt.Params[0] != null)
        {
            var firstUserId = (string)evt.Params[0];
            var actDuration = (int)((float)evt.Params[1] * 1000);
            StartCoroutine(RecorderStartRecord(actDuration));
        }
    }

    private IEnumerator RecorderStartRecord(int duration)
    {
        // Waiting one frame before starting lets the animation's first frame render first.
        yield return null;
        // Starts only if a share is active and no recording is running. It then unsubscribes, so
        // later StartPlayAnim messages cannot restart the recorder.
        if (_hasClickShare == true && _recording == false)
        {
            MsgMgr.RemoveListener(UIEventID.StartPlayAnim, StartPlayAnim);
            _recording = true;
            _recorder?.StartRecord(duration, (int) this.RecordFileType);
        }
    }

    /// <summary>
    /// Only acts on a running recording. After stopping, it tags the file with the user ids, action
    /// and text that GetFilePath uses, then fires the caller's record-over hook. Off mobile
    /// platforms the share guard is cleared here as well.
    /// </summary>
    public void StopRecord()
    {
        if (_hasClickShare && _recording)
        {
            MsgMgr.RemoveListener(UIEventID.PlayAnimationOver, AnimPlayOver);
            _recording = false;
            _recorder?.StopRecord();
            _recorder?.SetFileKey(mData.recordData.userIds, mData.infoModel.actionId, mData.recordData?.ShowText);
            mData?.recordData?.OnRecordOverHandler?.InvokeSafe();

            if (!UnityEngine.Application.isMobilePlatform)
            {
                _hasClickShare = false;
            }
        }
    }

    private void AnimPlayOver(EventMessage evt)
    {
        StopRecord();
    }

    private void AvatarIMCapture(EventMessage msg)
    {
        // The capture path is the second parameter, so shorter messages are ignored.
        if (msg.Params.Length >= 2)
        {
            var capturePath = (string) msg.Params[1];

            _capturePath = capturePath;
        }
    }

    /// <summary>
    /// Cancels a recording still in progress, unregisters the recorder and detaches its handlers so
    /// no callback reaches a destroyed panel. It runs from both the close tween and OnDestroy; the
    /// second call finds _recorder null and does nothing.
    /// </summary>
    private void ReleaseResource()
    {
        if (_recorder)
        {
            if (_hasClickShare && _recording)
            {
                _recorder.CancelRecord();
            }

            _recorder.UnReg();
            _recorder.ProgressHandler = null;
            _recorder.RecordCompleteHandler = null;
            _recorder.RecordFailedHandler = null;
            _recorder = null;
        }
    }

    /// <summary>
    /// Uploads the caller's file with no progress handler, so the bar stays at zero. On success the
    /// returned URL becomes infoModel.resourceUrl, and the method re-enters OnShareButtonClick to
    /// perform the share.
    /// </summary>
    private void StartUploadLocalData()
    {
        if (_hasClickShare)
            return;
        _hasClickShare = true;
        UploadFile(mData.uploadData.LocalFilePath, mData.uploadData.MineType, mData.uploadData.Suffix, null, (url, service) =>
        {
            if (!_hasClickShare)
                return;
            _hasClickShare = false;
            HideShareVideoLoading();
            mData.uploadData.readyToShare = true;
            mData.infoModel.resourceUrl = url;
            OnShareButtonClick(_platformType);
        }, (reason, service) =>
        {
            _hasClickShare = false;
            HideShareVideoLoading();
            MessageBoxExtension.ShowTip("分享失败", 30, 1.5f);
        }, (cancelSuccess, service) =>
        {
            _hasClickShare = false;
            HideShareVideoLoading();
            MessageBoxExtension.ShowTip("取消分享", 30, 1.5f);
        });
    }

    /// <summary>
    /// Upload progress fills the second half of the bar: 0.4 maps to 0.5 + 0.2 = 0.7. Updates at 1
    /// or above are skipped, since completion hides the bar anyway.
    /// </summary>
    private void StartUploadRecordData(string mediaFile)
    {
        UploadFile(mediaFile, UploadMineType.video, "mp4", (progress, service) =>
        {
            if (_hasClickShare && progress < 1d)
            {
                ProgressViewUpdate(0.5f + (progress * 0.5f));
            }
        }, (url, service) =>
        {
            if (!_hasClickShare)
                return;
            _hasClickShare = false;
            _recording = false;
            HideShareVideoLoading();
            mData.recordData.readyToShare = true;
            mData.infoModel.resourceUrl = url;
            OnShareButtonClick(_platformType);
        }, (reason, service) =>
        {
            _hasClickShare = false;
            _recording = false;
            HideShareVideoLoading();
            MessageBoxExtension.ShowTip("分享失败", 30, 1.5f);
        }, (cancelSuccess, service) =>
        {
            _hasClickShare = false;
            _recording = false;
            HideShareVideoLoading();
            MessageBoxExtension.ShowTip("取消分享", 30, 1.5f);
        });
    }

    /// <summary>
    /// Requires _hasClickShare to be true. Each call replaces _uploadService, so
    /// CancelShareVideoLoading cancels only the latest upload.
    /// </summary>
    private void UploadFile(string filePath, UploadMineType mineType, string suffix,
        Action<float, UploadService> progressHandler, Action<string, UploadService> completeHandler,
        Action<string, UploadService> failedHandler, Action<bool, UploadService> cancelHandler)
    {
        if (!_hasClickShare)
            return;
        _uploadService = new UploadService(filePath, mineType, suffix);
        _uploadService.ProgressHandler = progressHandler;
        _uploadService.CompleteHandler = completeHandler;
        _uploadService.FailedHandler = failedHandler;
        _uploadService.CancelHandler = cancelHandler;
        _uploadService.StartUpload();
    }

    public void AddCloseListener(Action action)
    {
        // A single slot: each call replaces the previous listener, which OnDestroy invokes.
        closeCallBack = action;
    }

    public void AddRecordTaskListener(Action action)
    {
        // Also a single slot, invoked before share info is requested for a platform.
        recordTaskAction = action;
    }

    #endregion

    #region 录制视频

    /// <summary>
    /// Records from the caller's render texture when one is given (Unity's implicit bool check).
    /// Otherwise it loads a full chat render texture, assigns it to the avatar camera and records
    /// from the camera's target texture. Recorder progress is halved so recording fills the first
    /// half of the bar.
    /// </summary>
    private void CreateRecorder()
    {
        if (mData?.recordData == null)
        {
            return;
        }

        RenderTexture renderTex;
        int width, height;
        var targetRenderTxt = mData.recordData.RenderTxt;
        if (targetRenderTxt)
        {
            renderTex = targetRenderTxt;
            width = targetRenderTxt.width;
            height = targetRenderTxt.height;
        }
        else
        {
            var renderTexture = ResLoader.Load<RenderTexture>("RenderTexture/ChatRenderTextureFull");
            AvCharacterCompany.Instance.ChangeCameraRenderTexture(renderTexture);
            renderTex = AvCharacterCompany.Instance.FindCamera.targetTexture;
            width = renderTex.width;
            height = renderTex.height;
        }

        _recorder = AvatarRecord.Instance.Reg(renderTex, width, height, false)
            .OnProgressHandler((progress) =>
            {
                ProgressViewUpdate(progress / 2);
            })
            .OnRecordCompleteHandler(mediaFile =>
            {
                // The path is stored before branching so the local-file share can read it when
                // this method re-enters OnShareButtonClick.
                _saveLocalPath = mediaFile;
                if (!ShareLocalFile)
                {
                    ProgressViewUpdate(0.5f);
                    StartUploadRecordData(mediaFile);
                }
                else
                {
                    // On the local-file path there is no upload: a completion after cancel is
                    // dropped; otherwise the data is marked ready and shared.
                    if (!_hasClickShare)
                        return;
                    _hasClickShare = false;
                    _recording = false;
                    mData.recordData.readyToShare = true;
                    OnShareButtonClick(_platformType);
                }
            })
            .OnRecordFailedHandler(s =>
            {
                // Failure resets both guards so the user can try again.
                HideShareVideoLoading();
                MessageBoxExtension.ShowTip("分享失败", 30, 1.5f);
                _hasClickShare = false;
                _recording = false;
            });
    }

    /// <summary>
    /// In the loading overlay, the bar's right edge is pulled in by (1 - p) of the track width: p =
    /// 0.25 on a 400-wide track gives offsetMax.x = -300. The file strip doubles p first because
    /// the local path only records and never uploads. A recorder progress of 0.6 arrives as 0.3, is
    /// doubled to 0.6, and leaves a right offset of 0.4 of the button width.
    /// </summary>
    private void ProgressViewUpdate(float progress)
    {
        if (!ShareLocalFile)
        {
            ProgressView.offsetMax = new Vector2((progress - 1) * Progress.sizeDelta.x, ProgressView.offsetMax.y);
        }
        else
        {
            progress = progress * 2;
            var parentRectTransformSizeDel = ShareFileProgressView.transform.parent.rectTransform().sizeDelta;
            ShareFileProgressView.rectTransform.SetRight((float) (1 - progress) * parentRectTransformSizeDel.x);
        }
    }

    #endregion

    #region 打点统计

    /// <summary>
    /// IM_ACTION reports one share event. ACTION, ACTION_USED and PHOTOROOM_USED report a click
    /// event and a share event. Other positions report nothing.
    /// </summary>
    private void ShareReport()
    {
        var position = mData.sharePosition;
        switch (position)
        {
            case SharePosition.IM_ACTION:
                MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_SHARE, StatisticsConstant.STATISTICS_TYPE_ACTION, "shareAction", mData.infoModel.actionId.ToString(), "", this.GetType().ToString()));
                break;
            case SharePosition.ACTION:
            case SharePosition.ACTION_USED:
            case SharePosition.PHOTOROOM_USED:
                MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_CLICK, StatisticsConstant.STATISTICS_TYPE_TAKEPHOTO, "resultShare", mData.infoModel.sceneId.ToString(), mData.infoModel.from, this.GetType().ToString()));
                MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_SHARE, StatisticsConstant.STATISTICS_TYPE_ACTION, "shareAction", mData.infoModel.actionId.ToString(), "", this.GetType().ToString()));
                break;
        }
    }

    #endregion

    #region 分享文件

    /// <summary>
    /// Swaps the dialog for the GIF/video sheet and slides it up from one sheet-height below.
    /// DialogHeight is reset to this sheet's height so closing moves it by the right distance.
    /// </summary>
    private void ShowShareFileUI()
    {
        DialogArea.Hide();
        if (_platformType == PlatformType.Sina)
        {
            ShareFileGifButton.Hide();
        }
        else
        {
            ShareFileGifButton.Show();
        }
        ShareFileArea.Show();
        ShareFileProgressView.Hide();
        var pos = ShareFileArea.transform.localPosition;
        DialogHeight = ShareFileArea.rect.height;
        pos.y = -DialogHeight;
        ShareFileArea.transform.localPosition = pos;
        ShareFileArea.transform.DOLocalMoveY(0, 0.5f);
    }

    private void OnShareFileButtonClick(SaveFileType type)
    {
        StartRecord(type);
    }

    /// <summary>
    /// Cancels any recording and returns to the platform dialog immediately, without the slide
    /// tween. Avatars leave only when the panel played the animation itself.
    /// </summary>
    private void OnCancelShareFile()
    {
        _recorder?.CancelRecord();
        _hasClickShare = false;
        _recording = false;
        if (!mData.recordData.RenderTxt)
        {
            AvCharacterCompany.Instance.AllLeave();
        }
        
        DialogArea.Show();
        ShareFileArea.Hide();
    }

    #endregion

    /// <summary>
    /// Drops the listed serialized references when the base class clears UI components.
    /// </summary>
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
        AnimationRImg = null;

        //分享加载页
        Loading = null;
        Circle = null;
        Progress = null;
        ProgressView = null;
        OtherPlatform = null;
    }
}
