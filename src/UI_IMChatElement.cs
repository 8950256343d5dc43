/*
 * Renders one chat message as a recyclable scroller cell and handles every action the user can
 * take on it. Init stores the message and friend, Reset hides every type-specific view, and
 * SetShowInfo shows and fills only the views for the current ChatType, mirroring them by sender.
 * Each cell listens for broadcast events in Awake and acts only when an event's uuid or data index
 * matches its own message. Sending state is tracked through FailedBtn and a timeout coroutine.
 * Animation messages pass through download, an optional fade, and a delayed hand-off to the parent
 * UI_IMChatPanel, which plays them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Avatar;
using Avatar.DownloadPlugin;
using EnhancedUI.EnhancedScroller;
using LitJson;
using Mopsicus.Plugins;
using UnityEngine;
using UnityEngine.UI;

public class UI_IMChatElement : EnhancedScrollerCellView, IAdditionalData
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_IMChatElement";

    /// <summary>
    /// Message shown by this cell. It is replaced on every Init, so async callbacks compare uuids
    /// against it to ignore results meant for an earlier message.
    /// </summary>
    public ChatItemInfo ChatItem;

    /// <summary>
    /// Copied from ChatItem.CellSize in Init. AvatarIMCapture forces it to 345 once a capture image
    /// exists.
    /// </summary>
    public float CellHeight;
    public UserVO Friend;

    [SerializeField] public LongPressOrClickEventTrigger AnimationBtn;
    [SerializeField] public LongPressOrClickEventTrigger PictureBtn;
    [SerializeField] public LongPressOrClickEventTrigger VoiceImg, GiftImg, GameBgBtn, PhotoRoomBtn, VisitingCardBtn;
    [SerializeField] public LongPressOrClickEventTrigger ChatVerImg, ChatHorImg;

    [SerializeField] public Button FailedBtn;
    [SerializeField] public Button RePlayBtn;
    [SerializeField] public Image GameIconImg, RoomIconImg, TypeIcon;
    [SerializeField] public RawImage Picture;
    [SerializeField] public Image RedImg, GiftBg, PlayImg;
    [SerializeField] public Image AnimationBg;
    [SerializeField] public RawImage AnimationIcon;

    [SerializeField] public RectTransform MirroringTra, FriendTime, IconPos, VoiceMirroring, VoicePlay;

    [SerializeField] public RectTransform GiftLoading, ActLoading, VisitingCardIconPos, MirroringVisitingCard;
    [SerializeField] public RectTransform AniPoint;
    [SerializeField] public Text FriendTimeText, NewMsgText, GiftText, GiftNum;
    [SerializeField] public Text ShareContentText, VoiceText, ChatHorText, TipsText, TimeText, TitleText, ChatVerText;
    [SerializeField] public Text ActNameText;
    [SerializeField] public Text DescribeText;
    [SerializeField] public Text VisitingCardNameText;
    [SerializeField] public Image Ac2Mask;
    [SerializeField] public Image AcMask;
    [SerializeField] public LongPressOrClickEventTrigger AnimationText;
    [SerializeField] public GameObject Single1;
    [SerializeField] public GameObject Single2;
    [SerializeField] public GameObject Double1;
    [SerializeField] public GameObject Double2;
    [SerializeField] public Text AnimationName;
    [SerializeField] public Image AnimationLoadingBg;
    [SerializeField] public RectTransform AnimationLoadingSprie;
    [SerializeField] public Animator AnimationLoadingEf;
    /// <summary>
    /// IM id of the local user, read in Init. Comparing a message's imId with it decides mirroring,
    /// bubble sprite, read dot and send-state handling.
    /// </summary>
    public string SelfId;

    /// <summary>
    /// Weekday labels indexed directly by DayOfWeek, so Sunday (value 0) must stay first.
    /// </summary>
    private string[] StringDay =
        {"星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六"};

    /// <summary>
    /// IsCheckState is set by SetShowInfo so OnEnable can rerun CheckSendState, and cleared by
    /// Reset. IsCheckAutoplay makes a tap run the fade tip before the animation plays.
    /// </summary>
    private bool IsCheckState, IsCheckAutoplay;
    private bool IsPlayOverTipsAct;
    private bool IsLoadFinshAnimation;
    private string ImgUrl;
    /// <summary>
    /// Seconds a message may stay in the Sending state before CheckMessageTimeOut marks it failed.
    /// </summary>
    private float TimeOut = 25f;
    /// <summary>
    /// Loading indicator instantiated under GiftLoading for gift messages. It is destroyed once the
    /// gift is available, or by Reset.
    /// </summary>
    private GameObject JiaZaiObj;
    /// <summary>
    /// Send-timeout coroutine. Only one runs at a time because every start goes through
    /// StopCurCoroutine first.
    /// </summary>
    private Coroutine CurCoroutine;
    /// <summary>
    /// Frame-toggling coroutine for the text-style animation bubble, owned by ActiveAnimCoroutine.
    /// </summary>
    private Coroutine AnimCoroutine;
    /// <summary>
    /// Downloaded action data waiting to be played. ShowAnimation plays only while it is non-null,
    /// and InvokePlay clears it after handing it to the player.
    /// </summary>
    private ActionUserData ActData;
    /// <summary>
    /// Fade component added to AnimationText on demand by CheckAnimationComponent. Reset and
    /// ClearCoroutine reset and destroy it so a reused cell starts clean.
    /// </summary>
    private AlphaAnimation AlphaAni;

    /// <summary>
    /// Avatar and visiting-card icons are created once per cell and re-initialised on later
    /// messages instead of being recreated.
    /// </summary>
    private UI_CommonIconElement IconElement;
    private UI_CommonIconElement VisitingCardIcon;

    /// <summary>
    /// Subscribes to broadcast events once per cell instance. A broadcast reaches every live cell,
    /// so each handler filters by uuid or data index before acting.
    /// </summary>
    void Awake()
    {
        MsgMgr.AddListener(UIEventID.PlayAnimationOver, ResetAnimationImg);
        MsgMgr.AddListener(UIEventID.IMChatSnedSucceed, IMChatSnedSucceed);
        MsgMgr.AddListener(UIEventID.IMChatSendFailed, IMChatSendFailed);
        MsgMgr.AddListener(UIEventID.StopPlayVoice, StopPlayVoice);
        MsgMgr.AddListener(UIEventID.ClickChatElement, ClickChatElement);
        MsgMgr.AddListener(UIEventID.IMGameChange, IMGameChange);
        MsgMgr.AddListener(UIEventID.StopPlayAnimation, StopPlayAnimation);
        MsgMgr.AddListener(UIEventID.AvatarIMCapture, AvatarIMCapture);
        MsgMgr.AddListener(UIEventID.ImageMsgLoadComplete, LoadImageThumbByEvent);
        MsgMgr.AddListener(UIEventID.IMHeadIconClick, HeadIconClick);
        // Tapping the visible failure button resends the message.
        FailedBtn.onClick.AddListener(OnFailedBtnClick);

        // Every bubble kind opens the same long-press menu, built from AdditionContent and handled
        // by AdditionClickHandle.
        GiftImg.onLongPress.AddListener(LongPressHandle);
        VoiceImg.onLongPress.AddListener(LongPressHandle);
        PictureBtn.onLongPress.AddListener(LongPressHandle);
        AnimationBtn.onLongPress.AddListener(LongPressHandle);
        AnimationText.onLongPress.AddListener(LongPressHandle);
        GameBgBtn.onLongPress.AddListener(LongPressHandle);
        PhotoRoomBtn.onLongPress.AddListener(LongPressHandle);
        VisitingCardBtn.onLongPress.AddListener(LongPressHandle);
        ChatHorImg.onLongPress.AddListener(LongPressHandle);
        ChatVerImg.onLongPress.AddListener(LongPressHandle);

        // Taps are per type. The image bubble, text bubble and replay button of an animation
        // message all lead to OnAnimationImgClick.
        GiftImg.onClick.AddListener(OnGiftImgClick);
        VoiceImg.onClick.AddListener(OnVoiceImgClick);
        PictureBtn.onClick.AddListener(OnPictureImgClick);
        AnimationBtn.onClick.AddListener(OnAnimationImgClick);
        AnimationText.onClick.AddListener(OnAnimationImgClick);
        GameBgBtn.onClick.AddListener(OnGameBgBtnClick);
        PhotoRoomBtn.onClick.AddListener(OnPhotoRoomBtnClick);
        VisitingCardBtn.onClick.AddListener(OnVisitingCardBtnClick);
        RePlayBtn.onClick.AddListener(OnAnimationImgClick);
        // Static event: it must be removed in OnDestroy, or the destroyed cell would keep
        // receiving callbacks.
        MobileInput.OnShowKeyboard += OnShowKeyboard;
    }

    /// <summary>
    /// Closes this cell's long-press menu when the keyboard shows or hides. Inactive cells skip
    /// this.
    /// </summary>
    private void OnShowKeyboard(bool isShow, int height)
    {
        if (!gameObject.activeSelf)
            return;
        MessageBoxExtension.HideAdditionalTip(this);
    }

    /// <summary>
    /// Mirrors every subscription made in Awake and stops both coroutines. ActiveAnimCoroutine does
    /// nothing if the object is already inactive.
    /// </summary>
    private void OnDestroy()
    {
        MsgMgr.RemoveListener(UIEventID.PlayAnimationOver, ResetAnimationImg);
        MsgMgr.RemoveListener(UIEventID.IMChatSnedSucceed, IMChatSnedSucceed);
        MsgMgr.RemoveListener(UIEventID.IMChatSendFailed, IMChatSendFailed);
        MsgMgr.RemoveListener(UIEventID.StopPlayVoice, StopPlayVoice);
        MsgMgr.RemoveListener(UIEventID.ClickChatElement, ClickChatElement);
        MsgMgr.RemoveListener(UIEventID.IMGameChange, IMGameChange);
        MsgMgr.RemoveListener(UIEventID.StopPlayAnimation, StopPlayAnimation);
        MsgMgr.RemoveListener(UIEventID.AvatarIMCapture, AvatarIMCapture);
        MsgMgr.RemoveListener(UIEventID.ImageMsgLoadComplete, LoadImageThumbByEvent);
        MsgMgr.RemoveListener(UIEventID.IMHeadIconClick, HeadIconClick);
        MobileInput.OnShowKeyboard -= OnShowKeyboard;
        StopCurCoroutine();
        ActiveAnimCoroutine(false);
    }

    /// <summary>
    /// Local flag that is copied into the panel's IsPlaying and IsAnimationPlaying.
    /// </summary>
    bool AniPlaying = false;

    /// <summary>
    /// Runs on PlayAnimationOver. Only the cell whose scroller dataIndex matches the panel's
    /// dataIndex responds. It resets the panel index to -1 so no other cell matches, then tells the
    /// panel to prepare stopping.
    /// </summary>
    private void ResetAnimationImg(EventMessage msg)
    {
        if (GetComponentInParent<UI_IMChatPanel>().dataIndex == dataIndex)
        {
            GetComponentInParent<UI_IMChatPanel>().dataIndex = -1;
            AniPlaying = false;
            GetComponentInParent<UI_IMChatPanel>().dataIndex = -1;
            Debug.Log("ResetAnimationImg " + dataIndex);
            GetComponentInParent<UI_IMChatPanel>().ReadyToStopAni(this);
            // Hides the panel's animation view after 0.5 s, the same delay PlayAnimation uses
            // before showing it.
            Invoke("InvokeToResetAni", 0.5f);
        }
    }

    /// <summary>
    /// Delayed end of playback: clears the panel's playing flag and hides its animation view for
    /// this cell.
    /// </summary>
    private void InvokeToResetAni()
    {
        AniPlaying = false;
        GetComponentInParent<UI_IMChatPanel>().IsPlaying = AniPlaying;
        GetComponentInParent<UI_IMChatPanel>().IsShowAnimation(false, this);
    }

    /// <summary>
    /// Send-success broadcast carrying the ChatData. A matching cell cancels its timeout and hides
    /// the failure button together with its sending indicator (child 0).
    /// </summary>
    private void IMChatSnedSucceed(EventMessage msg)
    {
        // Unity's overloaded != reports a destroyed cell as null, so a handler arriving after
        // destruction does nothing.
        if (this != null && msg.Params.Length > 0)
        {
            if (((ChatData)msg.Params[0]).CurBaseInfo.Uuid == ChatItem.CurChatData.CurBaseInfo.Uuid)
            {
                Debug.Log("IMChatSnedSucceed   4");
                StopCurCoroutine();
                FailedBtn.gameObject.Hide();
                FailedBtn.transform.GetChild(0).gameObject.Hide();
            }
        }
    }

    /// <summary>
    /// Send-failure broadcast. The matching cell switches FailedBtn to its tappable retry look:
    /// opaque, enabled, indicator hidden.
    /// </summary>
    private void IMChatSendFailed(EventMessage msg)
    {
        if (this != null && msg.Params.Length > 0)
        {
            if (((ChatData)msg.Params[0]).CurBaseInfo.Uuid == ChatItem.CurChatData.CurBaseInfo.Uuid)
            {
                FailedBtn.image.color = new Color(1, 1, 1, 1);
                FailedBtn.enabled = true;
                FailedBtn.transform.GetChild(0).gameObject.Hide();
            }
        }
    }

    /// <summary>
    /// Params[0] is a voice file path. Only the voice cell playing that path clears its playing
    /// flag and hides the playback indicator.
    /// </summary>
    private void StopPlayVoice(EventMessage msg)
    {
        if (ChatItem.CurChatData.CurType == ChatType.Voice &&
            (string) msg.Params[0] == ((VoiceInfo) ChatItem.CurChatData.CurBaseInfo).CurPath)
        {
            ChatItem.IsPlaying = false;
            VoicePlay.gameObject.Hide();
        }
    }

    /// <summary>
    /// Programmatic tap on a cell, identified by the ChatItemInfo in Params[0]. For gifts it
    /// replays the gift. For animations, autoplay is on when Params[1] is true; otherwise Params[2]
    /// decides.
    /// </summary>
    private void ClickChatElement(EventMessage msg)
    {
        if (((ChatItemInfo) msg.Params[0]).CurChatData.CurBaseInfo.Uuid == ChatItem.CurChatData.CurBaseInfo.Uuid)
        {
            switch (ChatItem.CurChatData.CurType)
            {
                case ChatType.Gift:

                    OnGiftImgClick();

                    break;

                case ChatType.ModelAnimation:

                    if ((bool) msg.Params[1])
                        IsCheckAutoplay = true;
                    else
                        IsCheckAutoplay = (bool) msg.Params[2];

                    OnAnimationImgClick();

                    break;
            }
        }
    }

    /// <summary>
    /// Game-state broadcast. The matching game cell greys itself if its state is no longer Wait.
    /// </summary>
    private void IMGameChange(EventMessage msg)
    {
        if (((ChatItemInfo) msg.Params[0]).CurChatData.CurBaseInfo.Uuid == ChatItem.CurChatData.CurBaseInfo.Uuid)
        {
            ChangeGameState();
        }
    }

    /// <summary>
    /// Same index match as ResetAnimationImg, but after 0.5 s it also drops any pending action data
    /// and fade state.
    /// </summary>
    private void StopPlayAnimation(EventMessage msg)
    {
        if (GetComponentInParent<UI_IMChatPanel>().dataIndex == dataIndex)
        {
            GetComponentInParent<UI_IMChatPanel>().dataIndex = -1;
            AniPlaying = false;
            GetComponentInParent<UI_IMChatPanel>().ReadyToStopAni(this);
            Invoke("InvokeToStopAni", 0.5f);
        }
    }

    /// <summary>
    /// Delayed stop: resets the fade, forgets pending action data and hides the panel's animation
    /// view.
    /// </summary>
    private void InvokeToStopAni()
    {
        if (AlphaAni != null)
        {
            AlphaAni.Reset();
        }

        IsPlayOverTipsAct = false;
        ActData = null;
        AniPlaying = false;
        GetComponentInParent<UI_IMChatPanel>().IsPlaying = AniPlaying;
        GetComponentInParent<UI_IMChatPanel>().IsShowAnimation(false, this);
    }


    /// <summary>
    /// Params are [uuid, image path]. The matching animation message gets its captured image path,
    /// so later menus and renders use the image layout.
    /// </summary>
    private void AvatarIMCapture(EventMessage msg)
    {
        if (msg.Params.Length >= 2)
        {
            string id = (string) msg.Params[0];
            if (ChatItem.CurChatData.CurBaseInfo.Uuid == id)
            {
                ((ModelAnimationInfo) ChatItem.CurChatData.CurBaseInfo).ImgPath = (string) msg.Params[1];
                // Both the stored item and this cell get the 345 height, so it lasts after the
                // cell is reused.
                ChatItem.CellSize = 345;
                CellHeight = 345;
            }
        }
    }

    /// <summary>
    /// Params are [uuid, url]. This is how an image message whose thumbnail was not cached at
    /// render time gets its picture later.
    /// </summary>
    private void LoadImageThumbByEvent(EventMessage msg)
    {
        if (msg.Params.Length == 2)
        {
            var url = msg.Params[1].ToString();
            if (msg.Params[0].ToString() == ChatItem.CurChatData.CurBaseInfo.Uuid)
            {
                LoadImageThumb(url);
            }
        }
    }

    /// <summary>
    /// Params are [user id, uuid]. A matching cell opens that user's profile; visiting-card cells
    /// ignore the event.
    /// </summary>
    private void HeadIconClick(EventMessage msg)
    {
        if (ChatItem.CurChatData.CurType == ChatType.VisitingCard)
        {
            return;
        }

        if (msg.Params.Length == 2)
        {
            // The id arrives as an object and is converted through its string form.
            var userId = msg.Params[0].ToString().ToInt64();
            if (msg.Params[1].ToString() == ChatItem.CurChatData.CurBaseInfo.Uuid)
            {
                UIAdapter.JumpToPage("UI_AvatarInfoPanel", true, new UI_AvatarInfoPanelData {userId = userId}, false,
                    true);
            }
        }
    }

    /// <summary>
    /// True for messages sent by the other party.
    /// </summary>
    public bool IsLeft => ChatItem.CurChatData.CurBaseInfo.imId != SelfId;

    /// <summary>
    /// Returns the visible bubble for the message type. Text and ModelAnimation each have two
    /// possible bubbles, and the active one is chosen. First, Image, Video and unknown types return
    /// null.
    /// </summary>
    public Transform target
    {
        get
        {
            switch (ChatItem.CurChatData.CurType)
            {
                case ChatType.First:
                    return null;
                case ChatType.Text:
                    if (ChatHorImg.gameObject.activeSelf)
                        return ChatHorImg.transform;

                    return ChatVerImg.transform;
                case ChatType.Game:
                    return GameBgBtn.transform;
                case ChatType.PhotoRoom:
                    return PhotoRoomBtn.transform;
                case ChatType.Gift:
                    return GiftImg.transform;
                case ChatType.Image:
                    return null;
                case ChatType.Video:
                    return null;
                case ChatType.Voice:
                    return VoiceImg.transform;
                case ChatType.ModelAnimation:
                {
                    if (AnimationBtn.gameObject.activeSelf)
                        return AnimationBtn.transform;

                    return AnimationText.transform;
                }
                case ChatType.VisitingCard:
                    return VisitingCardBtn.transform;
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Menu labels for the long-press tip; the order must match the index cases in
    /// AdditionClickHandle. Text gets two entries, most types only a delete entry, and First or
    /// unknown types get null.
    /// </summary>
    public string[] AdditionContent()
    {
        switch (ChatItem.CurChatData.CurType)
        {
            case ChatType.First:
                return null;
            case ChatType.Text:
                return new string[] {"复制", "删除"};
            case ChatType.Image:
            case ChatType.Voice:
            case ChatType.Video:
            case ChatType.Gift:
            case ChatType.Game:
            case ChatType.PhotoRoom:
            case ChatType.VisitingCard:
                return new string[] {"删除"};
            case ChatType.ModelAnimation:
            {
                // An animation without a captured image can only be deleted, so it gets a
                // single-entry menu.
                if (ChatItem.CurChatData.CurType == ChatType.ModelAnimation &&
                    string.IsNullOrEmpty(((ModelAnimationInfo) ChatItem.CurChatData.CurBaseInfo).ImgPath))
                    return new string[] {"删除"};
                return new string[] {"分享", "保存", "加入我的", "删除"};
            }
            default:
                return null;
        }
    }

    /// <summary>
    /// Hides the menu, then maps the tapped index to an action for the current type. For Text, 0
    /// copies the content to the clipboard and 1 deletes.
    /// </summary>
    public void AdditionClickHandle(int index)
    {
        MessageBoxExtension.HideAdditionalTip(this);
        switch (ChatItem.CurChatData.CurType)
        {
            case ChatType.Text:
            {
                if (index == 0)
                {
                    var info = ChatItem.CurChatData.CurBaseInfo as TextInfo;
                    if (info != null)
                        UnityCallOtherPlatform.copyTextToClipboard(info.CurContent);
                }
                else if (index == 1)
                {
                    DeleteChat();
                }
            }
                break;
            case ChatType.Image:
            case ChatType.Voice:
            case ChatType.Video:
            case ChatType.Gift:
            case ChatType.Game:
            case ChatType.PhotoRoom:
            case ChatType.VisitingCard:
            {
                if (index == 0)
                {
                    DeleteChat();
                }
            }
                break;
            case ChatType.ModelAnimation:
            {
                // Without an image path the menu held only the delete entry at index 0. Remapping
                // 0 to 3 sends it to DeleteChat rather than ShareAnimation.
                if (ChatItem.CurChatData.CurType == ChatType.ModelAnimation &&
                    string.IsNullOrEmpty(((ModelAnimationInfo) ChatItem.CurChatData.CurBaseInfo).ImgPath) && index == 0)
                    index = 3;
                switch (index)
                {
                    case 0:
                        ShareAnimation();
                        break;
                    case 1:
                        SaveAnimation();
                        break;
                    case 2:
                        CollectAnimation();
                        break;
                    case 3:
                        DeleteChat();
                        break;
                }
            }
                break;
        }
    }

    /// <summary>
    /// Asks for confirmation before removal. On confirm, the message leaves the IM cache and an
    /// IMChange Remove broadcast lets listeners update.
    /// </summary>
    private void DeleteChat()
    {
        var content = new UI_AppCommonDialogData();
        content.CancelTextString = "取消";
        content.SureTextString = "删除";
        content.ContentTextString = "确定删除";
        content.ShowCancel = true;
        // Because the dialog does not close itself, both callbacks destroy its GameObject.
        content.NeedCloseSelf = false;
        var appCommonDialog = UIAdapter.GetUI<UI_AppCommonDialog>(content);
        appCommonDialog.didTapYES = () =>
        {
            Singleton<IMCacheModel>.Instance
                .RemoveOneMsg(ChatItem.CurChatData.CurBaseInfo.Uuid, ChatItem.CurChatData);
            MsgMgr.SendMessage(UIEventID.IMChange, ChatItem.CurChatData, ChatChangeState.Remove);
            Destroy(appCommonDialog.gameObject);
        };
        appCommonDialog.didTapCancel = () => { Destroy(appCommonDialog.gameObject); };
    }

    /// <summary>
    /// Broadcasts the share request with participant ids, animation id, captured image path and
    /// text.
    /// </summary>
    private void ShareAnimation()
    {
        var list = new List<long>();
        // Participants are ordered author first. For an own message that is [own user id, friend
        // id], otherwise [friend id, own user id].
        list.Add(ChatItem.CurChatData.CurBaseInfo.imId == SelfId ? Singleton<BaseModel>.Instance.userId : Friend.id);
        list.Add(ChatItem.CurChatData.CurBaseInfo.imId == SelfId ? Friend.id : Singleton<BaseModel>.Instance.userId);
        var animationId = ((ModelAnimationInfo) ChatItem.CurChatData.CurBaseInfo).CurAnimationId;
        var imgPath = ((ModelAnimationInfo) ChatItem.CurChatData.CurBaseInfo).ImgPath;
        var animationText = ((ModelAnimationInfo) ChatItem.CurChatData.CurBaseInfo).CurAnimationText;
        MsgMgr.SendMessage(UIEventID.IMAnimShareClick, list, animationId, imgPath, animationText);
    }

    /// <summary>
    /// Same author-first participant list as ShareAnimation, sent with the animation id, text and
    /// tag for saving.
    /// </summary>
    private void SaveAnimation()
    {
        var list = new List<long>();
        list.Add(ChatItem.CurChatData.CurBaseInfo.imId == SelfId ? Singleton<BaseModel>.Instance.userId : Friend.id);
        list.Add(ChatItem.CurChatData.CurBaseInfo.imId == SelfId ? Friend.id : Singleton<BaseModel>.Instance.userId);
        var animationId = ((ModelAnimationInfo) ChatItem.CurChatData.CurBaseInfo).CurAnimationId;
        var animationText = ((ModelAnimationInfo) ChatItem.CurChatData.CurBaseInfo).CurAnimationText;
        var animationTag = ((ModelAnimationInfo) ChatItem.CurChatData.CurBaseInfo).CurAnimationTag;
        MsgMgr.SendMessage(UIEventID.IMAnimSaveClick, list, animationId, animationText, animationTag);
    }


    /// <summary>
    /// Adds the animation to the user's collection. A non-empty callback string is an error shown
    /// as a tip. An empty one starts the collect guide.
    /// </summary>
    private void CollectAnimation()
    {
        var mInfo = (ModelAnimationInfo) ChatItem.CurChatData.CurBaseInfo;
        Singleton<ChatModel>.Instance.CollectAnimation(mInfo.CurAnimationId, mInfo.CurAnimationText, x =>
        {
            if (!string.IsNullOrEmpty(x))
            {
                MessageBoxExtension.ShowTip(x);
            }
            else
            {
                var panel = transform.GetComponentInParent<UI_IMChatPanel>();
                var actionById =
                    Singleton<ChatModel>.Instance.GetActionInfoById(mInfo.CurAnimationId, "");
                // The guide starts at the bubble's GuidePos child and flies to the panel's solo
                // button for actionType 1, or to the double button for any other type.
                var aniFinalPos = AnimationBtn.transform.Find("GuidePos").transform.position;
                CollectionAnimGuide.Create
                    (actionById.actionType, panel.transform, aniFinalPos).Fly(
                        actionById.actionType == 1 ? panel.SoloAnimationBtn : panel.DoubleAnimationBtn);
            }
        });
    }

    private void CollectionAnimGuideFunc(int mType)
    {
    }

    /// <summary>
    /// Ensures the gift asset is present, then hides the loader and plays it. The first play also
    /// marks the message read, flags the panel as playing and rewrites the cached message.
    /// </summary>
    private void OnGiftImgClick()
    {
        DownLoadDataExtend.CheckAndDownGift(((GiftInfo) ChatItem.CurChatData.CurBaseInfo).CurGiftId,
            ChatItem.CurChatData.CurBaseInfo.Uuid, (str, extra) =>
            {
                GiftLoading.Hide();
                Destroy(JiaZaiObj);
                MonoSingleton<PlayGiftLogic>.Instance.PlayGift(str);
                if (ChatItem.CurChatData.IsRead == false)
                {
                    ChatItem.CurChatData.IsRead = true;
                    GetComponentInParent<UI_IMChatPanel>().IsPlaying = true;
                    Singleton<IMCacheModel>.Instance.RewriteFriendMsg(ChatItem.CurChatData);
                }
            }, null);
    }

    /// <summary>
    /// Marks the voice as read and persists it before playing, so the red dot hides at once and
    /// stays hidden after reload. StopPlayVoice later clears the playing state.
    /// </summary>
    private void OnVoiceImgClick()
    {
        ChatItem.CurChatData.IsRead = true;
        Singleton<IMCacheModel>.Instance.RewriteFriendMsg(ChatItem.CurChatData);
        RedImg.gameObject.SetActive(ChatItem.CurChatData.IsRead ? false : true);
        MonoSingleton<VoiceLogic>.Instance
            .PlayVoice(((VoiceInfo) ChatItem.CurChatData.CurBaseInfo).CurPath);
        VoicePlay.gameObject.Show();

        ChatItem.IsPlaying = true;
        GetComponentInParent<UI_IMChatPanel>().IsPlaying = true;
    }

    /// <summary>
    /// Resend path. Nothing happens if the friend is on the block list. Animations and gifts use
    /// their own ChatModel senders and show the error text for a non-zero code. Other types go
    /// through SessionMessageModel.
    /// </summary>
    private void OnFailedBtnClick()
    {
        if (!Singleton<FriendModel>.Instance.BlackUserListed.Contains(Friend.id))
        {
            // Restarting the timeout clock here lets CheckSendState compute a fresh remaining time
            // if the cell is rebuilt during the resend.
            ChatItem.CurChatData.CurTimeOut = DateTime.Now;
            if (ChatItem.CurChatData.CurType == ChatType.ModelAnimation)
            {
                Singleton<ChatModel>.Instance.SendAnimationMsg(ChatItem.CurChatData, false, 0, Friend.id,
                    (x, y) =>
                    {
                        if (x != 0)
                        {
                            MessageBoxExtension.ShowTip(y);
                        }
                    });
            }
            else if (ChatItem.CurChatData.CurType == ChatType.Gift)
            {
                Singleton<ChatModel>.Instance.SendIMGiftMsg(ChatItem.CurChatData, false, Friend.id, (x, y) =>
                {
                    if (x != 0)
                    {
                        MessageBoxExtension.ShowTip(y);
                    }
                });
            }
            else
            {
                Singleton<SessionMessageModel>.Instance.SendMessage(ChatItem.CurChatData);
            }

            // Switches to the sending look (transparent, disabled, child indicator shown) and
            // gives the resend the full TimeOut seconds.
            FailedBtn.gameObject.Show();
            FailedBtn.image.color = new Color(1, 1, 1, 0);
            FailedBtn.enabled = false;
            FailedBtn.transform.GetChild(0).gameObject.Show();
            StopCurCoroutine();
            CurCoroutine = StartCoroutine(CheckMessageTimeOut(TimeOut));
        }
    }

    /// <summary>
    /// Opens the profile of the user named on the card, looked up by IM id in FriendModel.
    /// </summary>
    private void OnVisitingCardBtnClick()
    {
        var infoCurFriendIMId = ((VisitingCardInfo) ChatItem.CurChatData.CurBaseInfo).CurFriendIMId;
        var friendTemp = Singleton<FriendModel>.Instance.GetUserDataByImid(infoCurFriendIMId);
        UIAdapter.JumpToPage("UI_AvatarInfoPanel", true, new UI_AvatarInfoPanelData {userId = friendTemp.id}, false,
            true);
    }

    /// <summary>
    /// Asks the server for the room state of this game invite before entering. A waiting overlay
    /// blocks input until the reply arrives, whatever the reply code.
    /// </summary>
    private void OnGameBgBtnClick()
    {
        MessageBoxExtension.ShowWaiting(this);
        var info = new GroupRoomState();
        info.list = new List<GroupRoomStateData>();
        info.clientEnv = Singleton<HttpHead>.Instance;
        var info1 = new GroupRoomStateData();
        info1.gameId = ((GameInfo) ChatItem.CurChatData.CurBaseInfo).CurGameId;
        info1.groupId = ((GameInfo) ChatItem.CurChatData.CurBaseInfo).CurGroupId;
        info1.msgId = ChatItem.CurChatData.CurBaseInfo.Uuid;
        info1.roomId = ((GameInfo) ChatItem.CurChatData.CurBaseInfo).CurRoomId;
        info.list.Add(info1);
        MonoSingleton<NetMain>.Instance.Send(JsonMapper.ToJson(info),
            AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_SEND_GROUP_ROOM_STATE_URI, (json, code) =>
            {
                MessageBoxExtension.HideWaiting(this);
                if (code == 0 && json != null)
                {
                    // The reply is re-serialised and parsed as GroupRoomState. Only the first
                    // entry is read, matching the single entry sent.
                    var info2 = JsonMapper.ToObject<GroupRoomState>(JsonMapper.ToJson(json))
                        .list[0];
                    if (info2.msgId == ChatItem.CurChatData.CurBaseInfo.Uuid)
                    {
                        switch (info2.status)
                        {
                            // Status 0 means joinable: after the last-room check, the game opens
                            // by scheme built from the message's ids and the friend's unread
                            // counter resets. Statuses 1 and 2 only show a tip.
                            case 0:
                                CommonHttpUtil.EnterGameCheckLastRoom(
                                    ((GameInfo) ChatItem.CurChatData.CurBaseInfo).CurGameId, () =>
                                    {
                                        var gameId =
                                            $"{((GameInfo) ChatItem.CurChatData.CurBaseInfo).CurGameId}";
                                        var roomId =
                                            $"{((GameInfo) ChatItem.CurChatData.CurBaseInfo).CurRoomId}";
                                        var groupId =
                                            $"{((GameInfo) ChatItem.CurChatData.CurBaseInfo).CurGroupId}";
                                        var gameType =
                                            $"{((GameInfo) ChatItem.CurChatData.CurBaseInfo).CurGameType}";
                                        UIAdapter.JumpByScheme(
                                            APPInit.FetchGameScheme(gameId, roomId, groupId, gameType),
                                            true, false, true);
                                        Singleton<IMCacheModel>.Instance.ResetMsgCounter(Friend.imId);
                                    });
                                break;
                            case 1:
                                MessageBoxExtension.ShowTip("房间已满");
                                break;
                            case 2:
                                MessageBoxExtension.ShowTip("游戏已经开始");
                                break;
                            // Any other status marks the invite as over, persists it and greys the
                            // bubble so later taps are disabled.
                            default:
                                ((GameInfo) ChatItem.CurChatData.CurBaseInfo).CurState = GameState.Over;
                                Singleton<IMCacheModel>.Instance.RewriteFriendMsg(ChatItem.CurChatData);
                                ChangeGameState();
                                MessageBoxExtension.ShowTip("游戏房间已关闭");
                                break;
                        }
                    }
                }
                else
                {
                    Debug.LogError("服务器异常 : code = " + code);
                }
            });
    }

    /// <summary>
    /// RoomType 3 opens the shared photo room, in Invite mode when the room's user is the local
    /// user and Join mode otherwise. Every other type opens the scene panel with RoomType cast to
    /// TakePhotoType.
    /// </summary>
    private void OnPhotoRoomBtnClick()
    {
        var info = (PhotoRoomInfo) ChatItem.CurChatData.CurBaseInfo;
        if (info.RoomType == 3)
        {
            if (info.UserId == Singleton<BaseModel>.Instance.Self.id)
            {
                UIAdapter.JumpToPage("UI_TakePhotoRoomPanel", true,
                    new UI_TakePhotoRoomPanelData
                    {
                        userId = info.UserId,
                        roomId = info.RoomId,
                        state = RoomState.Invite,
                        id = info.TogetherId,
                        from = StatisticsConstant.STATISTICS_FROM_CHAT_CLICK
                    }, false, true);
            }
            else
            {
                UIAdapter.JumpToPage("UI_TakePhotoRoomPanel", true,
                    new UI_TakePhotoRoomPanelData
                    {
                        userId = info.UserId,
                        roomId = info.RoomId,
                        state = RoomState.Join,
                        id = info.TogetherId,
                        from = StatisticsConstant.STATISTICS_FROM_CHAT_CLICK
                    }, false, true);
            }
        }
        else
        {
            UIAdapter.JumpToPage("UI_TakePhotoScenePanel", true, new UI_TakePhotoScenePanelData
            {
                id = info.RoomId,
                description = info.Description,
                userId = (int) info.UserId,
                photoTogetherUserId = (int) info.TogetherId,
                type = (TakePhotoType) info.RoomType,
                from = StatisticsConstant.STATISTICS_FROM_CHAT_CLICK
            }, false, true);
        }
    }

    /// <summary>
    /// Builds the preview gallery from every image message currently in the chat list, in list
    /// order, and opens it at this message.
    /// </summary>
    private void OnPictureImgClick()
    {
        List<ImageJsonInfo> urlList = new List<ImageJsonInfo>();
        var parentChatList = GetComponentInParent<UI_IMChatPanel>().LoopChatLogic.GetShowChatList();
        int currentIndex = 0;
        for (int i = 0; i < parentChatList.Count; i++)
        {
            if (parentChatList[i].CurChatData.CurType == ChatType.Image)
            {
                ImageInfo info = (ImageInfo) parentChatList[i].CurChatData.CurBaseInfo;
                ImageJsonInfo jsonInfo = new ImageJsonInfo();
                jsonInfo.path = info.CurMaxUrl;
                jsonInfo.thumbPath = info.CurMinUrl;
                jsonInfo.compressPath = info.CurMaxUrl;
                jsonInfo.width = info.CurMinWidth;
                jsonInfo.height = info.CurMinHeight;
                urlList.Add(jsonInfo);
                // currentIndex is this image's position among images only. For [text, image A,
                // voice, image B] with B tapped, urlList is [A, B] and currentIndex is 1. It stays
                // 0 if no match is found.
                if (parentChatList[i].CurChatData.CurBaseInfo.Uuid ==
                    ChatItem.CurChatData.CurBaseInfo.Uuid)
                {
                    currentIndex = urlList.Count - 1;
                }
            }
        }

        string urlListJson = JsonMapper.ToJson(urlList);
        UnityCallOtherPlatform.openPreviewPhoto(currentIndex, urlListJson);
    }

    /// <summary>
    /// Reports the tap, marks the first play as read (showing the replay button), then starts two
    /// parallel paths: an optional fade, and the download of the action data. Both end in
    /// ShowAnimation.
    /// </summary>
    private void OnAnimationImgClick()
    {
        MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(
            StatisticsConstant.STATISTICS_ACTION_CLICK,
            StatisticsConstant.STATISTICS_TYPE_ACTION, "actionPlay",
            ((ModelAnimationInfo) ChatItem.CurChatData.CurBaseInfo).CurAnimationId.ToString(),
            ((ModelAnimationInfo) ChatItem.CurChatData.CurBaseInfo).CurAnimationTag.ToString(),
            GetType().ToString()));
        if (ChatItem.CurChatData.IsRead == false)
        {
            ChatItem.CurChatData.IsRead = true;
            RePlayBtn.gameObject.Show();
            Singleton<IMCacheModel>.Instance.RewriteFriendMsg(ChatItem.CurChatData);
        }

        PlayImg.gameObject.Hide();
        // In autoplay the text bubble fades and its frames toggle. When the fade completes for
        // this uuid, ShowAnimation runs; it plays only if the download has already filled ActData.
        if (IsCheckAutoplay)
        {
            CheckAnimationComponent();
            ActiveAnimCoroutine(true);
            AlphaAni.PlayAnimation(ChatItem.CurChatData.CurBaseInfo.Uuid, (msgID) =>
            {
                if ((msgID == ChatItem.CurChatData.CurBaseInfo.Uuid))
                {
                    IsPlayOverTipsAct = true;
                    ShowAnimation();
                    ActiveAnimCoroutine(false);
                }
            });
        }

        // Participants are author first, as in ShareAnimation. The callback checks the uuid
        // because the cell may hold another message by then.
        DownLoadDataExtend.Play(
            new List<long>
            {
                ChatItem.CurChatData.CurBaseInfo.imId == SelfId
                    ? Singleton<BaseModel>.Instance.userId
                    : Friend.id,
                ChatItem.CurChatData.CurBaseInfo.imId == SelfId
                    ? Friend.id
                    : Singleton<BaseModel>.Instance.userId
            }
            , ((ModelAnimationInfo) ChatItem.CurChatData.CurBaseInfo).CurAnimationId,
            ChatItem.CurChatData.CurBaseInfo.Uuid, (data, msgID) =>
            {
                // A failed or empty result for this message shows an error tip and leaves ActData
                // unset, so nothing plays.
                if ((msgID == ChatItem.CurChatData.CurBaseInfo.Uuid) && (data == null || data.Success == false))
                {
                    IsPlayOverTipsAct = false;
                    MessageBoxExtension.ShowTip("啊哦好像有点问题");
                    return;
                }

                if (msgID == ChatItem.CurChatData.CurBaseInfo.Uuid)
                {
                    ActData = data;
                    ShowAnimation();
                }
            });
    }

    /// <summary>
    /// Returns the cell to a neutral state: stops the timeout, restores FailedBtn, clears the
    /// picture and the fade component, and drops pending action data.
    /// </summary>
    public void ClearCoroutine()
    {
        StopCurCoroutine();
        FailedBtn.gameObject.Hide();
        FailedBtn.enabled = true;
        FailedBtn.transform.GetChild(0).gameObject.Hide();
        Picture.texture = null;
        if (AlphaAni != null)
        {
            AlphaAni.Reset();
            Destroy(AlphaAni);
        }

        AlphaAni = null;
        ActData = null;
        PictureBtn.gameObject.Hide();
        IsPlayOverTipsAct = false;
    }


    /// <summary>
    /// Opens the menu described by AdditionContent, with target, for this cell.
    /// </summary>
    public void LongPressHandle()
    {
        MessageBoxExtension.ShowAdditionalTip(this);
    }

    /// <summary>
    /// Coroutines cannot start on an inactive object, so the timeout skipped in CheckSendState is
    /// started here once the cell becomes active again.
    /// </summary>
    private void OnEnable()
    {
        if (IsCheckState)
        {
            CheckSendState();
            IsCheckState = false;
        }
    }

    public void DestroySelf()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Entry point for each message bound to the cell. Order matters: SelfId must be set before
    /// Reset and SetShowInfo, because mirroring and send state depend on it.
    /// </summary>
    public void Init(ChatItemInfo chatItem, UserVO friend)
    {
        SelfId = Singleton<BaseModel>.Instance.imId;
        ChatItem = chatItem;
        Friend = friend;
        Reset();
        SetShowInfo();

        // Restores the voice playback indicator for an item that was still playing when its cell
        // was reused.
        if (ChatItem.IsPlaying)
        {
            switch (ChatItem.CurChatData.CurType)
            {
                case ChatType.Voice:
                    VoicePlay.gameObject.Show();
                    break;
                case ChatType.ModelAnimation:
                    break;
            }
        }

        if (ChatItem.IsShowNewMsg)
        {
            Mirroring(NewMsgText.transform);
            NewMsgText.gameObject.Show();
            SetChatTime();
        }

        // CellHeight is taken from the item only after SetShowInfo, and CheckSendState runs last
        // so FailedBtn is shown on its final parent.
        CellHeight = ChatItem.CellSize;
        CheckSendState();
    }

    /// <summary>
    /// Hides every type-specific view and clears per-message state, so only the views the next
    /// SetShowInfo shows stay visible.
    /// </summary>
    private void Reset()
    {
        StopCurCoroutine();
        if (JiaZaiObj)
        {
            Destroy(JiaZaiObj);
        }

        FriendTime.gameObject.Hide();
        IconPos.gameObject.Hide();
        ChatHorImg.gameObject.Hide();
        ChatVerImg.gameObject.Hide();
        GiftImg.gameObject.Hide();
        VoiceImg.gameObject.Hide();

        GameBgBtn.gameObject.Hide();
        PhotoRoomBtn.gameObject.Hide();
        PictureBtn.gameObject.Hide();
        AnimationBtn.gameObject.Hide();
        AnimationText.gameObject.Hide();

        FailedBtn.gameObject.Hide();
        FailedBtn.transform.GetChild(0).gameObject.Hide();
        FailedBtn.enabled = true;
        GiftBg.gameObject.Hide();
        TimeText.gameObject.Hide();
        NewMsgText.gameObject.Hide();
        VoicePlay.gameObject.Hide();
        PlayImg.gameObject.Hide();

        VisitingCardBtn.gameObject.Hide();
        ActData = null;
        IsCheckAutoplay = false;
        IsPlayOverTipsAct = false;
        if (AlphaAni != null)
        {
            AlphaAni.Reset();
            Destroy(AlphaAni);
        }

        AlphaAni = null;
        // Removes any gray material SetGameGray applied, so a reused cell does not inherit greyed
        // images.
        var imageList = transform.GetComponentsInChildren<Image>(true).ToList();
        for (int i = 0; i < imageList.Count; i++)
        {
            imageList[i].material = null;
        }

        GameBgBtn.enabled = true;
        // The whole content block is mirrored by sender here; individual child views are mirrored
        // per type in SetShowInfo.
        Mirroring(MirroringTra);
        IsCheckState = false;
    }


    /// <summary>
    /// Safe to call with no running coroutine; the field is always cleared afterwards.
    /// </summary>
    private void StopCurCoroutine()
    {
        if (CurCoroutine != null)
        {
            StopCoroutine(CurCoroutine);
        }

        CurCoroutine = null;
    }

    /// <summary>
    /// Starts (true) or stops (false) the 0.1 s frame toggle. The call is ignored while the cell is
    /// inactive, because StartCoroutine would fail then.
    /// </summary>
    private void ActiveAnimCoroutine(bool active)
    {
        if (!isActiveAndEnabled)
        {
            return;
        }

        if (active)
        {
            if (AnimCoroutine != null)
            {
                StopCoroutine(AnimCoroutine);
            }

            AnimCoroutine = null;
            AnimCoroutine = StartCoroutine(ReadyPlayAnim(.1f));
        }
        else
        {
            if (AnimCoroutine != null)
            {
                StopCoroutine(AnimCoroutine);
            }

            AnimCoroutine = null;
        }

        // Both paths reset the frames to the first image of each group, so a stopped toggle never
        // rests on the second frame.
        Single1.SetActive(true);
        Double1.SetActive(true);
        Single2.SetActive(false);
        Double2.SetActive(false);
    }

    /// <summary>
    /// isLeft here is true for own messages. It selects the local user's avatar instead of the
    /// friend's and is passed on to the icon element.
    /// </summary>
    private void SetIcon()
    {
        var isLeft = ChatItem.CurChatData.CurBaseInfo.imId == SelfId;
        if (IconElement == null)
        {
            IconElement = UI_CommonIconElement.Create(isLeft ? Singleton<BaseModel>.Instance.Self : Friend, IconPos,
                ChatItem.CurChatData.CurBaseInfo.Uuid, 1.2f, isLeft);
        }
        else
        {
            IconElement.Init(isLeft ? Singleton<BaseModel>.Instance.Self : Friend,
                ChatItem.CurChatData.CurBaseInfo.Uuid, 1.2f, isLeft);
        }
    }

    /// <summary>
    /// Only messages sent by the local user show a send state. Failed shows the retry button,
    /// Success hides it, and Sending either resumes the timeout or fails immediately.
    /// </summary>
    private void CheckSendState()
    {
        if (ChatItem.CurChatData.CurBaseInfo.imId != SelfId)
        {
            return;
        }

        switch (ChatItem.CurChatData.SendState)
        {
            // Faile is the enum member name used throughout for the failed state.
            case ChatSendState.Faile:
                FailedBtn.gameObject.Show();
                FailedBtn.image.color = new Color(1, 1, 1, 1);
                FailedBtn.enabled = true;
                FailedBtn.transform.GetChild(0).gameObject.Hide();
                break;
            case ChatSendState.Sending:
                // Compares the message start time with the cached LeaveTime. The sign of this span
                // chooses between resuming and failing.
                var leftTime = GameAccountCahche.GetInstance().GameCacheInfo.LeaveTime - ChatItem.CurChatData.CurStartTime;
                
                var leftTimeMillSec = leftTime.TotalMilliseconds;
                FailedBtn.gameObject.Show();
                // At or after LeaveTime the message is treated as still in flight: the sending
                // look is shown and a timeout is armed.
                if (leftTimeMillSec <= 0)
                {
                    FailedBtn.image.color = new Color(1, 1, 1, 0);
                    FailedBtn.enabled = false;
                    FailedBtn.transform.GetChild(0).gameObject.Show();
                    if (((DateTime) ChatItem.CurChatData.CurTimeOut - new DateTime(1970, 1, 1)).Seconds == 0)
                    {
                        ChatItem.CurChatData.CurTimeOut = DateTime.Now;
                    }

                    // Remaining wait is TimeOut minus the seconds since CurTimeOut, clamped to 0
                    // to 25. For example, sent 10 s ago gives 15 s; a CurTimeOut 5 s in the future
                    // gives 30, clamped to 25.
                    float otherTime = TimeOut -
                                      (float) (DateTime.Now - (DateTime) ChatItem.CurChatData.CurTimeOut).TotalSeconds;
                    otherTime = otherTime < 0 ? 0 : otherTime > TimeOut ? TimeOut : otherTime;
                    StopCurCoroutine();

                    // An inactive cell skips the coroutine; OnEnable reruns this method because
                    // IsCheckState stays set.
                    if (isActiveAndEnabled)
                    {
                        CurCoroutine = StartCoroutine(CheckMessageTimeOut(otherTime));
                    }
                }
                else
                {
                    // A Sending message started before LeaveTime is marked failed at once and
                    // persisted, so the retry button appears.
                    FailedBtn.image.color = new Color(1, 1, 1, 1);
                    FailedBtn.enabled = true;
                    FailedBtn.transform.GetChild(0).gameObject.Hide();
                    ChatItem.CurChatData.SendState = ChatSendState.Faile;
                    Singleton<IMCacheModel>.Instance.RewriteFriendMsg(ChatItem.CurChatData);
                }

                break;
            case ChatSendState.Success:
                FailedBtn.gameObject.Hide();
                break;
        }
    }

    /// <summary>
    /// Moves the avatar and failure button under the bubble that is shown, then sets fixed local
    /// offsets: -10 for the button and 113 for the avatar.
    /// </summary>
    private void SetIconAndFailBtnParent(Transform parent)
    {
        FailedBtn.GetComponent<RectTransform>().SetParent(parent);
        IconPos.SetParent(parent);
        FailedBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(-10, 0);
        IconPos.anchoredPosition = new Vector2(113, 0);
    }

    /// <summary>
    /// Fills the views for the current message type. The First type is the notice that the friend
    /// was added: it has no avatar, no right padding and a full-width new-message label.
    /// </summary>
    private void SetShowInfo()
    {
        // Set first so OnEnable rechecks the send state if the cell is enabled only later.
        IsCheckState = true;
        SetIcon();
        var targetList = new List<Image>();
        IconPos.gameObject.SetActive(ChatItem.CurChatData.CurType == ChatType.First ? false : true);
        var padding = MirroringTra.GetComponent<VerticalLayoutGroup>().padding;
        padding.right = ChatItem.CurChatData.CurType == ChatType.First ? 0 : 145;
        MirroringTra.GetComponent<VerticalLayoutGroup>().padding = padding;
        NewMsgText.GetComponent<RectTransform>()
            .SetSizeWidth(ChatItem.CurChatData.CurType == ChatType.First ? 750 : 460);
        switch (ChatItem.CurChatData.CurType)
        {
            case ChatType.First:
                Mirroring(FriendTimeText.transform);
                int hour = ChatItem.CurChatData.CurStartTime.Hour;
                int min = ChatItem.CurChatData.CurStartTime.Minute;
                // Hours up to 12 use the first prefix and the hour as is; later hours use the
                // second prefix and subtract 12. Minutes are zero-padded, so 15:07 renders as 3:07
                // and 9:05 as 9:05.
                string time =
                    $"{(hour <= 12 ? (hour >= 10 ? $"上午 {hour}" : $"上午 {hour}") : (hour - 12 < 10 ? $"下午 {hour - 12}" : $"下午 {hour - 12}"))}";
                time += $":{(min >= 10 ? min.ToString() : $"0{min}")}";
                string[] parts = new string[10];
                parts[0] = ChatItem.CurChatData.CurStartTime.Year.ToString();
                parts[1] = "年";
                parts[2] = ChatItem.CurChatData.CurStartTime.Month.ToString();
                parts[3] = "月";
                parts[4] = ChatItem.CurChatData.CurStartTime.Day.ToString();
                parts[5] = "日 ";
                parts[6] = time;
                parts[7] = "\n你已经添加了";
                parts[8] = Friend.nickName;
                parts[9] = "，现在可以开始聊天了。";
                FriendTimeText.text = string.Concat(parts);
                FriendTime.gameObject.Show();
                break;
            case ChatType.Text:
                //文字
                if ((((TextInfo) ChatItem.CurChatData.CurBaseInfo).CurContent).IsGreaterMaxLength(24))
                {
                    Mirroring(ChatVerText.transform);
                    ChatVerText.text = ((TextInfo) ChatItem.CurChatData.CurBaseInfo).CurContent;
                    SetIconAndFailBtnParent(ChatVerImg.transform);
                    var veLayout = ChatVerImg.GetComponent<VerticalLayoutGroup>().padding;
                    veLayout.left = ChatItem.CurChatData.CurBaseInfo.imId == SelfId ? 32 : 36;
                    veLayout.right = ChatItem.CurChatData.CurBaseInfo.imId == SelfId ? 36 : 32;
                    ChatVerImg.GetComponent<VerticalLayoutGroup>().padding = veLayout;
                    ChatVerImg.gameObject.Show();
                }
                else
                {
                    Mirroring(ChatHorText.transform);
                    ChatHorText.text = ((TextInfo) ChatItem.CurChatData.CurBaseInfo).CurContent;
                    SetIconAndFailBtnParent(ChatHorImg.transform);
                    ChatHorImg.gameObject.Show();
                }


                // Both bubble images receive the sender's sprite, whichever of the two is visible.
                targetList.Add(ChatHorImg.GetComponent<Image>());
                targetList.Add(ChatVerImg.GetComponent<Image>());
                SetChatBg(targetList);
                break;
            case ChatType.Voice:
                Mirroring(VoiceMirroring);
                VoiceText.text = ((VoiceInfo) ChatItem.CurChatData.CurBaseInfo).CurLength + "s";

                // The unread dot appears only on the friend's voice messages that have not been
                // played.
                RedImg.gameObject.SetActive(ChatItem.CurChatData.CurBaseInfo.imId == SelfId
                    ? false
                    : ChatItem.CurChatData.IsRead
                        ? false
                        : true);
                targetList.Add(VoiceImg.GetComponent<Image>());
                SetChatBg(targetList);
                SetIconAndFailBtnParent(VoiceImg.transform);
                VoiceImg.gameObject.Show();
                break;
            case ChatType.Game:

                Mirroring(TipsText.transform);

                Mirroring(GameIconImg.transform);
                GameIconImg.sprite = null;
                var tempInfo = (GameInfo) ChatItem.CurChatData.CurBaseInfo;
                var tempList = Singleton<ChatModel>.Instance.gameList;
                GameIconImg.Hide();
                // The title and icon come from the first catalog game whose id matches. With no
                // match the icon stays hidden and the title is left as it was.
                for (int i = 0; i < tempList.Count; i++)
                {
                    if (tempList[i].id == ((GameInfo) ChatItem.CurChatData.CurBaseInfo).CurGameId)
                    {
                        TitleText.text = tempList[i].name;
                        ImgUrl = tempList[i].iconUrl;
                        ImageManagerExtension.Load(this, ImgUrl, OnGameIconLoaded, LRUCacheGCLevel.High);
                        break;
                    }
                }

                // Any state other than Wait greys the invite and disables its button.
                if (tempInfo.CurState != GameState.Wait)
                {
                    SetGameGray(GameBgBtn.transform);
                }

                SetIconAndFailBtnParent(GameBgBtn.transform);
                GameBgBtn.gameObject.Show();
                break;
            case ChatType.PhotoRoom:

                Mirroring(ShareContentText.transform);
                Mirroring(RoomIconImg.transform);
                var info = (PhotoRoomInfo) ChatItem.CurChatData.CurBaseInfo;
                RoomIconImg.Hide();
                ImageManagerExtension.Load(this, info.AndroidUrl, OnRoomIconLoaded, LRUCacheGCLevel.High);
                // The type icon is set only when RoomType indexes inside the icon table, so an
                // out-of-range type keeps the previous sprite.
                if (info.RoomType < UI_TakePhotoSceneListPanel.iconUrl.Length)
                {
                    TypeIcon.sprite =
                        Resources.Load<Sprite>(UI_TakePhotoSceneListPanel.iconUrl[info.RoomType]);
                }

                ShareContentText.text = info.ShareContent;
                SetIconAndFailBtnParent(PhotoRoomBtn.transform);
                PhotoRoomBtn.gameObject.Show();
                break;
            case ChatType.Gift:
                Mirroring(GiftBg.transform);
                Mirroring(GiftText.transform);
                Mirroring(GiftNum.transform.parent);

                // The loader is created before the availability check so CheckGift's callback can
                // destroy it.
                JiaZaiObj = ResLoader.LoadAndCreat("Prefab/IM/Jiazai", GiftLoading, false);
                JiaZaiObj.transform.LocalScale(Vector3.one);
                JiaZaiObj.transform.LocalPosition(Vector3.zero);
                var giftList = Singleton<ChatModel>.Instance.giftList;
                for (int i = 0; i < giftList.Count; i++)
                {
                    if (giftList[i].id == ((GiftInfo) ChatItem.CurChatData.CurBaseInfo).CurGiftId)
                    {
                        GiftText.text = ChatItem.CurChatData.CurBaseInfo.imId == SelfId
                            ? "送出礼物[" + giftList[i].name + "]"
                            : "送你礼物[" + giftList[i].name + "]";
                        // The count badge moves to a different x by sender (164 for own, 424
                        // otherwise), and gift text over 16 units is cut and ends with an
                        // ellipsis.
                        GiftNum.transform.parent.GetComponent<RectTransform>().anchoredPosition =
                            ChatItem.CurChatData.CurBaseInfo.imId == SelfId
                                ? new Vector2(164f, -28f)
                                : new Vector2(424f, -28f);
                        ImgUrl = giftList[i].iconUrl;
                        ImageManagerExtension.Load(this, ImgUrl, OnGiftIconLoaded, LRUCacheGCLevel.High);
                        GiftNum.text = "x" + ((GiftInfo) ChatItem.CurChatData.CurBaseInfo).CurGiftNum;
                        if (GiftText.text.IsGreaterMaxLength(16))
                        {
                            GiftText.text = GiftText.text.SubUnistr(16) + "...";
                        }

                        break;
                    }
                }

                // Hides the loader when the gift asset check reports back, whatever state it
                // returns.
                DownLoadDataExtend.CheckGift(((GiftInfo) ChatItem.CurChatData.CurBaseInfo).CurGiftId, (state) =>
                {
                    GiftLoading.Hide();
                    Destroy(JiaZaiObj);
                });
                SetIconAndFailBtnParent(GiftImg.transform);
                GiftImg.gameObject.Show();
                GiftLoading.Show();
                break;
            case ChatType.Image:
                var info1 = (ImageInfo) ChatItem.CurChatData.CurBaseInfo;
                SetIconAndFailBtnParent(PictureBtn.transform);
                Mirroring(Picture.transform);
                var size = AppUtils.GetThumbnailSize(info1.CurMinWidth, info1.CurMinHeight);
                Picture.texture = ResLoader.Load<Texture>("UI/Page/UI_IMChatElement/im_tupian_zuidaquyu");
                PictureBtn.GetComponent<RectTransform>().SetSizeWidth(size.x);
                Picture.GetComponent<RectTransform>().sizeDelta = size;
                var mat = Picture.material;
                mat.SetFloat("_Width", size.x);
                mat.SetFloat("_Height", size.y);
                // Remote thumbnails load only when already in the image cache; otherwise the
                // placeholder stays until ImageMsgLoadComplete calls LoadImageThumbByEvent. Local
                // paths load directly.
                if (AppUtils.IsWebPath(info1.CurMinUrl))
                {
                    var name = AppUtils.GetImageCacheName(info1.CurMinUrl);
                    if (File.Exists(URLMap.ImageCacheUrl + name))
                        LoadImageThumb(info1.CurMinUrl);
                }
                else
                {
                    LoadImageThumb(info1.CurMinUrl);
                }

                PictureBtn.gameObject.Show();
                break;
            case ChatType.VisitingCard:
            {
                Mirroring(VisitingCardIconPos);
                Mirroring(MirroringVisitingCard);
                string imid = ((VisitingCardInfo) ChatItem.CurChatData.CurBaseInfo).CurFriendIMId;
                var tempUser = Singleton<FriendModel>.Instance.GetUserDataByImid(imid);
                // A known user fills the card at once. An unknown one is fetched first, and a
                // failed fetch only shows an error tip.
                if (tempUser != null)
                {
                    var isLeft = ChatItem.CurChatData.CurBaseInfo.imId == SelfId;
                    if (VisitingCardIcon == null)
                    {
                        VisitingCardIcon = UI_CommonIconElement.Create(tempUser, VisitingCardIconPos,
                            ChatItem.CurChatData.CurBaseInfo.Uuid, 1.2f, !isLeft);
                    }
                    else
                    {
                        VisitingCardIcon.Init(tempUser,
                            ChatItem.CurChatData.CurBaseInfo.Uuid, 1.2f, !isLeft);
                    }

                    VisitingCardNameText.text = tempUser.nickName.IsGreaterMaxLength(12)
                        ? tempUser.nickName.SubUnistr(12) + "..."
                        : tempUser.nickName;
                    SetIconAndFailBtnParent(VisitingCardBtn.transform);
                    VisitingCardBtn.gameObject.Show();
                }
                else
                    Singleton<FriendModel>.Instance.FetchUserInfo(imid, x =>
                    {
                        // The fetch may finish after the cell was reused, so the card is filled
                        // only if the current message is still a visiting card. Success reads the
                        // user again from FriendModel.
                        if (x)
                        {
                            if (ChatItem.CurChatData.CurType == ChatType.VisitingCard)
                            {
                                tempUser = Singleton<FriendModel>.Instance.GetUserDataByImid(imid);
                                if (VisitingCardIcon == null)
                                {
                                    var isLeft = ChatItem.CurChatData.CurBaseInfo.imId == SelfId;
                                    if (VisitingCardIcon == null)
                                    {
                                        VisitingCardIcon = UI_CommonIconElement.Create(tempUser, VisitingCardIconPos,
                                            ChatItem.CurChatData.CurBaseInfo.Uuid, 1.2f, !isLeft);
                                    }
                                    else
                                    {
                                        VisitingCardIcon.Init(tempUser,
                                            ChatItem.CurChatData.CurBaseInfo.Uuid, 1.2f, !isLeft);
                                    }

                                    VisitingCardNameText.text = tempUser.nickName.IsGreaterMaxLength(12)
                                        ? tempUser.nickName.SubUnistr(12) + "..."
                                        : tempUser.nickName;
                                    SetIconAndFailBtnParent(VisitingCardBtn.transform);
                                    VisitingCardBtn.gameObject.Show();
                                }
                                else
                                {
                                    VisitingCardIcon.Init(tempUser,
                                        ChatItem.CurChatData.CurBaseInfo.Uuid);
                                }

                                VisitingCardNameText.text = tempUser.nickName.IsGreaterMaxLength(12)
                                    ? tempUser.nickName.SubUnistr(12) + "..."
                                    : tempUser.nickName;
                                SetIconAndFailBtnParent(VisitingCardBtn.transform);
                                VisitingCardBtn.gameObject.Show();
                            }
                        }
                        else
                        {
                            MessageBoxExtension.ShowTip("名片数据异常");
                        }
                    });
            }
                break;
            case ChatType.ModelAnimation:
                Mirroring(ActNameText.transform);
                Mirroring(AnimationIcon.transform);
                Mirroring(PlayImg.transform);
                Mirroring(AnimationName.transform);
                Mirroring(Single1.transform.parent);
                Mirroring(Double1.transform.parent);
                Mirroring(AnimationLoadingSprie);

                AnimationBtn.gameObject.Show();
                Ac2Mask.gameObject.Hide();
                AcMask.gameObject.Hide();
                AnimationBg.gameObject.Show();
                ActNameText.gameObject.Show();
                // The animation background's alpha is set to zero on every render.
                Color curColor = AnimationBg.GetComponent<Image>().color;

                curColor.a = 0.0f;

                AnimationBg.GetComponent<Image>().color = curColor;

                // The play marker shows until first play; afterwards the replay button takes its
                // place.
                PlayImg.gameObject.SetActive(!ChatItem.CurChatData.IsRead);
                RePlayBtn.gameObject.SetActive(ChatItem.CurChatData.IsRead);

                var aInfo = (ModelAnimationInfo) ChatItem.CurChatData.CurBaseInfo;

                // A captured image that exists on disk gives the image bubble. Otherwise the text
                // bubble shows the single-frame group for action type 1 or the double group for
                // type 2, with the toggle stopped.
                if (!String.IsNullOrEmpty(aInfo.ImgPath) && File.Exists(aInfo.ImgPath))
                {
                    ImgUrl = aInfo.ImgPath;
                    ImageManagerExtension.Load(this, ImgUrl, OnAnimationIconLoaded, LRUCacheGCLevel.High);
                    AnimationBtn.gameObject.Show();
                    AnimationText.gameObject.Hide();
                    SetIconAndFailBtnParent(AnimationBtn.transform);
                }
                else
                {
                    Debug.Log("[ UI_IMChatElement ]CurActionType : " + aInfo.CurActionType);
                    Single1.transform.parent.gameObject.SetActive(aInfo.CurActionType == 1);
                    Double1.transform.parent.gameObject.SetActive(aInfo.CurActionType == 2);
                    ActiveAnimCoroutine(false);
                    AnimationBtn.gameObject.Hide();
                    AnimationText.gameObject.Show();
                    SetIconAndFailBtnParent(AnimationText.transform);
                    AppUtils.RefreshLayout(this, AnimationText.rectTransform(), .02f, null);
                }

                ActNameText.text = aInfo.CurAnimationName;
                AnimationName.text = aInfo.CurAnimationName;

                // Checks whether the action data is already present. The callback ignores other
                // uuids and, for this message, stops and hides the loading effect and makes its
                // background opaque.
                DownLoadDataExtend.CheckDownloadState(
                    new List<long>
                    {
                        ChatItem.CurChatData.CurBaseInfo.imId != SelfId
                            ? Friend.id
                            : Singleton<BaseModel>.Instance.userId,
                        ChatItem.CurChatData.CurBaseInfo.imId != SelfId
                            ? Singleton<BaseModel>.Instance.userId
                            : Friend.id
                    }, ((ModelAnimationInfo) ChatItem.CurChatData.CurBaseInfo).CurAnimationId,
                    ChatItem.CurChatData.CurBaseInfo.Uuid, (downloadData, msgID) =>
                    {
                        if (msgID != ChatItem.CurChatData.CurBaseInfo.Uuid)
                        {
                            return;
                        }

                        AnimationLoadingEf.enabled = false;
                        AnimationLoadingEf.Hide();
                        AnimationLoadingBg.ColorAlpha(1);
                    }, null, true);

                break;
        }

        // The timestamp is drawn only when the item asks for it; Init also draws it for
        // new-message markers.
        if (ChatItem.IsShowTime)
        {
            SetChatTime();
        }
    }

    /// <summary>
    /// Reuses an existing fade component on AnimationText or adds and resets a new one. Unread
    /// messages start in the unread state.
    /// </summary>
    private void CheckAnimationComponent()
    {
        AlphaAni = AnimationText.gameObject.GetComponent<AlphaAnimation>();
        if (AlphaAni == null)
        {
            AlphaAni = AnimationText.gameObject.AddComponent<AlphaAnimation>();
            AlphaAni.Reset();
        }

        AlphaAni.SetStartState(ChatItem.CurChatData.IsRead ? false : true);
    }

    private void LoadImageThumb(string url)
    {
        ImageManagerExtension.Load(this, url, OnImageThumbLoaded, LRUCacheGCLevel.High);
    }

    /// <summary>
    /// Own messages get the self bubble sprite and others the friend sprite, applied to every image
    /// passed in.
    /// </summary>
    private void SetChatBg(List<Image> targetList)
    {
        var isLeft = ChatItem.CurChatData.CurBaseInfo.imId == SelfId;
        for (int i = 0; i < targetList.Count; i++)
        {
            targetList[i].sprite =
                ResLoader.Load<Sprite>(
                    isLeft ? "UI/Page/UI_IMChatElement/im_xiaoxilist_ziji_bj" : "UI/Page/UI_IMChatElement/im_xiaoxilist_duifang_bj");
        }
    }

    /// <summary>
    /// Runs until stopped. Every interval it flips the first frame and sets the second to the
    /// opposite, for each group whose parent is active, so exactly one frame of a group shows.
    /// </summary>
    private IEnumerator ReadyPlayAnim(float time)
    {
        while (true)
        {
            yield return new WaitForSeconds(time);

            if (Single1.transform.parent.gameObject.activeSelf)
            {
                Single1.SetActive(!Single1.activeSelf);
                Single2.SetActive(!Single1.activeSelf);
            }

            if (Double1.transform.parent.gameObject.activeSelf)
            {
                Double1.SetActive(!Double1.activeSelf);
                Double2.SetActive(!Double1.activeSelf);
            }
        }
    }


    /// <summary>
    /// Waits the given seconds, then fails the message only if it is still Sending. A success that
    /// arrived meanwhile leaves it alone.
    /// </summary>
    private IEnumerator CheckMessageTimeOut(float time)
    {
        yield return new WaitForSeconds(time);

        if (ChatItem.CurChatData.SendState == ChatSendState.Sending)
        {
            FailedBtn.image.color = new Color(1, 1, 1, 1);
            FailedBtn.enabled = true;
            FailedBtn.transform.GetChild(0).gameObject.Hide();
            ChatItem.CurChatData.SendState = ChatSendState.Faile;
            Singleton<IMCacheModel>.Instance.RewriteFriendMsg(ChatItem.CurChatData);
        }
    }

    /// <summary>
    /// Today shows only the time, yesterday adds a day prefix, earlier dates in the current week
    /// show the weekday name and older ones the full date. First-type notices have their own date
    /// text.
    /// </summary>
    public void SetChatTime()
    {
        if (ChatItem.CurChatData.CurType == ChatType.First)
            return;
        Mirroring(TimeText.transform);
        TimeText.gameObject.Show();
        if (ChatItem.CurChatData.CurStartTime.Date == DateTime.Now.Date)
            TimeText.text = GetAmOrPm();
        else if (ChatItem.CurChatData.CurStartTime.Date == DateTime.Now.AddDays(-1).Date)
        {
            TimeText.text = "昨天 " + GetAmOrPm();
        }
        else
        {
            TimeSpan ts = DateTime.Now - ChatItem.CurChatData.CurStartTime;
            double total = ts.TotalDays;
            // Sunday maps to 7 so the count runs Monday 1 through Sunday 7.
            int weekInt = Convert.ToInt32(DateTime.Now.DayOfWeek);
            weekInt = weekInt == 0 ? 7 : weekInt;
            // On a Thursday (4), a message from Monday about 3 days ago shows the weekday; one
            // from the previous Saturday, about 5 days ago, shows the full date.
            string time = total >= 7 || total >= weekInt
                ? ChatItem.CurChatData.CurStartTime.Year + "年" + ChatItem.CurChatData.CurStartTime.Month + "月" +
                  ChatItem.CurChatData.CurStartTime.Day + "日 " + GetAmOrPm()
                : StringDay[(int) ChatItem.CurChatData.CurStartTime.DayOfWeek] + GetAmOrPm();
            TimeText.text = time;
        }
    }

    /// <summary>
    /// Same clock format as the First notice. 14:05 gives the afternoon prefix with 2:05, and 9:30
    /// the morning prefix with 9:30.
    /// </summary>
    private string GetAmOrPm()
    {
        string mm = ChatItem.CurChatData.CurStartTime.Minute.ToString();
        if (ChatItem.CurChatData.CurStartTime.Minute < 10)
            mm = "0" + mm;
        var result = ChatItem.CurChatData.CurStartTime.Hour <= 12
            ? "上午 " + (ChatItem.CurChatData.CurStartTime.Hour) + ":" + mm
            : "下午 " + (ChatItem.CurChatData.CurStartTime.Hour - 12) + ":" + mm;

        return result;
    }

    /// <summary>
    /// Only greys the invite; a Wait state leaves it untouched, and un-greying happens only through
    /// Reset.
    /// </summary>
    private void ChangeGameState()
    {
        if (((GameInfo) ChatItem.CurChatData.CurBaseInfo).CurState != GameState.Wait)
        {
            SetGameGray(GameBgBtn.transform);
        }
    }

    /// <summary>
    /// Disables the game button component and puts the gray material on every child image, inactive
    /// ones included, and dims the tips text.
    /// </summary>
    private void SetGameGray(Transform target)
    {
        GameBgBtn.enabled = false;
        var imageList = target.GetComponentsInChildren<Image>(true).ToList();
        for (int i = 0; i < imageList.Count; i++)
        {
            imageList[i].material = ResLoader.Load<Material>("Shader/Game/Gray");
        }

        TipsText.color = new Color(0, 0, 0, .3f);
    }

    /// <summary>
    /// Own messages keep scale x at 1 and others get -1. The returned sign is unused by the callers
    /// shown.
    /// </summary>
    private int Mirroring(Transform target)
    {
        var temp = target.localScale;
        temp.x = ChatItem.CurChatData.CurBaseInfo.imId == SelfId ? 1 : -1;
        target.transform.localScale = temp;
        return (int) temp.x;
    }

    /// <summary>
    /// While the chat list is being dragged, pending playback is discarded instead of started.
    /// Otherwise it plays once ActData is present.
    /// </summary>
    private void ShowAnimation()
    {
        if (!GetComponentInParent<UI_IMChatPanel>().LoopChatLogic.IsDragging())
        {
            if (IsCheckAutoplay)
            {
                if (ActData != null)
                {
                    PlayAnimation();
                    IsPlayOverTipsAct = false;
                }
            }
            else
            {
                if (ActData != null)
                {
                    PlayAnimation();
                }
            }
        }
        else
        {
            // Dragging cancels the fade, the data and the autoplay flag together, so a later
            // ShowAnimation call from the other path has nothing to play.
            if (AlphaAni != null)
            {
                AlphaAni.Reset();
            }

            IsPlayOverTipsAct = false;
            ActData = null;
            IsCheckAutoplay = false;
        }
    }

    /// <summary>
    /// Hands playback to the parent panel. If the cell has no UI_IMChatPanel ancestor, nothing
    /// happens.
    /// </summary>
    private void PlayAnimation()
    {
        UI_IMChatPanel panel = GetComponentInParent<UI_IMChatPanel>();
        if (panel == null)
        {
            return;
        }

        panel.HideAnimationElement();
        panel.ReadyToPlayAni(this);
        // Cancelling first means a second call within 0.5 s replaces the pending start instead of
        // queueing another.
        CancelInvoke("InvokePlay");
        Invoke("InvokePlay", 0.5f);
        AniPlaying = true;
        panel.IsPlaying = AniPlaying;
        panel.IsAnimationPlaying = AniPlaying;
        panel.IsStopping = false;
    }

    /// <summary>
    /// Delayed start: shows the panel's animation view and plays ActData on its avatar. If the
    /// panel was stopping in the meantime, it clears the flag and broadcasts PlayAnimationOver
    /// instead.
    /// </summary>
    private void InvokePlay()
    {
        UI_IMChatPanel panel = GetComponentInParent<UI_IMChatPanel>();
        if (panel == null)
        {
            return;
        }

        panel.IsPlaying = true;
        panel.IsShowAnimation(true);
        Transform root = panel.AnimationAvatar.transform;
        // The animation text is copied onto the action data just before it is passed to
        // PlayAnimationLogic.
        if (!panel.IsStopping)
        {
            if (ActData != null)
            {
                ActData.ActionShowText = ((ModelAnimationInfo) ChatItem.CurChatData.CurBaseInfo).CurAnimationText;
                MonoSingleton<PlayAnimationLogic>.Instance.PlayAnimation(ActData, StageType.Message, root,
                    ChatItem.CurChatData.CurBaseInfo.Uuid, false, (list) =>
                    {
                        // The predicate returns true once the panel is gone or another page type
                        // is current, and false otherwise.
                        if ((panel == null) ||
                            (UIAdapter.CurrPage.GetType() != panel.GetType()))
                        {
                            return true;
                        }

                        return false;
                    }, false, false);
            }
            else
            {
                Debug.LogWarning("ActData is null!");
            }
        }
        else
        {
            panel.IsStopping = false;
            MsgMgr.SendMessage(UIEventID.PlayAnimationOver);
        }

        // Both branches clear the fade and the consumed data, so the next tap starts fresh.
        if (AlphaAni != null)
        {
            AlphaAni.Reset();
        }

        ActData = null;
        IsCheckAutoplay = false;
    }

    /// <summary>
    /// Applies a thumbnail only if the cell still shows an image message with that same url; a
    /// non-image cell hides the picture button instead.
    /// </summary>
    void OnImageThumbLoaded(string str)
    {
        if (ChatItem.CurChatData.CurType == ChatType.Image)
        {
            ImageInfo item = (ImageInfo) ChatItem.CurChatData.CurBaseInfo;
            if (str == item.CurMinUrl)
                Picture.texture = ImageManagerExtension.ToTexture2D(str);
        }
        else
        {
            PictureBtn.gameObject.Hide();
        }
    }

    /// <summary>
    /// A load that finished for an older url, after the cell was reused, triggers a load of the
    /// current ImgUrl, applied only if it still matches when done.
    /// </summary>
    void OnGameIconLoaded(string str)
    {
        if (ImgUrl == str)
        {
            GameIconImg.sprite = str.ToSprite();
            GameIconImg.Show();
        }
        else
        {
            ImageManagerExtension.Load(this, ImgUrl, x =>
            {
                if (ImgUrl == x)
                {
                    GameIconImg.sprite = x.ToSprite();
                    GameIconImg.Show();
                }
            }, LRUCacheGCLevel.High);
        }
    }

    /// <summary>
    /// Applies whatever url arrives, with no current-url check.
    /// </summary>
    void OnRoomIconLoaded(string str)
    {
        RoomIconImg.sprite = str.ToSprite();
        RoomIconImg.Show();
    }

    /// <summary>
    /// Same stale-url handling as the game icon, writing a texture to the raw image.
    /// </summary>
    void OnAnimationIconLoaded(string str)
    {
        if (ImgUrl == str)
            AnimationIcon.texture = str.ToTexture2D();
        else
        {
            ImageManagerExtension.Load(this, ImgUrl, x =>
            {
                if (ImgUrl == x)
                {
                    AnimationIcon.texture = x.ToTexture2D();
                }
            }, LRUCacheGCLevel.High);
        }
    }

    /// <summary>
    /// Same stale-url handling; the gift background is shown only when its sprite is set.
    /// </summary>
    void OnGiftIconLoaded(string str)
    {
        if (ImgUrl == str)
        {
            GiftBg.Show();
            GiftBg.sprite = str.ToSprite();
        }
        else
        {
            ImageManagerExtension.Load(this, ImgUrl, x =>
            {
                if (ImgUrl == x)
                {
                    GiftBg.Show();
                    GiftBg.sprite = x.ToSprite();
                }
            }, LRUCacheGCLevel.High);
        }
    }
}
