/// <summary>
/// Panel input for a single scene entry. userId and photoTogetherUserId start at -1, type starts at
/// Single and description starts empty unless a caller assigns them.
/// </summary>
public class UI_TakePhotoScenePanelData : UIPanelData {
    public long id;
    public TakePhotoSceneInfo info;
    public string iconUrl;
    public string from;
    public string bgImgUrl;
    public int userId = -1;
    public TakePhotoType type = TakePhotoType.Single;
    public string description = "";
    public long photoTogetherUserId = -1L;
    private static XLua.DelegateBridge _c__Hotfix0_ctor;
    /// <summary>
    /// Field initializers have already run when the body starts. When the static bridge is assigned
    /// it receives the new instance; otherwise the constructor does nothing more.
    /// </summary>
    public UI_TakePhotoScenePanelData() {
        XLua.DelegateBridge a = _c__Hotfix0_ctor;
        a?.__Gen_Delegate_Imp101(this);
    }
}
/// <summary>
/// Input for the list panel. itsCategoryId chooses which tag is selected after the tags load.
/// recommend is copied into itsItemId on init and on resume, and when positive it is sent as the
/// item id of a first-page request.
/// </summary>
public class UI_TakePhotoSceneListPanelData : UIPanelData {
    public long itsCategoryId;
    public long itsItemId;
    public bool fromSchema;
    public string from;
    public long recommend;
    private static XLua.DelegateBridge _c__Hotfix0_ctor;
    public UI_TakePhotoSceneListPanelData() {
        XLua.DelegateBridge a = _c__Hotfix0_ctor;
        a?.__Gen_Delegate_Imp101(this);
    }
}
/// <summary>
/// Shows a row of tag buttons, an optional strip of the user's rooms and an infinitely scrolling
/// grid with three scene entries per row. As the scroller's handle, it answers GetNumberOfCells,
/// GetCellViewSize and GetCellView, and the scroller calls these whenever ReloadData runs.
/// </summary>
public class UI_TakePhotoSceneListPanel : UIPanel, Norrovel.InfinityScrollView.IInfinityScrollerHandle {
    /// <summary>
    /// Entries outside slots 0 and 5 are scaled by smallSize / bigSize, so a 450-wide item becomes
    /// 220 wide (about 0.489).
    /// </summary>
    public int bigSize = 450;
    public int smallSize = 220;
    public TakePhotoLabelList tags;
    public InfinityScrollCellView RowPrefab;
    public const string NAME = "UI_TakePhotoSceneListPanel";
    /// <summary>
    /// Indexed by a scene entry's type in ShowList, so that type must be 0 to 3. Indices 0 and 3
    /// hold the same path.
    /// </summary>
    public static string[] iconUrl = new string[]{"UI/Page/UI_TakePhotoSceneItemElement/paizhao_duoren_icon@2x", "UI/Page/UI_TakePhotoSceneItemElement/paizhao_danren_icon@2x", "UI/Page/UI_TakePhotoSceneItemElement/paizhao_shuangren_icon@2x", "UI/Page/UI_TakePhotoSceneItemElement/paizhao_duoren_icon@2x"};
    /// <summary>
    /// Static, so its value outlives a panel instance. OnBackBtnClick puts it back to -1.
    /// </summary>
    public static long PhotoTogetherUserId = -1L;
    private Norrovel.InfinityScrollView.InfinityScrollView SceneListScroller;
    [UnityEngine.SerializeField]
    public UnityEngine.GameObject SelectedButton;
    [UnityEngine.SerializeField]
    public UnityEngine.UI.Text SelectedText;
    [UnityEngine.SerializeField]
    public UnityEngine.Transform TagListContent;
    [UnityEngine.SerializeField]
    public UnityEngine.RectTransform SceneListContent;
    [UnityEngine.SerializeField]
    public UnityEngine.Transform RoomListContent;
    [UnityEngine.SerializeField]
    public UnityEngine.GameObject RoomView;
    [UnityEngine.SerializeField]
    public UnityEngine.RectTransform SceneView;
    [UnityEngine.SerializeField]
    public UI_NonNetElement NonNetElement;
    [UnityEngine.SerializeField]
    public UnityEngine.RectTransform Bg;
    [UnityEngine.SerializeField]
    public UnityEngine.GameObject LoadingMask;
    private UI_TakePhotoSceneListPanelData mPrivateData;
    /// <summary>
    /// Holds the elements that ShowList creates across every built row. They are destroyed all at
    /// once, or one cell at a time when the scroller reuses a cell.
    /// </summary>
    private System.Collections.Generic.List<UI_TakePhotoSceneItemElement> SceneItems = new System.Collections.Generic.List<UI_TakePhotoSceneItemElement>();
    private System.Collections.Generic.List<UI_TakePhotoMyRoomItemElement> MyRoomItems = new System.Collections.Generic.List<UI_TakePhotoMyRoomItemElement>();
    /// <summary>
    /// One slot per tag, aligned by index with tags.list. A null slot means that tag's first page
    /// has not arrived yet. A filled slot caches the tag's entries and paging state:
    /// nextPageRecord, lastPosition, lastIndex and showIndex.
    /// </summary>
    private System.Collections.Generic.List<TakePhotoSceneList> SceneLists = new System.Collections.Generic.List<TakePhotoSceneList>();
    /// <summary>
    /// -1 means no tag is selected. While it is -1, GetNumberOfCells returns 0 and GetCellView
    /// returns null.
    /// </summary>
    private int tagIndex = -1;
    /// <summary>
    /// SceneView's size as captured in InitUI. OnRoomUpdate restores it when there are no rooms and
    /// subtracts the room strip's height from it when there are.
    /// </summary>
    public UnityEngine.Vector2 sceneViewSize;
    public float viewHeight = 900f;
    public float rowSize = 460f;
    [UnityEngine.SerializeField]
    public System.Collections.Generic.List<UnityEngine.UI.Button> TagButtonList = new System.Collections.Generic.List<UnityEngine.UI.Button>();
    private static XLua.DelegateBridge __Hotfix0_InitUI;
    private static XLua.DelegateBridge __Hotfix0_OnTagUpdate;
    private static XLua.DelegateBridge __Hotfix0_OnBackBtnClick;
    private static XLua.DelegateBridge __Hotfix0_OnClose;
    private static XLua.DelegateBridge __Hotfix0_OnUpdate;
    private static XLua.DelegateBridge __Hotfix0_OnRoomUpdate;
    private static XLua.DelegateBridge __Hotfix0_OnTagChange;
    private static XLua.DelegateBridge __Hotfix0_OnPageChange;
    private static XLua.DelegateBridge __Hotfix0_ShowReport;
    private static XLua.DelegateBridge __Hotfix0_FetchTakePhotoSceneList;
    private static XLua.DelegateBridge __Hotfix0_ClearSceanItem;
    private static XLua.DelegateBridge __Hotfix1_ClearSceanItem;
    private static XLua.DelegateBridge __Hotfix0_ShowList;
    private static XLua.DelegateBridge __Hotfix0_ResetPosition;
    private static XLua.DelegateBridge __Hotfix0_OnShow;
    private static XLua.DelegateBridge __Hotfix0_InitHeader;
    private static XLua.DelegateBridge __Hotfix0_OnResume;
    private static XLua.DelegateBridge __Hotfix0_ReloadCurrentPage;
    private static XLua.DelegateBridge __Hotfix0_NetConnect;
    private static XLua.DelegateBridge __Hotfix0_NetDisconnect;
    private static XLua.DelegateBridge __Hotfix0_Refresh;
    private static XLua.DelegateBridge __Hotfix0_ShowNonNetElement;
    private static XLua.DelegateBridge __Hotfix0_HideNonNetElement;
    private static XLua.DelegateBridge __Hotfix0_GetNumberOfCells;
    private static XLua.DelegateBridge __Hotfix0_GetCellViewSize;
    private static XLua.DelegateBridge __Hotfix0_GetCellView;
    private static XLua.DelegateBridge __Hotfix0_ClearUIComponents;
    private static XLua.DelegateBridge __Hotfix0_get_mData;
    private static XLua.DelegateBridge __Hotfix0_set_mData;
    private static XLua.DelegateBridge _c__Hotfix0_ctor;
    protected override void InitUI(IUIData uiData = null) {
        XLua.DelegateBridge a = __Hotfix0_InitUI;
        if (a != null) {
            a.__Gen_Delegate_Imp409(this, uiData);
            return;
        }
        // These two listeners are removed again in OnClose.
        MsgMgr.AddListener(UIEventID.NetConnect, new MsgMgr.EventListenerDelegate(NetConnect));
        MsgMgr.AddListener(UIEventID.NetDisconnect, new MsgMgr.EventListenerDelegate(NetDisconnect));
        LoadingMask.SetActive(true);
        // Falls back to fresh data when the panel was opened without list data. The setter also
        // stores the value in mUIData.
        mData = PanelInfo.UIData as UI_TakePhotoSceneListPanelData ?? new UI_TakePhotoSceneListPanelData();
        // Any itsItemId the caller passed is replaced here, so it becomes 0 when recommend is 0.
        mData.itsItemId = mData.recommend;
        mData.fromSchema = false;
        // Captured before OnRoomUpdate can shrink SceneView.
        sceneViewSize = SceneView.sizeDelta;
        // Every scroll movement goes to OnPageChange, which asks for the next page once the
        // vertical position reaches the bottom.
        SceneView.GetComponent<UnityEngine.UI.ScrollRect>().onValueChanged.AddListener(new UnityEngine.Events.UnityAction<UnityEngine.Vector2>(OnPageChange));
        SceneListScroller = SceneView.GetComponent<Norrovel.InfinityScrollView.InfinityScrollView>();
        // Must be set before any ReloadData, because the scroller pulls its row count and cells
        // through this handle.
        SceneListScroller.handle = this;
        // Both fetches are asynchronous. The tag callback triggers the first scene-list request
        // through OnTagChange.
        OnTagUpdate();
        OnRoomUpdate();
        // The network check comes after both fetches are issued, so they are sent even while the
        // banner is shown.
        if (!Util.NewAvailable) {
            ShowNonNetElement();
            return;
        }
        HideNonNetElement();
    }
    public void OnTagUpdate() {
        XLua.DelegateBridge a = __Hotfix0_OnTagUpdate;
        if (a != null) {
            a.__Gen_Delegate_Imp101(this);
            return;
        }
        // The mask is hidden as soon as the callback runs, including when the data is null or
        // empty.
        LoadingMask.SetActive(true);
        Singleton<TakePhotoControl>.Instance.FetchTakePhotoLabelList(delegate(TakePhotoLabelList data) {
            LoadingMask.SetActive(false);
            tags = data;
            // A null or empty result leaves tags null, so a later ReloadCurrentPage calls
            // OnTagUpdate again instead of OnTagChange.
            if (tags == null) {
                return;
            }
            if (tags.list.Count == 0) {
                tags = null;
                return;
            }
            int tagToSelect;
            // Adds one null slot per tag, so SceneLists[i] lines up with tags.list[i].
            for (int i = 0; i < tags.list.Count; i++) {
                SceneLists.Add(null);
            }
            // TagButtonList[0] acts as the template, and a clone is made for each tag beyond the
            // existing buttons.
            if (TagButtonList.Count > 0) {
                // SelectedButton is parked under the list content first. OnTagChange may have
                // placed it inside button 0, and parking it keeps Instantiate from copying it
                // along with that button.
                SelectedButton.transform.SetParent(TagListContent, false);
                for (int j = 0; j < tags.list.Count; j++) {
                    // Each listener captures a per-iteration copy. Closing over j would make every
                    // button pass the loop's final value.
                    int x = j;
                    if (j >= TagButtonList.Count) {
                        TagButtonList.Add(UnityEngine.Object.Instantiate<UnityEngine.UI.Button>(TagButtonList[0], TagListContent));
                    }
                    TagButtonList[j].gameObject.SetActive(true);
                    TagButtonList[j].GetComponentInChildren<UnityEngine.UI.Text>().text = tags.list[j].name;
                    TagButtonList[j].onClick.AddListener(delegate {
                        OnTagChange(x);
                    });
                }
            }
            tagToSelect = 0;
            // The last tag whose id matches itsCategoryId wins, and the default is 0. For example,
            // if tag 2 matches, OnTagChange(2) runs.
            for (int k = 0; k < tags.list.Count; k++) {
                if (mData.itsCategoryId == tags.list[k].id) {
                    tagToSelect = k;
                }
            }
            OnTagChange(tagToSelect);
        });
    }
    protected override void OnBackBtnClick() {
        XLua.DelegateBridge a = __Hotfix0_OnBackBtnClick;
        if (a != null) {
            a.__Gen_Delegate_Imp101(this);
            return;
        }
        // With a positive recommend, BackSkipTo runs before the normal back handling.
        if (mData.recommend > 0L) {
            UIAdapter.BackSkipTo(null, 1, false, false);
        }
        base.OnBackBtnClick();
        // The slots are kept but nulled. A next-page callback still in flight then finds null in
        // its slot and drops its result.
        for (int i = 0; i < SceneLists.Count; i++) {
            if (SceneLists[i] != null && SceneLists[i].list != null) {
                SceneLists[i].list.Clear();
            }
            SceneLists[i] = null;
        }
        PhotoTogetherUserId = -1L;
    }
    protected override void OnClose() {
        XLua.DelegateBridge a = __Hotfix0_OnClose;
        if (a != null) {
            a.__Gen_Delegate_Imp101(this);
            return;
        }
        base.OnClose();
        MsgMgr.RemoveListener(UIEventID.NetConnect, new MsgMgr.EventListenerDelegate(NetConnect));
        MsgMgr.RemoveListener(UIEventID.NetDisconnect, new MsgMgr.EventListenerDelegate(NetDisconnect));
    }
    protected override void OnUpdate() {
        XLua.DelegateBridge a = __Hotfix0_OnUpdate;
        if (a != null) {
            a.__Gen_Delegate_Imp101(this);
            return;
        }
    }
    /// <summary>
    /// Rebuilds the room strip from the server list. Each created item receives OnRoomUpdate as a
    /// callback, so it can trigger another rebuild.
    /// </summary>
    public void OnRoomUpdate() {
        XLua.DelegateBridge a = __Hotfix0_OnRoomUpdate;
        if (a != null) {
            a.__Gen_Delegate_Imp101(this);
            return;
        }
        Singleton<TakePhotoControl>.Instance.FetchMyRoomList(delegate(MyRoomList data) {
            // The result is dropped when another page is current.
            if (UIAdapter.CurrPage.GetType() != GetType()) {
                return;
            }
            for (int i = 0; i < MyRoomItems.Count; i++) {
                // DestroyImmediate removes the old items before the new ones are created in the
                // same callback.
                UnityEngine.Object.DestroyImmediate(MyRoomItems[i].gameObject);
            }
            MyRoomItems.Clear();
            // The strip is shown and SceneView shrunk whenever the list is non-empty, even if no
            // room has countDownSec above 0 and no item gets created. For example, a height of
            // 1200 minus a 200 strip gives 1000.
            if (data.list.Count > 0) {
                RoomView.gameObject.SetActive(true);
                SceneView.sizeDelta = new UnityEngine.Vector2(sceneViewSize.x, sceneViewSize.y - RoomView.GetComponent<UnityEngine.RectTransform>().sizeDelta.y);
                for (int j = 0; j < data.list.Count; j++) {
                    if (data.list[j].countDownSec > 0) {
                        MyRoomItems.Add(UI_TakePhotoMyRoomItemElement.Create(RoomListContent, data.list[j], OnRoomUpdate));
                    }
                }
            } else {
                SceneView.sizeDelta = sceneViewSize;
                RoomView.gameObject.SetActive(false);
            }
        });
    }
    /// <summary>
    /// Does nothing for the already selected index. ReloadCurrentPage sets tagIndex to -1 when it
    /// needs a forced rerun.
    /// </summary>
    public void OnTagChange(int index) {
        XLua.DelegateBridge a = __Hotfix0_OnTagChange;
        if (a != null) {
            a.__Gen_Delegate_Imp451(this, index);
            return;
        }
        if (index != tagIndex) {
            // Saves the outgoing tag's scroll offset so that a later restore of that tag can
            // scroll back to it.
            if (tagIndex >= 0 && SceneLists[tagIndex] != null) {
                SceneLists[tagIndex].lastPosition = SceneListContent.anchoredPosition.y;
            }
            SelectedButton.transform.SetParent(TagButtonList[index].transform.GetChild(0), false);
            SelectedText.text = tags.list[index].name;
            tagIndex = index;
            // Page 0 either restores the cached list for this tag or requests its first page.
            FetchTakePhotoSceneList(0);
        }
    }
    public void OnPageChange(UnityEngine.Vector2 change) {
        XLua.DelegateBridge a = __Hotfix0_OnPageChange;
        if (a != null) {
            a.__Gen_Delegate_Imp534(this, change);
            return;
        }
        // ScrollRect reports a normalized position where y is 0 at the bottom, so a value of 0 or
        // below (overscroll) means the end was reached. This only happens once the tag's first
        // page is loaded.
        if (tagIndex >= 0 && SceneLists[tagIndex] != null && change.y <= 0f) {
            FetchTakePhotoSceneList(1);
        }
    }
    /// <summary>
    /// Reports a show event for entries of the given row whose index is at or past showIndex.
    /// </summary>
    public void ShowReport(int dataIndex) {
        XLua.DelegateBridge a = __Hotfix0_ShowReport;
        if (a != null) {
            a.__Gen_Delegate_Imp451(this, dataIndex);
            return;
        }
        // Rows hold entries dataIndex*3 to dataIndex*3+2, and the last row may be partial.
        for (int i = dataIndex * 3; i < SceneLists[tagIndex].list.Count && i < dataIndex * 3 + 3; i++) {
            // After the first qualifying entry, showIndex drops to 0, so from then on every built
            // row reports all of its entries. For example, with showIndex 6, row 1 (entries 3 to
            // 5) reports nothing. Row 2 (entries 6 to 8) reports all three and resets the
            // threshold.
            if (i >= SceneLists[tagIndex].showIndex) {
                SceneLists[tagIndex].showIndex = 0;
                MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_SHOW, StatisticsConstant.STATISTICS_TYPE_ACTION, "actionShow", SceneLists[tagIndex].list[i].id.ToString(), "", GetType().ToString(), "", null), false);
            }
        }
    }
    /// <summary>
    /// Handles three cases. A cached tag with a nonzero page requests the next page. A cached tag
    /// with page 0 rebuilds the grid from the cache. An uncached tag with page 0 requests the first
    /// page. An uncached tag with a nonzero page does nothing.
    /// </summary>
    public void FetchTakePhotoSceneList(int page) {
        XLua.DelegateBridge a = __Hotfix0_FetchTakePhotoSceneList;
        if (a != null) {
            a.__Gen_Delegate_Imp451(this, page);
            return;
        }
        if (SceneLists[tagIndex] != null) {
            if (page != 0) {
                // An empty cursor means there are no more pages or a request is already in flight.
                // Clearing it before the request keeps repeated scroll events from sending
                // duplicates.
                if (SceneLists[tagIndex].nextPageRecord == "") {
                    return;
                }
                // Captures the tag at request time. The callback compares it with tagIndex so that
                // a reply for a tag the user has left is dropped.
                int index = tagIndex;
                string nextPageRecord = SceneLists[tagIndex].nextPageRecord;
                SceneLists[tagIndex].nextPageRecord = "";
                SceneLists[tagIndex].lastPosition = SceneListContent.anchoredPosition.y;
                Singleton<TakePhotoControl>.Instance.FetchTakePhotoSceneList(nextPageRecord, tags.list[index].id, 0L, delegate(TakePhotoSceneList data) {
                    if (SceneLists[index] == null) {
                        return;
                    }
                    // The cursor is restored before any check, so if the reply is dropped, the
                    // same page can be requested again.
                    SceneLists[index].nextPageRecord = nextPageRecord;
                    if (UIAdapter.CurrPage.GetType() == GetType() && data != null && tagIndex == index) {
                        for (int i = 0; i < data.list.Count; i++) {
                            data.list[i].color = AppUtils.AvatarBgColor;
                        }
                        // Moving showIndex to the old count means ShowReport skips rows that lie
                        // wholly before the appended entries.
                        SceneLists[tagIndex].showIndex = SceneLists[tagIndex].list.Count;
                        SceneLists[tagIndex].list.AddRange(data.list);
                        // Receiving the same cursor that was sent counts as the end. For example,
                        // sending "abc" and getting "abc" back stores an empty string and stops
                        // paging.
                        if (SceneLists[tagIndex].nextPageRecord != data.nextPageRecord) {
                            SceneLists[tagIndex].nextPageRecord = data.nextPageRecord;
                        } else {
                            SceneLists[tagIndex].nextPageRecord = "";
                        }
                        // All elements are destroyed because ReloadData rebuilds the rows through
                        // GetCellView.
                        ClearSceanItem();
                        SceneListScroller.ReloadData();
                        StartCoroutine(ResetPosition(SceneLists[tagIndex].lastPosition));
                    }
                });
                return;
            }
            // The report threshold is derived from the last row built. With lastIndex 5, it is
            // (5-1)*3 = 12 when rooms are visible and (5-2)*3 = 9 otherwise. With lastIndex 0 it
            // goes negative, so every entry is reported.
            if (RoomView.activeSelf) {
                SceneLists[tagIndex].showIndex = (SceneLists[tagIndex].lastIndex - 1) * 3;
            } else {
                SceneLists[tagIndex].showIndex = (SceneLists[tagIndex].lastIndex - 2) * 3;
            }
            ClearSceanItem();
            SceneListScroller.ReloadData();
            // The mask is hidden again by ResetPositionRoutine after the jump.
            LoadingMask.SetActive(true);
            StartCoroutine(ResetPosition(SceneLists[tagIndex].lastPosition));
            return;
        }
        if (page == 0) {
            int index = tagIndex;
            long itsItemId = 0L;
            // A positive recommend is always sent as the item id and points itsCategoryId at the
            // first tag. Otherwise itsItemId is sent only when the current tag is the requested
            // category, and 0 is sent in every other case.
            if (mData.recommend > 0) {
                itsItemId = mData.recommend;
                mData.itsCategoryId = tags.list[0].id;
            } else if (mData.itsCategoryId == tags.list[index].id) {
                itsItemId = mData.itsItemId;
            }
            LoadingMask.SetActive(true);
            // Scrolls to the top and destroys the old rows before the request, so the previous
            // tag's grid is not left on screen.
            SceneListContent.anchoredPosition = UnityEngine.Vector2.zero;
            ClearSceanItem();
            Singleton<TakePhotoControl>.Instance.FetchTakePhotoSceneList("", tags.list[index].id, itsItemId, delegate(TakePhotoSceneList data) {
                // When the reply is dropped (other page, other tag or null data), the loading mask
                // stays visible.
                if (UIAdapter.CurrPage.GetType() == GetType() && data != null && tagIndex == index) {
                    LoadingMask.SetActive(false);
                    for (int i = 0; i < data.list.Count; i++) {
                        data.list[i].color = AppUtils.AvatarBgColor;
                    }
                    // Stored before ReloadData so that GetNumberOfCells and GetCellView can see
                    // the list. showIndex is zeroed afterward, so later row builds report all of
                    // their entries.
                    SceneLists[tagIndex] = data;
                    SceneListScroller.ReloadData();
                    data.showIndex = 0;
                }
            });
        }
    }
    private void ClearSceanItem() {
        XLua.DelegateBridge a = __Hotfix0_ClearSceanItem;
        if (a != null) {
            a.__Gen_Delegate_Imp101(this);
            return;
        }
        for (int i = 0; i < SceneItems.Count; i++) {
            UnityEngine.Object.DestroyImmediate(SceneItems[i].gameObject);
        }
        SceneItems.Clear();
    }
    /// <summary>
    /// Removes only the elements under a reused cell, whether they sit directly in it or one level
    /// deeper inside its vertical group. The i-- makes up for RemoveAt shifting the later elements
    /// down.
    /// </summary>
    private void ClearSceanItem(UnityEngine.Transform parent) {
        XLua.DelegateBridge a = __Hotfix1_ClearSceanItem;
        if (a != null) {
            a.__Gen_Delegate_Imp409(this, parent);
            return;
        }
        for (int i = 0; i < SceneItems.Count; i++) {
            if (SceneItems[i].transform.parent != parent && SceneItems[i].transform.parent.parent != parent) {
                continue;
            }
            UnityEngine.Object.DestroyImmediate(SceneItems[i].gameObject);
            SceneItems.RemoveAt(i);
            i--;
        }
    }
    /// <summary>
    /// Lays out up to three entries of a row, and the slot pattern i % 6 repeats every two rows.
    /// Slots 0 and 5 go directly into the cell at full size. Slots 1 to 4 go into the cell's
    /// VerticalLayoutGroup and are scaled down. Row 0 gives a big 0 followed by stacked 1 and 2.
    /// Row 1 gives stacked 3 and 4 followed by a big 5.
    /// </summary>
    private void ShowList(InfinityScrollCellView cellView, int dataIndex) {
        XLua.DelegateBridge a = __Hotfix0_ShowList;
        if (a != null) {
            a.__Gen_Delegate_Imp415(this, cellView, dataIndex);
            return;
        }
        for (int i = dataIndex * 3; i < SceneLists[tagIndex].list.Count && i < dataIndex * 3 + 3; i++) {
            int slot = i % 6;
            UnityEngine.Transform parent = cellView.transform;
            if (slot != 5 && slot != 0) {
                parent = parent.GetComponentInChildren<UnityEngine.UI.VerticalLayoutGroup>(true).transform;
            }
            // The entry's type selects its icon path, so a type outside 0 to 3 would index past
            // the array.
            SceneLists[tagIndex].list[i].iconUrl = iconUrl[SceneLists[tagIndex].list[i].type];
            SceneItems.Add(UI_TakePhotoSceneItemElement.Create(parent, SceneLists[tagIndex].list[i]));
            // The recommend badge appears only on the list's first entry, and only when both the
            // category and the item id match. Reused elements get it switched off.
            if (i == 0 && mData.itsCategoryId == tags.list[tagIndex].id && mData.itsItemId == SceneLists[tagIndex].list[i].id) {
                SceneItems[SceneItems.Count - 1].Recommend.gameObject.SetActive(true);
            } else {
                SceneItems[SceneItems.Count - 1].Recommend.gameObject.SetActive(false);
            }
            switch (slot) {
            case 0: {
                // Moving the stack out and back makes it the cell's last child, so the big item
                // created just before it comes first. For slot 5, the big item is naturally added
                // after the stack.
                UnityEngine.Transform stack = parent.GetComponentInChildren<UnityEngine.UI.VerticalLayoutGroup>(true).transform;
                stack.SetParent(SceneListContent.transform, false);
                stack.SetParent(parent, false);
                break;
            }
            default:
                // Covers slots 1 to 4.
                SceneItems[SceneItems.Count - 1].GetComponent<UnityEngine.RectTransform>().sizeDelta *= (float)smallSize / (float)bigSize;
                break;
            case 5:
                break;
            }
        }
    }
    /// <summary>
    /// Returns the routine, which callers pass to StartCoroutine.
    /// </summary>
    private System.Collections.IEnumerator ResetPosition(float position) {
        XLua.DelegateBridge a = __Hotfix0_ResetPosition;
        if (a != null) {
            return a.__Gen_Delegate_Imp620(this, position);
        }
        return ResetPositionRoutine(position);
    }
    private System.Collections.IEnumerator ResetPositionRoutine(float position) {
        UnityEngine.UI.ScrollRect scrollRect = SceneView.GetComponent<UnityEngine.UI.ScrollRect>();
        // The ScrollRect is kept disabled until the frame ends, so the rebuilt rows lay out before
        // scrolling is enabled again.
        scrollRect.enabled = false;
        yield return new UnityEngine.WaitForEndOfFrame();
        // If the scroller is gone by the end of the frame, the routine stops without touching the
        // view.
        if (SceneListScroller == null) {
            yield break;
        }
        scrollRect.enabled = true;
        // First jumps to the last built row, then sets the exact saved offset to restore the pixel
        // position.
        SceneListScroller.JumpToDataIndex(SceneLists[tagIndex].lastIndex, false, null);
        SceneListContent.anchoredPosition = new UnityEngine.Vector2(0f, position);
        LoadingMask.SetActive(false);
    }
    protected override void OnShow() {
        XLua.DelegateBridge a = __Hotfix0_OnShow;
        if (a != null) {
            a.__Gen_Delegate_Imp101(this);
            return;
        }
        base.OnShow();
    }
    protected override void InitHeader() {
        XLua.DelegateBridge a = __Hotfix0_InitHeader;
        if (a != null) {
            a.__Gen_Delegate_Imp101(this);
            return;
        }
        // The panel's top edge is lowered by the header height, and Bg's top is raised by the same
        // amount. A header of 120 gives -120 and 120 respectively.
        float headerHeight = UIAdapter.UpdateHeader(PanelCfg, new UnityEngine.Events.UnityAction(OnBackBtnClick), new UnityEngine.Events.UnityAction(OnMoreBtnClick), true);
        transform.rectTransform().offsetMax = new UnityEngine.Vector2(transform.rectTransform().offsetMax.x, -headerHeight);
        Bg.offsetMax = new UnityEngine.Vector2(transform.rectTransform().offsetMax.x, headerHeight);
    }
    protected override void OnResume(IUIData uiData = null) {
        XLua.DelegateBridge a = __Hotfix0_OnResume;
        if (a != null) {
            a.__Gen_Delegate_Imp409(this, uiData);
            return;
        }
        // When returning from a room panel, the room id is copied into the matching entry of the
        // current tag.
        UI_TakePhotoRoomPanelData roomData = UIAdapter.PrevUIData as UI_TakePhotoRoomPanelData;
        if (roomData != null && tagIndex >= 0) {
            for (int i = 0; i < SceneLists[tagIndex].list.Count; i++) {
                if (SceneLists[tagIndex].list[i].id == roomData.id) {
                    SceneLists[tagIndex].list[i].roomId = roomData.roomId;
                }
            }
        }
        UI_TakePhotoSceneListPanelData data = uiData as UI_TakePhotoSceneListPanelData;
        // Deep-link data replaces mData and reselects the tag whose id matches the category,
        // without saving the old tag's scroll offset.
        if (data.fromSchema) {
            mData = data;
            mData.fromSchema = false;
            if (tags != null) {
                for (int j = 0; j < tags.list.Count; j++) {
                    if (mData.itsCategoryId == tags.list[j].id) {
                        tagIndex = j;
                    }
                }
            }
        }
        // recommend is taken from the new data in both branches and again replaces itsItemId.
        mData.recommend = data.recommend;
        mData.itsItemId = mData.recommend;
        ReloadCurrentPage();
    }
    /// <summary>
    /// Has three cases. A positive recommend drops tag 0's cache and forces a first-page request on
    /// tag 0. Otherwise the current tag is reselected. If tags never loaded, they are fetched
    /// again. The room strip is refreshed in every case.
    /// </summary>
    private void ReloadCurrentPage() {
        XLua.DelegateBridge a = __Hotfix0_ReloadCurrentPage;
        if (a != null) {
            a.__Gen_Delegate_Imp101(this);
            return;
        }
        if (tags != null) {
            if (mData.recommend > 0L) {
                if (SceneLists.Count > 0) {
                    SceneLists[0] = null;
                }
                tagIndex = -1;
                OnTagChange(0);
            } else {
                int index = tagIndex;
                // An uncached tag gets tagIndex reset so that OnTagChange fetches it. A cached tag
                // keeps its index, so OnTagChange returns at once and the grid is left as it is.
                if (SceneLists[tagIndex] == null) {
                    tagIndex = -1;
                }
                OnTagChange(index);
            }
        } else {
            OnTagUpdate();
        }
        OnRoomUpdate();
    }
    private void NetConnect(EventMessage message) {
        XLua.DelegateBridge a = __Hotfix0_NetConnect;
        if (a != null) {
            a.__Gen_Delegate_Imp409(this, message);
            return;
        }
        // Reconnecting hides the banner and reloads the current page in the same call.
        HideNonNetElement();
        ReloadCurrentPage();
    }
    private void NetDisconnect(EventMessage message) {
        XLua.DelegateBridge a = __Hotfix0_NetDisconnect;
        if (a != null) {
            a.__Gen_Delegate_Imp409(this, message);
            return;
        }
        ShowNonNetElement();
    }
    public void Refresh() {
        XLua.DelegateBridge a = __Hotfix0_Refresh;
        if (a != null) {
            a.__Gen_Delegate_Imp101(this);
            return;
        }
        // Without a connection, only a tip is shown and nothing is reloaded.
        if (Util.NewAvailable) {
            ReloadCurrentPage();
            return;
        }
        MessageBoxExtension.ShowTip("网络已经断开", 30, 1.5f);
    }
    private void ShowNonNetElement() {
        XLua.DelegateBridge a = __Hotfix0_ShowNonNetElement;
        if (a != null) {
            a.__Gen_Delegate_Imp101(this);
            return;
        }
        // Both banner methods return quietly when no element is assigned.
        if (NonNetElement == null) {
            return;
        }
        NonNetElement.gameObject.SetActive(true);
    }
    private void HideNonNetElement() {
        XLua.DelegateBridge a = __Hotfix0_HideNonNetElement;
        if (a != null) {
            a.__Gen_Delegate_Imp101(this);
            return;
        }
        if (NonNetElement == null) {
            return;
        }
        if (!NonNetElement.gameObject.activeSelf) {
            return;
        }
        NonNetElement.gameObject.SetActive(false);
    }
    public float GetCellViewSize(Norrovel.InfinityScrollView.InfinityScrollView scroller, int dataIndex) {
        XLua.DelegateBridge a = __Hotfix0_GetCellViewSize;
        if (a != null) {
            return a.__Gen_Delegate_Imp622(this, scroller, dataIndex);
        }
        // Every row has RowPrefab's height, whatever its dataIndex is.
        return (RowPrefab.transform as UnityEngine.RectTransform).rect.height;
    }
    protected override void ClearUIComponents() {
        XLua.DelegateBridge a = __Hotfix0_ClearUIComponents;
        if (a != null) {
            a.__Gen_Delegate_Imp101(this);
            return;
        }
        // Drops the serialized references. SceneListScroller stays set, and ResetPositionRoutine
        // checks only that field after its wait.
        TagButtonList = null;
        SelectedButton = null;
        TagListContent = null;
        SceneListContent = null;
        RoomListContent = null;
        SelectedText = null;
        RoomView = null;
        Bg = null;
    }
    public UI_TakePhotoSceneListPanelData mData {
        get {
            // Lazily creates empty data on the first read, so the getter never returns null unless
            // null was set.
            return __Hotfix0_get_mData != null ? __Hotfix0_get_mData.__Gen_Delegate_Imp624(this) : (mPrivateData ?? (mPrivateData = new UI_TakePhotoSceneListPanelData()));
        }
        set {
            XLua.DelegateBridge a = __Hotfix0_set_mData;
            if (a != null) {
                a.__Gen_Delegate_Imp409(this, value);
                return;
            }
            // Writes both fields so that the base panel and this class hold the same object.
            mUIData = value;
            mPrivateData = value;
        }
    }
    public UI_TakePhotoSceneListPanel() {
        XLua.DelegateBridge a = _c__Hotfix0_ctor;
        a?.__Gen_Delegate_Imp101(this);
    }
    /// <summary>
    /// Equals the ceiling of count / 3. For example, 7 entries give 2 + 1 = 3 rows, 6 give 2 and 0
    /// give 0.
    /// </summary>
    public int GetNumberOfCells(Norrovel.InfinityScrollView.InfinityScrollView scroller) {
        XLua.DelegateBridge a = __Hotfix0_GetNumberOfCells;
        if (a != null) {
            return a.__Gen_Delegate_Imp621(this, scroller);
        }
        if (tagIndex < 0 || SceneLists[tagIndex] == null) {
            return 0;
        }
        int fullRows = SceneLists[tagIndex].list.Count / 3;
        int partRow;
        if (SceneLists[tagIndex].list.Count % 3 == 0) {
            partRow = 0;
        } else {
            partRow = 1;
        }
        return fullRows + partRow;
    }
    public InfinityScrollCellView GetCellView(Norrovel.InfinityScrollView.InfinityScrollView scroller, int dataIndex) {
        XLua.DelegateBridge a = __Hotfix0_GetCellView;
        if (a != null) {
            return a.__Gen_Delegate_Imp623(this, scroller, dataIndex);
        }
        if (tagIndex < 0 || SceneLists[tagIndex] == null) {
            return null;
        }
        // The cell may be a reused one. Its leftover elements are removed before the row is filled
        // again.
        InfinityScrollCellView cellView = scroller.GetCellView(RowPrefab);
        ClearSceanItem(cellView.transform);
        ShowList(cellView, dataIndex);
        // Records the most recently built row. A cache restore uses it for showIndex, and
        // ResetPositionRoutine uses it as the jump target.
        SceneLists[tagIndex].lastIndex = dataIndex;
        ShowReport(dataIndex);
        return cellView;
    }
}
