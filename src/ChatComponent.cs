/*
 * Runs an in-game chat panel. It has a bottom bar for text input, push-to-talk voice, emoji and
 * action animations, and it adds message rows to a scroll view. Awake finds child objects by path,
 * wires button, toggle, keyboard and event-bus listeners, and registers the component with
 * ChatRoomCtrlImpl as its view listener. Typed text goes out through SendMsg and is shown locally
 * by ShowMsg. The bottom bar moves between AnimationStartPos and UpPos as overlays open and close,
 * and BgBtn acts as the shared dismiss control. IsAnimPlaying blocks a second animation replay
 * until ResetAnimationImg clears it.
 */
using DG.Tweening;
using Mopsicus.Plugins;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Implements IChangeView so ChatRoomCtrlImpl can call back into this panel. The drag handlers only
/// track whether the user is scrolling the chat.
/// </summary>
public class ChatComponent : MonoBehaviour, IBeginDragHandler, IEventSystemHandler, IEndDragHandler, IChangeView
{
    /// <summary>
    /// Height of one chat row, read from itemPrefab's RectTransform in Awake.
    /// </summary>
    private float _msgHeight;
    /// <summary>
    /// Set between OnBeginDrag and OnEndDrag. While it is true, ShowMsg does not snap the list to
    /// the newest message.
    /// </summary>
    private bool _isDraging;
    private GameObject VoiceSendElement;

    /// <summary>
    /// Points at the most recently awakened panel. ShowGivePlayerElement sends its messages through
    /// it.
    /// </summary>
    public static ChatComponent Instance;

    /// <summary>
    /// True from a successful replay start until ResetAnimationImg runs. While it is true, clicking
    /// an animation row does nothing.
    /// </summary>
    private bool IsAnimPlaying;
    /// <summary>
    /// Stored by UpdataRole.
    /// </summary>
    private bool IsObservers;


    /// <summary>
    /// Shows the avatar animation render texture. It stays hidden until a replay succeeds in the
    /// ShowMsg callback.
    /// </summary>
    public RawImage AnimationRmg;
    public Image chat_bg;
    public Transform bottomGroup;
    public Text BannedText;
    /// <summary>
    /// Unity input field for chat text. InputText is the MobileInputField on the same object.
    /// </summary>
    private InputField btn_txt;
    private MobileInputField InputText;
    private Transform btn_voice;
    private Transform btn_Interaction;
    private Transform btn_emoji;

    private Toggle MicToggle;
    private Toggle ReceiverToggle;

    private Transform emojiGroup;

    private Transform chat_scroller;
    private Transform _scrollerContent;

    private Button SoloBtn;
    private Button SendBtn;
    private Button DoubleBtn;
    private Button BgBtn;

    /// <summary>
    /// World positions used as tween targets: UpPos for the raised bottom bar, GivePlayerPos for
    /// the player picker.
    /// </summary>
    private Transform UpPos;
    private Transform GivePlayerPos;

    private UI_IMAnimationParentElement AnimationElement;
    private UI_CommonGivePlayerListElement GivePlayerListElement;

    /// <summary>
    /// Resting position of the bottom bar. It is captured one frame after Awake and restored by
    /// OnBgBtnClick.
    /// </summary>
    private Vector3 AnimationStartPos;
    private Image BannedImage;

    public GameObject itemPrefab;
    /// <summary>
    /// Newest animation or gift row. Update clicks it automatically once its IsFinish becomes true,
    /// then clears it, so only the latest such row gets that click.
    /// </summary>
    private ChatItem LastChatItem;
    private Text Placeholder;

    /// <summary>
    /// All child lookups are path-based, so renaming a child in the prefab will cause a null
    /// reference here.
    /// </summary>
    private void Awake()
    {
        // Reports the panel-show statistic before any setup, using the player's id.
        MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_SHOW, "chat", "chatShow", Singleton<BaseModel>.Instance.Self.id.ToString(), "", this.GetType().ToString(), ""));
        Instance = this;
        bottomGroup = transform.Find("chat_bg/bottomGroup");
        btn_txt = bottomGroup.Find("btn_txt").GetComponent<InputField>();

        InputText = btn_txt.GetComponent<MobileInputField>();

        btn_voice = btn_txt.transform.Find("btn_voice");
        Placeholder = btn_txt.transform.Find("Placeholder").GetComponent<Text>();
        SendBtn = btn_txt.transform.Find("SendBtn").GetComponent<Button>();
        btn_emoji = bottomGroup.Find("btn_emoji");
        btn_Interaction = bottomGroup.Find("btn_Interaction");

        MicToggle = bottomGroup.Find("MicToggle").GetComponent<Toggle>();
        ReceiverToggle = bottomGroup.Find("ReceiverToggle").GetComponent<Toggle>();
        MicToggle.onValueChanged.AddListener(OnMicToggleChanged);
        ReceiverToggle.onValueChanged.AddListener(OnReceiverToggleChanged);

        emojiGroup = transform.Find("chat_bg/emojiGroup");

        SoloBtn = transform.Find("chat_bg/bottomGroup/SoloBtn").GetComponent<Button>();
        BannedImage = transform.Find("chat_bg/bottomGroup/BannedImage").GetComponent<Image>();
        DoubleBtn = transform.Find("chat_bg/bottomGroup/DoubleBtn").GetComponent<Button>();
        chat_scroller = transform.Find("chat_bg/chat_scroller");
        UpPos = transform.Find("chat_bg/UpPos");
        GivePlayerPos = transform.Find("chat_bg/GivePlayerPos");
        BgBtn = transform.Find("chat_bg/bottomGroup/BgBtn").GetComponent<Button>();
        // Messages are parented under the ScrollRect's content so the list scrolls and grows as
        // rows are added.
        _scrollerContent = chat_scroller.GetComponent<ScrollRect>().content;
        _msgHeight = itemPrefab.GetComponent<RectTransform>().rect.height;

        // Both toggles start non-interactive. UpdataRole turns them back on for non-observers.
        MicToggle.enabled = false;
        ReceiverToggle.enabled = false;

        // Push-to-talk: pressing the voice button starts local audio and releasing it stops audio.
        EventTriggerListener.Get(btn_voice.gameObject).onDown = OnSpeakPointerDown;
        EventTriggerListener.Get(btn_voice.gameObject).onUp = OnSpeakPointerUp;

        btn_emoji.GetComponent<Button>().onClick.AddListener(OnEmojiClick);
        SoloBtn.onClick.AddListener(OnSoloBtnClick);
        DoubleBtn.onClick.AddListener(OnDoubleBtnClick);
        SendBtn.onClick.AddListener(OnSendBtnClick);
        BgBtn.onClick.AddListener(OnBgBtnClick);
        // BgBtn stays hidden until an animation panel or player picker opens.
        BgBtn.Hide();
        AnimationRmg.Hide();
        NorrovelAdaptMobileKeyBoard.CreateAndAddComponent(base.gameObject, btn_txt, this.bottomGroup.gameObject, null, UpPos.gameObject);


        // Both events go to ResetAnimationImg, which only acts while IsAnimPlaying is set.
        MsgMgr.AddListener(UIEventID.PlayAnimationOver, new MsgMgr.EventListenerDelegate(this.ResetAnimationImg));
        MsgMgr.AddListener(UIEventID.PlayAnimation, new MsgMgr.EventListenerDelegate(this.ResetAnimationImg));
        MobileInput.OnShowKeyboard += OnShowKeyboard;
        MsgMgr.AddListener(UIEventID.ChangeUIPanel, ChangeUIPanel);
        // Keeps the native input visible after a send, so several messages can be typed in a row.
        InputText.isHideWhenSend = false;

        // A banned user sees a banner with their status description, and the native input is
        // hidden and then destroyed.
        if (Singleton<UserModelCtrl>.Instance.IsBanned())
        {
            BannedImage.Show();
            BannedText.text = Singleton<BaseModel>.Instance.selfInfo.user.statusDesc;
            InputText.SetVisible(false);
            InputText.DestroySelf();
        }

        // Waits one frame before reading the bar position, so layout has placed bottomGroup first.
        StartCoroutine(getBottomPos());
        Singleton<ChatRoomCtrlImpl>.Instance.SetViewChangeListener(this);
        // Material used to display the avatar render texture on AnimationRmg.
        AnimationRmg.material = ResLoader.Load<Material>("Shader/Avatar/RenderTextureMat");
    }



    /// <summary>
    /// Yielding a plain value skips one frame. The position read afterwards is where OnBgBtnClick
    /// tweens the bar back to.
    /// </summary>
    private IEnumerator getBottomPos()
    {
        //获得动画的起始位置
        yield return 1;
        AnimationStartPos = bottomGroup.position;
    }

    /// <summary>
    /// Waits one frame, then shows the native input only if every check passes. A show was
    /// requested, there is no message box, no player picker, no gift or animation element on the
    /// current page and no preview element, and the current page is one of the two play panels. For
    /// example, a show request with a message box open still hides the input.
    /// </summary>
    private IEnumerator InputTextSetVisible(bool visible)
    {
        yield return 1;
        if (visible && AlertExtension.MsgBoxTrans.childCount == 0 
            && GivePlayerListElement == null
            && UIAdapter.Instance.CurrentPage.GetComponentInChildren<UI_CommonGiveGiftOrAnimationElement>() == null
                && UIAdapter.Instance.UIRoot.GetComponentInChildren<UI_IMAnimationPreviewElement>() == null)
        {
            if (UIAdapter.Instance.CurrentPage.Equals(UIAdapter.GetUI<UI_CommonPlayingPanel>()) || UIAdapter.Instance.CurrentPage.Equals(UIAdapter.GetUI<UI_MinePlayPanel>()))
            {
                InputText.SetVisible(true);
            }
            else
            {
                InputText.SetVisible(false);
            }
        } else
        {
            InputText.SetVisible(false);
        }
        
    }
    /// <summary>
    /// The first event parameter must be a bool. This class sends false when the player picker
    /// opens and true after it closes.
    /// </summary>
    private void ChangeUIPanel(EventMessage evt) {
        bool isVisible;
        isVisible = (bool)(evt.Params[0]);

        StartCoroutine(this.InputTextSetVisible(isVisible));
    }

    public void SetInputVisible(bool isVisible)
    {
        StartCoroutine(this.InputTextSetVisible(isVisible));
    }

    /// <summary>
    /// Only logs when the keyboard appears. Hiding the keyboard is ignored.
    /// </summary>
    private void OnShowKeyboard(bool isShow, int height)
    {
        if (isShow)
        {
            Debug.Log("KeyBoard = " + "隐藏面板");
        }
    }

    /// <summary>
    /// Ends push-to-talk by hiding the overlay and disabling local audio. It is also used on app
    /// pause and when record permission is missing.
    /// </summary>
    private void OnSpeakPointerUp()
    {
        if (VoiceSendElement != null)
        {
            VoiceSendElement.Hide();
        }
        UnityCallOtherPlatform.enableLocalAudio(false);
    }

    /// <summary>
    /// If record permission is missing, it cleans up as if the button were released and asks for
    /// permission. Recording starts only on a later press.
    /// </summary>
    private void OnSpeakPointerDown()
    {
        if (!UnityCallOtherPlatform.hasRecordPermission())
        {
            OnSpeakPointerUp();
            UnityCallOtherPlatform.requestRecordPermission();
            return;
        }

        if (VoiceSendElement == null)
        {
            // The overlay is created once under the current page, placed slightly in front (z -1),
            // and reused on later presses.
            this.VoiceSendElement = ResLoader.LoadAndCreat("Prefab/IM/VoiceSend", UIAdapter.CurrPage.Transform);
            this.VoiceSendElement.transform.LocalPosition(new Vector3(0, 0, -1));
            this.VoiceSendElement.transform.LocalScale(Vector3.one);
        }
        VoiceSendElement.GetComponentInChildren<Text>().text = "按住说话，松开结束";
        VoiceSendElement.Show();
        UnityCallOtherPlatform.enableLocalAudio(true);
    }

    /// <summary>
    /// Going to the background stops any voice recording in progress.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            OnSpeakPointerUp();
        }
    }

    /// <summary>
    /// Moves the animation image and the bottom bar under a new parent, keeping their local values.
    /// It then lifts the image by the bar's height so it sits just above the bar.
    /// </summary>
    public void SetAnimationHierarchy(Transform parent)
    {
        AnimationRmg.transform.SetParent(parent, false);
        bottomGroup.transform.SetParent(parent, false);
        RectTransform rt = AnimationRmg.GetComponent<RectTransform>();
        rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, bottomGroup.GetComponent<RectTransform>().GetHeight());
    }

    /// <summary>
    /// The bar and the animation image are destroyed explicitly because SetAnimationHierarchy may
    /// have moved them outside this object's hierarchy. The controller is cleaned up last.
    /// </summary>
    void OnDestroy()
    {
        MsgMgr.RemoveListener(UIEventID.PlayAnimationOver, new MsgMgr.EventListenerDelegate(this.ResetAnimationImg));
        MsgMgr.RemoveListener(UIEventID.PlayAnimation, new MsgMgr.EventListenerDelegate(this.ResetAnimationImg));

        Destroy(bottomGroup.gameObject);
        Destroy(AnimationRmg.gameObject);


        MobileInput.OnShowKeyboard -= OnShowKeyboard;
        MsgMgr.RemoveListener(UIEventID.ChangeUIPanel, ChangeUIPanel);
        if (VoiceSendElement != null && VoiceSendElement.gameObject != null)
        {
            Destroy(VoiceSendElement.gameObject);
        }

        Singleton<ChatRoomCtrlImpl>.Instance.Cleanup();
    }

    void Start()
    {
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        _isDraging = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        _isDraging = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Delayed click on the newest animation or gift row once it reports finished.
        if (LastChatItem != null)
        {
            if (LastChatItem.IsFinish)
            {
                LastChatItem.OnchatitemClick();
                LastChatItem = null;
            }
        }
        // Any touch outside the input field hides the native input. The loop stops at the first
        // such touch.
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touches.Length; i++)
            {
                // Touch positions are flipped to a top-left origin (Screen.height - y) to match
                // the screen rect from MobileInputField. pos is the same point shifted 3 pixels
                // left.
                Vector2 pos = new Vector2(Input.touches[i].position.x - 3, Screen.height - Input.touches[i].position.y);
                Vector2 pos1 = new Vector2(Input.touches[i].position.x, Screen.height - Input.touches[i].position.y);

                Rect rt = MobileInputField.GetScreenRectFromRectTransform(btn_txt.GetComponent<RectTransform>());
                // When the send button is showing, a touch counts as outside only if both points
                // miss the field. For example, with the field's right edge at x=500, a touch at
                // x=502 still keeps the input.
                if ((!rt.Contains(pos1) && !SendBtn.IsActive()) || ((!rt.Contains(pos1) && !rt.Contains(pos)) && SendBtn.IsActive()))
                {
                    InputText.Hide();
                    break;
                }
            }
        }

    }

    private void OnTxtClick()
    {

    }


    /// <summary>
    /// Passes the mic toggle state straight to local audio capture.
    /// </summary>
    private void OnMicToggleChanged(bool b)
    {
        UnityCallOtherPlatform.enableLocalAudio(b);
    }


    /// <summary>
    /// Passes the receiver toggle state to muteAllRemoteAudioStreams.
    /// </summary>
    private void OnReceiverToggleChanged(bool b)
    {
        UnityCallOtherPlatform.muteAllRemoteAudioStreams(b);
    }

    /// <summary>
    /// Slides the emoji panel up immediately, without a tween.
    /// </summary>
    private void OnEmojiClick()
    {
        this.ShowEmojiGroup(true);
    }


    /// <summary>
    /// Opens the animation panel in single mode. The sprite swap marks Solo as selected, and
    /// OnBgBtnClick later restores both buttons to the sprites it loads.
    /// </summary>
    private void OnSoloBtnClick()
    {
        this.StartCoroutine(this.ShowAnimation(UIModelState.One));
        SoloBtn.image.sprite = ResLoader.Load<Sprite>("UI/Page/UI_IMChatPanel/im_bottombar_btn_dangren_clo");
        DoubleBtn.image.sprite = ResLoader.Load<Sprite>("UI/Page/UI_IMChatPanel/im_bottombar_btn_shuangren_gary");
    }

    /// <summary>
    /// Same as OnSoloBtnClick but in two-person mode, with the sprites swapped the other way.
    /// </summary>
    private void OnDoubleBtnClick()
    {
        this.StartCoroutine(this.ShowAnimation(UIModelState.Two));
        SoloBtn.image.sprite = ResLoader.Load<Sprite>("UI/Page/UI_IMChatPanel/im_bottombar_btn_dangren_gary");
        DoubleBtn.image.sprite = ResLoader.Load<Sprite>("UI/Page/UI_IMChatPanel/im_bottombar_btn_shuangren_clo");
    }

    /// <summary>
    /// Waits 0.25s, then shows the dismiss overlay and reuses or creates the animation element
    /// under bottomGroup. A new element tweens to local Y 68 on iPhone X devices and to 0
    /// otherwise. Both tweens take 0.1s, and the bar then rises to UpPos.
    /// </summary>
    private IEnumerator ShowAnimation(UIModelState state)
    {
        yield return new WaitForSeconds(0.25f);

        BgBtn.Show();
        if (AnimationElement)
        {
            AnimationElement.ShowElement(state);
        }
        else
        {

            AnimationElement = UI_IMAnimationParentElement.Create(bottomGroup, state);
            if (Singleton<GameCfg>.Instance.IsIphoneXDevice)
            {
                AnimationElement.rectTransform().DOLocalMoveY(68, 0.1f);
            }
            else
            {
                AnimationElement.rectTransform().DOLocalMoveY(0, 0.1f);
            }
        }
        AnimationElement.Show();
        bottomGroup.DOMoveY(UpPos.position.y, 0.1f);
    }

    public void OnVoiceClick()
    {
    }

    /// <summary>
    /// Dismiss handler, ignored while a preview element exists. With a player picker open, it
    /// slides the picker to world Y -100, then removes it and broadcasts ChangeUIPanel true. In
    /// that case BgBtn stays visible.
    /// </summary>
    public void OnBgBtnClick()
    {
        if (UIAdapter.Instance.UIRoot.GetComponentInChildren<UI_IMAnimationPreviewElement>() != null)
        {
            return;
        }


        if (this.GivePlayerListElement)
        {
            GivePlayerListElement.transform.DOMoveY(-100, 0.1f).onComplete = () =>
            {
                Destroy(GivePlayerListElement);
                GivePlayerListElement = null;
                MsgMgr.SendMessage(UIEventID.ChangeUIPanel, true);
            };

        }

        else
        {
            // With no player picker, it closes the animation panel, hides the overlay, resets both
            // mode sprites and lowers the bar to its resting position.
            if (AnimationElement != null)
            {
                AnimationElement.Hide();
            }
            BgBtn.Hide();
            SoloBtn.image.sprite = ResLoader.Load<Sprite>("UI/Page/UI_IMChatPanel/im_bottombar_btn_dangren_gary");
            DoubleBtn.image.sprite = ResLoader.Load<Sprite>("UI/Page/UI_IMChatPanel/im_bottombar_btn_shuangren_gary");
            bottomGroup.DOMoveY(AnimationStartPos.y, 0.1f).onComplete = () =>
            {

            };
        }
    }

    /// <summary>
    /// Puts the animation image at a fixed 100 units above its anchor, centred horizontally.
    /// </summary>
    public void ChangeAniPosition()
    {
        float height = 100;

        AnimationRmg.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, height);
    }

    /// <summary>
    /// A null sendData is replaced by an empty SendAction so its fields can be read below. Any open
    /// panel is closed first, then the overlay is shown again for the new step.
    /// </summary>
    public void ShowGivePlayerElement(ActionInfoVO curActData, SendAction sendData = null)
    {
        if (sendData == null)
        {
            sendData = new SendAction();
        }
        OnBgBtnClick();
        BgBtn.Show();
        List<UsersData> workMates = new List<UsersData>();
        // Only the listed games are handled. For any other game id, just the overlay appears.
        switch ((GameId)Singleton<BaseModel>.Instance.gameId)
        {

            case GameId.Jungle:
            case GameId.Gobang:
            case GameId.Billiard:
                {
                    // Interactive actions need a target, so a player picker opens and the input is
                    // hidden via ChangeUIPanel false. Other action types are sent at once as an
                    // Animation message.
                    if (curActData.actionType == (int)ActionType.Interactive)
                    {
                        // Candidate targets come from the player icons on the common playing
                        // panel.
                        List<UI_CommonIconElement> players = UIAdapter.GetUI<UI_CommonPlayingPanel>().mData.PlayersIconList;
                        for (int i = 0; i < players.Count; i++)
                        {
                            workMates.Add(players[i].CurPlayer);
                        }
                        GivePlayerListElement = UI_CommonGivePlayerListElement.Create(bottomGroup, curActData, workMates, sendData);
                        GivePlayerListElement.transform.DOMoveY(GivePlayerPos.position.y, 0.1f);
                        MsgMgr.SendMessage(UIEventID.ChangeUIPanel, false);
                    }
                    else
                    {
                        ActBodyData bodyData = new ActBodyData();
                        bodyData.SendUserID = Singleton<BaseModel>.Instance.userId;
                        bodyData.content = curActData.showName;
                        bodyData.ActId = curActData.id;
                        bodyData.ShowText = sendData.showText;
                        bodyData.TagId = sendData.tagId;
                        Instance.SendMsg(bodyData, MsgType.Animation, sendData);
                    }
                }
                break;

            case GameId.MineSweeping:
                {
                    if (curActData.actionType == (int)ActionType.Interactive)
                    {
                        UsersData hostUsersData = null;
                        // Candidates are copied from the player panel cache, skipping entries
                        // whose userId is 0 or below.
                        for (int i = 0; i < PlayerPanelControl._itemCaches.Count; i++)
                        {
                            UserData temp = PlayerPanelControl._itemCaches[i].userData.UserData;
                            if (temp.userId > 0)
                            {
                                hostUsersData = new UsersData();
                                hostUsersData.nickName = temp.nickName;
                                hostUsersData.userId = temp.userId;
                                hostUsersData.headUrl = temp.headUrl;
                                hostUsersData.gender = (int)temp.gender;
                                workMates.Add(hostUsersData);
                            }
                        }
                        GivePlayerListElement = UI_CommonGivePlayerListElement.Create(bottomGroup, curActData, workMates, sendData);
                        GivePlayerListElement.transform.DOMoveY(GivePlayerPos.position.y, 0.1f);
                        MsgMgr.SendMessage(UIEventID.ChangeUIPanel, false);
                    }
                    else
                    {
                        ActBodyData bodyData = new ActBodyData();
                        bodyData.SendUserID = Singleton<BaseModel>.Instance.userId;
                        bodyData.content = curActData.showName;
                        bodyData.ActId = curActData.id;
                        bodyData.ShowText = sendData.showText;
                        bodyData.TagId = sendData.tagId;
                        Instance.SendMsg(bodyData, MsgType.Animation, sendData);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Opens or closes the emoji panel by offsetting both groups by its height. With a height of
    /// 300, open puts the bar at y=300 and the emoji panel at 0, and close puts them at 0 and -300.
    /// </summary>
    private void ShowEmojiGroup(bool b)
    {
        Vector3 posBottom = bottomGroup.localPosition;
        Vector3 posEmoji = emojiGroup.localPosition;
        float height = emojiGroup.GetComponent<Image>().rectTransform.rect.height;
        if (b)
        {
            posBottom.y = height;
            posEmoji.y = 0;
        }
        else
        {
            posBottom.y = 0;
            posEmoji.y = -height;
        }
        bottomGroup.localPosition = posBottom;
        emojiGroup.localPosition = posEmoji;
        Debug.Log("reset bottom localPosition");
    }

    /// <summary>
    /// Creates one chat row and fills it. The row's replay callback plays the action for its sender
    /// and target, but only when no animation is already playing.
    /// </summary>
    public void ShowMsg(bool send, MsgType msgType, string name, TextBodyData msg, string ActionShowText = "")
    {
        GameObject _go = Instantiate(itemPrefab);
        _go.transform.SetParent(_scrollerContent, false);
        ChatItem chatItem = _go.GetComponent<ChatItem>();
        chatItem.playActionItemClickCallback = (bodyData) =>
        {
            if (IsAnimPlaying == false)
            {
                var ids = new List<long> { bodyData.SendUserID, bodyData.TargetUserID };
                DownLoadDataExtend.Play(ids, bodyData.ActId, string.Empty, (data, str) =>
                {
                    // On a download or play failure, it shows a tip and leaves IsAnimPlaying
                    // false, so the row can be clicked again.
                    if (!data.Success)
                    {
                        MessageBoxExtension.ShowTip("啊哦好像有点问题", 30, 1.5f);
                        return;
                    }
                    MsgMgr.SendMessage(UIEventID.PlayAnimation);
                    this.IsAnimPlaying = true;
                    AnimationRmg.Show();
                    // Casts the row's message to ActBodyData to copy its ShowText. Only
                    // animation-type rows are expected to reach this callback.
                    data.ActionShowText = ((ActBodyData)msg).ShowText;
                    ChatComponent mThis = this;
                    // The final predicate becomes true once this component is destroyed, through
                    // Unity's overloaded null check on destroyed objects.
                    MonoSingleton<PlayAnimationLogic>.Instance.PlayAnimation(data, Avatar.StageType.Game, AnimationRmg.transform, "", false, (list) => mThis == null, false, false);
                }
            );
            }
        };
        chatItem.UpdateMsg(msgType, name, msg);

        // Gift and animation rows are kept for the automatic click in Update.
        if (msgType == MsgType.Animation || msgType == MsgType.GIFT)
        {
            LastChatItem = _go.GetComponent<ChatItem>();
        }

        // Only locally sent messages clear the input, and only after the frame ends.
        if (send)
        {
            StartCoroutine(ClearTextMsg());
        }

        // A 0.2s tween to the current z acts only as a delay. After it, normalizedPosition zero
        // scrolls the list to the bottom so the new row is visible. The snap is skipped while the
        // user is dragging.
        if (_isDraging == false)
        {
            transform.DOLocalMoveZ(transform.localPosition.z, 0.2f).OnComplete(() =>
            {
                chat_scroller.GetComponent<ScrollRect>().normalizedPosition = Vector2.zero;
            });
        }
    }

    /// <summary>
    /// Clears both the Unity field and the native MobileInputField text, so the two stay in sync.
    /// </summary>
    private IEnumerator ClearTextMsg()
    {
        yield return new WaitForEndOfFrame();
        btn_txt.GetComponent<InputField>().text = "";
        InputText.Text = "";
    }

    /// <summary>
    /// Sends to the room controller only. Local display is done separately by ShowMsg.
    /// </summary>
    public void SendMsg(TextBodyData bodyData, MsgType msgType, SendAction sendData = null)
    {
        Singleton<ChatRoomCtrlImpl>.Instance.SendMsg(bodyData, msgType, sendData);
    }

    /// <summary>
    /// Reads btn_txt.text rather than the argument. Typed text widens the field to 560 and swaps
    /// the mode buttons for Send. Empty text restores width 506 and the mode buttons. The voice
    /// button is hidden in both cases.
    /// </summary>
    public void OnInputValueChange(string msg)
    {
        if (!btn_txt.text.IsNullOrEmpty())
        {
            btn_txt.GetComponent<RectTransform>().SetSizeWidth(560);
            SendBtn.gameObject.SetActive(true);
            SoloBtn.gameObject.SetActive(false);
            DoubleBtn.gameObject.SetActive(false);
            btn_voice.gameObject.SetActive(false);
        }
        else
        {
            SendBtn.gameObject.SetActive(false);
            SoloBtn.gameObject.SetActive(true);
            DoubleBtn.gameObject.SetActive(true);
            btn_voice.gameObject.SetActive(false);
            btn_txt.GetComponent<RectTransform>().SetSizeWidth(506);
        }
    }
    /// <summary>
    /// 发送聊天消息
    /// </summary>
    private void OnSendBtnClick()
    {
        // Empty text is ignored. Otherwise the text is sent, then echoed with send=true so the
        // input is cleared.
        if (!btn_txt.text.IsNullOrEmpty())
        {
            TextBodyData txtContent = new TextBodyData();
            txtContent.content = btn_txt.text;

            SendMsg(txtContent, MsgType.TEXT);
            ShowMsg(true, MsgType.TEXT, NickName(), txtContent, "");
        }
    }

    public string NickName()
    {
        // The default name is used until the user model is initialised.
        string nickName = "未知";
        if (Singleton<UserModelCtrl>.Instance.IsInitUser)
        {
            nickName = Singleton<BaseModel>.Instance.selfInfo.user.nickName;
        }
        return nickName;
    }

    /// <summary>
    /// Stores the role, but leaves the bar alone while text is being typed, so the Send layout is
    /// kept.
    /// </summary>
    public void UpdataRole(bool isObservers)
    {
        IsObservers = isObservers;
        if (!btn_txt.text.IsNullOrEmpty())
        {
            return;
        }
        btn_voice.GetComponent<Button>().gameObject.SetActive(false);
        btn_txt.GetComponent<RectTransform>().SetSizeWidth(506);

        // Observers get the mic forced off and disabled. Other users get both toggles switched on
        // and enabled.
        if (isObservers)
        {
            MicToggle.isOn = false;
            MicToggle.Disable();
        }
        else
        {
            if (btn_voice == null)
            {
                return;
            }
            // Setting isOn fires onValueChanged when the value changes, which enables local audio
            // and calls muteAllRemoteAudioStreams with true. The call at the end then turns local
            // audio back off.
            MicToggle.isOn = true;
            ReceiverToggle.isOn = true;
            MicToggle.Enable();
            ReceiverToggle.Enable();
        }
        UnityCallOtherPlatform.enableLocalAudio(false);
    }

    public void clearScrollerContent()
    {
        // Walks from the last child down so each index stays valid while objects are removed.
        for (int i = _scrollerContent.childCount - 1; i >= 0; i--)
        {
            Destroy(_scrollerContent.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Clears the playing flag, hides the image and points the avatar camera at the full chat
    /// render texture. It does nothing if no replay is running.
    /// </summary>
    public void ResetAnimationImg(EventMessage msg)

    {
        if (IsAnimPlaying)
        {
            IsAnimPlaying = false;
            AnimationRmg.Hide();
            Avatar.AvCharacterCompany.Instance.ChangeCameraRenderTexture(ResLoader.Load<RenderTexture>("RenderTexture/ChatRenderTextureFull"));
        }

    }
}
