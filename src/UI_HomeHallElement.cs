/*
 * Drives a home screen with three parts: an auto-advancing banner of notices with page circles, a
 * list of category rows built from a home model, and preview video playback in one visible item.
 * Create loads the prefab and runs Init, which subscribes to network and lottery-timer messages,
 * requests notices and home content, and renders the static HomeHallModel models until responses
 * arrive. Each response rebuilds its part of the screen. Rebuilding the rows records which rows
 * and items can show video, then asks the shared video play model to start playback. Drag events
 * from the rows pause, resume or start that playback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_HomeHallElement : MonoBehaviour
{
    #region Temp

    /// <summary>
    /// Key of the cell now playing, as "row_col" (for example "1_2"); it is cleared on every
    /// rebuild so the same cell can be chosen again.
    /// </summary>
    private string _currentRowCol = "";

    private List<UI_HomeCategoryElement> _rows = new List<UI_HomeCategoryElement>();

    /// <summary>
    /// Indexes of rows whose model reports ContainVideo, in list order.
    /// </summary>
    private List<int> _videoAvaliableRowIndexes = new List<int>();

    /// <summary>
    /// Row index to the item indexes last reported visible when a drag on that row ended; rows
    /// never dragged have no entry.
    /// </summary>
    private Dictionary<int, List<int>> _visibleColIndexes = new Dictionary<int, List<int>>();

    /// <summary>
    /// Row index to the indexes of its items whose VideoAvailable is true; only rows in
    /// _videoAvaliableRowIndexes get a key.
    /// </summary>
    private Dictionary<int, List<int>> _videoDataAvaliableIndexes = new Dictionary<int, List<int>>();

    #endregion

    #region UI

    /// <summary>
    /// Resource path passed to ResLoader in Create.
    /// </summary>
    private static string PATH = "Prefab/UIPrefab/Element/UI_HomeHallElement";

    [SerializeField] public HorizontalScrollSnap BannerScrollSnap;

    [SerializeField] public RectTransform PageIndexerContainer;

    [SerializeField] public RectTransform OtherContent;

    [SerializeField] public Text BuildText;

    [SerializeField] public Text ProxyText;

    [SerializeField] public UI_NonNetElement NonNetElement;

    [SerializeField] public UI_HomeFocusElement HomeFocusElement;

    #endregion


    private int nextRequestDelayTime;
    private Coroutine DelayRequest;
    private Coroutine DelayNext;
    private bool hasShow;


    private List<PageCircleElement> pageCircleList;

    private long _itsCategoryId;
    private long _itsItemId;

    private HomeModel _homeModel;

    private HomeModel _shownHomeModel;

    #region Init

    private void Init()
    {
        // Must exist before any banner update, because both the onRelease listener and
        // UpdateBannerNotice use this list.
        pageCircleList = new List<PageCircleElement>(10);
        BannerScrollSnap.onRelease.AddListener(UpdatePageCircle);
        InitPageData();
        MsgMgr.AddListener(UIEventID.NetConnect, NetConnect);
        MsgMgr.AddListener(UIEventID.NetDisconnect, NetDisconnect);
        
        MsgMgr.AddListener(UIEventID.LotteryRefreshTimer,OnLotteryRefreshTimer);

        HomeFocusElement.Init();
        HomeFocusElement.ShowLottery = ShowLottery;
        
        // The fetches above complete through callbacks, so the static models fill the screen until
        // OnNoticesResponse and OnHomeListResponse replace them.
        UpdateBannerNotice(HomeHallModel.BannerNoticeFakeModels);
        UpdateHomeCategory(HomeHallModel.FakeHomeModel);
    }


    private void OnDestroy()
    {
        // Removes the listeners that Init added, so MsgMgr keeps no handlers for a destroyed
        // element.
        MsgMgr.RemoveListener(UIEventID.NetConnect, NetConnect);
        MsgMgr.RemoveListener(UIEventID.NetDisconnect, NetDisconnect);
        
        MsgMgr.RemoveListener(UIEventID.LotteryRefreshTimer,OnLotteryRefreshTimer);
    }


    //初始化界面数据
    private void InitPageData()
    {
        ReloadData(true);
    }

    //initiative, load data from backend
    private void ReloadData(bool showWaiting = true)
    {
        if (showWaiting)
        {
            MessageBoxExtension.ShowWaiting(this, false);
        }

        HomeHallModel.Instance.FetchNotices(OnNoticesResponse);
        // Uses the ids stored by the public ReloadData overload; both are zero unless that
        // overload was called.
        HomeHallModel.Instance.FetchHomeContentList(_itsCategoryId, _itsItemId, OnHomeListResponse);

        ChatModel.Instance.RequestBaseCfgData();

        UpdateAvatarInfo?.Invoke();
    }

    private void ShowTestUtilMsg()
    {
        BuildText.Hide();
        ProxyText.Hide();
    }

    //response, on notices backend return
    private void OnNoticesResponse(List<BannerNoticeModel> noticeModels)
    {
        // Both responses hide the waiting box, so whichever arrives first removes it.
        MessageBoxExtension.HideWaiting(this);
        UpdateBannerNotice(noticeModels);
    }

    //update banner notice 
    private void UpdateBannerNotice(List<BannerNoticeModel> noticeModels)
    {
        // A null list keeps the current banners; an empty list clears them and leaves no page
        // circles.
        if (noticeModels != null)
        {
            BannerScrollSnap.ClearAndReset();
            PageIndexerContainer.DestroyAllChild();
            pageCircleList.Clear();
            foreach (BannerNoticeModel noticeModel in noticeModels)
            {
                LayoutElement noticeButton = UI_BannerButton.Create(noticeModel)
                    .GetComponent<LayoutElement>();
                BannerScrollSnap.PushLayoutElement(noticeButton);
                // Creates one page circle per banner, so circle index i matches banner index i in
                // UpdatePageCircle.
                pageCircleList.Add(PageCircleElement.Create(PageIndexerContainer));
            }

            UpdatePageCircle(0);
        }
    }

    //response, on home list return
    private void OnHomeListResponse(HomeModel homeModel)
    {
        MessageBoxExtension.HideWaiting(this);
        // A null model leaves the rows from the previous model on screen.
        if (homeModel == null)
        {
            return;
        }

        _homeModel = homeModel;
        UpdateHomeCategory(homeModel);
    }

    //update home list 
    private void UpdateHomeCategory(HomeModel homeModel)
    {
        if (homeModel.list != null)
        {
            // All index caches are keyed by row position, so they must be emptied together before
            // the rows are rebuilt.
            _rows.Clear();
            _visibleColIndexes.Clear();
            _videoAvaliableRowIndexes.Clear();
            _videoDataAvaliableIndexes.Clear();
            OtherContent.DestroyAllChild();
            _currentRowCol = "";
            // StartPlayVideo reads item counts from this model, which matches the rows built here,
            // while _homeModel holds only backend responses.
            _shownHomeModel = homeModel;
            for (int idx = 0; idx < homeModel.list.Count; idx++)
            {
                var model = homeModel.list[idx];
                var category = UI_HomeCategoryElement.Create(model, OtherContent);
                category.BeginDragHandler += ElementOnBeginDragHandler;
                category.EndDragHandler += ElementOnEndDragHandler;
                if (model.ContainVideo)
                {
                    _videoAvaliableRowIndexes.Add(idx);
                    var indexes = new List<int>();
                    for (int itemIdx = 0; itemIdx < model.itemList.Count; itemIdx++)
                    {
                        var it = model.itemList[itemIdx];
                        if (it.VideoAvailable)
                        {
                            indexes.Add(itemIdx);
                        }
                    }

                    _videoDataAvaliableIndexes.Add(idx, indexes);
                }

                _rows.Add(category);
            }

            AppUtils.RefreshLayout(this, OtherContent, 0.02f, null);
            if (this.isActiveAndEnabled)
            {
                // Playback waits 0.75 seconds, after the layout refresh queued above, and starts
                // only if the element is active; otherwise a later drag end starts it.
                this.Delay(0.75f, () => { StartPlayVideo(); });
            }
        }

        // The focus area is updated even when the model has no list.
        HomeFocusElement.UpdateFocus(homeModel);
    }

    private void UpdatePageCircle(int _currPage)
    {
        // Stopping by name cancels only coroutines started by name, which is how this coroutine is
        // always started in this class.
        StopCoroutine("GoNextBannerContent");

        if (pageCircleList.Count == 0)
        {
            return;
        }

        for (var page = 0; page < pageCircleList.Count; page++)
        {
            // Marks only the circle whose index equals the released page as selected; any other
            // index clears them all.
            pageCircleList[page].Selected = _currPage == page;
        }

        if (isActiveAndEnabled)
        {
            StartCoroutine("GoNextBannerContent");
        }
    }

    IEnumerator GoNextBannerContent()
    {
        yield return new WaitForSeconds(3.0f);

        // After 3 seconds the banner moves one step, and from the last banner it wraps to index 0;
        // for example, with 4 banners and CurrentIndex 3 it moves to 0.
        if (BannerScrollSnap.CurrentIndex + 1 == BannerScrollSnap.LayoutElementCount())
        {
            BannerScrollSnap.MoveToIndex(0);
        }
        else
        {
            BannerScrollSnap.SnapToNext();
        }
    }

    public static UI_HomeHallElement Create()
    {
        var obj = ResLoader.LoadAndCreat(PATH, false);
        var element = obj.GetComponent<UI_HomeHallElement>();
        // Init is called here, so any instance not built through Create has no listeners and no
        // banner data.
        element.Init();
        return element;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        StopCoroutine("GoNextBannerContent");
    }

    public void Show(bool animation = false)
    {
        gameObject.SetActive(true);
        StopCoroutine("GoNextBannerContent");
        StartCoroutine("GoNextBannerContent");

        // The home content is fetched again on each show only while the last response had a
        // positive nextCollarTime; the lottery timer message uses the same test.
        if (_homeModel != null && _homeModel.nextCollarTime > 0)
        {
            HomeHallModel.Instance.FetchHomeContentList(_itsCategoryId, _itsItemId, OnHomeListResponse);
        }
    }

    public System.Action UpdateAvatarInfo;

    private void NetConnect(EventMessage message)
    {
        HideNonNetElement();
        ReloadData(true);
    }

    private void NetDisconnect(EventMessage message)
    {
        ShowNonNetElement();
    }
    
    private void OnLotteryRefreshTimer(EventMessage message)
    {
        if (_homeModel != null && _homeModel.nextCollarTime > 0)
        {
            HomeHallModel.Instance.FetchHomeContentList(_itsCategoryId, _itsItemId, OnHomeListResponse);
        }
    }

    public void Refresh()
    {
        if (Util.NewAvailable)
        {
            // Reloads only when Util.NewAvailable is true; otherwise it shows a tip and does not
            // fetch.
            ReloadData(true);
        }
        else
        {
            MessageBoxExtension.ShowTip("网络已经断开", 30, 1.5f);
        }
    }

    private void ShowNonNetElement()
    {
        if (NonNetElement == null)
        {
            return;
        }

        NonNetElement.gameObject.SetActive(true);
    }

    private void HideNonNetElement()
    {
        if (NonNetElement == null)
        {
            return;
        }

        // Returns when the panel is already hidden, so reconnect messages do not set it inactive
        // again.
        if (!NonNetElement.gameObject.activeSelf)
        {
            return;
        }

        NonNetElement.gameObject.SetActive(false);
    }

    #endregion

    private void ShowLottery()
    {
        Debug.Log("ShowLottery");
        // The lottery element opens only when the current page is a UI_IMFrameworkPanel; on other
        // pages the call does nothing.
        UI_IMFrameworkPanel uiImFrameworkPanel = UIAdapter.CurrPage as UI_IMFrameworkPanel;
        if (uiImFrameworkPanel != null)
        {
            UI_HomeLotteryElement lotteryElement = UI_HomeLotteryElement.Create();
            lotteryElement.transform.SetParent(uiImFrameworkPanel.transform, false);
            lotteryElement.gameObject.SetActive(true);
            // After the lottery ends, data reloads without the waiting box.
            lotteryElement.FinishLottery = () => ReloadData(false);
        }
    }

    public void ReloadData(long itsCategoryId = 0, long itsItemId = 0)
    {
        _itsCategoryId = itsCategoryId;
        _itsItemId = itsItemId;
        // Both ids are stored even when they are zero, but a fetch runs only when at least one is
        // non-zero.
        if (_itsCategoryId == 0 && _itsItemId == 0)
        {
            return;
        }

        ReloadData(true);
    }

    private void StartPlayVideo()
    {
        // Rows 0, 1 and 2 are the only rows that can be picked, and when a row has no drag record
        // its columns 0 to 2 are the only candidates.
        List<int> defaultVisibleColIndexes = new List<int>() {0, 1, 2};
        var visibleRowIndexes = defaultVisibleColIndexes;

        if (_videoAvaliableRowIndexes.Count == 0)
        {
            return;
        }

        int rowCount = _rows.Count;
        // One id is kept for the element's lifetime; callbacks carrying any other id are ignored.
        if (string.IsNullOrEmpty(_uuid))
        {
            _uuid = Guid.NewGuid().ToString();
        }

        Main.Model.HomeItemVideoPlayModel.Instance.PlayVideo((extra) =>
        {
            if (!extra.Equals(_uuid))
            {
                return;
            }

            if (_draging)
            {
                return;
            }

            // Example: video rows {1, 4} meet rows {0, 1, 2} to give {1}, so row 1 is chosen.
            var avails = visibleRowIndexes.Intersect(_videoAvaliableRowIndexes).ToList();

            if (avails.Count == 0)
            {
                return;
            }

            var hasVideoRow = Util.GetRandomInList(avails);

            if (hasVideoRow >= rowCount)
            {
                hasVideoRow = 0;
            }

            var cat = _shownHomeModel.list[hasVideoRow];
            var colCount = cat.itemList.Count;

            if (_visibleColIndexes.ContainsKey(hasVideoRow))
            {
                if (_visibleColIndexes[hasVideoRow].Count > 0)
                {
                    // This assigns the captured variable, so later runs of this same callback
                    // start from the row's drag-recorded list and no longer from {0, 1, 2}.
                    defaultVisibleColIndexes = _visibleColIndexes[hasVideoRow];
                }
            }

            // Example: visible columns {0, 1, 2} and video items {2, 5} give {2}, so the cell
            // becomes "1_2".
            var x = defaultVisibleColIndexes.Intersect(_videoDataAvaliableIndexes[hasVideoRow]).ToList();

            if (x.Count == 0)
            {
                return;
            }

            var hasVideoElement = Util.GetRandomInList(x);

            if (hasVideoElement >= colCount)
            {
                hasVideoElement = 0;
            }

            if (hasVideoRow < rowCount && hasVideoElement < colCount)
            {
                var rowCol = hasVideoRow + "_" + hasVideoElement;
                // If the chosen cell is already playing, playback is left as it is.
                if (_currentRowCol.Equals(rowCol))
                {
                    return;
                }

                _currentRowCol = rowCol;

                Main.Model.HomeItemVideoPlayModel.Instance.RemovePlayer(this._currentPlayVideoElement);

                _currentPlayVideoScroll = _rows[hasVideoRow];
                // Assumes the children of ItemContent are in the same order as the category's
                // itemList.
                _currentPlayVideoElement = _rows[hasVideoRow].ItemContent
                    .GetChild(hasVideoElement).GetComponent<UI_HomeCategoryItemElement>();

                Main.Model.HomeItemVideoPlayModel.Instance.Play(_currentPlayVideoElement, _uuid);
            }
        }, _uuid);
    }

    private UI_HomeCategoryElement _currentPlayVideoScroll;
    private UI_HomeCategoryItemElement _currentPlayVideoElement;
    private string _uuid;


    private bool _draging;


    private void ElementOnEndDragHandler(UI_HomeCategoryElement obj, List<int> visibleColIndexes)
    {
        _draging = false;
        var idx = _rows.IndexOf(obj);
        // Keyed by the row's position in _rows, so it matches the keys StartPlayVideo looks up.
        _visibleColIndexes[idx] = visibleColIndexes;

        if (obj == _currentPlayVideoScroll) // drag current play scroll 
        {
            // Resumes the same cell that was paused when the drag began, without picking a new
            // one.
            Main.Model.HomeItemVideoPlayModel.Instance.Play(_currentPlayVideoElement, _uuid);
            return;
        }

        // Playback is started here only when no cell has played yet; after a drag on any other row
        // the current video keeps playing.
        if (_currentPlayVideoElement == null && _currentPlayVideoScroll == null)
        {
            StartPlayVideo();
        }
    }

    private void ElementOnBeginDragHandler(UI_HomeCategoryElement obj)
    {
        // While this is true, StartPlayVideo's callback returns before choosing a cell.
        _draging = true;
        if (obj == _currentPlayVideoScroll)
        {
            Main.Model.HomeItemVideoPlayModel.Instance.Pause(_currentPlayVideoElement);
        }
    }
}
