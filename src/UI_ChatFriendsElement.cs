/*
 * Drives a two-tab messaging panel: a chat list built from the session model and an alphabetically
 * grouped friend list built from FriendModel, both drawn by InfinityScrollView instances for which
 * this component is the data source. Instances must come from Create, because Init allocates the
 * lists, attaches the scroller handles and subscribes to MsgMgr events; OnDestroy removes those
 * same subscriptions. Incoming events (new messages, friend changes, removals, network state) edit
 * ChatDataList or friendUserList in place, then reload the matching scroller. Red "Sign" dots on
 * the toggles and buttons mirror FriendModel flags, and a letter bar beside the friend list
 * follows the scroll position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Norrovel.InfinityScrollView;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.EventSystems;
using XLua;
/// <summary>
/// $UI_ChatFriendsElement
/// </summary>
[Hotfix]
public class UI_ChatFriendsElement : MonoBehaviour,IInfinityScrollerHandle
{
    [SerializeField]
    public Button NewFriends;
    [SerializeField]
    public Button RecommendFriends;
    [SerializeField]
    public Button PhoneFriends;
    [SerializeField]
    public Button AddFriend;
    [SerializeField]
    public Button PhoneBtn;
    [SerializeField]
    public CanvasGroup CharTip;
    [SerializeField]
    public Image FriendsPanel;
    [SerializeField]
    public Image CharPanel;
    [SerializeField]
    public Image CharLabel;
    [SerializeField]
    public RectTransform InterestPanel_Chat;
    [SerializeField]
    public RectTransform ChatListEmpty;
    [SerializeField]
    public RectTransform ChatList;
    [SerializeField]
    public RectTransform FriendListPanel;
    [SerializeField]
    public RectTransform InterestContent_Chat;
    [SerializeField]
    public RectTransform InterestContent_FriendList;
    [SerializeField]
    public RectTransform InterestPanel;
    [SerializeField]
    public ScrollRect ChatPanel;
    [SerializeField]
    public Text CharLabelText;
    [SerializeField]
    public Toggle FriendsToggle;
    [SerializeField]
    public Toggle ChatToggle;
    [SerializeField]
    public Text FriendsToggleText;
    [SerializeField]
    public Text ChatToggleText;
    [SerializeField]
    public RectTransform ChatNonNet;
    [SerializeField]
    public Button ChatNonNetButton;
 
    /// <summary>
    /// Prefab for the letter header rows in the friend list; its RectTransform height is the height
    /// given for every header row.
    /// </summary>
    public InfinityScrollCellView CharPrefab;
    public InfinityScrollCellView friendItemPrefab;
    public InfinityScrollView friendListScroller;
    /// <summary>
    /// Flat row list for the friend scroller: each group contributes one header entry (data null,
    /// only the initial set) followed by its members, so row indexes mix headers and friends.
    /// </summary>
    private List<PhoneUserData> friendUserList;
 
    public InfinityScrollCellView ChatItemPrefab;
    public InfinityScrollView chatLisScroller;
    /// <summary>
    /// Rows shown by the chat scroller; at most one say-hi entry is kept in it, always at index 0,
    /// standing for all of FriendModel.SayHiChatList.
    /// </summary>
    private List<ChatData> ChatDataList;
 
    private FriendModel friendModel;
    private GameObject NewFriendsSign;
    private GameObject RecommendFriendsSign;
    private GameObject PhoneFriendsSign;
    private GameObject FriendsSign;
    private GameObject ChatSign;
    /// <summary>
    /// Letter-bar elements keyed by group initial, with '[' stored under '#'; RefreshCharBar
    /// applies the same mapping when it looks up a row's letter.
    /// </summary>
    private Dictionary<char, UI_NavigateCharElement> charNavigateDic;
    /// <summary>
    /// Letter-bar element highlighted now; RefreshCharBar clears it before choosing a new one, so
    /// only one is selected at a time.
    /// </summary>
    private UI_NavigateCharElement currentChar;
    private UI_IMFrameworkPanel imFW;
    /// <summary>
    /// Resources path of the prefab that Create instantiates.
    /// </summary>
    private static string PATH = "Prefab/UIPrefab/Element/UI_ChatFriendsElement";
    void Init(UI_IMFrameworkPanel _imFW)
    {
        // The lists and dictionary are allocated before the scroller handles are set and before
        // UpdateFriendList runs, because that method reloads the friend scroller, which calls back
        // into GetNumberOfCells and GetCellView on these lists.
        imFW = _imFW;
        ChatDataList = new List<ChatData> ();
        charNavigateDic = new Dictionary<char, UI_NavigateCharElement>();
        friendUserList = new List<PhoneUserData>();
        friendListScroller.handle = this;
        friendListScroller.scrollerScrolled += OnSrollValueChanged;
        chatLisScroller.handle = this;
        MsgMgr.AddListener(UIEventID.IMNewMsgPushIn,OnNewMsgPushin);

        friendModel = Singleton<FriendModel>.Instance;
        MsgMgr.AddListener(UIEventID.FriendDataChanged, UpdateFriendList);
        MsgMgr.AddListener(UIEventID.ImRemoveOneChat, RemoveOneChat);
        MsgMgr.AddListener(UIEventID.ImRemoveSayHiChat, RemoveOneChat);
        MsgMgr.AddListener(UIEventID.ImRemoveImportantNoticeChat, RemoveImportNoticeChat);
        MsgMgr.AddListener(UIEventID.ImReceiveImportantNotice, OnReceiveImportantNotice);
        MsgMgr.AddListener(UIEventID.NetDisconnect, NetDisconnect);
        MsgMgr.AddListener(UIEventID.NetConnect, NetConnect);
        MsgMgr.AddListener(UIEventID.NewFriendMsg, UpdFriendSign);
        MsgMgr.AddListener(UIEventID.IMChange, IMChange);
        ChatToggle.onValueChanged.AddListener(OnToggleValueChanged);
        FriendsToggle.onValueChanged.AddListener(OnToggleValueChanged);
        NewFriends.onClick.AddListener(NewFriendsClick);
        RecommendFriends.onClick.AddListener(RecommendFriendsClick);
        PhoneFriends.onClick.AddListener(PhoneFriendsClick);
        AddFriend.onClick.AddListener(AddFriendClick);
        PhoneBtn.onClick.AddListener(PhoneFriendsClick);
        ChatNonNetButton.onClick.AddListener(ChatNonNetClick);
        // Each red dot is looked up as a child named "Sign"; if one is missing, Find returns null
        // and the .gameObject access throws, so Init stops with later setup undone.
        NewFriendsSign = NewFriends.transform.Find("Sign").gameObject;
        RecommendFriendsSign = RecommendFriends.transform.Find("Sign").gameObject;
        PhoneFriendsSign = PhoneFriends.transform.Find("Sign").gameObject;
        FriendsSign = FriendsToggle.transform.Find("Sign").gameObject;
        ChatSign = ChatToggle.transform.Find("Sign").gameObject;
        NewFriendsSign.SetActive(false);
        RecommendFriendsSign.SetActive(false);
        PhoneFriendsSign.SetActive(false);
        FriendsSign.SetActive(false);
        ChatSign.SetActive(false);
        // The friends dot is set from the model only while the friends tab is hidden, but
        // UpdFriendSign(null) at the end of Init sets it again from the same flag either way.
        if (!FriendsToggle.isOn)
        {
            FriendsSign.SetActive(Singleton<FriendModel>.Instance.NewFriendSign);
        }

        CharPanel.gameObject.SetActive(false);
        UpdateFriendList();
        InterestListPanel();
        // The offline banner starts visible whenever Util.NewAvailable is false; after that,
        // NetDisconnect and NetConnect toggle it.
        ChatNonNet.gameObject.SetActive(!Util.NewAvailable);
        UpdFriendSign(null);

    }

    private void IMChange(EventMessage message)
    {
        // Marks the chat tab's dot only while that tab is hidden, and only for messages received
        // from others (IsSendMsg false); empty params or a non-ChatData payload are ignored.
        if (ChatToggle != null && !ChatToggle.isOn)
        {
            if (message.Params == null || message.Params.Length ==0)
            {
                return;
            }
            ChatData data =message.Params[0] as ChatData;
            if ( data!=null && !data.IsSendMsg)
            {
               ChatSign.SetActive(true);
            }
        }
    }


    private void UpdFriendSign(EventMessage message)
    {
        // The message argument is unused, which is why Init can pass null; both the tab dot and
        // the New Friends dot follow one model flag.
        bool isShow= friendModel.NewFriendSign;
        FriendsSign.SetActive(isShow);
        NewFriendsSign.SetActive(isShow);
    }

    void OnSrollValueChanged(InfinityScrollView isv, Vector2 v2, float f)
    {
        RefreshCharBar();
    }

    void UpdateFriendList(EventMessage arg=null)
    {
        // Rebuilds the letter bar and the flattened rows from scratch. Example: FriendListDic
        // {A:[u1,u2], B:[u3]} yields rows [A, u1, u2, B, u3], indexes 0 to 4, with letter elements
        // A and B. After the '[' to '#' mapping, keys must be distinct, because Dictionary.Add
        // throws on a duplicate.
        charNavigateDic.Clear();
        CharPanel.transform.DestroyAllChild();
        var isShowFriendList = friendModel.IsShowFriendList;
        InterestPanel.gameObject.SetActive(!isShowFriendList && friendModel.interestList.Count > 0);
        FriendListPanel.gameObject.SetActive(isShowFriendList);
        friendUserList.Clear();
        foreach (var keyValue in friendModel.FriendListDic)
        {
            friendUserList.Add(new PhoneUserData(keyValue.Key));
            foreach (var v in keyValue.Value)
            {
                friendUserList.Add(new PhoneUserData(v));
            }
            var charLabel = UI_NavigateCharElement.Create(keyValue.Key,CharClick);
            charLabel.transform.SetParent(CharPanel.transform,false);
            charNavigateDic.Add(keyValue.Key=='['?'#':keyValue.Key,charLabel);
            
        }
        // The scroller is reloaded before RefreshCharBar, which reads StartCellDataIndex and
        // indexes friendUserList with it.
        friendListScroller.ReloadData();
        RefreshCharBar();
        var isShowCharBar = friendModel.isShowCharBar;
        CharPanel.gameObject.SetActive(isShowCharBar);
        UpdateInterestBtnState();
        if (!isShowFriendList)
        {
            AppUtils.RefreshLayout(this,InterestPanel.rectTransform(), 0.02f);
        }
    }
    
    private void RemoveOneChat(EventMessage message)
    {
        // Serves both ImRemoveOneChat and ImRemoveSayHiChat; First() throws if Params is empty,
        // and the cast throws if the first param is not a string.
        string imId = (string)message.Params.First();
        if (imId != null)
        {
            RemoveOneChatWindow(imId);
        }
    }

    private void RemoveImportNoticeChat(EventMessage message)
    {
        // Removes only the first ImportantNotice row, then refreshes the phone button, the
        // empty/list visibility and the scroller, the same steps as RemoveOneChatWindow.
        for (int i = 0; i < this.ChatDataList.Count; i++)
        {
            if (ChatDataList[i].CurType == ChatType.ImportantNotice)
            {
                ChatDataList.RemoveAt(i);
                break;
            }
        }
        PhoneBtn.gameObject.SetActive(friendModel.isShowChatPhone);
        ChatListEmpty.gameObject.SetActive(ChatDataList.Count == 0);
        ChatList.gameObject.SetActive(ChatDataList.Count != 0);
        chatLisScroller.ReloadData();
    }

    private void OnReceiveImportantNotice(EventMessage message)
    {
        // Important notices are not merged in place; the whole chat list is rebuilt from the
        // session model.
        ReloadChatList();
    }

    private void NetDisconnect(EventMessage message)
    {
        // ChatNonNet is checked before use because these handlers can run while the object is
        // being torn down.
        if (ChatNonNet == null)
        {
            return;
        }
        ChatNonNet.gameObject.SetActive(true);
    }

    private void NetConnect(EventMessage message)
    {
        if (ChatNonNet == null)
        {
            return;
        }
        ChatNonNet.gameObject.SetActive(false);
    }

    private void NewFriendsClick()
    {
        UIAdapter.JumpToPage("UI_NewFriendPanel");
    }

    private void RecommendFriendsClick()
    {
        UIAdapter.JumpToPage("UI_RecommendFriendsPanel",true,
           new UI_RecommendFriendsPanelData(){isRequest = true});
    }

    public void OnShow()
    {
        // Redraws visible chat rows with the current ChatDataList without rebuilding it, then
        // clears the chat dot if the chat tab is the active one.
        chatLisScroller.ReloadData();
        UpdateInterestBtnState();
        if (ChatToggle.isOn)
        {
            ChatSign.SetActive(false);
        }
      
    }

    private void PhoneFriendsClick()
    {
        // Starts the contacts request; WaitForData is the callback that moves on once contacts are
        // available.
        MonoSingleton<APPInit>.Instance.RequestContactsData(WaitForData);
    }

    private void ChatNonNetClick()
    {
        UIAdapter.JumpToPage("UI_NonNetPanel");
    }

    public void WaitForData()
    {
        // Result code 0 opens the phone book page and any other code shows a failure tip; the
        // waiting indicator is hidden on both paths.
        friendModel.PhoneBookUsers((x =>
        {
            if (x == 0)
            {
                UIAdapter.JumpToPage("UI_PhoneBookPanel");
            }
            else
            {
                MessageBoxExtension.ShowTip("数据获取失败", 30, 1.5f);
            }
            MessageBoxExtension.HideWaiting(this);
        }));
    }
    private void AddFriendClick()
    {
        UIAdapter.JumpToPage("UI_SearchUserPanel");
    }

    
    
    public static UI_ChatFriendsElement Create(UI_IMFrameworkPanel _imFW)
    {
        // Instantiates the prefab and runs Init at once; a prefab without this component makes
        // GetComponent return null and Init throw.
        UI_ChatFriendsElement element =
            ResLoader.LoadAndCreat(UI_ChatFriendsElement.PATH, false).GetComponent<UI_ChatFriendsElement>();
        element.Init(_imFW);
        return element;
    }
    void OnToggleValueChanged(bool b)
    {
        // The bool argument is ignored and the state is read from ChatToggle, so the same handler
        // serves both toggles and may run twice for one switch. The active tab's label gets alpha
        // 0.8 and the other 0.4, and the chosen page is written back to the framework panel's page
        // data as defaultPage.
        if (ChatToggle.isOn)
        {
            ChatToggleText.color = new Color(0, 0, 0,0.8f);
            FriendsToggleText.color = new Color(0, 0, 0, 0.4f);
            if (imFW != null)
            {
                ((imFW.PageData(false) as UI_IMFrameworkPanelData)).defaultPage = UI_IMFrameworkPanelData.IM_FW_Page.Chat;
            }
            ChatSign.SetActive(false);
            ChatPanel.gameObject.SetActive(true);
            FriendsPanel.gameObject.SetActive(false);
        }
        else
        {
            ChatToggleText.color = new Color(0, 0, 0, 0.4f);
            FriendsToggleText.color = new Color(0, 0, 0, 0.8f);
            if (imFW != null)
            {
                ((imFW.PageData(false) as UI_IMFrameworkPanelData)).defaultPage = UI_IMFrameworkPanelData.IM_FW_Page.FriendList;
            }
            ChatPanel.gameObject.SetActive(false);
            FriendsPanel.gameObject.SetActive(true);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// idx 1 selects chat and 2 selects friends; -1 also selects chat. Any other value, such as 0,
    /// sets both toggles off, so OnToggleValueChanged finds ChatToggle off and shows the friends
    /// panel.
    /// </summary>
    public void Show(int idx=1)
    {
        gameObject.SetActive(true);
        if (idx != -1)
        {
            ChatToggle.isOn = idx == 1;
            FriendsToggle.isOn = idx == 2;
            // Called explicitly because a Unity Toggle does not raise onValueChanged when isOn is
            // set to the value it already has, so colors and panels would otherwise stay stale.
            OnToggleValueChanged(true);
        }
        else
        {
            ChatToggle.isOn = true;
            FriendsToggle.isOn = false;
            OnToggleValueChanged(true);
        }
        ReloadChatList();
    }

    void ReloadChatList()
    {
        var allChats = Singleton<SessionMessageModel>.Instance.GetSessionListByAccount(true);
        // Visibility is chosen from the raw session count before filtering; ChatDataList itself is
        // filled a frame later by RefreshPageData.
        ChatListEmpty.gameObject.SetActive(allChats.Count == 0);
        ChatList.gameObject.SetActive(allChats.Count != 0);
        StartCoroutine(RefreshPageData(allChats));
    }

    IEnumerator RefreshPageData(List<ChatData> allChats)
    {
        // Each yield waits one frame, spreading the rebuild, the interest button refresh and the
        // friend panel refresh over three frames.
        yield return null;
        
        ChatDataList.Clear();
        // The model's say-hi list is emptied first, since UpdateChatDataList adds to it again from
        // the full session list.
        friendModel.SayHiChatList.Clear();
        UpdateChatDataList(allChats);
        chatLisScroller.ReloadData();
        yield return null;

        if (friendModel.isShowChatInterest)
        {
            foreach (var ele in InterestContent_Chat.GetComponentsInChildren<UI_InterestElement>())
            {
                ele.UpdDateBtnText();
            }
        }
        yield return null;

        var isShowFriendList = friendModel.IsShowFriendList;
        NewFriendsSign.SetActive(friendModel.NewFriendSign);
        FriendListPanel.gameObject.SetActive(isShowFriendList);
        PhoneBtn.gameObject.SetActive(friendModel.isShowChatPhone);
        InterestContent_Chat.parent.gameObject.SetActive(friendModel.isShowChatInterest);
        InterestPanel.gameObject.SetActive(!isShowFriendList && friendModel.interestList.Count > 0);
        if (!isShowFriendList)
        {
            foreach (var ele in InterestContent_FriendList.GetComponentsInChildren<UI_InterestElement>())
            {
                ele.UpdDateBtnText();
            }
  
        }
         else 
         {
             friendListScroller.ReloadData();
         }
        if (!isShowFriendList)
        {
            AppUtils.RefreshLayout(this, InterestPanel.rectTransform(), 0.02f);
        }

    }

    void InterestListPanel()
    {
        // Each pass hands child 0 back to the pool, so the loop ends only because
        // ReturnObjectToPool takes the object out of this parent; the pool is then reused for a
        // fresh element per interest entry.
        while (InterestContent_FriendList.childCount > 0)
        {
            MonoSingleton<SimpleObjectPool>.Instance.ReturnObjectToPool(InterestContent_FriendList.GetChild(0).gameObject);
        }

        foreach (var i in friendModel.interestList)
        {
            UI_InterestElement ele = MonoSingleton<SimpleObjectPool>.Instance.GetObjectFromPool<UI_InterestElement>(PoolNames.InterestListItem);
            ele.Init(i);
            ele.transform.SetParent(InterestContent_FriendList, false);
            ele.LocalScale(Vector3.one);
        }
        AppUtils.RefreshLayout(this, InterestContent_FriendList, 0.02f);
        // 刷新聊天界面
        while (InterestContent_Chat.childCount > 0)
        {
            MonoSingleton<SimpleObjectPool>.Instance.ReturnObjectToPool(InterestContent_Chat.GetChild(0).gameObject);
        }

        foreach (var i in friendModel.interestList)
        {
            UI_InterestElement ele = MonoSingleton<SimpleObjectPool>.Instance.GetObjectFromPool<UI_InterestElement>(PoolNames.InterestListItem);
            ele.Init(i);
            ele.transform.SetParent(InterestContent_Chat, false);
            ele.LocalScale(Vector3.one);
        }
        AppUtils.RefreshLayout(this, InterestContent_Chat, 0.02f);
    }

    private void UpdateChatDataList(List<ChatData> allChats)
    {
        int chatCount = allChats.Count;
        // A say-hi chat goes to the model list only if it is not an important notice and not from
        // the user's own imId; all others stay in source order. Example: [Notice, HiA, Normal,
        // HiB] gives ChatDataList [one say-hi entry, Notice, Normal], the entry being
        // SayHiChatList.First().
        if (chatCount <= 0)
        {
            return;
        }
        for (int i = 0; i < chatCount; i++)
        {
            ChatData data = allChats[i];
            if (data.CurType != ChatType.ImportantNotice && !data.CurBaseInfo.imId.Equals(Singleton<BaseModel>.Instance.imId) && data.IsSayHi)
            {
                friendModel.AddSayHiChat(data);
            }
            else
            {
                ChatDataList.Add(data);
            }
        }
        if (friendModel.SayHiChatList.Count > 0)
        {
            ChatData data = friendModel.SayHiChatList.First();
            ChatDataList.Insert(0, data);
        }
        // Sent after every non-empty rebuild so unread-count listeners recount from the new lists.
        MsgMgr.SendMessage(UIEventID.ImUpdateUnreadMessageNumber);
    }
    
    
    private void CreateOrUpdChatWindow(ChatData cData)
    {
        // Exits without changes when the chat, its base info, or the signed-in user record is
        // missing.
        if (cData == null || cData.CurBaseInfo == null || Singleton<BaseModel>.Instance.selfInfo.user == null)
        {
            return;
        }

        // A new say-hi message replaces the single say-hi row and moves it to the top, resets the
        // say-hi unread count, and notifies both the say-hi list and the unread counters.
        if (!cData.CurBaseInfo.imId.Equals(Singleton<BaseModel>.Instance.imId) && cData.IsSayHi)
        {
            friendModel.AddSayHiChat(cData);
            friendModel.ResetSayHiUnreadChatNumber();
            for (int i = 0; i < this.ChatDataList.Count; i++)
            {
                if (ChatDataList[i].IsSayHi)
                {
                    ChatDataList.RemoveAt(i);
                    break;
                }
            }

            ChatDataList.Insert(0, cData);
            MsgMgr.SendMessage(UIEventID.ImUpdateSayHiChatList);
            MsgMgr.SendMessage(UIEventID.ImUpdateUnreadMessageNumber);
            return;
        }
        string imId = cData.CurBaseInfo.otherId;
        // Other chats move to the top: any row with the same otherId is removed first, so each
        // conversation has one row, the newest at index 0.
        for (int i = 0; i < this.ChatDataList.Count; i++)
        {
            if (ChatDataList[i].CurBaseInfo != null && ChatDataList[i].CurBaseInfo.otherId == imId)
            {
                ChatDataList.RemoveAt(i);
                break;
            }
        }
        ChatDataList.Insert(0, cData);
        MsgMgr.SendMessage(UIEventID.ImUpdateUnreadMessageNumber);
    }

    private void RemoveOneChatWindow(string imId)
    {
        // Only the first row with this otherId is removed, and the model's RemoveChat is called
        // only if such a row existed.
        for (int i = 0; i < this.ChatDataList.Count; i++)
        {
            if (ChatDataList[i].CurBaseInfo != null && ChatDataList[i].CurBaseInfo.otherId == imId)
            {
                ChatDataList.RemoveAt(i);
                friendModel.RemoveChat(imId);
                break;
            }
        }
        PhoneBtn.gameObject.SetActive(friendModel.isShowChatPhone);
        ChatListEmpty.gameObject.SetActive(ChatDataList.Count == 0);
        ChatList.gameObject.SetActive(ChatDataList.Count != 0);
        chatLisScroller.ReloadData();
    }
    
    private void OnNewMsgPushin(EventMessage arg)
    {
        Debug.Log("OnNewMsgPushin");
        // The cast throws if the first param is not a ChatData; a null param is allowed and is
        // dropped by CreateOrUpdChatWindow's guard.
        ChatData chat = (ChatData)arg.Params[0];
        CreateOrUpdChatWindow(chat);
        PhoneBtn.gameObject.SetActive(friendModel.isShowChatPhone);
        ChatListEmpty.gameObject.SetActive(ChatDataList.Count == 0);
        ChatList.gameObject.SetActive(ChatDataList.Count != 0);
        chatLisScroller.ReloadData();
    }

    public void UpdateMsgCount(string imid)
    {
        // imid is unused; every visible chat row is redrawn.
        chatLisScroller.ReloadData();
    }

    private void RefreshCharBar()
    {
        // Highlights the letter of the group at the top visible row. Start index 0 hides the
        // floating label. For rows [A, u1, u2, B, u3] with start 3, the header B is read directly;
        // with start 4, u3's own initial is used, where '[' becomes '#'.
        if (friendModel.isShowCharBar)
        {
            if (currentChar != null)
            {
                currentChar.Selected = false;
            }

            int start = friendListScroller.StartCellDataIndex;            
            if (start == 0)
            {
                CharLabel.gameObject.SetActive(false);
                return;
            }
            char idx = friendUserList[start].data == null ? friendUserList[start].initial : (friendUserList[start].data.initial == '[' ? '#' : friendUserList[start].data.initial);
            if (charNavigateDic.ContainsKey(idx))
            {
                CharLabel.gameObject.SetActive(true);
                CharLabelText.text = idx.ToString();
                currentChar = charNavigateDic[idx];
                currentChar.Selected = true;
            }
            else
            {
                CharLabel.gameObject.SetActive(false);
            }

            return;
        }            
     
        CharLabel.gameObject.SetActive(false);

    }

    public void CharClick(UI_NavigateCharElement ele)
    {
        {
            // The tip is reset to transparent, placed 70 units left of the clicked letter in that
            // letter's space, faded in over 0.2 s, then faded out over 0.2 s after a 0.2 s delay.
            CharTip.alpha = 0;
            var p = ele.transform.TransformPoint(new Vector3(-70, 0, 0));
            CharTip.transform.position = p;
            CharTip.GetComponentInChildren<Text>().text = ele.Label;
            CharTip.DOFade(1, 0.2f).SetEase(Ease.Linear).OnComplete(() => { CharTip.DOFade(0, 0.2f).SetEase(Ease.Linear).SetDelay(0.2f); });

        }
        // GetDataIndex returns 0 when no header matches, so an unknown letter scrolls to the top.
        friendListScroller.JumpToDataIndex(GetDataIndex(ele.Label));
        // Invoke calls RefreshCharBar by name 0.02 s later, after the jump, so renaming that
        // method would make the call fail quietly.
        Invoke("RefreshCharBar", 0.02f);
    }

    int GetDataIndex(string str)
    {
        for (int i = 0 ; i < friendUserList.Count; i++)
        {
            PhoneUserData user = friendUserList[i];
            // Only header rows are matched; char.Parse throws unless the label is exactly one
            // character.
            if (user.data == null && user.initial == char.Parse(str))
            {
                return i ;
            }
        }
        return 0;
    }

    public void UpdateInterestBtnState()
    {
        // Asks every interest element under both the friend-list and chat containers to update its
        // button text.
        foreach (var ele in InterestContent_FriendList.GetComponentsInChildren<UI_InterestElement>())
        {
            ele.UpdDateBtnText();
        }
        foreach (var ele in InterestContent_Chat.GetComponentsInChildren<UI_InterestElement>())
        {
            ele.UpdDateBtnText();
        }
    }

    private void OnDestroy()
    {
        // Undoes every subscription made in Init; the button and toggle listeners belong to child
        // objects that are destroyed with this one.
        friendListScroller.scrollerScrolled -= OnSrollValueChanged;
        MsgMgr.RemoveListener(UIEventID.IMNewMsgPushIn, OnNewMsgPushin);
        MsgMgr.RemoveListener(UIEventID.FriendDataChanged, UpdateFriendList);
        MsgMgr.RemoveListener(UIEventID.ImRemoveOneChat, RemoveOneChat);
        MsgMgr.RemoveListener(UIEventID.ImRemoveSayHiChat, RemoveOneChat);
        MsgMgr.RemoveListener(UIEventID.ImRemoveImportantNoticeChat, RemoveImportNoticeChat);
        MsgMgr.RemoveListener(UIEventID.ImReceiveImportantNotice, OnReceiveImportantNotice);
        MsgMgr.RemoveListener(UIEventID.NetDisconnect, NetDisconnect);
        MsgMgr.RemoveListener(UIEventID.NetConnect, NetConnect);
        MsgMgr.RemoveListener(UIEventID.NewFriendMsg, UpdFriendSign);
        MsgMgr.RemoveListener(UIEventID.IMChange, IMChange);
    }
    
    
    
    public int GetNumberOfCells(InfinityScrollView scroller)
    {
        // Both scrollers share this handle, so each callback branches on which scroller asked; an
        // unknown scroller gets zero rows.
        if (scroller == friendListScroller)
        {
            return friendUserList.Count;
        }
        
        if (scroller == chatLisScroller)
        {
            return ChatDataList.Count;
        }
      
        return 0;
    }

    public float GetCellViewSize(InfinityScrollView scroller, int dataIndex)
    {
        if (scroller == friendListScroller)
        {
            // Header rows take the letter prefab's height and friend rows the item prefab's
            // height; an out-of-range index gets 0, while all chat rows share one height.
            if (dataIndex < friendUserList.Count)
            {
                if (friendUserList[dataIndex].data == null)
                    return (CharPrefab.transform as RectTransform).rect.height;
                else
                    return (friendItemPrefab.transform as RectTransform).rect.height;
            }
        }
        else if (scroller == chatLisScroller)
        {
            return (ChatItemPrefab.transform as RectTransform).rect.height;
        }
      

        return 0;
    } 
    
    public InfinityScrollCellView GetCellView(InfinityScrollView scroller, int dataIndex)
    {
        if (scroller == friendListScroller)
        {
            if (dataIndex < friendUserList.Count)
            {
                // The cell view is cast with as, so a prefab whose component is not
                // FriendsCharLabel or FriendsItem yields null and SetData throws.
                if (friendUserList[dataIndex].data == null)
                {
                    FriendsCharLabel ele = scroller.GetCellView(CharPrefab) as FriendsCharLabel;
                    ele.SetData(friendUserList[dataIndex]);
                    return ele;
                }
                else
                {
                    FriendsItem ele = scroller.GetCellView(friendItemPrefab) as FriendsItem;
                    ele.SetData(friendUserList[dataIndex]);
                    return ele;
                }    
                
            }
            
        }
        else if(scroller== chatLisScroller)
        {
            UI_ChatListElement ele = scroller.GetCellView(ChatItemPrefab) as UI_ChatListElement;
            // Chat rows receive their index and the total count along with the data.
            ele.Reload(ChatDataList[dataIndex], dataIndex,ChatDataList.Count);
            return ele;
        }

        return null;
    }
}
