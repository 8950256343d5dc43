/*
 * Builds the action panel: one tab item and one swipeable page container for each tag in
 * ChatModel's solo or double tag list, with up to OnePageNum action items per page. Init fills the
 * lists, fetching them first when empty, and InitData creates the tabs and pages. TagClickHandle
 * switches the visible container and the page dots, and UpdatePageIndex follows swipes. Messages
 * registered in Awake rebuild the recent and self tags. Each shown tag and action is reported to
 * StatisticsManager.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class AnimationListElement : MonoBehaviour
{
    /// <summary>
    /// These are tag ids with fixed roles: -2 is the recent-actions tag and -1 the self tag. An
    /// aType of 1 selects ChatModel's solo lists, and any other value selects the double lists.
    /// </summary>
    private const int RECENTLY_KEY = -2;
    private const int SELF_KEY = -1;
    private const int ACTION_ORDER = 1;
    
    private int aType = -1;
    public System.Action<ActionListItem> OnClickHandle;
    public System.Action<ActionListItem> OnLongPressHandle;
    public System.Func<bool> OnTagChanged;
    
    [SerializeField] public HorizontalScrollSnap PageTemplate;
    [SerializeField] public RectTransform TagContainer;
    [SerializeField] public RectTransform ContentPanel;
    [SerializeField] public RectTransform ContentTemplate;
    [SerializeField] public RectTransform LockImageTemplate;
    
    [SerializeField] public RectTransform PageIndexerContainer;
    [SerializeField] public Image Line;
    private static string PATH = "Prefab/IM/ActionList/AnimationListElement";

    /// <summary>
    /// Both dictionaries are keyed by tag id and filled together in InitData. TagClickHandle and
    /// UpdatePageCircle index them directly, so a selected id must be present in both.
    /// </summary>
    private Dictionary<int, HorizontalScrollSnap> tagContentDic = new Dictionary<int, HorizontalScrollSnap>();
    private Dictionary<int, ActionTagItem> tagDic = new Dictionary<int, ActionTagItem>();
    private List<PageCircleElement> pageCircleList = new List<PageCircleElement>(24);
    private int OnePageNum = 1;
    private bool dps = false;

    public bool isInit
    {
        get { return this.dps; }
        private set { this.dps = value; }
    }

    /// <summary>
    /// Holds the id of the selected tag, not a page number. ClearPageCache sets it to int.MinValue
    /// so that the next tag click always counts as a change.
    /// </summary>
    int currentPage = 0;
    GenderType _genderType = GenderType.Unknown;
    private void Awake()
    {
        MsgMgr.AddListener(UIEventID.ACTION_RECENTLY_CHANGE, OnRecentlyChanged);
        MsgMgr.AddListener(UIEventID.COLLECT_ACTION_CHANGE, UpdateSelfAnimData);
    }

    /// <summary>
    /// Reports tag stats, then rebuilds only when the gender changed and aType uses the double
    /// lists. Solo actions are filtered with GenderType.Unknown, so a gender change cannot alter
    /// them.
    /// </summary>
    public void SetData(int _aType,GenderType gender)
    {
        bool genderChange = !(this._genderType == gender);
        this.aType = _aType;
        this._genderType = gender;
        this.ShowTagReport();
        if (!genderChange || _aType == ACTION_ORDER)
        {
            return;
        }
        this.ClearPageCache();
        InitData(aType == ACTION_ORDER? Singleton<ChatModel>.Instance.soloActionTagList : Singleton<ChatModel>.Instance.doubleActionTagList);
        this.UpdateRecentlyData();
    }
    
    /// <summary>
    /// Builds from the cached tag list. If that list is null or empty, it asks ChatModel to fetch
    /// it and builds in the callback, but only when the fetch reports success, which can be after
    /// Init returns.
    /// </summary>
    public void Init(int _aType, int _onePageNum, System.Action<ActionListItem> _OnClickHandle, System.Action<ActionListItem> _OnLongPressHandle,GenderType gender)
    {
        this.isInit = true;
        this._genderType = gender;
        this.OnePageNum = _onePageNum;
        // Destroys the tags and pages of any earlier build, so InitData can add the same tag ids
        // again without Dictionary.Add throwing.
        ClearPageCache();
        this.aType = _aType;
        this.OnClickHandle = _OnClickHandle;
        this.OnLongPressHandle = _OnLongPressHandle;
        this.ShowTagReport();
        if (aType == ACTION_ORDER)
        {
            if (Singleton<ChatModel>.Instance.soloActionTagList == null ||
                Singleton<ChatModel>.Instance.soloActionTagList.Count == 0)
            {
                Singleton<ChatModel>.Instance.FetchAnimationCfg(ACTION_ORDER, ("-1"), (x) =>
                {
                    if (x)
                    {
                        InitData(Singleton<ChatModel>.Instance.soloActionTagList);
                        this.UpdateRecentlyData();
                        if (Singleton<ChatModel>.Instance.soloActionTagList.Count == 0)
                        {
                            MessageBoxExtension.ShowTip("单人动作列表为空",30,1.5f);
                        }
                    }
                });
            }
            else
            {
                InitData(Singleton<ChatModel>.Instance.soloActionTagList);
                this.UpdateRecentlyData();
            }
        }
        else
        {
            if ( Singleton<ChatModel>.Instance.doubleActionTagList == null ||
                Singleton<ChatModel>.Instance.doubleActionTagList.Count == 0)
            {
                Singleton<ChatModel>.Instance.FetchAnimationCfg(this.aType, ("-1"), (x) =>
                {
                    if (x)
                    {
                        InitData(Singleton<ChatModel>.Instance.doubleActionTagList);
                        this.UpdateRecentlyData();
                        if (Singleton<ChatModel>.Instance.doubleActionTagList.Count == 0)
                        {
                            MessageBoxExtension.ShowTip("双人动作列表为空",30,1.5f);
                        }
                    }
                });
            }
            else
            {
                InitData(Singleton<ChatModel>.Instance.doubleActionTagList);
                this.UpdateRecentlyData();
            }
        }
        this.HideSeperatorLine(false);
    }

    /// <summary>
    /// Runs only when the message's first parameter equals aType and a self tag exists. It rebuilds
    /// from the self tag's own data, without gender filtering. An empty list leaves the old pages
    /// in place.
    /// </summary>
    private void UpdateSelfAnimData(EventMessage msg)
    {
        if (int.Parse(msg.Params[0].ToString()) == aType && tagContentDic.ContainsKey(SELF_KEY))
        {
            var actionList = tagDic[SELF_KEY].data.actionList;
            if (actionList.Count > 0)
            {
                tagContentDic[SELF_KEY].ClearAndReset();
                // With 10 actions and OnePageNum 4 this gives 3 pages of 4, 4 and 2. With 8
                // actions the remainder is 0, so the last page takes the full 4.
                int totalPage = Mathf.CeilToInt(actionList.Count / (float) this.OnePageNum);
                for (int i = 0; i < totalPage; i++)
                {
                    int indexStart = i * this.OnePageNum;
                    int tmpCount = actionList.Count % this.OnePageNum;
                    tmpCount = tmpCount == 0 ? this.OnePageNum : tmpCount;
                    int count = i == totalPage - 1 ? tmpCount : this.OnePageNum;
                    List<ActionInfoVO> pageActionList = actionList.GetRange(indexStart, count);
                    RebuildOnePage(pageActionList, tagContentDic[SELF_KEY], SELF_KEY);
                }
            }
        }
    }

    private void OnRecentlyChanged(EventMessage msg)
    {
        if (int.Parse(msg.Params[0].ToString()) == aType)
        {
            this.UpdateRecentlyData();
        }
    }

    /// <summary>
    /// 更新最近数据
    /// </summary>
    private void UpdateRecentlyData()
    {
        // Needs a built recent tag. The whole recent list goes on a single page without splitting,
        // and an empty list keeps the old page.
        if (tagContentDic.ContainsKey(RECENTLY_KEY))
        {
            List<ActionInfoVO> recentlyList = aType == ACTION_ORDER? Singleton<ChatModel>.Instance.recentlySoloList : Singleton<ChatModel>.Instance.recentlyDoubleList;
            if (recentlyList.Count > 0)
            {
                tagContentDic[RECENTLY_KEY].ClearAndReset();
                RebuildOnePage(recentlyList, tagContentDic[RECENTLY_KEY], RECENTLY_KEY);
            }
        }
    }
    
    /// <summary>
    /// For each tag, creates its tab item and a hidden clone of PageTemplate that holds its pages.
    /// A duplicate tag id makes Dictionary.Add throw.
    /// </summary>
    private void InitData(List<ActionTagInfoVO> tagData)
    {

        if (tagData != null)
        {
            foreach (var tag in tagData)
            {
                ActionTagItem item = ActionTagItem.Create(tag, TagClickHandle);
                tagDic.Add(tag.id, item);
                item.transform.SetParent(this.TagContainer, false);
                
                
                HorizontalScrollSnap content = Instantiate(PageTemplate);
                content.onRelease.AddListener(UpdatePageIndex);
                content.transform.SetParent(ContentPanel, false);
                content.name = tag.id + "Content" + aType;
                tagContentDic.Add(tag.id, content); // 建立索引
                content.gameObject.SetActive(false);
                int tmp = 10;
                
                int totalPage = Mathf.CeilToInt(tag.actionList.Count / (float) this.OnePageNum);
                for (int i = 0; i < totalPage; i++)
                {
                    int indexStart = i * this.OnePageNum;
                    int tmpCount = tag.actionList.Count % this.OnePageNum;
                    tmpCount = tmpCount == 0 ? this.OnePageNum : tmpCount;
                    int count = i == totalPage - 1 ? tmpCount : this.OnePageNum;
                    // Slices are filtered after splitting, so a page can hold fewer than
                    // OnePageNum items.
                    GenderType gender = aType == ACTION_ORDER ?GenderType.Unknown : this._genderType;
                    var pageActionList = Singleton<ChatModel>.Instance.FilterActionWithGender(tag.actionList.GetRange(indexStart,count), gender);
                    // A null filter result adds no page, so page names can skip numbers.
                    if (pageActionList != null)
                    {
                        var layoutElement = RebuildOnePage(pageActionList, content, tag.id);
                        layoutElement.name = "page-" + i;
                    }
                }
                // The lock element is pushed after the pages, so it counts as one more layout
                // element and gets its own page dot.
                if (tag.hasLocked)
                {
                    var element = Instantiate(LockImageTemplate).GetComponent<LayoutElement>();
                    element.name = "lockElement";
                    element.gameObject.SetActive(true);
                    content.PushLayoutElement(element);
                    element.GetComponentInChildren<Text>().text = $"Lv {tmp} 级解锁全部动作"; 
                }
            }
            // Selection waits for a layout refresh on the last tag item, 50/1000f = 0.05. It picks
            // ChatModel's default tag if that tag was built, else the first tag. While the object
            // is inactive, no tag is selected.
            if (tagData.Count > 0 && gameObject.activeInHierarchy)
            {
                AppUtils.RefreshLayout(this, tagDic[tagData[tagData.Count-1].id].transform , 50/1000f, () =>
                {
                    int defaultID = Singleton<ChatModel>.Instance.DefaultCheckedTagId(aType);
                    if (tagDic.ContainsKey(defaultID))
                    {
                        TagClickHandle(tagDic[defaultID].data);
                    }
                    else
                    {
                        TagClickHandle(tagDic[tagData[0].id].data);
                    } 
                });
            }
        }
    }

    



    /// <summary>
    /// 建立一个页面
    /// </summary>
    private LayoutElement RebuildOnePage(List<ActionInfoVO> actionList, HorizontalScrollSnap pageContainer, int tag)
    {
        // Fills a clone of ContentTemplate with one item per action, each tagged with the tag id,
        // and appends the clone as a layout element of pageContainer.
        LayoutElement element = Instantiate(this.ContentTemplate.gameObject).GetComponent<LayoutElement>();
        for (int i = 0; i < actionList.Count; i++)
        {
            ActionListItem item = ActionListItem.Create(actionList[i], tag);
            // Handlers are copied at build time, so assigning new ones to this element later does
            // not reach items already built.
            item.OnClickHandle = OnClickHandle;
            item.OnLongPressHandle = OnLongPressHandle;
            item.transform.SetParent(element.transform, false);
        }
        element.gameObject.SetActive(true);
        pageContainer.PushLayoutElement(element);
		return element;
    }
    
    public void HideSeperatorLine(bool isHidden)
    {
        this.Line.gameObject.SetActive(!isHidden);
    }

    /// <summary>
    /// Receives the page index from the scroll snap on release. Reports that page for the selected
    /// tag found in the solo or double list, then refreshes the dots.
    /// </summary>
    private void UpdatePageIndex(int _currPage)
    {
        if (aType == ACTION_ORDER)
        {
            var tagList = Singleton<ChatModel>.Instance.soloActionTagList;
            foreach (var tag in tagList)
            {
                if (tag.id == currentPage)
                {
                    ShowReport(tag, _currPage);
                }
            }
        }
        else
        {
            var tagList = Singleton<ChatModel>.Instance.doubleActionTagList;
            foreach (var tag in tagList)
            {
                if (tag.id == currentPage)
                {
                    ShowReport(tag, _currPage);
                }
            }
        }
        
        UpdatePageCircle(currentPage);
    }

    /// <summary>
    /// On a new tag: notifies OnTagChanged, then deselects and hides the old tag. It then selects,
    /// rewinds to page 0, shows and reports the new one. vo.id must be a key of both dictionaries.
    /// The dots refresh even on a repeat click.
    /// </summary>
    private void TagClickHandle(ActionTagInfoVO vo)
    {
        if (vo.id != currentPage)
        {
            OnTagChanged?.Invoke();
            if (tagDic.ContainsKey(currentPage))
            {
                tagDic[currentPage].SelectState = false;
            }

            if (tagContentDic.ContainsKey(currentPage))
            {
                tagContentDic[currentPage].gameObject.SetActive(false);
            }
            
            currentPage = vo.id;
            tagDic[currentPage].SelectState = true;
            tagContentDic[currentPage].MoveToIndex(0);
            tagContentDic[currentPage].gameObject.SetActive(true);
            ShowReport(vo,0);
        }

        UpdatePageCircle(currentPage);
    }

    private void UpdatePageCircle(int id)
    {
        // Counts every layout element, the lock element included. The indicator shows only for
        // more than one page, and dots are created on demand up to that count.
        int pageCount = tagContentDic[id].LayoutElementCount();
        if (pageCount > 1)
        {
            this.PageIndexerContainer.gameObject.SetActive(true);
            while (pageCount > pageCircleList.Count)
            {
                pageCircleList.Add(PageCircleElement.Create(this.PageIndexerContainer));
            }
        }
        else
        {
            this.PageIndexerContainer.gameObject.SetActive(false);
        }

        // The selected dot is CurrentIndex modulo OnePageNum. For example, CurrentIndex 2 with
        // OnePageNum 8 selects dot 2.
        int currPage = tagContentDic[id].CurrentIndex % OnePageNum; 
        for (int i = 0; i < pageCircleList.Count; i++)
        {
            pageCircleList[i].gameObject.SetActive(i < pageCount);
            pageCircleList[i].Selected = currPage == i;
        }
    }
    
    /// <summary>
    /// Only loads the prefab and returns its component. Init must run before the element is used.
    /// </summary>
    public static AnimationListElement Create(int _aType)
    {

        var item = ResLoader.LoadAndCreat(PATH).GetComponent<AnimationListElement>();
        return item;
    }

    /// <summary>
    /// Listeners are removed before each page is destroyed, so destroyed pages stop calling
    /// UpdatePageIndex. The dictionaries are emptied at once, while Unity defers the destruction
    /// itself.
    /// </summary>
    private void ClearPageCache()
    {
        if (tagContentDic == null)
        {
            return;
        }
        foreach (var page in tagContentDic.Values)
        {
            if (page != null)
            {
                page.onRelease.RemoveAllListeners();
                page.onLerpComplete.RemoveAllListeners();
                UnityEngine.Object.Destroy(page.gameObject);
            }
        }

        this.tagContentDic.Clear();
        foreach (var tag in tagDic.Values)
        {
            if (tag != null)
            {
                UnityEngine.Object.Destroy(tag.gameObject);
            }
        }
        this.tagDic.Clear();
        this.currentPage = int.MinValue;
    }

    private void OnDestroy()
    {
      MsgMgr.RemoveListener(UIEventID.ACTION_RECENTLY_CHANGE, OnRecentlyChanged);
      MsgMgr.RemoveListener(UIEventID.COLLECT_ACTION_CHANGE, UpdateSelfAnimData);
    }

    /// <summary>
    /// Reports a tag-shown event for each tag in the current list and, for the selected tag, the
    /// actions on its first page. It does nothing while the list is null.
    /// </summary>
    public void ShowTagReport()
    {
        var tagDatas = aType == ACTION_ORDER? Singleton<ChatModel>.Instance.soloActionTagList :
            Singleton<ChatModel>.Instance.doubleActionTagList;
        if (tagDatas == null)
        {
            return;
        }
        foreach (var tag in tagDatas)
        {
            // app统计: 动作面板tag展示,上报tag详情
            MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_SHOW, 
                "tag", "tagShow", tag.id.ToString(), tag.ToString(), this.GetType().ToString()));
            // 上报每个tag下的第一页
            if (tag.id == currentPage)
            {
                ShowReport(tag, 0);
            }
        }
    }

    /// <summary>
    /// Slices and filters page i the same way InitData does. A negative i becomes 0. For example,
    /// with 10 actions and OnePageNum 4, i = 2 gives start 8 and count 2, while i = 3 starts at 12
    /// and returns without reporting.
    /// </summary>
    public void ShowReport(ActionTagInfoVO tag, int i = 0)
    {
        if (i < 0)
        {
            i = 0;
        }
        if (tag.actionList.Count == 0)
        {
            return; 
        }
        int totalPage = Mathf.CeilToInt(tag.actionList.Count / (float) this.OnePageNum);
        int indexStart = i * this.OnePageNum;
        if (indexStart >= tag.actionList.Count)
        {
            return;
        }
        
        int tmpCount = tag.actionList.Count % this.OnePageNum;
        tmpCount = tmpCount == 0 ? this.OnePageNum : tmpCount;
        int count = i == totalPage - 1 ? tmpCount : this.OnePageNum;
        GenderType gender = aType == ACTION_ORDER ?GenderType.Unknown : this._genderType;
        var pageActionList = Singleton<ChatModel>.Instance.FilterActionWithGender(tag.actionList.GetRange(indexStart,count), gender);

        if (pageActionList == null)
        {
            return;
        }
        
        for (int k = 0; k < pageActionList.Count; k++)
        {
            // app统计: 动作面板列表展示的动作,上报每个动作
            MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_SHOW, 
                StatisticsConstant.STATISTICS_TYPE_ACTION, "actionShow", pageActionList[k].id.ToString(),
                tag.ToString(), this.GetType().ToString()));
        }
    }
}
