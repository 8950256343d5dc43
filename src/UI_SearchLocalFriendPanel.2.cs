/*
 * Full-screen panel for searching the user's local friends. It opens with the text field focused,
 * and on keypad Enter it filters the friends through FriendModel, wraps each match in a
 * PhoneUserData and shows them in an infinite scroll view for which the panel acts as data source.
 * Tapping a result opens a send dialog built from the tapped user and the panel data's UserInfo.
 * Confirming it goes back the number of pages set in the panel data. Cancel, or a tap on the empty
 * content area, hides the native input and closes the panel.
 */
using System;
using System.Collections.Generic;
using Norrovel.InfinityScrollView;
using Mopsicus.Plugins;
using UnityEngine;
using UnityEngine.UI;
using InfinityScrollView = Norrovel.InfinityScrollView.InfinityScrollView;

public class UI_SearchLocalFriendPanel : UIPanel, IInfinityScrollerHandle
{
    [SerializeField]
    public InputField SearchInputField;
    
    public MobileInputField InputText;

    [SerializeField]
    public Button CancelBtn;

    [SerializeField]
    public Image ContentContainer;

    public InfinityScrollView friendListScroller;

    public FriendItemFang friendItemPrefab;

    /// <summary>
    /// Backing store for the scroll view. The count and cell callbacks read it directly, so it must
    /// be refilled before ReloadData is called.
    /// </summary>
    private List<PhoneUserData> friendUserList;

    [SerializeField]
    public Text NoFriend;

    public const string NAME = "UI_SearchLocalFriendPanel";

    private UI_SearchLocalFriendPanelData mPrivateData;

    protected override void InitUI(IUIData uiData = null)
    {
        // Going through the mData setter stores the data both in the base mUIData and in the
        // private typed copy.
        mData = uiData as UI_SearchLocalFriendPanelData ?? new UI_SearchLocalFriendPanelData();
        CancelBtn.onClick.AddListener(OnCancelBtnClick);
        friendUserList = new List<PhoneUserData>();
        friendListScroller.handle = this;
        // The content area closes the panel like the cancel button does.
        EventTriggerListener.Get(ContentContainer.gameObject).onClick = OnCancelBtnClick;
        if (Singleton<GameCfg>.Instance.IsIphoneXDevice)
        {
            // On iPhone X devices the header bar is set to 176 units high and the list's top is
            // moved down by the same 176 so the two line up.
            CancelBtn.transform.parent.GetComponent<RectTransform>().SetHeight(176);
            friendListScroller.rectTransform().SetTop(176);
        }
        InitPage();
    }

    protected override void OnResume(IUIData uiData = null)
    {
        var data = uiData as UI_SearchLocalFriendPanelData;
        if (data != null)
        {
            // With no usable data the earlier data is kept, but the page is still reset.
            mData = data;
        }
        InitPage();
    }

    private void InitPage()
    {
        SearchInputField.ActivateInputField();
        InputText.SetVisible(true);
        // The search resets to its idle state with the result list hidden, the placeholder content
        // shown and both input fields emptied.
        friendListScroller.gameObject.SetActive(false);
        ContentContainer.gameObject.SetActive(true);
        SearchInputField.text = "";
        InputText.Text = "";
        InputText.SetFocus(true);
    }

    protected override void RegisterUIEvent()
    {
    }

    protected override void OnUpdate()
    {
        if (Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            InitSearchResult();
        }
    }

    public void InitSearchResult()
    {
        // The results are cleared before the empty check, so an empty query leaves an empty list
        // and returns without changing which views are shown.
        friendUserList.Clear();
        var searchContent = SearchInputField.text;
        if (string.IsNullOrEmpty(searchContent))
        {
            return;
        }
        friendListScroller.gameObject.SetActive(true);
        ContentContainer.gameObject.SetActive(false);
        var searchResult = Singleton<FriendModel>.Instance.SearchLocalFriends(searchContent);
        // The "no friend" label is shown only when the search returns zero matches, and the empty
        // list is still shown.
        NoFriend.gameObject.SetActive(searchResult.Count == 0);
        foreach (var userVo in searchResult)
        {
            friendUserList.Add(new PhoneUserData(userVo));
        }
        friendListScroller.ReloadData();
    }

    private void OnCancelBtnClick()
    {
        InputText.SetFocus(false);
        InputText.SetVisible(false);
        OnBackBtnClick();
    }
    
    /// <summary>
    /// 无限滚动组件使用
    /// </summary>
    public int GetNumberOfCells(InfinityScrollView scroller)
    {
        // The scroll view asks for this count and then asks for cells with indexes below it.
        return friendUserList.Count;
    }
    
    public float GetCellViewSize(InfinityScrollView scroller, int dataIndex)
    {
        if (dataIndex < friendUserList.Count)
        {
            // Every row is given the prefab's height, so the rows are all the same size.
            var pr = friendItemPrefab.transform as RectTransform;
            var rect = pr.rect;
            return rect.height;
        }
        // Indexes past the list get size 0.
        return 0;
    }

    public InfinityScrollCellView GetCellView(InfinityScrollView scroller, int dataIndex)
    {
        if (scroller == friendListScroller && dataIndex < friendUserList.Count)
        {
            // The cell view comes from the scroller for this prefab and is cast to FriendsItem, so
            // the prefab must carry that component.
            var cell = scroller.GetCellView(friendItemPrefab) as FriendsItem;
            cell.SetData(friendUserList[dataIndex], ListItemClick);
            return cell;
        }
        return null;
    }
    
    private void ListItemClick(UserVO clickVo)
    {
        // isSwapData swaps the argument order, so the tapped user comes either second or first
        // when the send dialog is built.
        if (mData.isSwapData)
        {
            AlertExtension.Dialog(SendAlertElement.Create(mData.UserInfo, clickVo, SendOk));
        }
        else
        {
            AlertExtension.Dialog(SendAlertElement.Create(clickVo, mData.UserInfo, SendOk));
        }
    }
    
    private void SendOk()
    {
        // This runs only when the dialog is confirmed. It goes back skipPageNumber pages, passing
        // this panel's back-page data.
        UIAdapter.BackSkipTo(GetBackPageData(), mData.skipPageNumber);
    }

    protected override void ClearUIComponents()
    {
        SearchInputField = null;
        CancelBtn = null;
        ContentContainer = null;
    }

    public UI_SearchLocalFriendPanelData mData
    {
        // The getter creates default data if none was set, so mData is never null when read.
        get { return mPrivateData ?? (this.mPrivateData = new UI_SearchLocalFriendPanelData()); }
        set
        {
            this.mUIData = value;
            this.mPrivateData = value;
        }
    }
    
}
