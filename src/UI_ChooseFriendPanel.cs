/*
 * Lists all friends in groups by initial, each group headed by a letter row, with a letter bar
 * beside the list for jumping between groups. InitScrollList flattens FriendModel.FriendListDic
 * into friendUserList: one header row holding only a char, followed by that group's users. The
 * same pass builds one bar element per group and indexes it in charNavigateDic. Scroll events and
 * letter taps both end in RefreshCharBar, which highlights the letter of the top visible row and
 * shows it in a floating label. isChatPanelIn decides the argument order of the send dialog, the
 * search panel's settings and the way back after a send.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf.Collections;
using Norrovel.InfinityScrollView;
using DG.Tweening;

public class UI_ChooseFriendPanelData : UIPanelData
{
    /// <summary>
    /// True by default; when it is false, ListItemClick puts UserInfo first and SendOk leaves
    /// through BackSkipTo.
    /// </summary>
    public bool isChatPanelIn = true;
    public UserVO UserInfo;
}

public class UI_ChooseFriendPanel : UIPanel, IInfinityScrollerHandle
{
    public const string NAME = "UI_ChooseFriendPanel";
     [SerializeField] 
    public   Button SearchInputBtn;
    public InfinityScrollView friendListScroller;
    public FriendsCharLabel FriendsCharPrefab;
    public FriendItemFang friendItemPrefab;
    [SerializeField] 
    public   Image CharPanel;
     [SerializeField] 
    public   Image CharLabel;
    [SerializeField] 
    public Text CharLabelText;
    [SerializeField] 
    public   CanvasGroup CharTip;
    private FriendModel friendModel;
    private UI_NavigateCharElement currentChar;
    /// <summary>
    /// Maps each group key to its bar element, with '[' stored under '#'.
    /// </summary>
    private Dictionary<char, UI_NavigateCharElement> charNavigateDic;
    /// <summary>
    /// Header rows have null data and only an initial; user rows carry data. Every size and view
    /// method branches on this.
    /// </summary>
    private List<PhoneUserData> friendUserList;
     
    private UI_ChooseFriendPanelData mPrivateData = null;
 public UI_ChooseFriendPanelData mData
    {
        get
        {
            return mPrivateData ?? (mPrivateData = new UI_ChooseFriendPanelData());
        }
        set
        {
            this.mUIData = value;
            mPrivateData = value;
        }
    }
     

     protected override void InitUI(IUIData uiData = null)
    {
        friendModel = Singleton<FriendModel>.Instance;
        friendUserList = new List<PhoneUserData>();
        charNavigateDic = new Dictionary<char, UI_NavigateCharElement>();
        mData = uiData as UI_ChooseFriendPanelData ?? new UI_ChooseFriendPanelData();
        SearchInputBtn.onClick.AddListener(OnSearchBtnClick);
        friendListScroller.handle = this;

        // Every scroll refreshes the letter bar; the subscription is made once, in InitUI.
        friendListScroller.scrollerScrolled += OnSrollValueChanged;
        InitScrollList();
    }

    void OnSrollValueChanged(InfinityScrollView isv,Vector2 v2,float f)
    {
        RefreshCharBar();
    }


    /// <summary>
    /// When isShowCharBar is off, only the label is hidden and the selection stays as it is.
    /// </summary>
    void RefreshCharBar()
    {

        if (friendModel.isShowCharBar)
        {
            if (currentChar != null)
            {
                currentChar.Selected = false;
            }
            var start = friendListScroller.StartCellDataIndex;
            // At the very top the label is hidden, although the previous letter has already been
            // deselected.
            if (start == 0)
            {
                CharLabel.gameObject.SetActive(false);
                return;
            }

            // A header row gives its own initial, and a user row gives its data's initial with '['
            // shown as '#'. Example: a top row of a user with initial '[' shows "#" and selects
            // charNavigateDic['#'].
            char initial = friendUserList[start].data == null ? friendUserList[start].initial :( friendUserList[start].data.initial == '[' ? '#' : friendUserList[start].data.initial);
            CharLabel.gameObject.SetActive(true);
            CharLabelText.text = initial.ToString();
            currentChar = charNavigateDic[initial];
            currentChar.Selected = true;
        }
        else
        {
            CharLabel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The tip is moved 70 units to the left of the tapped letter, in the letter's local space, and
    /// faded in over 0.2s; it fades out after a further 0.2s delay. The bar is refreshed 0.02s
    /// later, so it reads StartCellDataIndex once the jump has moved the view.
    /// </summary>
    public void CharClick(UI_NavigateCharElement ele)
    {
        CharTip.alpha = 0;
        
        var point = ele.transform.TransformPoint(new Vector3(-70,0,0));
        CharTip.transform.position = point;
        CharTip.GetComponentInChildren<Text>().text = ele.Label;
        CharTip.DOFade(1, 0.2f).SetEase(Ease.OutSine).OnComplete(()=>
        {
            CharTip.DOFade(0, 0.2f).SetEase(Ease.OutSine).SetDelay(0.2f);
        });
        friendListScroller.JumpToDataIndex(GetDataIndex(ele.Label));
        Invoke("RefreshCharBar", 0.02f);
    }

    /// <summary>
    /// Scans in order for the first header row whose initial equals the label. char.Parse requires
    /// a label of exactly one character. When no header matches it returns 0, the top of the list.
    /// </summary>
    int GetDataIndex(string str)
    {
        for(int i = 0, len = friendUserList.Count; i < len; i++)
        {
            var vo = friendUserList[i];
            if (vo.data == null && vo.initial == char.Parse(str))
            {
                return i;
            }
        }
        return 0;
    }

    protected override void OnResume(IUIData uiData =null)
    {
        var tmpData = uiData as UI_ChooseFriendPanelData;
        if (tmpData != null)
        {
            mData = tmpData;
        }
        InitScrollList();
    }
    /// <summary>
    /// Clears the rows, the bar's children and the dictionary before refilling them, so a resume
    /// does not duplicate anything. Groups keep FriendListDic's order. Example: groups A{2 users}
    /// and B{1 user} give A-header, user, user, B-header, user, which is five rows.
    /// </summary>
    private void InitScrollList()
    {
        friendUserList.Clear();

        CharPanel.DestroyAllChild();
        charNavigateDic.Clear();
        foreach (var item in friendModel.FriendListDic)
        {
            friendUserList.Add(new PhoneUserData(item.Key));
            foreach (var userVo in item.Value)
            {
                friendUserList.Add(new PhoneUserData(userVo));
            }
            var charLabel = UI_NavigateCharElement.Create(item.Key, CharClick);
            charLabel.transform.SetParent(CharPanel.transform,false);
            charNavigateDic.Add(item.Key == '[' ? '#':item.Key, charLabel);
        }
        friendListScroller.ReloadData();
    }
    protected override void RegisterUIEvent()
    {
    }
    protected override void OnUpdate()
    {
    }

    private void OnSearchBtnClick()
    {
        // Row 0 is always the first group's header, so this scrolls the list back to its top
        // before the search panel opens.
        if (friendUserList.Count > 0)
        {
            var charLabel = charNavigateDic[friendUserList[0].initial];
            friendListScroller.JumpToDataIndex(GetDataIndex(charLabel.Label));
            Invoke("RefreshCharBar", 0.02f);
        }
        var data = new UI_SearchLocalFriendPanelData();
        data.UserInfo = mData.UserInfo;
        // From a chat panel, meaning isChatPanelIn is true, search does not swap and goes back 1
        // page. When opened from the chat-session list, search swaps and goes back 2 pages, which
        // passes over this page as well.
        data.isSwapData = !mData.isChatPanelIn;
        data.skipPageNumber = mData.isChatPanelIn ? 1 : 2;
        UIAdapter.JumpToPage("UI_SearchLocalFriendPanel",true, data);
    }

    public int GetNumberOfCells(InfinityScrollView scroller)
    {
        return friendUserList.Count;
    }

    /// <summary>
    /// Header rows take the height of the letter prefab and user rows that of the friend prefab, so
    /// the scroller lays out two row heights.
    /// </summary>
    public float GetCellViewSize(InfinityScrollView scroller, int dataIndex)
    {
        if (dataIndex < friendUserList.Count)
        {
            if (friendUserList[dataIndex].data == null)
            {
                var tmpRect = (FriendsCharPrefab.transform as RectTransform).rect;
                return tmpRect.height;
            }
            else
            {
                var tmpRect = (friendItemPrefab.transform as RectTransform).rect;
                return tmpRect.height;
            }
        }
        else
        {
            return 0;
        }
    }

    protected override void OnHide()
    {
        canvasGroup.alpha = 1;
    }

    public InfinityScrollCellView GetCellView(InfinityScrollView scroller,int dataIndex)
    {
        if (scroller == friendListScroller && dataIndex < friendUserList.Count)
        {
            if (friendUserList[dataIndex].data == null)
            {
                // Header rows are drawn as letter labels, with no click handler.
                FriendsCharLabel renderer = scroller.GetCellView(FriendsCharPrefab) as FriendsCharLabel;
                renderer.SetData(friendUserList[dataIndex]);
                return renderer;
            }
            else
            {
                FriendsItem renderer = scroller.GetCellView(friendItemPrefab) as FriendsItem;
                renderer.SetData(friendUserList[dataIndex],ListItemClick);

                return renderer;
            }
        }
        return null;
    }

    /// <summary>
    /// Coming from a chat panel, the clicked friend goes first and UserInfo second; otherwise the
    /// order is reversed, as in the chat-session list.
    /// </summary>
    void ListItemClick(UserVO clickVo)
    {
        if (mData.isChatPanelIn)
        {
            AlertExtension.Dialog(SendAlertElement.Create(clickVo,mData.UserInfo, SendOk));
        }
        else
        {
            AlertExtension.Dialog(SendAlertElement.Create( mData.UserInfo,clickVo, SendOk));
        }
    }

    private void SendOk()
    {
        if (mData.isChatPanelIn)
        {
            OnBackBtnClick();
        }
        else
        {
            // Opened from the chat-session list, a send goes back past this page with one skip,
            // rather than back a single page.
            UIAdapter.BackSkipTo(GetBackPageData(),1,true,true);
        }
    }

    protected override void OnBackBtnClick()
    {
        UIAdapter.BackToPage(GetBackPageData());
    }

    protected override void ClearUIComponents()
    {
        // Only the serialized UI references are cleared; the lists and dictionary are kept.
        SearchInputBtn = null;
        CharPanel = null;
        CharLabel = null;
        CharLabelText = null;
        CharTip = null;
    }
}
