/*
 * Shows pending new-friend entries from IMCacheModel as swipeable elements, or an empty-state
 * placeholder whose button loads phone contacts and opens UI_PhoneBookPanel. The list is rebuilt
 * on each show, and on each NewFriendMsg event while the panel is fully visible. Both showing the
 * panel and going back call MakerNewFriend2Read. The NewFriendMsg listener added in InitUI is
 * removed in OnClose.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_NewFriendPanelData : UIPanelData
{
}

public class UI_NewFriendPanel : UIPanel
{
    private UI_NoFriendElement _noFriendElement;
    FriendModel friendModel;
    UI_NewFriendElement currItem;

    public const string NAME = "UI_NewFriendPanel";
    [SerializeField] public RectTransform NewFriendContent;

    [SerializeField] public UI_NewFriendResetItem ResetScrollView;

    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_NewFriendPanelData ?? new UI_NewFriendPanelData();
        ResetScrollView.Init(this);
        MsgMgr.AddListener(UIEventID.NewFriendMsg, OnMsgChanged);
    }

    void OnMsgChanged(EventMessage message)
    {
        // The list is rebuilt only when the canvas alpha is exactly 1, so messages that arrive
        // while the panel is hidden or fading skip it. OnShow rebuilds the list anyway.
        if(canvasGroup.alpha==1)RefreshNewFriendList();
    }
    /// <summary>
    /// Keeps at most one element swiped: when a different element starts swiping, the previous one
    /// is reset. Passing null, as UI_NewFriendResetItem does on scroll, resets the current element
    /// and leaves none selected.
    /// </summary>
    public void OnSwipeProgress(UI_NewFriendElement ele)
    {
        if(currItem!=null&&currItem != ele)
        {
            currItem.ResetSwipeState();
        }
        currItem = ele;
    }

    protected override void OnShow()
    {
        base.OnShow();

        IMCacheModel.Instance.MakerNewFriend2Read("");
        RefreshNewFriendList();
    }


    protected override void OnBackBtnClick()
    {
        IMCacheModel.Instance.MakerNewFriend2Read("");
        base.OnBackBtnClick();
    }

    void RefreshNewFriendList()
    {
        // Cleared before the children are destroyed, so OnSwipeProgress never calls
        // ResetSwipeState on a destroyed element.
        currItem = null;
        NewFriendContent.DestroyAllChild();
        List<NewFriendVO> list = IMCacheModel.Instance.GetNewFriendMsg();
        for (int i = 0; i < list.Count; i++)
        {
            UI_NewFriendElement ele = UI_NewFriendElement.Create(list[i], this);
            ele.transform.SetParent(NewFriendContent, false);

        }
        ShowNoFriend(list.Count > 0 ? true : false);
    }

    void ShowNoFriend(bool hasFriends)
    {
        if (!hasFriends)
        {
            if (_noFriendElement == null)
            {
                _noFriendElement = UI_NoFriendElement.Create("暂无好友推荐", "邀请通讯录好友", UI_NoFriendElement.NoFriendType.FriendNew);
                // Parented to the panel itself rather than NewFriendContent, so DestroyAllChild in
                // a later refresh does not remove it.
                _noFriendElement.transform.SetParent(transform, false);
                _noFriendElement.didTapButton = DidTapButton;
            }
            _noFriendElement.gameObject.SetActive(true);
        }
        else
        {
            if (_noFriendElement != null)
            {
                _noFriendElement.gameObject.SetActive(false);
            }
        }
    }
    void DidTapButton()
    {
        PhoneFriendsClick();
    }



    protected override void RegisterUIEvent()
    {
    }

    protected override void OnUpdate()
    {
    }

    void PhoneFriendsClick()
    {
        MonoSingleton<APPInit>.Instance.RequestContactsData(WaitForData);
    }

    public void WaitForData()
    {
        if (friendModel == null)
            friendModel = FriendModel.Instance;
        // The callback hides the waiting indicator in both branches. A result of 0 opens the phone
        // book panel, and any other value shows a failure tip.
        friendModel.PhoneBookUsers((x) =>
        {
            MessageBoxExtension.HideWaiting(this);
            if (x == 0)
            {
                UIAdapter.JumpToPage(UI_PhoneBookPanel.NAME, true, null, false, true);
            }
            else
            {
                MessageBoxExtension.ShowTip("数据获取失败", 30, 1.5f);
            }
        });
    }

    protected override void OnClose()
    {
        base.OnClose();
        MsgMgr.RemoveListener(UIEventID.NewFriendMsg, OnMsgChanged);
    }

    protected override void ClearUIComponents()
    {
        NewFriendContent = null;
    }

    public UI_NewFriendPanelData mData
    {
        get
        {
            UI_NewFriendPanelData uiData = mPrivateData;
            if (uiData == null)
            {
                uiData = new UI_NewFriendPanelData();
                mPrivateData = uiData;
            }
            return uiData;
        }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }

    private UI_NewFriendPanelData mPrivateData = null;
}
