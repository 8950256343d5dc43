/*
 * Shows the friends the account already has chat sessions with, as a scrolling list, so that one
 * can be picked as the other party of a send dialog. InitScrollList turns each session's other
 * user into a row, using cached user data where present and fetching the rest asynchronously. The
 * scroller reads row counts, heights and views back through the IInfinityScrollerHandle methods.
 * The search button opens the search panel, and the create button opens the friend picker with
 * isChatPanelIn false; both pass on mData.UserInfo. Confirming the dialog returns one page back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf.Collections;
using Norrovel.InfinityScrollView;

public class UI_ChooseChatPanel : UIPanel, IInfinityScrollerHandle
{
    public const string NAME = "UI_ChooseChatPanel";
     [SerializeField] 
    public   Button SearchInputBtn;
    public InfinityScrollView friendListScroller;
    public FriendItemFang friendItemPrefab;
     [SerializeField] 
    public   Button CreateChatSession;
    private FriendModel friendModel;
    private List<PhoneUserData> friendUserList;
    /// <summary>
    /// Incremented on every rebuild; fetch callbacks compare their captured value with it, so a
    /// callback that arrives after a later rebuild leaves the new list alone.
    /// </summary>
    private int listVersion;
     
    private UI_ChooseChatPanelData mPrivateData = null;
 /// <summary>
 /// The getter creates empty data on first read, so it never returns null; the setter also stores
 /// the value in mUIData, so the base class holds the same object.
 /// </summary>
 public UI_ChooseChatPanelData mData
    {
        get
        {
            return mPrivateData ?? (mPrivateData = new UI_ChooseChatPanelData());
        }
        set
        {
            this.mUIData = value;
            mPrivateData = value;
        }
    }
     

     /// <summary>
     /// The handle is set before InitScrollList so that ReloadData asks this panel for cells, and
     /// both buttons are wired once here rather than on resume.
     /// </summary>
     protected override void InitUI(IUIData uiData = null)
    {
        friendModel = Singleton<FriendModel>.Instance;
        friendUserList = new List<PhoneUserData>();
        friendListScroller.handle = this;
        mData = uiData as UI_ChooseChatPanelData ?? new UI_ChooseChatPanelData();
        SearchInputBtn.onClick.AddListener(OnSearchInputBtnClick);
        CreateChatSession.onClick.AddListener(CreateNewChat);
        InitScrollList();
    }
    protected override void OnResume(IUIData uiData = null)
    {
        
        // Data of another type, or null, keeps the previous mData, so resuming without data still
        // sends from the same UserInfo.
        var tmpData = uiData as UI_ChooseChatPanelData;
        if (tmpData != null)
        {
            mData = tmpData;
        }
        // Undoes the disable done in OnSearchInputBtnClick before leaving for the search panel.
        friendListScroller.ScrollRect.enabled = true;
        InitScrollList();
    }
    private void InitScrollList()
    {
        friendUserList.Clear();
        // Example: two rebuilds in a row leave listVersion at 2, so a fetch started during the
        // first one holds version 1 and returns early.
        var version = ++listVersion;
        NorrovelDebug.InfoWhite("InitScrollList");
        var dic = Singleton<SessionMessageModel>.Instance.GetFriendSessionListByAccount(true);
        if (dic != null)
        {
            foreach (var sessionInfo in dic)
            {
                // Sessions without base info add no row.
                if (sessionInfo.CurBaseInfo!=null)
                {
                    var friendID = sessionInfo.CurBaseInfo.otherId;
                    var userVo = friendModel.GetUserDataByImid(friendID);
                    if (userVo == null)
                    {
                        // Users not yet cached are appended when their fetch completes, and the
                        // list is reloaded then; results from an earlier rebuild are dropped.
                        friendModel.FetchUserInfo(friendID, x => {
                            if (version != listVersion) return;
                            userVo = friendModel.GetUserDataByImid(friendID);
                            friendUserList.Add(new PhoneUserData(userVo));
                            friendListScroller.ReloadData();
                        });
                    }
                    else
                    {
                        friendUserList.Add(new PhoneUserData(userVo));
                    }
                }
            }
        }
        // Reloads with the cached users only; each fetched user causes one more reload when it
        // arrives, so those rows come last, in the order the fetches complete.
        friendListScroller.ReloadData();
    }
    protected override void RegisterUIEvent()
    {
    }
    protected override void OnUpdate()
    {
    }

    private void OnSearchInputBtnClick()
    {
        // Scrolling stays off while the search panel is in front, and OnResume turns it back on.
        friendListScroller.ScrollRect.enabled = false;
        friendListScroller.ScrollRect.content.anchoredPosition=new Vector3(0,152,0);

        var data = new UI_SearchLocalFriendPanelData();
        data.UserInfo = mData.UserInfo;
        // With isSwapData true the search panel puts UserInfo first in SendAlertElement.Create,
        // the same order as ListItemClick here; skipPageNumber 1 is how far its SendOk goes back.
        data.isSwapData = true;
        data.skipPageNumber = 1;
        UIAdapter.JumpToPage("UI_SearchLocalFriendPanel",true, data);
    }
    
    private void CreateNewChat()
    {
        var data = new UI_ChooseFriendPanelData();
        data.UserInfo = mData.UserInfo;
        // False makes the friend picker use this panel's argument order and leave through
        // BackSkipTo after a send.
        data.isChatPanelIn = false;
        UIAdapter.JumpToPage("UI_ChooseFriendPanel",true, data);
    }
    public int GetNumberOfCells(InfinityScrollView scroller)
    {
        return friendUserList.Count;
    }

    /// <summary>
    /// Every row has the prefab's height; an index past the list gives 0.
    /// </summary>
    public float GetCellViewSize(InfinityScrollView scroller, int dataIndex)
    {
        if (dataIndex < friendUserList.Count)
        {
            var tmpRect = (friendItemPrefab.transform as RectTransform).rect;
            return tmpRect.height ;
        }
        else
        {
            return 0;
        }
    }

    public InfinityScrollCellView GetCellView(InfinityScrollView scroller,int dataIndex)
    {
        // Another scroller or an index past the list gets null.
        if (scroller == friendListScroller && dataIndex < friendUserList.Count)
        {
            FriendsItem renderer = scroller.GetCellView(friendItemPrefab) as FriendsItem;
            renderer.SetData(friendUserList[dataIndex],ListItemClick);

            return renderer;
        }
        return null;
    }

    void ListItemClick(UserVO clickVo)
    {
        // This panel's UserInfo is the first argument and the clicked friend the second; SendOk is
        // handed to the dialog as its callback.
        AlertExtension.Dialog(SendAlertElement.Create(mData.UserInfo,clickVo, SendOk));
    }

    private void SendOk()
    {
        OnBackBtnClick();
    }

    protected override void OnHide()
    {
        // Alpha is set back to 1 on hide, so the panel shows fully the next time it appears.
        canvasGroup.alpha = 1;
    }

    protected override void OnBackBtnClick()
    {
        UIAdapter.BackToPage(GetBackPageData());
    }

    protected override void ClearUIComponents()
    {
        SearchInputBtn = null;
    }
}
