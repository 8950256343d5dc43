/*
 * Drives a photo-scene result page on a shared 3D stage. Init runs on first open and on every
 * resume: it resets the stage, loads the background and fetches the scene info. The fetch callback
 * then builds one user slot per participant, fills the caption and calls Play. Play downloads the
 * action for the current user ids, checks the characters' genders against a per-action flag table,
 * and shows numbered head bubbles. The caption is kept in three places (the stage Text, the
 * InputField and a mobile input plugin), plus a committed baseline used to warn about unsaved
 * edits and to revert them. Save, share, audio and room navigation read the state that Init and
 * Play leave behind, and OnHide undoes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Avatar;
using Avatar.DownloadPlugin.Utils;
using BestHTTP;
using LitJson;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class UI_TakePhotoScenePanel : UIPanel, IPointerClickHandler
{
    public const string NAME = "UI_TakePhotoScenePanel";

    /// <summary>
    /// Handle of the pending CheckOverTime coroutine. StopCheck stops it and sets it to null, and
    /// Play calls StopCheck before starting a new one, so only one timeout check is pending at a
    /// time.
    /// </summary>
    public Coroutine overCheck;
    /// <summary>
    /// Seconds that CheckOverTime waits before warning that loading has not finished.
    /// </summary>
    public float overTime = 15f;

    [SerializeField] public RectTransform AvatarRect;
    [SerializeField] public GameObject LoadingMask;
    [SerializeField] public GameObject TopPanel;
    [SerializeField] public GameObject ChangePanel;
    [SerializeField] public Transform Content;
    [SerializeField] public Button BackButton;
    [SerializeField] public Button MusicButton;
    [SerializeField] public Button EditButton;
    [SerializeField] public Button SaveButton;
    [SerializeField] public Button ShareButton;
    [SerializeField] public Button RoomButton;
    [SerializeField] public GameObject InputPanel;
    [SerializeField] public GameObject InputPanelBg;
    [SerializeField] public InputField InputField;
    [SerializeField] public Text Placeholder;
    [SerializeField] public Button SureButton;
    [SerializeField] public GameObject Note;
    [SerializeField] public GameObject Mute;
    
    private Camera sceneCamera;
    private Text sceneText;
    private GameObject stageBg;
    private MeshRenderer sceneBg;
    /// <summary>
    /// Head bubbles made by CreateBubbles, one per character. Every loop over this list skips
    /// entries that Unity reports as destroyed.
    /// </summary>
    private List<GameObject> bubbles = new List<GameObject>();
    /// <summary>
    /// User slots built from the fetched info. Index 0 holds mData.userId and later indices hold
    /// the together user; GetUserIds and OnShareBtnClick depend on this order.
    /// </summary>
    private List<UI_TakePhotoUserItemElement> users = new List<UI_TakePhotoUserItemElement>();
    private TakePhotoType _type;
    /// <summary>
    /// Gender flags from the action package, two per user. For one user, [0] allows a male and [1]
    /// allows a female. For two users, in character order, [0] is male-male, [1] male-female, [2]
    /// female-male and [3] female-female. The array starts empty, so the share gender logic is
    /// skipped until Play has filled it.
    /// </summary>
    private bool[] actionType = new bool[] { };
    /// <summary>
    /// Local path of the downloaded audio file, passed on to the save panel.
    /// </summary>
    private string _localAudioPath;
    private AudioSource _audioSource;
    /// <summary>
    /// Path of the last capture image, taken from the AvatarIMCapture message. Single-type save and
    /// share use it.
    /// </summary>
    private string _capturePath;
    /// <summary>
    /// GUID that names the current animation capture. Play and OnHide delete the file for the old
    /// id, and Play then issues a new id.
    /// </summary>
    private string _captureId;
    
    private UI_TakePhotoScenePanelData mPrivateData;
    private Mopsicus.Plugins.MobileInputField _mobileInput;
    /// <summary>
    /// Committed caption text, null until first set. OnBackBtnClick compares the stage text with it
    /// to detect unsaved edits, and OnPointerClick restores it.
    /// </summary>
    private string _orgInputContent = null;
    /// <summary>
    /// Play sets the scene background's local z to zPerFov divided by the camera's field of view,
    /// so a wider view brings it closer. At 42 degrees, z = 168 / 42 = 4.
    /// </summary>
    public float zPerFov = 168;
    /// <summary>
    /// Fixed z that Init gives the background before Play has measured the camera.
    /// </summary>
    public float zMaxFov = 7.304348f;

    /// <summary>
    /// Adds all button and input listeners once, runs Init, then attaches the keyboard adaptation
    /// and finds the mobile input plugin. The capture listener added here is removed again in
    /// OnClose.
    /// </summary>
    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_TakePhotoScenePanelData ?? new UI_TakePhotoScenePanelData();
        BackButton.onClick.AddListener(OnBackBtnClick);
        EditButton.onClick.AddListener(OnEditBtnClick);
        SaveButton.onClick.AddListener(OnSaveBtnClick);
        ShareButton.onClick.AddListener(ShareFile);
        RoomButton.onClick.AddListener(OnRoomBtnClick);
        SureButton.onClick.AddListener(OnSureBtnClick);
        MusicButton.onClick.AddListener(OnMusicButtonClick);
        InputField.onValueChanged.AddListener(OnInputChange); // 添加输入框监听
        var maskPanelBtn = InputPanel.GetComponent<Button>(); //获取输入框灰色背景按钮
        // Tapping the grey mask closes the input panel without committing or reverting the text.
        maskPanelBtn.onClick.AddListener(() => { InputPanel.SetActive(false); });
        Init();
        // 处理面板的弹出移动策略
        var com = NorrovelAdaptMobileKeyBoard.CreateAndAddComponent(this.gameObject, InputField, InputPanelBg);
        _mobileInput = InputField.GetComponentInChildren<Mopsicus.Plugins.MobileInputField>();
        
        MsgMgr.AddListener(UIEventID.AvatarIMCapture, AvatarIMCapture);
    }

    protected override void OnClose()
    {
        MsgMgr.RemoveListener(UIEventID.AvatarIMCapture, AvatarIMCapture);
        StopAudio();
        base.OnClose();
    }

    /// <summary>
    /// On resume the new data replaces the old and Init runs again. The listeners from InitUI are
    /// already in place, so they are not added again.
    /// </summary>
    protected override void OnResume(IUIData uiData = null)
    {
        mData = uiData as UI_TakePhotoScenePanelData ?? new UI_TakePhotoScenePanelData();
        Init();
    }

    private void Init()
    {
        // The music and room buttons start hidden on every Init; the fetch callback reveals the
        // room button when it applies.
        MusicButton.gameObject.SetActive(false);
        RoomButton.gameObject.SetActive(false);
        AvatarRecord.Instance.ClearFilePath();
        LoadingMask.SetActive(true);
        // Stage objects are found by child path only once and cached in fields, so later resumes
        // reuse them.
        if (sceneCamera == null)
        {
            sceneCamera = AvCharacterCompany.Instance.FindShowStage().Find("Camera").GetComponent<Camera>();
        }

        if (stageBg == null)
        {
            stageBg = AvCharacterCompany.Instance.StageBackground.gameObject;
        }

        if (sceneText == null)
        {
            sceneText = AvCharacterCompany.Instance.FindShowStage().Find("Camera/ActionText/Canvas/Text")
                .GetComponent<Text>();
        }

        if (sceneBg == null)
        {
            sceneBg = AvCharacterCompany.Instance.FindShowStage().Find("Camera/SceneBg").GetComponent<MeshRenderer>();
        }

        {
            // The background returns to the fixed zMaxFov depth and its texture is cleared, so the
            // previous scene's image does not show while the new one loads.
            var tpos = sceneBg.transform.localPosition;
            sceneBg.transform.localPosition = new Vector3(tpos.x, tpos.y, zMaxFov);
        }
        sceneBg.sharedMaterial.mainTexture = null;
        if (!string.IsNullOrEmpty(mData.bgImgUrl))
        {
            var ImgUrl = mData.bgImgUrl;
            // The URL is captured first. The callback drops the image if mData.bgImgUrl has
            // changed by the time it arrives, so a slow download for an earlier scene cannot
            // overwrite a newer background.
            this.Load(ImgUrl, x =>
            {
                if (mData.bgImgUrl != ImgUrl) { return; }
                if (sceneBg.sharedMaterial) sceneBg.sharedMaterial.mainTexture = x.ToTexture2D();
            }, LRUCacheGCLevel.High);
        }

        // A negative userId stands for the viewer's own id.
        if (mData.userId < 0)
        {
            mData.userId = BaseModel.Instance.Self.id;
        }

        // Editing another user's single photo is blocked. The button is only greyed here;
        // OnEditBtnClick repeats the same check to ignore the click.
        if (mData.userId != BaseModel.Instance.Self.id && mData.type == TakePhotoType.Single)
        {
            EditButton.image.color = new Color(0.8f, 0.8f, 0.8f, 0.5f);
        }
        else
        {
            EditButton.image.color = new Color(1, 1, 1, 1);
        }

        AvCharacterCompany.Instance.ActiveShowStage(true);
        sceneBg.gameObject.SetActive(true);
        stageBg.SetActive(false);
        // Types above 1 hide the top panel. Both branches clear the old user slots before the
        // fetch rebuilds them.
        if ((int) mData.type > 1)
        {
            TopPanel.SetActive(false);
            ChangePanel.SetActive(false);
            ClearUsers();
        }
        else
        {
            TopPanel.SetActive(true);
            ChangePanel.SetActive(false);
            ClearUsers();
        }

        // When viewers open their own scene from the hall, they also join the video, with an empty
        // completion callback.
        if (mData.userId == BaseModel.Instance.Self.id &&
            mData.from == StatisticsConstant.STATISTICS_FROM_HALL_CLICK)
        {
            TakePhotoControl.Instance.JoinVideo(mData.id, mData.photoTogetherUserId, () => { });
        }

        TakePhotoControl.Instance.FetchTakePhotoSceneInfo(mData.id, data =>
        {
            // The show event is reported unless the page was opened from chat; the action click
            // below is reported every time.
            if (mData.from != StatisticsConstant.STATISTICS_FROM_CHAT_CLICK)
            {
                MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(
                    StatisticsConstant.STATISTICS_ACTION_SHOW,
                    StatisticsConstant.STATISTICS_TYPE_TAKEPHOTO, "resultPage",
                    mData.id.ToString(), mData.from,
                    this.GetType().ToString()));
            }

            MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(
                StatisticsConstant.STATISTICS_ACTION_CLICK,
                StatisticsConstant.STATISTICS_TYPE_ACTION, "photoResult", data.actionId.ToString()
                , "", this.GetType().ToString()));
            
            mData.info = data;
            // _type is copied only once the fetch returns, so Play and the save and share branches
            // use the type of the scene whose info is now in mData.info.
            _type = mData.type;

            // Multi-user actions get one slot per user. Slot 0 is always mData.userId; later slots
            // use photoTogetherUserId when it is positive, else mData.userId again. For example,
            // actionType 2 with photoTogetherUserId -1 makes two slots for the same id, and
            // GetUserIds then returns just one id.
            if (data.actionType > 1)
            {
                TopPanel.SetActive(false);
                ChangePanel.SetActive(false);
                ClearUsers();

                for (var i = 0; i < data.actionType; i++)
                {
                    long _id = mData.userId;
                    if ((i != 0) && (mData.photoTogetherUserId > 0))
                    {
                        _id = mData.photoTogetherUserId;
                        // The together user's figure is marked for update before its slot is
                        // created.
                        AvatarFigureService.Instance.NeedUpdate(_id);
                    }
                    users.Add(UI_TakePhotoUserItemElement.Create(Content, _id, i, ShareLink, OnUserChange));
                    // Clicking a user slot closes the caption input panel.
                    users[i].GetComponent<Button>().onClick.AddListener(OnUserBtnClick);
                }
            }
            else
            {
                TopPanel.SetActive(true);
                ChangePanel.SetActive(false);
                ClearUsers();
            }
            
            // The room button shows only for single-user actions that are linked to another scene.
            RoomButton.gameObject.SetActive(data.actionType == 1 && data.associatedSceneId > 0);

            // Any description in the panel data other than the empty string replaces the fetched
            // one.
            if (mData.description != "")
            {
                data.description = mData.description;
            }

            sceneText.text = data.description;
            
            // The caption is copied into the input field, the mobile plugin and the committed
            // baseline, so a freshly loaded page has no unsaved edit.
            var tmpText = sceneText.text ?? "";
            _mobileInput.Text = tmpText;
            InputField.text = tmpText;
            _orgInputContent = tmpText;
            SetPlaceholder(tmpText);

            // The fetched background is used only when the panel data gave none.
            if (string.IsNullOrEmpty(mData.bgImgUrl) && !string.IsNullOrEmpty(data.bgImgUrl))
            {
                this.Load(data.bgImgUrl, x =>
                {
                    if (sceneBg.sharedMaterial) sceneBg.sharedMaterial.mainTexture = x.ToTexture2D();
                }, LRUCacheGCLevel.High);
            }

            Play();

            // Background audio is downloaded only for types other than Single.
            if (_type != TakePhotoType.Single) {
                DownloadAudio();
            }
        });
    }

    /// <summary>
    /// Restarts the action from scratch and can run many times, for example after a user change.
    /// Each call replaces the characters, the capture id and the timeout check.
    /// </summary>
    public void Play(StageType type = StageType.Game, bool loop = true, bool isBubblesVisible = true)
    {
        // Single always plays as a Message stage, which also stops bubbles from being created
        // further down.
        if (_type == TakePhotoType.Single) {
            type = StageType.Message;
        }
        
        StopCheck();
        overCheck = StartCoroutine("CheckOverTime");
        LoadingMask.SetActive(true);
        
        // The ids come from the current user slots and are read before AllLeave clears the stage.
        var ids = GetUserIds();
        AvCharacterCompany.Instance.AllLeave();
        AssetStorageHelper.DeleteAnimCaptureFile(_captureId);
        _captureId = Guid.NewGuid().ToString();

        // The action id is captured so the callback can tell that newer scene info replaced
        // mData.info while the download was running.
        var id = mData.info.actionId;
        DownLoadDataExtend.CheckDownloadState(ids, mData.info.actionId,
            _captureId,
            (ActionUserData avatarUserdata, string extra) =>
        {
            avatarUserdata.ActionShowText = mData.description;
            if (!avatarUserdata.Success)
            {
                LoadingMask.SetActive(false);
                MessageBoxExtension.ShowTip("啊哦好像有点问题", 30, 1.5f);
                return;
            }

            // The flag table must hold exactly two entries per user. A two-user action needs four
            // flags; otherwise the mask is hidden and playback stops with a tip.
            var userCount = avatarUserdata.ActionInfo.actionType;
            actionType = ActionConfigData<ActionPackage>.FindActionTypes(avatarUserdata._ActionPath);
            if (actionType.Length != userCount * 2)
            {
                LoadingMask.SetActive(false);
                MessageBoxExtension.ShowTip("不支持的动作类型", 30, 1.5f);
                return;
            }

            // Reads the backing field directly, so checking for a record does not create empty
            // data.
            var isFromRecord = mPrivateData != null && mPrivateData.info.type == 0;
            
            MonoSingleton<PlayAnimationLogic>.Instance.PlayAnimation(avatarUserdata,
                type, null, extra, false,
                (List<AvatarCharacterControl> characters) =>
                {
                    // Stale callbacks stop here: the panel has been destroyed (Unity null),
                    // another page is current, the info has been cleared, or the action id has
                    // changed. Each rejection path returns true; only the full setup path returns
                    // false.
                    if (this == null || UIAdapter.CurrPage.GetType() != this.GetType() ||
                        mData.info == null || id != mData.info.actionId)
                    {
                        return true;
                    }
                    // A lone character is rejected when the flag for its gender is false.
                    if (actionType.Length == 2 && characters.Count == 1 &&
                        (!actionType[0] && characters[0].Gender == AvatarGender.Male ||
                         !actionType[1] && characters[0].Gender == AvatarGender.Female))
                    {
                        MessageBoxExtension.ShowTip("不支持的单人动作类型", 30, 1.5f);
                        return true;
                    }

                    // Two characters are checked in order against flags 0 to 3. For example,
                    // female then male is rejected when flag 2 is false.
                    if (actionType.Length == 4 && characters.Count == 2)
                    {
                        if (!actionType[3] && characters[0].Gender == AvatarGender.Female &&
                            characters[1].Gender == AvatarGender.Female)
                        {
                            MessageBoxExtension.ShowTip("不支持的双人动作类型", 30, 1.5f);
                            return true;
                        }

                        if (!actionType[0] && characters[0].Gender == AvatarGender.Male &&
                            characters[1].Gender == AvatarGender.Male)
                        {
                            MessageBoxExtension.ShowTip("不支持的双人动作类型", 30, 1.5f);
                            return true;
                        }

                        if (!actionType[1] && characters[0].Gender == AvatarGender.Male &&
                            characters[1].Gender == AvatarGender.Female)
                        {
                            MessageBoxExtension.ShowTip("不支持的双人动作类型", 30, 1.5f);
                            return true;
                        }

                        if (!actionType[2] && characters[0].Gender == AvatarGender.Female &&
                            characters[1].Gender == AvatarGender.Male)
                        {
                            MessageBoxExtension.ShowTip("不支持的双人动作类型", 30, 1.5f);
                            return true;
                        }
                    }

                    // The change panel appears only for multi-user actions, and only once the
                    // characters are ready.
                    if (mData.info.actionType > 1)
                    {
                        ChangePanel.SetActive(true);
                    }

                    {
                        var tpos = sceneBg.transform.localPosition;
                        sceneBg.transform.localPosition = new Vector3(tpos.x, tpos.y, zPerFov/sceneCamera.fieldOfView);
                    }
                    // Bubbles are rebuilt on every play, but only for multi-user, non-Message
                    // stages. They are turned to the camera at once and then shown or hidden as
                    // requested.
                    ClearBubbles();
                    if (mData.info.actionType > 1 && type != StageType.Message)
                    {
                        CreateBubbles(characters);
                        LookAtCamera();
                        BubblesVisible(isBubblesVisible);
                    }
                    
                    // Info type 0 shows the caption canvas, which is the Text's grandparent.
                    if (mData.info.type == 0)
                    {
                        sceneText.transform.parent.parent.Show();
                    }
                    // Only this success path stops the timeout check and hides the loading mask.
                    StopCheck();
                    LoadingMask.SetActive(false);

                    return false;
                }, loop, isFromRecord);
        },
            new ActionInfoVO()
            {
                resourceUrl = mData.info.zipUrl,
                zipSize = (int) mData.info.zipBytes,
                lastUpdateTime = mData.info.updateTime,
                actionType = mData.info.actionType
            }
        );
    }

    /// <summary>
    /// Shows or hides every bubble. Save and share hide them while recording and show them again
    /// afterwards.
    /// </summary>
    private void BubblesVisible(bool isVisible)
    {
        if (bubbles == null)
        {
            return;
        }

        for (var i = 0; i < bubbles.Count; i++)
        {
            if (bubbles[i] != null)
            {
                bubbles[i].SetActive(isVisible);
            }
        }
    }

    /// <summary>
    /// Returns the distinct slot ids in slot order, or just mData.userId when there are no slots,
    /// as for single-user actions.
    /// </summary>
    private List<long> GetUserIds()
    {
        List<long> ids = new List<long>();
        for (int i = 0; i < users.Count; i++)
        {
            if (!ids.Contains(users[i].data.id))
                ids.Add(users[i].data.id);
        }

        if (ids.Count == 0)
            ids.Add(mData.userId);

        return ids;
    }

    /// <summary>
    /// Shows a tip once if loading is still going after overTime seconds and this page is still
    /// current. Loading itself is not cancelled.
    /// </summary>
    IEnumerator CheckOverTime()
    {
        yield return new WaitForSeconds(overTime);
        if (LoadingMask.activeSelf && UIAdapter.CurrPage == this)
        {
            MessageBoxExtension.ShowTip("加载超时", 30, 1.5f);
        }
    }

    protected override void InitHeader()
    {
        UIAdapter.UpdateHeader(this.PanelCfg, OnBackBtnClick, OnMoreBtnClick);
    }

    /// <summary>
    /// Typing updates sceneText at once, but only Init, Edit and Sure move the baseline. So text
    /// typed but not confirmed differs from the baseline and shows the alert instead of leaving.
    /// </summary>
    protected override void OnBackBtnClick()
    {
        if (_orgInputContent != null && _orgInputContent != sceneText.text)
        {
            ShowSaveTipAlert();
            return;
        }
        
        // photoTogetherUserId is cleared before leaving. A non-empty from returns to the page that
        // GetBackPageData builds.
        mData.photoTogetherUserId = -1;
        if (mData != null && !string.IsNullOrEmpty(mData.from))
        {
            UIAdapter.BackToPage(GetBackPageData());
        }
        else
        {
            base.OnBackBtnClick();
        }
    }

    /// <summary>
    /// The first callback (cancel) does nothing. The confirm callback goes straight to the base
    /// back handling.
    /// </summary>
    private void ShowSaveTipAlert()
    {
        var msgBoxUI = UI_CommonAlert.Create("当前编辑还没有保存， 确定要退出吗？", "", "取消", "确认", () => { }, () =>
        {
            base.OnBackBtnClick();
        });
        AlertExtension.Dialog(msgBoxUI);
    }

    /// <summary>
    /// Bubbles are turned toward the camera every frame.
    /// </summary>
    protected override void OnUpdate()
    {
        LookAtCamera();
    }

    public void OnUserBtnClick()
    {
        InputPanel.SetActive(false);
    }

    /// <summary>
    /// Any slot change replays the action. The index is not used; Play reads the ids from the slots
    /// again.
    /// </summary>
    private void OnUserChange(int index)
    {
        Play();
    }

    /// <summary>
    /// Bubble i belongs to character i. It is parented to that character's head bone, keeps the
    /// prefab's local transform and is labelled from 1.
    /// </summary>
    private void CreateBubbles(List<AvatarCharacterControl> list)
    {
        for (var i = 0; i < bubbles.Count; i++)
        {
            if (bubbles[i] != null)
            {
                DestroyImmediate(bubbles[i]);
            }
        }

        bubbles.Clear();

        for (var i = 0; i < list.Count; i++)
        {
            bubbles.Add(
                ResLoader.LoadAndCreat("Prefab/Avatar/UI/CharacterBubble")
            );
            bubbles[i].transform.SetParent(list[i].GetBone("Bip001 Head"), false);
            var text = bubbles[i].GetComponentInChildren<Text>();
            text.text = (i + 1).ToString();
        }
    }

    private void ClearBubbles()
    {
        for (var i = 0; i < bubbles.Count; i++)
        {
            if (bubbles[i] != null)
            {
                DestroyImmediate(bubbles[i]);
            }
        }

        bubbles.Clear();
    }

    /// <summary>
    /// Destroys every slot object at once and empties the list. Runs before each rebuild and on
    /// hide.
    /// </summary>
    private void ClearUsers()
    {
        for (int i = 0; i < users.Count; i++)
        {
            DestroyImmediate(users[i].gameObject);
        }

        users.Clear();
    }

    /// <summary>
    /// Turns each bubble to face the camera. If its world x scale is positive, its local x scale is
    /// mirrored, so it settles at a negative world x scale and later frames do not flip it back.
    /// </summary>
    private void LookAtCamera()
    {
        if (bubbles.Count > 0)
        {
            foreach (var bubble in bubbles)
            {
                if (bubble != null)
                {
                    bubble.transform.LookAt(sceneCamera.transform);
                    if (bubble.transform.lossyScale.x > 0)
                    {
                        var localScale = bubble.transform.localScale;
                        bubble.transform.localScale =
                            new Vector3(-localScale.x, localScale.y, localScale.z);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Undoes what Init and Play set on the shared stage. It deletes the capture file, turns the
    /// scene background off and the default stage background back on, removes the characters, slots
    /// and bubbles, clears the input only when it has text, and stops the audio.
    /// </summary>
    protected override void OnHide()
    {
        StopCheck();
        AssetStorageHelper.DeleteAnimCaptureFile(_captureId);
        sceneBg.gameObject.SetActive(false);
        stageBg.SetActive(true);
        base.OnHide();
        ClearUsers();
        ClearBubbles();
        AvCharacterCompany.Instance.AllLeave();
        if(InputField.text.IsNotNullAndEmpty()) {
            InputField.text = "";
            _mobileInput.Text = "";
        }
        ChangePanel.SetActive(false);
        InputPanel.SetActive(false);
        
        StopAudio();
    }

    /// <summary>
    /// Does nothing when no check is pending.
    /// </summary>
    private void StopCheck()
    {
        if (overCheck != null)
        {
            StopCoroutine(overCheck);
            overCheck = null;
        }
    }

    /// <summary>
    /// Opens the input filled with the current caption and resets the baseline to it. Focus is set
    /// one frame later through SetFocus.
    /// </summary>
    public void OnEditBtnClick()
    {
        if (mData.userId != BaseModel.Instance.Self.id && mData.type == TakePhotoType.Single)
        {
            return;
        }

        InputPanel.SetActive(true);
        
        var tmpText = sceneText.text ?? "";
        _mobileInput.Text = tmpText;
        InputField.text = tmpText; // 输入面板的文字拷贝出去
        _orgInputContent = tmpText;
        StartCoroutine(SetFocus());
    }

    /// <summary>
    /// Waits one frame before giving the mobile input focus.
    /// </summary>
    IEnumerator SetFocus() {
        yield return null;
        _mobileInput.SetFocus(true);
    }

    /// <summary>
    /// Single saves the capture image together with the audio path and scene details. Other types
    /// record from the camera's render texture, offering AddToMine only when actionId is not zero.
    /// Recording start replays the stage and hides the bubbles; recording end and panel close show
    /// them again.
    /// </summary>
    public void OnSaveBtnClick()
    {
        MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(
            StatisticsConstant.STATISTICS_ACTION_CLICK,
            StatisticsConstant.STATISTICS_TYPE_ACTION, "saveAction",
            mData.info.actionId.ToString()
            , "", this.GetType().ToString()));
        InputPanel.SetActive(false);
        UI_SaveAnimPanel saveAnimPanel;
        if (_type == TakePhotoType.Single)
        {
            saveAnimPanel = UIAdapter.GetUI<UI_SaveAnimPanel>(new UI_SaveAnimPanelData(_capturePath)
            {
                AudioPath = _localAudioPath, 
                ActId = mData.info.actionId, 
                ShowText = sceneText.text, 
                SceneId = mData.id, 
                From = mData.from
            });
        }
        else
        {
            List<ShowItem> shows;
            if (mData.info.actionId != 0)
            {
                shows = new List<ShowItem>() {ShowItem.Gif, ShowItem.Video, ShowItem.AddToMine};
            }
            else
            {
                shows = new List<ShowItem>() {ShowItem.Gif, ShowItem.Video};
            }

            saveAnimPanel = UIAdapter.GetUI<UI_SaveAnimPanel>(new UI_SaveAnimPanelData(
                    sceneCamera.targetTexture,
                    (int i) =>
                    {
                        AvCharacterCompany.Instance.AllReplay();
                        BubblesVisible(false);
                    },
                    () => { BubblesVisible(true); },
                    shows
                )
                {AudioPath = _localAudioPath, ActId = mData.info.actionId, ShowText = sceneText.text}
            );
            saveAnimPanel.AddCloseListener(() => { BubblesVisible(true); });
        }

        AlertExtension.Dialog(saveAnimPanel);
        canvasGroup.alpha = 1;
    }

    /// <summary>
    /// A slot's share button sends an invite link for that slot's index.
    /// </summary>
    void ShareLink(int index = -1)
    {
        OnShareBtnClick(index, true);
    }
    
    /// <summary>
    /// The toolbar share button shares a local file with no slot, so no gender is hidden.
    /// </summary>
    void ShareFile() {
        OnShareBtnClick(-1, false);
    }

    public void OnShareBtnClick(int index = -1, bool invite = false)
    {
        InputPanel.SetActive(false);
        if (mData?.info == null)
        {
            return;
        }

        var shareType = invite ? ShareRecordData.ShareType.Link : ShareRecordData.ShareType.LocalFile;

        var shareInfoModel = new ShareInfoModel();
        shareInfoModel.actionId = mData.info.actionId;
        shareInfoModel.roomId = mData.id;
        // With more than one slot, the first two slot ids become the user and the together user;
        // otherwise the viewer's id is used with -1.
        if (users.Count > 1)
        {
            shareInfoModel.userId = users[0].data.id;
            shareInfoModel.togetherId = users[1].data.id;
        }
        else
        {
            shareInfoModel.userId = mData.userId;
            shareInfoModel.togetherId = -1;
        }

        shareInfoModel.shareContent = mData.info.shareDesc;
        shareInfoModel.actionText = mData.description;
        // Each platform's cover URL falls back to the share image when it is the empty string.
        shareInfoModel.resourceUrl = mData.info.androidCoverEtcFileUrl != "" ? mData.info.androidCoverEtcFileUrl : mData.info.shareImgUrl;
        shareInfoModel.resourceUrl2 = mData.info.iosCoverEtcFileUrl != "" ? mData.info.iosCoverEtcFileUrl : mData.info.shareImgUrl;
        shareInfoModel.sceneId = mData.id;
        shareInfoModel.from = mData.from;
        shareInfoModel.gameType = (int) mData.type;

        // For slot index, the code looks at the other slot's gender and hides the gender the flag
        // table forbids in this slot. For example, with index 0 and users[1] a boy: flag 0 false
        // (male-male) hides Boy; if flag 0 is true but flag 2 is false (female-male), Girl is
        // hidden. Otherwise the value stays Unknown.
        var hideGender = GenderType.Unknown;
        if (index >= 0 && actionType.Length == 4)
        {
            if (index == 0)
            {
                if (users[1].data.gender == GenderType.Boy)
                {
                    if (!actionType[0])
                    {
                        hideGender = GenderType.Boy;
                    }
                    else if (!actionType[2])
                    {
                        hideGender = GenderType.Girl;
                    }
                }
                else
                {
                    if (!actionType[3])
                    {
                        hideGender = GenderType.Girl;
                    }
                    else if (!actionType[1])
                    {
                        hideGender = GenderType.Boy;
                    }
                }
            }
            else
            {
                if (users[0].data.gender == GenderType.Boy)
                {
                    if (!actionType[0])
                    {
                        hideGender = GenderType.Boy;
                    }
                    else if (!actionType[1])
                    {
                        hideGender = GenderType.Girl;
                    }
                }
                else
                {
                    if (!actionType[3])
                    {
                        hideGender = GenderType.Girl;
                    }
                    else if (!actionType[2])
                    {
                        hideGender = GenderType.Boy;
                    }
                }
            }
        }

        UI_CommonSharePannel shareUI;
        // Single shares the capture image as a jpg. The video branch records the render texture
        // and replays the stage while recording. Any other type shows a tip and returns without
        // opening a dialog.
        if (_type == TakePhotoType.Single)
        {
            shareUI = UIAdapter.GetUI<UI_CommonSharePannel>(new UI_CommonSharePannelData(
                _capturePath, UploadMineType.image, "jpg",  mData.info.shareImgUrl
            )
            {
                sharePosition = SharePosition.PHOTO, infoModel = shareInfoModel, hideGender = hideGender,
                showSelf = index >= 0
            });
        }
        else if (_type == TakePhotoType.Single || _type == TakePhotoType.Double)
        {
            shareUI = UIAdapter.GetUI<UI_CommonSharePannel>(new UI_CommonSharePannelData(
                sceneCamera.targetTexture, mData.info.shareImgUrl,
                () =>
                {
                    AvCharacterCompany.Instance.AllReplay();
                    BubblesVisible(false);
                }
                , () => { BubblesVisible(true); },
                sceneText.text,  shareType
            )
            {
                sharePosition = SharePosition.VIDEO, infoModel = shareInfoModel, hideGender = hideGender,
                showSelf = index >= 0
            });
            shareUI.AddCloseListener(() => { });
        }
        else
        {
            MessageBoxExtension.ShowTip("数据异常", 30, 1.5f);
            return;
        }

        // RecordTaskShare is registered as the share panel's record-task listener before the
        // dialog opens.
        shareUI.AddRecordTaskListener(RecordTaskShare);
        AlertExtension.Dialog(shareUI);
        canvasGroup.alpha = 1;
    }

    /// <summary>
    /// Posts a fixed share task event to the server. The result is only logged, with code 0
    /// counting as success.
    /// </summary>
    void RecordTaskShare()
    {
        var url = AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_RECORD_TASK_EVENT;
        MonoSingleton<NetMain>.Instance.Send("{\"taskKey\": \"share\", \"extData\": \"\", \"itemId\": \"\" }", url,
            (JsonData json, int code) =>
            {
                Debug.Log("记录" + (code == 0 ? "成功" : "失败"));
            }, HTTPMethods.Post, true);
    }

    /// <summary>
    /// On platforms other than iOS, the text is cut to characterLimit with Util.SubUnistr. Every
    /// change is written through to the stage caption and mData.description, so the stage shows
    /// edits live and the back check can see them.
    /// </summary>
    private void OnInputChange(string value)
    {
        if (value != null)
        {
            if (!UnityCallOtherPlatform.isIos())
            {
                InputField.text = Util.SubUnistr(value, InputField.characterLimit);
            }
            SureButton.GetComponent<Image>().color = new Color(88 / 255f, 71 / 255f, 245 / 255f, 1f);
            sceneText.text = mData.description = InputField.text;
            if (sceneCamera != null)
            {
                AvCharacterCompany.Instance.SetStageTextPosition(sceneCamera);
            }
        }
        else
        {
            SureButton.GetComponent<Image>().color = new Color(88 / 255f, 71 / 255f, 245 / 255f, 0.3f);
            sceneText.text = mData.description = InputField.text;
        }
    }

    /// <summary>
    /// Commits the edit: the baseline now matches the input, so going back no longer warns.
    /// SetPlaceholder then rebuilds the mobile input.
    /// </summary>
    public void OnSureBtnClick()
    {
        _orgInputContent = InputField.text;
        sceneText.text = InputField.text;
        InputPanel.SetActive(false);
        SetPlaceholder(InputField.text);
    }

    /// <summary>
    /// Toggles mute, showing the Mute icon while muted and the Note icon while sound plays. Does
    /// nothing until audio has been played once.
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

    /// <summary>
    /// A tap on the panel while the keyboard is visible discards uncommitted edits. The baseline is
    /// restored to all three caption copies and the input panel closes.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (UnityCallOtherPlatform.isKeyboardVisible())
        {
            // 恢复输入框的输入
            var tmpText = _orgInputContent ?? "";
            InputField.text = tmpText;
            sceneText.text = tmpText;
            _mobileInput.Text = tmpText;
            InputPanel.SetActive(false);
        }
    }

    #region AvatarIMCapture

    private void AvatarIMCapture(EventMessage msg)
    {
        // Only messages with at least two params are used; the second is taken as the capture path
        // string.
        if (msg.Params.Length >= 2)
        {
            var capturePath = (string) msg.Params[1];
            _capturePath = capturePath;
        }
    }

    #endregion

    private void DownloadAudio()
    {
        if (mData.info.audioUrl.IsNullOrEmpty())
        {
            return;
        }

        // MPEG is used when the URL contains "mp3" anywhere, otherwise AUDIOQUEUE.
        var audioType = mData.info.audioUrl.Contains("mp3") ? AudioType.MPEG : AudioType.AUDIOQUEUE;
        StartCoroutine(AudioHelper.DownloadAudio(mData.info.audioUrl, audioType, true,
            delegate(string localPath, AudioClip audioClip)
            {
                _localAudioPath = localPath;
                PlayAudio(audioClip);
            }));
    }

    /// <summary>
    /// Reuses the AudioSource on the panel object or adds one, and loops the clip. The clip plays
    /// only if this page is current, so a download that ends after navigating away just sets the
    /// clip.
    /// </summary>
    private void PlayAudio(AudioClip clip)
    {
        _audioSource = this.gameObject.GetComponent<AudioSource>();
        if (!_audioSource)
        {
            _audioSource = this.gameObject.AddComponent<AudioSource>();
        }

        _audioSource.loop = true;
        _audioSource.clip = clip;
        if (UIAdapter.CurrPage == this)
        {
            _audioSource.Play();
        }

        MusicButton.interactable = clip != null;
    }

    private void StopAudio()
    {
        _audioSource?.Stop();
    }

    /// <summary>
    /// Sets the placeholder, then destroys and re-adds the MobileInputField on the InputField
    /// object and stores the new one in _mobileInput. This is skipped when no plugin has been found
    /// yet.
    /// </summary>
    private void SetPlaceholder(string text)
    {
        Placeholder.text = text;

        if (_mobileInput != null)
        {
            DestroyImmediate(_mobileInput);
            _mobileInput = InputField.gameObject.AddComponent<Mopsicus.Plugins.MobileInputField>();
        }
    }

    /// <summary>
    /// Opens the room panel in create state for the linked scene, with userId -1 and the same
    /// background URL.
    /// </summary>
    public void OnRoomBtnClick()
    {
        UIAdapter.JumpToPage("UI_TakePhotoRoomPanel", true, new UI_TakePhotoRoomPanelData()
        {
            userId = -1,
            id = mData.info.associatedSceneId,
            state = RoomState.Create,
            bgImgUrl = mData.bgImgUrl
        });
    }

    /// <summary>
    /// Drops references to the serialized UI objects.
    /// </summary>
    protected override void ClearUIComponents()
    {
        AvatarRect = null;
        LoadingMask = null;
        TopPanel = null;
        ChangePanel = null;
        Content = null;
        BackButton = null;
        EditButton = null;
        SaveButton = null;
        ShareButton = null;
        RoomButton = null;
        InputPanel = null;
        InputField = null;
        Placeholder = null;
        SureButton = null;
        Note = null;
        Mute = null;
    }

    /// <summary>
    /// Reading creates empty data when none exists, so it never returns null. The setter also
    /// stores the value in the base mUIData, so the base class holds the same object.
    /// </summary>
    public UI_TakePhotoScenePanelData mData
    {
        get { return mPrivateData ?? (mPrivateData = new UI_TakePhotoScenePanelData()); }
        set
        {
            this.mUIData = value;
            mPrivateData = value;
        }
    }
}
