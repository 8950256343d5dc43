/*
 * Drives a friend-recommendation list that shows a "new" and a "history" section, both filled from
 * FriendModel's two recommendation lists. OnShow optionally asks FriendModel for fresh
 * recommendations first, then UpdateList takes pooled row items, parents them under the matching
 * content container and falls back to a lazily created empty-state element when both lists are
 * empty. OnHide and OnClose hand every row back to the shared pool, so each show starts with empty
 * containers. Panel data is kept in one private field that the mData property also mirrors into
 * the base mUIData.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_RecommendFriendsPanelData : UIPanelData
{
    /// <summary>
    /// When true, the next OnShow fetches recommendations from FriendModel before building the
    /// list; OnShow then resets it to false.
    /// </summary>
    public bool isRequest;
}

/// <summary>
/// 推荐朋友列表
/// </summary>
public class UI_RecommendFriendsPanel : UIPanel
{
    public const string NAME = "UI_RecommendFriendsPanel";

    [SerializeField] public Button BackBtn;
    [SerializeField] public RectTransform NewRecommendPanel;
    [SerializeField] public RectTransform NewContent;
    [SerializeField] public RectTransform HistoryRecommendPanel;
    [SerializeField] public RectTransform HistoryContent;

    private FriendModel friendModel;
    /// <summary>
    /// Created at most once, on the first time both lists are empty, and then only toggled active
    /// or inactive.
    /// </summary>
    private UI_NoFriendElement _noFriendElement;

    private UI_RecommendFriendsPanelData mPrivateData = null;

    protected override void InitUI(IUIData uiData = null)
    {
        friendModel = Singleton<FriendModel>.Instance;
        mData = uiData as UI_RecommendFriendsPanelData ?? new UI_RecommendFriendsPanelData();
        BackBtn.onClick.AddListener(() => OnBackBtnClick());
    }

    protected override void OnResume(IUIData uiData = null)
    {
        base.OnResume(uiData);
        UI_RecommendFriendsPanelData data = uiData as UI_RecommendFriendsPanelData;
        if (data != null)
        {
            // A null or wrongly typed resume argument keeps the previous data, so a pending
            // isRequest flag survives.
            mData = data;
        }
    }

    protected override void RegisterUIEvent()
    {
    }

    protected override void OnUpdate()
    {
    }

    protected override void OnShow()
    {
        base.OnShow();

        friendModel = Singleton<FriendModel>.Instance;

        if (mData.isRequest)
        {
            MessageBoxExtension.ShowWaiting(this);
            // A result code of 0 means success and builds the list; any other code shows a failure
            // tip and leaves the panel.
            Singleton<FriendModel>.Instance.RecommendUsers(x =>
            {
                MessageBoxExtension.HideWaiting(this);
                if (x == 0)
                {
                    UpdateList();
                }
                else
                {
                    MessageBoxExtension.ShowTip("请求数据失败");
                    OnBackBtnClick();
                }
            });
            // Cleared right after the request is issued, not in the callback, so showing the panel
            // again reuses the cached lists instead of requesting again.
            mData.isRequest = false;
        }
        else
        {
            UpdateList();
        }

        transform.SetAsLastSibling();
    }

    /// <summary>
    /// Appends rows without removing old ones, relying on ReturnObj having emptied both containers
    /// when the panel was last hidden or closed.
    /// </summary>
    private void UpdateList()
    {
        // Each section is visible only when its list has entries; for example, 3 new and 0 history
        // users shows only the new section with 3 rows.
        NewRecommendPanel.gameObject.SetActive(friendModel.recommendNewList.Count > 0);
        HistoryRecommendPanel.gameObject.SetActive(friendModel.recommendOldList.Count > 0);

        foreach (var u in friendModel.recommendNewList)
        {
            UI_InterestElement item = MonoSingleton<SimpleObjectPool>.Instance.GetObjectFromPool<UI_InterestElement>(PoolNames.InterestListItem);
            item.Init(u);
            // Passing false keeps the pooled item's local layout values instead of its world
            // position, and the scale is then forced back to one.
            item.transform.SetParent(NewContent, false);
            item.LocalScale(Vector3.one);
        }

        foreach (var u in friendModel.recommendOldList)
        {
            UI_InterestElement item = MonoSingleton<SimpleObjectPool>.Instance.GetObjectFromPool<UI_InterestElement>(PoolNames.InterestListItem);
            item.Init(u);
            item.transform.SetParent(HistoryContent, false);
            item.LocalScale(Vector3.one);
        }
        // Rebuilds layout after all rows are added so the content sizes match the new child count.
        AppUtils.RefreshLayout(this, NewContent);
        AppUtils.RefreshLayout(this, HistoryContent);

        // True when either list has at least one user; with 0 and 0 the empty-state element is
        // shown.
        var hasFriends = (friendModel.recommendNewList.Count > 0 || friendModel.recommendOldList.Count > 0) ? true : false;
        ShowNoFriend(hasFriends);
    }

    private void ShowNoFriend(bool hasFriends)
    {
        if (!hasFriends)
        {
            if (_noFriendElement == null)
            {
                _noFriendElement = UI_NoFriendElement.Create("暂无好友推荐", "去大厅玩游戏", UI_NoFriendElement.NoFriendType.FriendRecommend);
                _noFriendElement.transform.SetParent(transform, false);
                // The empty-state button opens the IM framework panel on its Hall page.
                _noFriendElement.didTapButton = () =>
                {
                    UI_IMFrameworkPanelData data = new UI_IMFrameworkPanelData();
                    data.defaultPage = UI_IMFrameworkPanelData.IM_FW_Page.Hall;
                    UIAdapter.JumpToPage(UI_IMFrameworkPanel.NAME, true, data, true, true);
                };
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

    protected override void OnHide()
    {
        base.OnHide();

        ReturnObj();
    }

    protected override void OnClose()
    {
        base.OnClose();

        ReturnObj();
    }

    /// <summary>
    /// Each loop returns the first child until the container is empty, which only terminates
    /// because ReturnObjectToPool takes the object out of the container.
    /// </summary>
    private void ReturnObj()
    {
        while (HistoryContent.childCount > 0)
        {
            MonoSingleton<SimpleObjectPool>.Instance.ReturnObjectToPool(HistoryContent.GetChild(0).gameObject);
        }
        while (NewContent.childCount > 0)
        {
            MonoSingleton<SimpleObjectPool>.Instance.ReturnObjectToPool(NewContent.GetChild(0).gameObject);
        }
    }

    protected override void ClearUIComponents()
    {
        BackBtn = null;
        NewRecommendPanel = null;
        NewContent = null;
        HistoryRecommendPanel = null;
        HistoryContent = null;
    }

    public UI_RecommendFriendsPanelData mData
    {
        // Lazily supplies an empty data object, so mData is never null even when it was set to
        // null.
        get { return mPrivateData ?? (mPrivateData = new UI_RecommendFriendsPanelData()); }
        set
        {
            // Writes both fields so the base panel and this typed accessor see the same data
            // object.
            mUIData = value;
            mPrivateData = value;
        }
    }
}
