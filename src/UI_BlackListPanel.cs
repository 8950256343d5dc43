/*
 * Shows the user's blacklist as one cell per user and fetches it again from FriendModel when the
 * panel opens and whenever an UpdateBlackList message arrives. InitUI stores the panel data,
 * starts the first fetch and adds the listener that OnClose removes. The fetch callback rebuilds
 * the cells and switches between the empty view and the content view. Clicking a cell hides the
 * avatar character and opens that user's info page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UI_BlackListPanel:UIPanel
{
    public const string NAME = "UI_BlackListPanel";
    [SerializeField]public RectTransform BlackListScroller;
    [SerializeField]public RectTransform Empty;
    [SerializeField]public RectTransform Content;
    [SerializeField]public UnityEngine.Experimental.UIElements.Scroller Scroller;
    protected UI_BlackListPanelData mPrivateData = null;
    /// <summary>
    /// The getter creates the data on first read; the setter also writes the base mUIData, so both
    /// fields hold the same object.
    /// </summary>
    public UI_BlackListPanelData mData
    {
        get{ return mPrivateData ?? (mPrivateData = new UI_BlackListPanelData()); }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }
    protected override void InitUI(IUIData uiData = null)
    {
        // A null or differently typed argument falls back to fresh empty data.
        this.mData = uiData as UI_BlackListPanelData ?? new UI_BlackListPanelData();

        Singleton<FriendModel>.Instance.FetchUserBlackList(OnFetchUserBlackList);

        MsgMgr.AddListener(UIEventID.UpdateBlackList,UpdateBlackList);
    }
    protected override void RegisterUIEvent()
    {
    }
    protected override void OnUpdate()
    {
        
    }
    protected override void OnClose()
    {
        base.OnClose();
        MsgMgr.RemoveListener(UIEventID.UpdateBlackList, UpdateBlackList);
    }
    private void UpdateBlackList(EventMessage arg = null)
    {
        Singleton<FriendModel>.Instance.FetchUserBlackList(OnFetchUserBlackList);
    }
    private void OnFetchUserBlackList(List<UserVO> blackList)
    {
        // Old cells are destroyed first so that a repeated fetch does not stack duplicate rows.
        if(BlackListScroller != null)BlackListScroller.DestroyAllChild();
        foreach(UserVO user in blackList)
        {
            UI_BlackCellElement uIElement = UI_BlackCellElement.Create(user);
            uIElement.clickCallback = OnClickBlackCell;
			// Passing false keeps the cell's local layout values relative to the scroller instead
			// of preserving its world position.
			uIElement.transform.SetParent(BlackListScroller ,false);
			uIElement.LocalScale(Vector3.one);
        }
        // With zero users only Empty shows, and with one or more only Content shows.
        Empty.gameObject.SetActive(blackList.Count == 0);
        Content.gameObject.SetActive(blackList.Count > 0);
        AppUtils.RefreshLayout(this,Content);
    }
    protected override void OnBackBtnClick()
    {
        base.OnBackBtnClick();
    }
    private void OnClickBlackCell(UserVO user)
    {
        var p = Avatar.AvCharacterCompany.Instance;
        p.MyActive(false);
        UIAdapter.JumpToPage(UI_AvatarInfoPanel.NAME,true,new UI_AvatarInfoPanelData()
        {
            userId = user.id
        });
    }
    protected override void ClearUIComponents()
    {
        BlackListScroller = null;
        Scroller = null;
    }
}
