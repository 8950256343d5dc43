/*
 * Shows every friend from FriendModel as one flat list without letter headers, and opens a send
 * dialog when a row is tapped. The list is filled once, in InitUI. Each time the panel is shown,
 * the caller's data sets two things: isSwapData chooses the order of the two users passed to
 * SendAlertElement.Create, and skipPageNumber sets how many pages SendOk goes back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf.Collections;
using Norrovel.InfinityScrollView;
using ZXing;

public class UI_SearchLocalFriendPanelData : UIPanelData
{
    public UserVO UserInfo;
    public bool isSwapData;
    public int skipPageNumber;
}

public class UI_SearchLocalFriendPanel : UIPanel, IInfinityScrollerHandle
{
    public const string NAME = "UI_SearchLocalFriendPanel";
    public InputField SearchInput;
    public InfinityScrollView FriendListScroller;
    public FriendItemFang FriendItemPrefab;
    /// <summary>
    /// Every group's users joined in FriendListDic order; nothing refills it on resume.
    /// </summary>
    List<UserVO> friendList = new List<UserVO>();
    private UI_SearchLocalFriendPanelData mPrivateData = null;
    public UI_SearchLocalFriendPanelData mData
    {
        get
        {
            return mPrivateData ?? (mPrivateData = new UI_SearchLocalFriendPanelData());
        }
        set
        {
            this.mUIData = value;
            mPrivateData = value;
        }
    }


     protected override void InitUI(IUIData uiData = null)
    {
        foreach (var item in Singleton<FriendModel>.Instance.FriendListDic)
        {
            friendList.AddRange(item.Value);
        }
        
        FriendListScroller.handle = this;
        InitScrollList();
        // Set after the reload, which is harmless because mData is read only when a row is
        // clicked.
        mData = uiData as UI_SearchLocalFriendPanelData ?? new UI_SearchLocalFriendPanelData();
    }

    protected override void OnResume(IUIData uiData =null)
    {
        var tmpData = uiData as UI_SearchLocalFriendPanelData;
        if (tmpData != null)
        {
            mData = tmpData;

            InitScrollList();
        }
    }
    private void InitScrollList()
    {

        FriendListScroller.ReloadData();
    }
    protected override void RegisterUIEvent()
    {
    }
    protected override void OnUpdate()
    {
    }

    public int GetNumberOfCells(InfinityScrollView scroller)
    {
        return friendList.Count;
    }

    public float GetCellViewSize(InfinityScrollView scroller, int dataIndex)
    {
        if (dataIndex < friendList.Count)
        {
            var tmpRect = (FriendItemPrefab.transform as RectTransform).rect;
            return tmpRect.height;
        }
        else
        {
            return 0;
        }
    }

    public InfinityScrollCellView GetCellView(InfinityScrollView scroller, int dataIndex)
    {
        if (scroller == FriendListScroller && dataIndex < friendList.Count)
        {
            FriendsItem renderer = scroller.GetCellView(FriendItemPrefab) as FriendsItem;
            // A new PhoneUserData wrapper is made every time the scroller asks for a cell.
            renderer.SetData(new PhoneUserData(friendList[dataIndex]), ListItemClick);
            return renderer;
        }
        return null;
    }

    void ListItemClick(UserVO data)
    {
        // Example: the chat-session list passes isSwapData true, so UserInfo goes first; a friend
        // picker opened from a chat panel passes false, so the tapped friend goes first.
        if (mData.isSwapData)
        {
            AlertExtension.Dialog(SendAlertElement.Create(mData.UserInfo, data, SendOk));

        }
        else
        {
            AlertExtension.Dialog(SendAlertElement.Create(data, mData.UserInfo, SendOk));
        }
    }

    private void SendOk()
    {
        // Goes back 1 page, or 2 when the friend picker was opened from the chat-session list.
        UIAdapter.BackSkipTo(GetBackPageData(), mData.skipPageNumber);
    }

    protected override void OnBackBtnClick()
    {
        UIAdapter.BackToPage(GetBackPageData());
    }

    protected override void ClearUIComponents()
    {
    }
}
