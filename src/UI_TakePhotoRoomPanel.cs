/*
 * Runs a group photo room screen. Init takes the camera, the text and the background plane from
 * the shared show stage, then asks TakePhotoControl to create or fetch a room and branches on
 * RoomState (Create, Invite, Join), sometimes calling itself again after the state changes.
 * Fetched room info goes through SetData into SetUsers. SetUsers rebuilds the member list and sets
 * the buttons through UpdateUIStatus, then Play loads each member's avatar and moves it to an
 * anchor taken from the RoomConfig prefab. OnUpdate counts down to the room's expiry, and OnHide
 * undoes the stage changes and removes the notice listener that Init adds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Avatar;
using Avatar.DownloadPlugin.Utils;
using DG.Tweening;
using BestHTTP;
using LitJson;
using System.Linq;
using Mopsicus.Plugins;

/// <summary>
/// The IPointerClickHandler implementation lets a tap on the panel while the soft keyboard is open
/// throw away the edit in progress (see OnPointerClick).
/// </summary>
public class UI_TakePhotoRoomPanel : UIPanel, IPointerClickHandler
{
    #region ui
    public const string NAME = "UI_TakePhotoRoomPanel";
    #endregion
    [SerializeField] public RectTransform AvatarRect;
    [SerializeField] public RectTransform AvatarGroup;
    [SerializeField] public GameObject LoadingMask;
    [SerializeField] public Button BackButton;
    [SerializeField] public Button MusicButton;
    [SerializeField] public Button EditButton;
    [SerializeField] public Button SaveButton;
    [SerializeField] public Button ShareButton;
    [SerializeField] public Button JoinShareButton;
    [SerializeField] public Button FullShareButton;
    [SerializeField] public Button MoreButton;
    [SerializeField] public Button NewButton;
    [SerializeField] public Button NewTextButton;
    [SerializeField] public Button InviteButton;
    [SerializeField] public Button JoinButton;
    [SerializeField] public Button MemberButton;
    [SerializeField] public Text CountDown;

    [SerializeField] public GameObject InputPanel;
    [SerializeField] public GameObject InputPanelBg;
    [SerializeField] public InputField InputField;
    [SerializeField] public Text Placeholder;
    [SerializeField] public Button SureButton;

    [SerializeField] public GameObject Note;
    [SerializeField] public GameObject Mute;
    [SerializeField] public HorizontalLayoutGroup MasterPanel;
    [SerializeField] public GameObject SharePanel;
    [SerializeField] public Text MemberCount;
    [SerializeField] public GameObject MembersView;
    [SerializeField] public Button MembersMask;
    [SerializeField] public Transform MembersContent;
    [SerializeField] public GameObject FlowOver;
    [SerializeField] public GameObject TimeOut;

    /// <summary>
    /// Handle of the running CheckOverTime coroutine. StopCheck stops it and clears it, so each
    /// Play starts one new timeout instead of adding another.
    /// </summary>
    public Coroutine overCheck;
    /// <summary>
    /// Seconds CheckOverTime waits before it shows the load timeout tip, if the loading mask is
    /// still up at that point.
    /// </summary>
    public float overTime = 20.0f;
    public float focusTime = 1.0f;
    public int limitCount = 5;
    /// <summary>
    /// Absolute expiry moment, set to now plus the server's countDownSec. OnUpdate shows the
    /// remaining difference on every frame, so the display stays correct even when frames are slow.
    /// </summary>
    private DateTime date = DateTime.Now;
    private Camera roomCamera;
    private GameObject roomConfig;
    private GameObject stageBg;
    private MeshRenderer roomBg;
    private Text roomText;
    private AudioSource _audioSource;
    private string _localAudioPath;
    /// <summary>
    /// A new GUID for each Play call. The file for the old id is deleted before the id is replaced,
    /// and OnHide deletes the last one.
    /// </summary>
    private string _captureId;
    /// <summary>
    /// The last saved description. OnBackBtnClick compares it with the live stage text to decide
    /// whether to warn about unsaved edits, and OnPointerClick restores it when an edit is dropped.
    /// </summary>
    private string _orgInputContent;

    /// <summary>
    /// Rows for filled seats (members) and for empty invite seats (emptys). SetUsers destroys and
    /// rebuilds both lists. OnReceiveImportantNotice also uses members.Count to spot a change in
    /// the roster.
    /// </summary>
    private List<FriendsItem> members = new List<FriendsItem>();
    private List<Button> emptys = new List<Button>();

    // 控制背景比例比例（因为截屏或动图视频尺寸固定为iphone X的尺寸，非此比例的机型将看不到动作全貌）
    public float zMaxFov = 6;
    public int userCount = 3;
    private MobileInputField _mobileInput;
    #region hotfix

    #region UI_TakePhotoRoomPanelData
    private UI_TakePhotoRoomPanelData mPrivateData = null;
    /// <summary>
    /// The getter creates empty data the first time it is read. The setter also writes the base
    /// mUIData, so the base panel and this class share one data object.
    /// </summary>
    public UI_TakePhotoRoomPanelData mData
    {
        get
        {
            if (mPrivateData == null)
            {
                mPrivateData = new UI_TakePhotoRoomPanelData();
            }
            return mPrivateData;
        }
        set
        {
			mUIData = value;
            mPrivateData = value;
        }
    }
    #endregion

    #region InitUI
    protected override void InitUI(IUIData uiData = null)
    {
        // Listeners are bound only here. OnResume only calls Init again, so the listeners are not
        // added twice. The three share buttons all go to ShareFile, and the three scene-list
        // buttons all open the same page.
        mData = uiData as UI_TakePhotoRoomPanelData ?? new UI_TakePhotoRoomPanelData();
        BackButton.onClick.AddListener(OnBackBtnClick);
        EditButton.onClick.AddListener(OnEditBtnClick);
        SaveButton.onClick.AddListener(OnSaveBtnClick);
        ShareButton.onClick.AddListener(ShareFile);
        FullShareButton.onClick.AddListener(ShareFile);
        JoinShareButton.onClick.AddListener(ShareFile);
        MoreButton.onClick.AddListener(OnSceneListBtnClick);
        NewButton.onClick.AddListener(OnSceneListBtnClick);
        NewTextButton.onClick.AddListener(OnSceneListBtnClick);
        InviteButton.onClick.AddListener(ShareLink);
        JoinButton.onClick.AddListener(OnJoinBtnClick);
        SureButton.onClick.AddListener(OnSureBtnClick);
        MusicButton.onClick.AddListener(OnMusicButtonClick);
        MemberButton.onClick.AddListener(OnMemberButtonClick);
        MembersMask.onClick.AddListener(OnMemberButtonClick);
        InputField.onValueChanged.AddListener(OnInputChange);
        // NOTE - 点击空白处关闭编辑面板
        InputPanel.GetComponent<Button>().onClick.AddListener(()=> InputPanel.SetActive(false));
        Init();
        // SetPlaceholder later destroys this MobileInputField and adds a new one, so _mobileInput
        // is replaced over the life of the panel.
        NorrovelAdaptMobileKeyBoard.CreateAndAddComponent(gameObject, InputField, InputPanelBg);
        _mobileInput = InputField.GetComponentInChildren<MobileInputField>();
    }
    #endregion

    #region OnClose
    protected override void OnClose()
    {
        // Stops the looping room audio, which would otherwise keep playing after the panel closes.
        StopAudio();
        base.OnClose();
    }
    #endregion

    #region OnResume
    protected override void OnResume(IUIData uiData = null)
    {
        // The new data fully replaces the old, and Init runs the whole setup again from the new
        // state.
        mData = uiData as UI_TakePhotoRoomPanelData ?? new UI_TakePhotoRoomPanelData();
        Init();
    }
    #endregion

    #region OnShow
    protected override void OnShow()
    {
        base.OnShow();
    }
    #endregion

    #region Init
    /// <summary>
    /// The main re-entrant setup. A negative userId means a new room is made for the viewer. Create
    /// state checks that the scene exists and then creates a room. Any other state fetches the
    /// existing room. The create branches set roomId and state and then call Init again.
    /// </summary>
    private void Init()
    {
        MusicButton.gameObject.SetActive(false);
        AvatarRecord.Instance.ClearFilePath();
        LoadingMask.SetActive(true);

        // Stage objects are found once and cached. The null checks keep later Init calls from
        // repeating the Find lookups.
        if (roomCamera == null)
        {
            roomCamera = AvCharacterCompany.Instance.FindShowStage().Find("Camera").GetComponent<Camera>();
        }
        if (stageBg == null)
        {
            stageBg = AvCharacterCompany.Instance.StageBackground.gameObject;
        }
        if (roomText == null)
        {
            roomText = AvCharacterCompany.Instance.FindShowStage().Find("Camera/ActionText/Canvas/Text").GetComponent<Text>();
        }
        if (roomBg == null)
        {
            roomBg = AvCharacterCompany.Instance.FindShowStage().Find("Camera/SceneBg").GetComponent<MeshRenderer>();
        }
        if (roomConfig == null)
        {
            roomConfig = ResLoader.Load<GameObject>("Prefab/Avatar/Camera/RoomConfig");
        }
        
        // 延长背景平面以满足不同机型的背景比例要求
        var pos = roomBg.transform.localPosition;
        roomBg.transform.localPosition = new Vector3(pos.x, pos.y, zMaxFov);

        // Clears the previous room's texture before the new background loads.
        SetBg(null);
        CountDown.transform.parent.gameObject.SetActive(false);
        roomBg.gameObject.SetActive(true);

        // Room notices trigger a reload of the member list. OnHide removes this listener again.
        MsgMgr.AddListener(UIEventID.ImReceiveImportantNotice, OnReceiveImportantNotice);
        
        // The normal stage background is hidden while the room's own SceneBg plane is shown.
        // OnHide reverses both.
        stageBg.SetActive(false);
        // 加载背景，获取位置
        if (!string.IsNullOrEmpty(mData.bgImgUrl))
        {
            string ImgUrl = mData.bgImgUrl;
            this.Load(mData.bgImgUrl,
                x =>
                {
                    // 避免网络原因导致边创建拍人物边下载背景图时用该背景图覆盖当前场景
                    if(mData.bgImgUrl != ImgUrl) return;
                    SetBg(x.ToTexture2D());
                });
        }

        AvCharacterCompany.Instance.ActiveShowStage();
        AvCharacterCompany.Instance.AllLeave();
        AvCharacterCompany.Instance.ResetCharacter();
        ClearUI();

        // userId is set to the viewer before CreateRoom runs, so when Init runs again this branch
        // is skipped. A positive roomId moves the room to Invite. Any other result falls back to
        // Create.
        if (mData.userId < 0)
        {
            // new Create With Self
            mData.userId = BaseModel.Instance.Self.id;
            InputPanel.SetActive(false);
            TakePhotoControl.Instance.CreateRoom(mData.id, roomId =>
            {
                //取消跳转等操作,防止报错
                if (this == null || UIAdapter.CurrPage.GetType() != GetType())
                {
                    return;
                }
                if (roomId > 0)
                { // Success
                    mData.roomId = roomId;
                    mData.state = RoomState.Invite;
                    Init();
                }
                else
                {
                    mData.state = RoomState.Create;
                    Init();
                }
            });
            return;
        }

        // Create state checks the scene with the server before it creates a room. If either the
        // scene fetch or the creation fails, a tip is shown and the panel goes back.
        if (mData.state == RoomState.Create)
        {
            TakePhotoControl.Instance.FetchTakePhotoSceneInfo(mData.id, data =>
            {
                //取消跳转等操作,防止报错
                if (this == null || UIAdapter.CurrPage.GetType() != GetType()) return;
                if (data == null)
                {
                    MessageBoxExtension.ShowTip("房间失效!", 30, 1.5f);
                    base.OnBackBtnClick();
                    return;
                }
                TakePhotoControl.Instance.CreateRoom(mData.id, roomId =>
                {
                    //取消跳转等操作,防止报错
                    if (this == null || UIAdapter.CurrPage.GetType() != GetType()) return;
                    if (roomId <= 0)
                    {
                        LoadingMask.SetActive(false);
                        MessageBoxExtension.ShowTip("房间失效!", 30, 1.5f);
                        base.OnBackBtnClick();
                        return;
                    }
                    mData.roomId = roomId;
                    mData.state = RoomState.Invite;
                    Init();
                });
            });
            return;
        }
        // Invite and Join states load an existing room by roomId.
        TakePhotoControl.Instance.FetchRoomInfo(mData.roomId, data =>
        {
            //取消跳转等操作,防止报错
            if (this == null || UIAdapter.CurrPage.GetType() != GetType())
            {
                return;
            }
            if (data == null)
            {
                // Null room data has three outcomes. An Invite room switches to Create and calls
                // Init to start a new room. With id <= 0, only the new-room options are shown.
                // Otherwise a tip is shown and the panel goes back.
                if (mData.state == RoomState.Invite)
                {
                    MessageBoxExtension.ShowTip("群拍失效，已开启新群拍～", 30, 1.5f);
                    mData.state = RoomState.Create;
                    Init();
                    return;
                }
                else if (mData.id <= 0)
                {
                    LoadingMask.SetActive(false);
                    // Traced through UpdateUIStatus(false, false, false, true): full becomes true
                    // from time. JoinShareButton and NewButton are shown, JoinButton and
                    // NewTextButton are hidden, and TimeOut shows in place of FlowOver.
                    UpdateUIStatus(false, false, false, true);
                    return;
                }
                else
                {
                    LoadingMask.SetActive(false);
                    MessageBoxExtension.ShowTip("房间失效!", 30, 1.5f);
                    base.OnBackBtnClick();
                    return;
                }
            }
            // An expired countdown always turns the room into Join, so the share-back statistic is
            // reported and the viewer sees the view for a finished room.
            if (data.countDownSec <= 0)
            {
                mData.state = RoomState.Join;
            }
            if(mData.state == RoomState.Join)
            {
                MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_SHAREBACK, StatisticsConstant.STATISTICS_TYPE_TAKEPHOTO, "roomShareBack", data.id.ToString(), "", GetType().ToString(), "", null));
            }
            else
            {
                MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_SHOW, StatisticsConstant.STATISTICS_TYPE_TAKEPHOTO, "resultPage", data.id.ToString(), mData.from, GetType().ToString(), "", null));
            }
            MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_CLICK, StatisticsConstant.STATISTICS_TYPE_ACTION, "photoResult", data.actionId.ToString(), "", GetType().ToString(), "", null));
            if (data.countDownSec > 0)
            {
                CountDown.transform.parent.gameObject.SetActive(true);
                // Example: countDownSec 90061 is 1 day, 1 hour, 1 minute and 1 second, so the
                // format d\:hh\:mm\:ss shows "1:01:01:01".
                date = DateTime.Now.AddSeconds(data.countDownSec);
                CountDown.text = (date - DateTime.Now).ToString(@"d\:hh\:mm\:ss");
            }
            else
            {
                CountDown.transform.parent.gameObject.SetActive(false);
            }
            SetData(data);
            //原为背景音乐使用
            DownloadAudio();
        });
    }
    #endregion

    #region SetData
    /// <summary>
    /// Stores the info and copies the description into the stage text, both input representations,
    /// the saved baseline and the placeholder. It loads the scene's background only when the caller
    /// gave no bgImgUrl. It then fetches the user list unless the room only exists locally
    /// (Create).
    /// </summary>
    private void SetData(TakePhotoSceneInfo data)
    {
        mData.info = data;
        mData.id = data.id;
        roomText.text = data.description;
        var roomTextStr = roomText.text ?? "";
        _mobileInput.Text = roomTextStr;
        InputField.text = roomTextStr;
        _orgInputContent = roomTextStr;
        SetPlaceholder(roomTextStr);
        if (string.IsNullOrEmpty(mData.bgImgUrl) && !string.IsNullOrEmpty(data.bgImgUrl))
        {
            this.Load(data.bgImgUrl,
                x => { SetBg(x.ToTexture2D()); });
        }

        // 没有房间
        if (mData.state == RoomState.Create)
        {
            return;
        }

        TakePhotoControl.Instance.FetchRoomUserList(mData.roomId, users =>
        {
            // 页面是否存在的判断
            if (this == null || UIAdapter.CurrPage.GetType() != this.GetType()) return;

            SetUsers(data, users);
        });
    }
    #endregion

    #region SetUsers
    public void SetUsers(TakePhotoSceneInfo data, RoomUsers users)
    {
        // In Invite state the viewer is the room's initiator. In Join state, self becomes true
        // only if the viewer's id is in the room's user list.
        var self = mData.state == RoomState.Invite ? true : false;

        if (mData.state == RoomState.Join)
        {
            for (int i = 0; i < users.list.Count; i++)
            {
                if (BaseModel.Instance.Self.id == users.list[i].userId)
                {
                    self = true;
                    break;
                }
            }
        }
        var userIds = new List<long>();
        for (int i = 0; i < users.list.Count; i++)
        {
            userIds.Add(users.list[i].userId);
        }

        // full is true only when the user count equals personNumLimit exactly. For example, with a
        // limit of 3 and 3 users, the invite and share buttons give way to FullShareButton.
        UpdateUIStatus(mData.state == RoomState.Invite, self, userIds.Count == data.personNumLimit, data.countDownSec <= 0);

        // Only participants get the member button and the seat list.
        if (self)
        {
            MemberButton.gameObject.SetActive(true);
            MemberCount.text = "(" + userIds.Count + "/" + data.personNumLimit + ")";

            // DestroyImmediate removes the old rows at once, so the rebuilt list never shows stale
            // and new rows together.
            foreach (var each in members)
            {
                DestroyImmediate(each.gameObject);
            }
            foreach (var each in emptys)
            {
                DestroyImmediate(each.gameObject);
            }
            members.Clear();
            emptys.Clear();

            // Makes one row per seat up to personNumLimit. For example, with a limit of 4 and 2
            // users, two FriendsItem rows come first, then two empty buttons that call ShareLink.
            for (int i = 0; i < data.personNumLimit; i++)
            {
                if (i < userIds.Count)
                {
                    // Cached user data fills the row at once. Otherwise FetchUserInfo fetches it
                    // and OnGetMember fills the row when it arrives.
                    var userVO = FriendModel.Instance.GetUserDataById(userIds[i]);
                    var item = GameObject.Instantiate(Resources.Load<GameObject>("Prefab/Avatar/UI/MemberListItem")).GetComponent<FriendsItem>();
                    members.Add(item);
                    item.transform.SetParent(MembersContent, false);
                    if (userVO != null)
                    {
                        OnGetMember(item, userVO);
                    }
                    else
                    {
                        TakePhotoControl.Instance.FetchUserInfo(item, userIds[i], OnGetMember);
                    }
                }
                else
                {
                    var invite = (GameObject.Instantiate(Resources.Load<GameObject>("Prefab/Avatar/UI/MemberListEmptyItem"), MembersContent)).GetComponent<Button>();
                    invite.onClick.AddListener(ShareLink);

                    emptys.Add(invite);
                }
            }
        }

        Play(userIds);
    }
    #endregion

    #region Play
    /// <summary>
    /// Starts a new capture id and timeout, then checks and downloads the avatars and action
    /// package for every user. On success it plays the action on all of them and moves each
    /// character to an anchor in RoomConfig as it appears.
    /// </summary>
    public void Play(List<long> userIds, StageType type = StageType.Game, bool loop = true)
    {
        AssetStorageHelper.DeleteAnimCaptureFile(_captureId);
        _captureId = Guid.NewGuid().ToString();
        StopCheck();
        // The coroutine is started by name. StopCheck stops it through the returned handle.
        overCheck = StartCoroutine("CheckOverTime");
        LoadingMask.SetActive(true);
        AvCharacterCompany.Instance.AllLeave();

        // Kept so the callbacks can tell whether another action has replaced this one while the
        // download ran.
        var id = mData.info.actionId;
        DownLoadDataExtend.CheckDownloadState(userIds, mData.info.actionId, _captureId, (avatarUserdata, extra) =>
        {
            // 加载成功则：
            if (avatarUserdata.Success && avatarUserdata.UserIds.Count > 0)
            {
                string mData_ActionPath = avatarUserdata._ActionPath;
                var handleType = ActionConfigData<ActionPackage>.FindActionTypes(mData_ActionPath);
                // FindActionTypes must return exactly two flags, both true. Anything else is
                // rejected with a tip, and the loading mask is cleared.
                if (handleType.Length != 2 || handleType[0] != true || handleType[1] != true)
                {
                    LoadingMask.SetActive(false);
                    MessageBoxExtension.ShowTip("不支持的动作类型", 30, 1.5f);
                    return;
                }

                avatarUserdata.ActionShowText = this.roomText.text;

                // center is the viewer's 1-based position in UserIds. It stays 1 if the viewer is
                // not in the list.
                int center = 1;
                int index = 1;
                for (int i = 0; i < avatarUserdata.UserIds.Count; i++)
                {
                    if (avatarUserdata.UserIds[i] == BaseModel.Instance.Self.id)
                    {
                        center = i + 1;
                        break;
                    }
                }

                AvCharacterCompany.Instance.ChangeCameraRenderTexture(ResLoader.Load<RenderTexture>("RenderTexture/ChatRenderTextureFull", false));
                AvCharacterCompany.Instance.AllLeave();
                MonoSingleton<PlayAnimationLogic>.Instance.PlaySingleByAll(avatarUserdata, type, null, extra,
                    control =>
                    {
                        //取消跳转等操作,防止报错
                        if (this == null || UIAdapter.CurrPage.GetType() != GetType() || mData.info == null || id != mData.info.actionId)
                        {
                            return;
                        }
                        StopCheck();
                        roomText.transform.parent.parent.Show();
                        // 指定位置
                        Transform point = null;
                        // Anchors are named count_slot_gender, and index counts the character
                        // callbacks. The first callback takes the viewer's slot, the callback at
                        // the viewer's position takes slot 1, and the rest keep their own slot.
                        // For example, with 3 users and the viewer second, the slots used are 3_2,
                        // 3_1, 3_3.
                        if (index == 1)
                        {
                            point = roomConfig.transform.Find(avatarUserdata.UserIds.Count + "_" + center + "_" + control.Gender);
                        }
                        else if (index == center)
                        {
                            point = roomConfig.transform.Find(avatarUserdata.UserIds.Count + "_1_" + control.Gender);
                        }
                        else
                        {
                            point = roomConfig.transform.Find(avatarUserdata.UserIds.Count + "_" + index + "_" + control.Gender);
                        }
                        index++;
                        // If no anchor matches, the character keeps its default transform.
                        if (point != null)
                        {
                            control.transform.localPosition = point.localPosition;
                            control.transform.localRotation = point.localRotation;
                        }
                        LoadingMask.SetActive(false);
                    },
                    () =>
                    {
                        //取消跳转等操作,防止报错
                        if (UIAdapter.CurrPage.GetType() != GetType() || mData.info == null || id != mData.info.actionId)
                        {
                            return true;
                        }
                        return false;
                    }, loop);
            }
            else
            {
                LoadingMask.SetActive(false);
                MessageBoxExtension.ShowTip("啊哦好像有点问题", 30, 1.5f);
            }
        }, new ActionInfoVO()
        {
            resourceUrl = mData.info.zipUrl,
            zipSize = (int)mData.info.zipBytes,
            lastUpdateTime = mData.info.updateTime,
            actionType = mData.info.actionType
        });
    }
    #endregion


    #region
    /// <summary>
    /// 等待超时后若仍在加载则提示加载超时
    /// </summary>
    /// <returns></returns>
    IEnumerator CheckOverTime()
    {
        // The tip is shown only if loading is still going on and this panel is still the current
        // page.
        yield return new WaitForSeconds(overTime);
        if (LoadingMask.activeSelf && UIAdapter.CurrPage == this)
            MessageBoxExtension.ShowTip("加载超时", 30, 1.5f);
    }
    #endregion

    #region
    /// <summary>
    /// 头部
    /// </summary>
    protected override void InitHeader()
    {
        // The header's back and more actions go through this class's overrides, so the back button
        // also checks for unsaved edits.
        UIAdapter.UpdateHeader(this.PanelCfg, OnBackBtnClick, OnMoreBtnClick, true);
    }
    #endregion

    #region OnBackBtnClick
    /// <summary>
    /// Leaving with text that differs from the saved baseline opens a confirm dialog instead. A
    /// null or non-empty from goes back through BackToPage with back-page data. Only an empty from
    /// uses the base back navigation.
    /// </summary>
    protected override void OnBackBtnClick()
    {
        if (_orgInputContent != null && _orgInputContent != roomText.text)
        {
            ShowSaveTipAlert();
            return;
        }
        AvCharacterCompany.Instance.AllLeave();
        AvCharacterCompany.Instance.ResetCharacter();
        if (mData?.from != "")
        {
            UIAdapter.BackToPage(GetBackPageData());
        }
        else
        {
            base.OnBackBtnClick();
        }
    }
    #endregion

    #region
    /// <summary>
    /// Cancel does nothing. Confirm clears the characters and calls the base back navigation
    /// directly, which skips the unsaved-edit check.
    /// </summary>
    private void ShowSaveTipAlert()
    {
        var alert = UI_CommonAlert.Create(
            "当前编辑还没有保存， 确定要退出吗？", "",
            "取消",
            "确认",
            () =>
            {
            },
            () =>
            {
                AvCharacterCompany.Instance.AllLeave();
                AvCharacterCompany.Instance.ResetCharacter();
                base.OnBackBtnClick();
            }
        );
        AlertExtension.Dialog(alert);
    }
    #endregion

    #region OnUpdate
    /// <summary>
    /// Runs each frame while the countdown is visible. On expiry, an Invite room tells the user and
    /// leaves. A Join room runs Init again, which hides the countdown once the server reports
    /// countDownSec &lt;= 0.
    /// </summary>
    protected override void OnUpdate()
    {
        if (CountDown.gameObject.activeInHierarchy && mData.state != RoomState.Create)
        {
            CountDown.text = (date - DateTime.Now).ToString(@"d\:hh\:mm\:ss");
            if ((date - DateTime.Now) < TimeSpan.Zero)
            {
                if (mData.state == RoomState.Invite)
                {
                    CountDown.gameObject.SetActive(false);
                    MessageBoxExtension.ShowTip("群拍已失效～", 30, 1.5f);
                    base.OnBackBtnClick();
                }
                else
                {
                    Init();
                }
            }
        }
    }
    #endregion

    #region OnHide
    /// <summary>
    /// Undoes what Init set up: the timeout, the capture file, the room background, the listener,
    /// the characters, the input text and the audio.
    /// </summary>
    protected override void OnHide()
    {
        StopCheck();
        base.OnHide();
        AssetStorageHelper.DeleteAnimCaptureFile(_captureId);
        roomBg.gameObject.SetActive(false);
        stageBg.SetActive(true);
        MsgMgr.RemoveListener(UIEventID.ImReceiveImportantNotice, OnReceiveImportantNotice);
        AvCharacterCompany.Instance.AllLeave();
        // Both the Unity field and the mobile input wrapper are cleared, so the next show starts
        // from SetData's text.
        if (InputField.text.IsNotNullAndEmpty())
        {
            InputField.text = "";
            _mobileInput.Text = "";
        }
        InputPanel.SetActive(false);
        StopAudio();
    }
    #endregion

    private void StopCheck()
    {
        if (overCheck != null)
        {
            StopCoroutine(overCheck);
            overCheck = null;
        }
    }

    #region OnEditBtnClick
    /// <summary>
    /// Only the initiator (Invite state) may edit. The baseline is reset to the current text, so
    /// dropping the edit returns to it.
    /// </summary>
    public void OnEditBtnClick()
    {
        if (mData.state != RoomState.Invite)
        {
            MessageBoxExtension.ShowTip("仅房间发起者有权限使用", 30, 1.5f);
            return;
        }
        InputPanel.SetActive(true);
        var textStr = roomText.text ?? "";
        _mobileInput.Text = textStr;
        InputField.text = textStr;
        _orgInputContent = textStr;
        StartCoroutine(SetFocus());
    }
    
    /// <summary>
    /// Waits one frame so the newly activated input panel exists before it takes focus.
    /// </summary>
    private IEnumerator SetFocus()
    {
        yield return null;
        _mobileInput.SetFocus(true);
    }

    #endregion

    #region OnSaveBtnClick
    /// <summary>
    /// A scene with actionId 0 offers only GIF and video. Any other action also offers AddToMine.
    /// </summary>
    public void OnSaveBtnClick()
    {
        MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_CLICK, StatisticsConstant.STATISTICS_TYPE_ACTION, "saveAction", mData.info.actionId.ToString(), "", GetType().ToString(), "", null));
        InputPanel.SetActive(false);
        List<ShowItem> showItems;
        if (mData.info.actionId == 0)
        {
            showItems = new List<ShowItem>() {
                ShowItem.Gif,
                ShowItem.Video
            };
        }
        else
        {
            showItems = new List<ShowItem>()
            {
                ShowItem.Gif,
                ShowItem.Video,
                ShowItem.AddToMine
            };
        }
        var saveGif = UIAdapter.GetUI<UI_SaveAnimPanel>(
                new UI_SaveAnimPanelData(roomCamera?.targetTexture,i => {
                     // The panel calls this callback, which makes every character on the stage
                     // replay from the start.
                     AvCharacterCompany.Instance.AllReplay();
                    }, () => {  },showItems)
            {
                AudioPath = _localAudioPath,
                ActId = mData.info.actionId,
                ShowText = roomText.text,
                SceneId = mData.id,
                From = mData.from
            });
        saveGif.AddCloseListener(() => { });
        AlertExtension.Dialog(saveGif);
        // Sets this panel's canvas alpha back to fully visible after the dialog opens.
        canvasGroup.alpha = 1;
    }
    #endregion

    #region OnSceneListBtnClick
    public void OnSceneListBtnClick()
    {
        UIAdapter.JumpToPage("UI_TakePhotoSceneListPanel",true,new UI_TakePhotoSceneListPanelData {@from = GetType().ToString(),recommend = mData.id});
    }
    #endregion

    /// <summary>
    /// Invite seats and InviteButton share a link. ShareFile below shares a local recording.
    /// </summary>
    private void ShareLink()
    {
        OnInviteBtnClick(true);
    }
    
    private void ShareFile()
    {
        OnInviteBtnClick(false);
    }
    
    #region OnInviteBtnClick
    public void OnInviteBtnClick(bool invite)
    {
        InputPanel.SetActive(false);
        if (mData?.info == null) return;
        // An empty platform cover URL falls back to shareImgUrl. For example, an empty
        // iosCoverEtcFileUrl makes resourceUrl2 equal to shareImgUrl.
        var type = invite ? ShareRecordData.ShareType.Link : ShareRecordData.ShareType.LocalFile;
        var infoModel = new ShareInfoModel
        {
            houseId = mData.roomId,
            actionId = mData.info.actionId,
            roomId = mData.roomId,
            resourceUrl = mData.info.androidCoverEtcFileUrl != "" ? mData.info.androidCoverEtcFileUrl : mData.info.shareImgUrl,
            resourceUrl2 = mData.info.iosCoverEtcFileUrl != "" ? mData.info.iosCoverEtcFileUrl : mData.info.shareImgUrl,
            shareContent = mData.info.shareDesc,
            userId = mData.userId,
            actionText = roomText.text,
            sceneId = mData.id,
            togetherId = mData.id,
            from = mData.from,
            gameType = 3
        };
        var saveGif = UIAdapter.GetUI<UI_CommonSharePannel>(
                new UI_CommonSharePannelData(roomCamera?.targetTexture, mData.info.shareImgUrl, () => {
                    AvCharacterCompany.Instance.AllReplay();
                }, () => { }, roomText.text, type)
            {
                sharePosition = SharePosition.PHOTOROOM,
                infoModel = infoModel
            });

        saveGif.AddCloseListener(() => { });
        saveGif.AddRecordTaskListener(RecordTaskShare);
        AlertExtension.Dialog(saveGif);
        canvasGroup.alpha = 1;
        // Tells the server to show the room. The callback is empty.
        TakePhotoControl.Instance.SetRoomToShow(mData.roomId, () => { });
    }

    /// <summary>
    /// Runs when the share panel reports a recording task. It posts a fixed JSON body for the share
    /// task and only logs whether code was 0.
    /// </summary>
    private void RecordTaskShare()
    {
        string url = AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_RECORD_TASK_EVENT;
        MonoSingleton<NetMain>.Instance.Send("{\"taskKey\": \"share\", \"extData\": \"\", \"itemId\": \"\" }", url,
                (JsonData json, int code) =>
                {
                    Debug.Log($"记录{((code == 0) ? "成功" : "失败")}");
                },
            HTTPMethods.Post);
    }
    #endregion

    #region OnJoinBtnClick
    /// <summary>
    /// After the server accepts the join, SetData runs again with the same info, so the user list
    /// is fetched again and the viewer now counts as self.
    /// </summary>
    public void OnJoinBtnClick()
    {
        TakePhotoControl.Instance.JoinRoom(mData.roomId, () =>
        {
            //取消跳转等操作,防止报错
            if (this == null || UIAdapter.CurrPage.GetType() != GetType()) return;
            LoadingMask.SetActive(true);
            SetData(mData.info);
        });
    }
    #endregion

    #region UpdateUIStatus
    /// <summary>
    /// self means the initiator and only changes EditButton's tint. join means a participant. full
    /// and time come from the seat count and the expired countdown.
    /// </summary>
    public void UpdateUIStatus(bool self, bool join, bool full, bool time)
    {
        MasterPanel.gameObject.SetActive(join);
        SharePanel.gameObject.SetActive(true);
        if (self)
        {
            EditButton.image.color = new Color(1, 1, 1, 1);
        }
        else
        {
            EditButton.image.color = new Color(0.8f, 0.8f, 0.8f, 0.5f);
        }


        JoinShareButton.gameObject.SetActive(!join);

        // Participant layout. A full room swaps the share and invite buttons for FullShareButton
        // and uses wider padding and spacing.
        if (join)
        {
            ShareButton.gameObject.SetActive(!full);
            if (full)
            {
                MasterPanel.padding.left = 150;
                MasterPanel.spacing = 95;
            }
            else
            {
                MasterPanel.padding.left = 67;
                MasterPanel.spacing = 81;
            }
            FullShareButton.gameObject.SetActive(full);
            InviteButton.gameObject.SetActive(!full);
            JoinButton.gameObject.SetActive(false);
            NewButton.gameObject.SetActive(false);
            NewTextButton.gameObject.SetActive(false);
            FlowOver.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            // For non-participants an expired room counts as full, so JoinButton is hidden.
            // TimeOut or FlowOver then shows which reason applies.
            full |= time;

            FullShareButton.gameObject.SetActive(false);
            InviteButton.gameObject.SetActive(false);
            JoinButton.gameObject.SetActive(!full);
            NewButton.gameObject.SetActive(full || time);
            NewTextButton.gameObject.SetActive(!full);
            FlowOver.transform.parent.gameObject.SetActive(full);
            TimeOut.SetActive(time);
            FlowOver.SetActive(!time);
        }
    }
    #endregion
    
    #region ClearUI
    /// <summary>
    /// Hides the state-dependent controls so the previous room's buttons don't show while the new
    /// data loads.
    /// </summary>
    public void ClearUI()
    {
        MasterPanel.gameObject.SetActive(false);
        SharePanel.SetActive(false);
        NewTextButton.gameObject.SetActive(false);
        FlowOver.transform.parent.gameObject.SetActive(false);
        MemberButton.gameObject.SetActive(false);
        MembersView.SetActive(false);
        MembersMask.gameObject.SetActive(false);
    }
    #endregion

    #region OnInputChange
    /// <summary>
    /// Off iOS, the text is cut to characterLimit with SubUnistr. The stage text follows each
    /// keystroke, and the text is placed again against the room camera.
    /// </summary>
    private void OnInputChange(string value)
    {
        if (value != null)
        {
            if (!UnityCallOtherPlatform.isIos())
            {
                InputField.text = value.SubUnistr(InputField.characterLimit);
            }
            SureButton.GetComponent<Image>().color = new Color(0.34509805f, 0.2784314f, 0.9607843f, 1);

            roomText.text = InputField.text;
            if (roomCamera != null)
            {
                AvCharacterCompany.Instance.SetStageTextPosition(roomCamera);
            }
        }
        else
        {
            SureButton.GetComponent<Image>().color = new Color(0.34509805f, 0.2784314f, 0.9607843f, 0.3f);
            roomText.text = InputField.text;
        }
    }
    #endregion

    #region OnSureBtnClick
    /// <summary>
    /// A Create room has no server record yet, so the text is only kept locally. Otherwise it
    /// commits only after the server confirms the change. On failure the panel stays open with the
    /// edited text.
    /// </summary>
    public void OnSureBtnClick()
    {
        if (mData.state == RoomState.Create)
        {
            _orgInputContent = InputField.text;
            roomText.text = InputField.text;
            InputPanel.SetActive(false);
        }
        else
        {
            var value = InputField.text;
            TakePhotoControl.Instance.ModifyRoomDescription(mData.roomId, value, success =>
            {
                if (success)
                {
                    _orgInputContent = InputField.text;
                    roomText.text = InputField.text;

                    SetPlaceholder(value);
                    InputPanel.SetActive(false);
                }
                else
                {
                    MessageBoxExtension.ShowTip("修改失败", 30, 1.5f);
                }
            });
        }
    }
    #endregion

    #region OnMusicButtonClick
    /// <summary>
    /// Toggles mute and shows either the mute icon or the note icon. It does nothing until some
    /// audio has been played.
    /// </summary>
    private void OnMusicButtonClick()
    {
        if (_audioSource != null)
        {
            _audioSource.mute = !_audioSource.mute;
            Mute.SetActive(_audioSource.mute);
            Note.SetActive(!_audioSource.mute);
        }
    }
    #endregion

    #region 
    /// <summary>
    /// The view and its mask toggle together. The mask button calls this too, so a tap outside the
    /// list closes it.
    /// </summary>
    public void OnMemberButtonClick()
    {
        MembersView.SetActive(!MembersView.activeSelf);
        MembersMask.gameObject.SetActive(!MembersMask.gameObject.activeSelf);
    }
    #endregion

    #region OnPointerClick
    /// <summary>
    /// While the soft keyboard is visible, a tap on the panel restores the saved text everywhere
    /// and closes the editor.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (UnityCallOtherPlatform.isKeyboardVisible())
        {
            string textStr = _orgInputContent ?? "";
            InputField.text = textStr;
            roomText.text = textStr;
            _mobileInput.Text = textStr;
            InputPanel.SetActive(false);
        }
    }
    #endregion

    #region DownloadAudio
    /// <summary>
    /// 下载音频
    /// </summary>
    private void DownloadAudio()
    {
        // 资源为null直接返回
        if (mData.info.audioUrl.IsNullOrEmpty()) return;
        // Any URL containing "mp3" is decoded as MPEG. Every other URL uses AUDIOQUEUE.
        AudioType audioType = mData.info.audioUrl.Contains("mp3") ? AudioType.MPEG : AudioType.AUDIOQUEUE;
        StartCoroutine(AudioHelper.DownloadAudio(mData.info.audioUrl, audioType, true, (localPath, audioClip) =>
        {
            _localAudioPath = localPath;
            PlayAudio(audioClip);
        }));
    }

    /// <summary>
    /// 播放音频
    /// </summary>
    /// <param name="clip"></param>
    private void PlayAudio(AudioClip clip)
    {
        // Reuses an AudioSource already on the panel or adds one. It plays only if the panel is
        // still current when the download finishes, and MusicButton is interactable only when a
        // clip exists.
        _audioSource = gameObject.GetComponent<AudioSource>();
        if (!_audioSource)
        {
            _audioSource = gameObject.AddComponent<AudioSource>();
        }
        _audioSource.loop = true;
        _audioSource.clip = clip;

        // 仅在当前页面时播放声音   	
        if (UIAdapter.CurrPage == this) _audioSource.Play();

        MusicButton.interactable = clip != null;
    }
    #endregion

    #region StopAudio
    private void StopAudio()
    {
        _audioSource?.Stop();
    }
    #endregion

    #region SetPlaceholder
    /// <summary>
    /// After this runs, _mobileInput points to the newly added component, so later calls use the
    /// fresh one.
    /// </summary>
    private void SetPlaceholder(string text)
    {
        Placeholder.text = text;
        // 重设placeholder的时候需要销毁光标组件，否则下次显示时光标位置错误
        if (_mobileInput != null)
        {
            DestroyImmediate(_mobileInput);
            _mobileInput = InputField.gameObject.AddComponent<MobileInputField>();
        }
    }
    #endregion

    #region SetBg
    public void SetBg(Texture2D txt2d)
    {
        // Writes sharedMaterial, so the texture stays on the material until the next SetBg call.
        // Init therefore passes null first.
        roomBg.sharedMaterial.mainTexture = txt2d;
    }
    #endregion

    /// <summary>
    /// Fills a member row and makes a tap on it open that user's profile through OnMemberClick.
    /// </summary>
    public void OnGetMember(FriendsItem itemEle, UserVO userVO)
    {
        itemEle.SetData(userVO, OnMemberClick);
    }

    /// <summary>
    /// A tap on the viewer's own row does nothing. Other rows hide the stage characters and open
    /// that user's profile.
    /// </summary>
    public void OnMemberClick(UserVO userVO)
    {
        if (userVO.id == BaseModel.Instance.Self.id)
        {
            return;
        }
        AvCharacterCompany.Instance.B2A();
        AvCharacterCompany.Instance.AllActive(false);
        UIAdapter.JumpToPage("UI_AvatarInfoPanel", true, new UI_AvatarInfoPanelData { userId = userVO.id });
    }

    /// <summary>
    /// Fetches the user list again on a room notice. The seats are rebuilt only when rows already
    /// exist and the count has changed. For example, 2 rows and 3 users shows the tip and calls
    /// SetUsers.
    /// </summary>
    public void OnReceiveImportantNotice(EventMessage message)
    {
        TakePhotoControl.Instance.FetchRoomUserList(mData.roomId, users =>
        {
            if (this == null || UIAdapter.CurrPage.GetType() != GetType())
            {
                return;
            }
            if (members.Count > 0 && members.Count != users.list.Count)
            {
                MessageBoxExtension.ShowTip("房间有新成员加入", 30, 1.5f);
                SetUsers(mData.info, users);
            }
        });
    }

    #region ClearUIComponents
    /// <summary>
    /// Clears the serialized references when the base panel tears down its components.
    /// </summary>
    protected override void ClearUIComponents()
    {
        AvatarRect = null;
        AvatarGroup = null;
        BackButton = null;
        MusicButton = null;
        EditButton = null;
        SaveButton = null;
        ShareButton = null;
        FullShareButton = null;
        MoreButton = null;
        NewButton = null;
        NewTextButton = null;
        InviteButton = null;
        JoinButton = null;
        JoinShareButton = null;
        CountDown = null;
        InputPanel = null;
        InputField = null;
        Placeholder = null;
        SureButton = null;
        MemberButton = null;
        Note = null;
        Mute = null;
        MasterPanel = null;
        SharePanel = null;
        MemberCount = null;
        MembersView = null;
        MembersMask = null;
        MembersContent = null;
        FlowOver = null;
        TimeOut = null;
    }
    #endregion
    #endregion
}
