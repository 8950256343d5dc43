/*
 * List row for one say-hi chat. UpdateChat is the entry point: it stores the chat and fetches the
 * other user asynchronously while _userInfo is still null. After the fetch it fills the title and
 * avatar, then sets subtitle, red dot and a one-second timer for the time text. The timer restarts
 * in OnEnable and UpdateChat and stops in OnDisable and OnDestroy. Deleting removes the chat from
 * FriendModel and broadcasts list events.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_SayHiElement : MonoBehaviour
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_SayHiElement";
    private ChatData _chatData;

    private UserVO _userInfo;

    [SerializeField] public Button deleteButton;
    [SerializeField] public Image container;
    [SerializeField] public Button button;
    [SerializeField] public Image avatarBg;
    [SerializeField] public Image avatar;
    [SerializeField] public Image redDot;
    [SerializeField] public Text title;
    [SerializeField] public Text subTitle;
    [SerializeField] public Text time;

    private void Init()
    {
    }

    // Use this for initialization
    private void Awake()
    {
        // Buttons are wired in Awake, so every instance gets its listeners even though Init is
        // empty.
        this.button.onClick.AddListener(new UnityAction(this.GoChatPanel));
        this.deleteButton.onClick.AddListener(new UnityAction(this.DeleteChat));
    }

    public static UI_SayHiElement Create()
    {
        UI_SayHiElement component = ResLoader.LoadAndCreat(UI_SayHiElement.PATH, false).GetComponent<UI_SayHiElement>();
        component.Init();
        return component;
    }

    private void OnDisable()
    {
        this.CancelInvoke("UpdateTime");
    }

    private void OnEnable()
    {
        this.CancelInvoke("UpdateTime");
        // Cancelling first keeps re-enabling from stacking a second repeating timer.
        this.InvokeRepeating("UpdateTime", 0.0f, 1f);
    }

    private void OnDestroy()
    {
        this.CancelInvoke("UpdateTime");
    }

    private void UpdateTime()
    {
        // The timer starts on enable, before UpdateChat may have supplied chat data.
        if (this._chatData == null)
            return;
        this.time.text = AppUtils.ParseDataTime(this._chatData.CurStartTime);
    }

    private void UpdateAvatar()
    {
        if (this._userInfo == null)
            return;
        this.avatarBg.color = Singleton<FriendModel>.Instance.GetChatListBgColor(this._userInfo.imId);
        // A known figure loads right away; otherwise the figure is fetched and _userInfo.figure
        // checked again in the callback.
        if (this._userInfo.figure != null)
            this.Load(this._userInfo.figure.headBodyImg, (Action<string>) (x =>
            {
                Sprite sprite = x.ToSprite();
                this.avatar.sprite = sprite;
            }), LRUCacheGCLevel.High);
        else
            Singleton<FriendModel>.Instance.FetchUserFigure(this._userInfo.id, false, (Action<int>) (code =>
            {
                if (code != 0)
                {
                    Debug.LogError((object) ("~~~~~~~~~~~~~~~~获取形象数据失败~~~~~~~~~~~~~~~~~~~~ ： " + this._userInfo.id));
                }
                else
                {
                    // The callback may arrive after _userInfo was cleared, so it is rechecked.
                    if (this._userInfo == null)
                        return;
                    if (this._userInfo.figure != null)
                    {
                        if (!string.IsNullOrEmpty(this._userInfo.figure.headBodyImg))
                        {
                            this.Load(this._userInfo.figure.headBodyImg, (Action<string>) (x =>
                            {
                                Sprite sprite = x.ToSprite();
                                this.avatar.sprite = sprite;
                            }), LRUCacheGCLevel.High);
                            return;
                        }
                    }
                    // Reached when the fetch succeeded but there is no figure or head image URL.
                    Debug.LogError((object) ("没有形象数据 ： " + this._userInfo.id));
                }
            }));
    }

    private void UpdateMsgCount()
    {
        int num = Singleton<IMCacheModel>.Instance.NewMsgNumber(this._chatData.CurBaseInfo.otherId);
        // The red dot shows only when there is at least one unread message from the other user.
        this.redDot.gameObject.SetActive(num > 0);
    }

    private void GoChatPanel()
    {
        UI_IMChatPanelData ChatDataNext = new UI_IMChatPanelData();
        ChatDataNext.UserInfo = this._userInfo;
        UIAdapter.JumpToPage("UI_IMChatPanel", true, ChatDataNext);
    }

    private void DeleteChat()
    {
        Singleton<FriendModel>.Instance.RemoveSayHiChat(this._chatData);
        // The list update always goes out. The remove event with otherId is sent only when this
        // deletion emptied SayHiChatList.
        MsgMgr.SendMessage(UIEventID.ImUpdateSayHiChatList, Array.Empty<object>());
        if (Singleton<FriendModel>.Instance.SayHiChatList.Count > 0)
            return;
        MsgMgr.SendMessage(UIEventID.ImRemoveSayHiChat, new object[1]
        {
            (object) this._chatData.CurBaseInfo.otherId
        });
    }

    public void UpdateChat(ChatData chatData)
    {
        this._chatData = chatData;
        // User info is fetched only while still null, so once set it is kept for later UpdateChat
        // calls.
        if (this._userInfo == null)
            Singleton<FriendModel>.Instance.AsynFetchUserInfo(chatData.CurBaseInfo.otherId, (Action<UserVO>) (user =>
            {
                if (user == null)
                    return;
                this._userInfo = user;
                this.UpdateUserInfo();
            }));
        else
            this.UpdateUserInfo();
        this.subTitle.text = chatData.SubTitle(null);
        // The timer restarts so the time text refreshes immediately for the new chat.
        this.CancelInvoke("UpdateTime");
        this.InvokeRepeating("UpdateTime", 0.0f, 1f);
        this.UpdateMsgCount();
    }

    private void UpdateUserInfo()
    {
        this.title.text = this._userInfo.nickName;
        this.UpdateAvatar();
    }
}
