/*
 * Displays the UserVO list passed in through UI_OtherFriendListPanelData, building one pooled
 * UI_InterestElement per user each time the panel is shown. Every row is returned to
 * SimpleObjectPool when the panel is disabled. Escape or the back button closes it through the
 * base class.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_OtherFriendListPanelData : UIPanelData
{
    public List<UserVO> friendList;
}

public class UI_OtherFriendListPanel : UIPanel
{
    public const string NAME = "UI_OtherFriendListPanel";
    [SerializeField] public Button BackBtn;
    [SerializeField] public RectTransform FriendsContent;

    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_OtherFriendListPanelData ?? new UI_OtherFriendListPanelData();
    }

    protected override void OnShow()
    {
        base.OnShow();


        // Removes any rows still under the content before the list is rebuilt, so repeated shows
        // do not stack duplicates.
        FriendsContent.DestroyAllChild();
        if (mData != null && mData.friendList != null)
        {
            foreach (UserVO user in mData.friendList)
            {
                UI_InterestElement ele = MonoSingleton<SimpleObjectPool>.Instance.GetObjectFromPool<UI_InterestElement>(PoolNames.InterestListItem);
                ele.Init(user);
                ele.transform.SetParent(FriendsContent, false);
                // Scale is set to one after parenting, so a reused pooled object does not keep an
                // earlier scale.
                ele.LocalScale(Vector3.one);
            }

        }
    }

    void OnDisable()
    {
        //回收好友列表项到对象池
        while (FriendsContent.childCount > 0)
        {
            MonoSingleton<SimpleObjectPool>.Instance.ReturnObjectToPool(FriendsContent.GetChild(0).gameObject);
        }

    }

    protected override void RegisterUIEvent()
    {

    }

    protected override void OnUpdate()
    {
        if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
        {
            OnBackBtnClick();
        }
    }

    protected override void OnBackBtnClick()
    {
        base.OnBackBtnClick();
    }

    protected override void ClearUIComponents()
    {
        BackBtn = null;
        FriendsContent = null;
    }

    /// <summary>
    /// The getter creates empty data on first read, so callers never get null. The setter also
    /// updates the base mUIData.
    /// </summary>
    public UI_OtherFriendListPanelData mData
    {
        get
        {
            UI_OtherFriendListPanelData uiData = mPrivateData;
            if (uiData == null)
            {
                uiData = new UI_OtherFriendListPanelData();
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

    private UI_OtherFriendListPanelData mPrivateData = null;
}
