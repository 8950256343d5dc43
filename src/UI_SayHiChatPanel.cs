/*
 * Shows the list of greeting ("say hi") chats held in FriendModel.SayHiChatList, one prefab row
 * per chat. The list is rebuilt from scratch on init, show, resume, on the list-update event, and
 * when an incoming message from another user is flagged as a greeting. Both event listeners are
 * added in InitUI and removed in OnDestroy with the same handlers. Leaving through the back button
 * clears FriendModel's unread greeting count first.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_SayHiChatPanelData : UIPanelData
{
}

/// <summary>
/// 打招呼聊天列表
/// </summary>
public class UI_SayHiChatPanel : UIPanel
{
    public const string NAME = "UI_SayHiChatPanel";
    [SerializeField] public ScrollRect sayHiScrollView; // 本页的scrollview
    [SerializeField] public RectTransform Content;  // Content

    private UI_SayHiChatPanelData mPrivateData = null;

    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_SayHiChatPanelData ?? new UI_SayHiChatPanelData();
        MsgMgr.AddListener(UIEventID.ImUpdateSayHiChatList, UpdateSayHiChat);
        MsgMgr.AddListener(UIEventID.IMNewMsgPushIn, OnNewMsgPushin);
        ReloadAllData();
    }
    
    private void OnNewMsgPushin(EventMessage arg)
    {
        Debug.Log("OnNewMsgPushin");
        // The first event parameter is expected to be a ChatData; a different type throws an
        // invalid cast exception.
        var msg = (ChatData)arg.Params[0];

        // Messages whose sender imId equals the local user's own imId are ignored, so only
        // incoming greetings trigger a rebuild.
        if (!msg.CurBaseInfo.imId.Equals(Singleton<BaseModel>.Instance.imId))
        {
            if (msg.IsSayHi)
            {
                ReloadAllData();
            }
        }
    }

    /// <summary>
    /// Destroys every existing row first, so after a rebuild the row count always equals
    /// SayHiChatList.Count; an empty list leaves the content empty.
    /// </summary>
    private void ReloadAllData()
    {
        Content.DestroyAllChild<RectTransform>();

        for (int i = 0; i < Singleton<FriendModel>.Instance.SayHiChatList.Count; i++)
        {
            // Each row is instantiated from the element prefab under Content and filled with the
            // chat at the same index.
            GameObject obj = ResLoader
                .LoadAndCreat("Prefab/UIPrefab/Element/UI_SayHiElement", Content, false);
            UI_SayHiElement element = obj.GetComponent<UI_SayHiElement>();
            element.UpdateChat(Singleton<FriendModel>.Instance.SayHiChatList[i]);
        }
    }

    public void OnShow()
    {
        ReloadAllData();
    }

    protected override void OnResume(IUIData uiData = null)
    {
        ReloadAllData();
    }

    protected override void RegisterUIEvent()
    {
    }

    protected override void OnBackBtnClick()
    {
        // Clears the unread count before navigating back so it is reset whenever the user leaves
        // this way.
        Singleton<FriendModel>.Instance.ClearSayHiUnreadChatNumber();
        base.OnBackBtnClick();
    }

    protected override void OnUpdate()
    {
    }
    
    /// <summary>
    /// Unregisters the same two handlers InitUI added, so events no longer reach a destroyed panel.
    /// </summary>
    private void OnDestroy()
    {
        MsgMgr.RemoveListener(UIEventID.IMNewMsgPushIn, OnNewMsgPushin);
        MsgMgr.RemoveListener(UIEventID.ImUpdateSayHiChatList, UpdateSayHiChat);
    }
    
    private void UpdateSayHiChat(EventMessage message)
    {
        ReloadAllData();
    }

    protected override void ClearUIComponents()
    {
        sayHiScrollView = null;
        Content = null;
    }

    public UI_SayHiChatPanelData mData
    {
        // Creates a default data object on first read when none was set.
        get { return mPrivateData ?? (mPrivateData = new UI_SayHiChatPanelData()); }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }
}
