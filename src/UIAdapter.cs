/*
 * Manages page navigation as a single scene-persistent instance: panels are cached by name, shown
 * pages sit on a stack, a parallel stack keeps data snapshots of the pages beneath, and at most
 * one modal page floats above the stack without being pushed. The static entry points all go
 * through Instance, so Awake must have run before any of them is called. New panels are loaded
 * once, initialised and cached, and later requests resume the cached one with fresh data. Header
 * bars are created lazily under the fixed layer, and their height and back-button position are
 * reported so pages can offset or align content.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// UIAdapter
/// </summary>
public class UIAdapter : MonoBehaviour
{
    /// <summary>
    /// ShowHeader reads entries 2, 4, 5 and 6, so the array must reach index 6 before the
    /// avatar-edit header is requested.
    /// </summary>
    [Header("按照 枚举UIPanelHeader 中的索引填充预制体")]
    public GameObject[] headerPrefabs;
    /// <summary>
    /// Parent of every panel that GetPanel loads.
    /// </summary>
    [SerializeField]
    private Transform InteractiveTrans;
    /// <summary>
    /// Parent of the header bars that ShowHeader creates.
    /// </summary>
    [SerializeField]
    private Transform FixedTrans;
    [SerializeField]
    private Camera fUICamera;
    [SerializeField]
    private Canvas fCanvas;
    /// <summary>
    /// Assigned in Awake; every static member dereferences it.
    /// </summary>
    public static UIAdapter Instance;
    /// <summary>
    /// A page shown above the stack without being pushed; CurrentPage prefers it, and BackTo closes
    /// it before touching the stack.
    /// </summary>
    private IPanel modalPage;
    /// <summary>
    /// The header fields start null and are instantiated on first use, then reused and only toggled
    /// active.
    /// </summary>
    private CommonHeader commonHeader;
    private AlertHeader alertHeader;
    private CommonHeader commonHeader2;
    private CommonHeader avatarEditHeader;

    private Stack<IPanel> panelStack;
    /// <summary>
    /// Holds PageData(true) snapshots of pages that were covered. Its count can differ from
    /// panelStack because a snapshot is skipped when the top one already has the same data type.
    /// </summary>
    private Stack<IUIData> panelStackData;
    private SchemeConfig schemeCfg;
    /// <summary>
    /// Cache keyed by panel name; an entry that no longer yields a UIPanel is removed on the next
    /// lookup and loaded again.
    /// </summary>
    private Dictionary<string, IPanel> UIDict;
    /// <summary>
    /// Names that survive the Dispose run triggered by jumping to UI_IMFrameworkPanel.
    /// </summary>
    public static string[] IgnoreCleanList = new string[] { "UI_IMFrameworkPanel", "UI_AvatarInfoPanel" };

    /// <summary>
    /// 当前页面
    /// </summary>
    public UIPanel CurrentPage
    {
        get
        {
            if (modalPage != null) return modalPage as UIPanel;
            if (panelStack.Count > 0) return panelStack.Peek() as UIPanel;
            return null;
        }
    }

    public bool IsModalPage
    {
        get { return modalPage != null; }
    }

    public void Awake()
    {
        Instance = this;
        schemeCfg = new SchemeConfig();
        UIDict = new Dictionary<string, IPanel>();
        panelStack = new Stack<IPanel>();
        panelStackData = new Stack<IUIData>();

        // Keeps the adapter, its caches and stacks alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UIPanel page = CurrentPage;
            if (page != null && AlertExtension.MsgBoxTrans.childCount == 0)    //  消息框存在时, 不响应
            {
                page.OnEscapeClick();
            }
        }
    }
    /// <summary>
    /// 相机组件
    /// </summary>
    public Camera UICamera
    {
        get { return fUICamera; }
    }
    /// <summary>
    /// 画布组件
    /// </summary>
    public Canvas UIRoot
    {
        get { return fCanvas; }
    }

    public Transform Interactive
    {
        get { return InteractiveTrans; }
    }
    private void Push(string panelName, IUIData uiData, bool isClear)
    {
        // Pages are matched by the runtime type of their data object, so two pages that share a
        // data type count as the same page here.
        if (panelStackData.Count > 0 && uiData != null)
        {
            var dataType = uiData.GetType();
            var currentUI = panelStack.Peek() as UIPanel;
            if (currentUI.PageData(false).GetType() == dataType)
            {//防止一个界面栈里相同界面的多次非法Push
                currentUI.Resume(uiData);
                currentUI.Show();
                return;
            }
        }
        // Loads or resumes the panel; null only for an empty name.
        IPanel panel = GetPanel(panelName, uiData);
        if (panel == null) return;
        if (panelStack.Count > 0)
        {
            // The covered page's data is snapshotted before it is hidden so PrevUIData and
            // BackSkipTo can hand it back later.
            var preUI = panelStack.Peek() as UIPanel;
            Type DataType = preUI.PageData(false).GetType();
            if (panelStackData.Count == 0 || panelStackData.Peek().GetType() != DataType)
                panelStackData.Push(preUI.PageData(true));

            panelStack.Peek().Hide();
        }

        // Runs after the snapshot step, so clearing discards that snapshot too and the new page
        // becomes the only stack entry.
        if (isClear)
        {
            if (panelStack.Count > 0)
            {
                panelStack.Peek().Hide();
                panelStack.Clear();
                panelStackData.Clear();
            }
        }
        panelStack.Push(panel);
        panel.Show();
        // Moving to last sibling draws the page above its siblings under the interactive layer.
        panel.Transform.AsLastSibling();
    }
    private void Pop(IUIData uiData = null, bool isDestroy = false)
    {
        // With one page or fewer nothing happens, so the bottom page always stays.
        if (panelStack.Count > 1)
        {
            IPanel preUI = panelStack.Pop();
            preUI.Hide();
            if (panelStackData.Count > 0) panelStackData.Pop();
            // Close gets true only when no other stack entry refers to the same instance, which
            // can occur because GetPanel returns cached panels.
            if (isDestroy) preUI.Close(!panelStack.Contains(preUI));
            IPanel backUI = panelStack.Peek();
            backUI.Resume(uiData);
            backUI.Show();
            backUI.Transform.SetAsLastSibling();
        }
    }
    /// <summary>
    /// isPush false shows the panel as the modal page instead of pushing it; isCachePage false
    /// drops it from UIDict afterwards, so the next request loads a new instance.
    /// </summary>
    private void ChangePage(string pName, bool isPush = true, IUIData uiData = null, bool isClearStack = false, bool isCachePage = true)
    {
        if (modalPage != null)//只能同时存在一个modalPage
        {
            // A modal is closed here even when the new page is being pushed.
            modalPage.Close(true);
            modalPage = null;
        }
        if (isPush)
        {
            Push(pName, uiData, isClearStack);
        }
        else
        {
            IPanel panel = GetPanel(pName, uiData);
            if (panel == null) return;
            if (isClearStack && panelStack.Count > 0)
            {
                panelStack.Peek().Hide();
                panelStack.Clear();
                panelStackData.Clear();
            }
            if (panelStack != null && panelStack.Count > 0)
            {
                var preUI = panelStack.Peek() as UIPanel;
                Type DataType = preUI.PageData(false).GetType();
                // Snapshot of the page under the modal; BackTo pops it when the modal closes.
                if (panelStackData.Count == 0 || panelStackData.Peek().GetType() != DataType)
                    panelStackData.Push(preUI.PageData(true));
            }
            modalPage = panel;
            panel.Show();
            panel.Transform.AsLastSibling();
        }
        // The page stays shown; only the cache forgets it.
        if (!isCachePage) UIDict.Remove(pName);
    }
    private void BackTo(IUIData uiData = null, bool isDestroy = false)
    {
        // Closing a modal returns to the stack top without popping a page, resuming it with uiData
        // and discarding the snapshot pushed when the modal opened.
        if (modalPage != null)
        {
            try
            {
                modalPage.Close(true);
            }
            catch (Exception)
            {
                throw;
            }
            modalPage = null;
            if (panelStack.Count > 0)
            {
                panelStack.Peek().Resume(uiData);
                panelStack.Peek().Show();
                panelStackData.Pop();
            }
            return;
        }
        Pop(uiData, isDestroy);
    }

    /// <summary>
    /// Top snapshot, or null when none is stored.
    /// </summary>
    private IUIData PreviousUIData { get { return panelStackData.Count > 0 ? panelStackData.Peek() : null; } }

    public UIPanel GetUIPanel(string panelName, bool findLast)
    {
        // Copying a Stack enumerates from the top, so index 0 is the newest page and findLast
        // searches from the bottom page upward.
        List<IPanel> list = new List<IPanel>(Instance.panelStack);
        if (list.Count > 0)
        {
            if (findLast)
            {
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    // Substring test on ToString, so a short name can match several pages and the
                    // first hit in search order wins.
                    if (list[i].ToString().Contains(panelName))
                    {
                        return list[i] as UIPanel;
                    }
                }
            }
            else
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].ToString().Contains(panelName))
                    {
                        return list[i] as UIPanel;
                    }
                }
            }
        }
        return null;
    }
    public IPanel GetPanel(string uiPanelName, IUIData uiData = null, bool needCreate = true)
    {
        if (string.IsNullOrEmpty(uiPanelName)) return null;
        if (UIDict.ContainsKey(uiPanelName))
        {
            // An entry that isn't a UIPanel or compares equal to null is dropped and falls through
            // to loading.
            var uiPanel = UIDict[uiPanelName] as UIPanel;
            if (uiPanel == null)
            {
                UIDict.Remove(uiPanelName);
            }
            else
            {
                // Cached panels receive Resume with the new data; Init runs only once, when a
                // panel is first loaded.
                UIDict[uiPanelName].Resume(uiData);
                return uiPanel;
            }
        }
        if (needCreate)
        {
            IPanel panel = UIPanel.Load(uiPanelName, string.Empty);
            // False keeps the prefab's local layout instead of preserving its world position.
            panel.Transform.SetParent(InteractiveTrans, false);
            panel.PanelInfo = new UIPanelInfo
            {
                PanelName = uiPanelName,
                AssetBundleName = string.Empty,
                Level = UILevel.Common,
                UIData = uiData
            };
            panel.Transform.Name(uiPanelName);
            panel.Init(uiData);
            UIDict.Add(uiPanelName, panel);
            return panel;
        }
        return null;
    }

    /// <summary>
    /// 显示标题条，并返回内容该偏移的高度
    /// </summary>
    public float ShowHeader(UIPanelCfg cfg, UnityAction backCallback = null, UnityAction moreCallback = null, bool showMore = true)
    {
        // Every case hides all headers first so at most one is visible. On iPhone X each new
        // header is resized to 116 + 60 = 176 before use, and the returned height is what the page
        // should offset its content by.
        var header = cfg.Header;
        switch (header)
        {
            case UIPanelHeader.None:
                HideHeader();
                break;
            case UIPanelHeader.CommonHead:
            case UIPanelHeader.CommonMoreHead:
                HideHeader();
                if (commonHeader == null)
                {
                    GameObject go = GameObject.Instantiate(headerPrefabs[2]);
                    go.transform.SetParent(FixedTrans, false);
                    commonHeader = go.GetComponent<CommonHeader>();
                    if (UnityCallOtherPlatform.isIphoneX())
                    {
                        commonHeader.rectTransform().SetHeight(116 + 60);
                    }
                }
                commonHeader.gameObject.SetActive(true);
                commonHeader.UpdateData(cfg, backCallback, moreCallback);
                return commonHeader.rectTransform().GetHeight();
            case UIPanelHeader.CommonMoreHead2:
                HideHeader();
                if (commonHeader2 == null)
                {
                    GameObject go = GameObject.Instantiate(headerPrefabs[5]);
                    go.transform.SetParent(FixedTrans, false);
                    commonHeader2 = go.GetComponent<CommonHeader>();
                    if (UnityCallOtherPlatform.isIphoneX())
                    {
                        commonHeader2.rectTransform().SetHeight(116 + 60);
                    }
                }
                commonHeader2.gameObject.SetActive(true);
                commonHeader2.UpdateData(cfg, backCallback, moreCallback);
                // Only this header lets the caller hide its More button.
                commonHeader2.MoreButton.gameObject.SetActive(showMore);
                return commonHeader2.rectTransform().GetHeight();
            case UIPanelHeader.AvatarEditHeader:
                HideHeader();
                if (avatarEditHeader == null)
                {
                    GameObject go = GameObject.Instantiate(headerPrefabs[6]);
                    go.transform.SetParent(FixedTrans, false);
                    avatarEditHeader = go.GetComponent<CommonHeader>();
                    if (UnityCallOtherPlatform.isIphoneX())
                    {
                        avatarEditHeader.rectTransform().SetHeight(116 + 60);
                    }
                }
                avatarEditHeader.gameObject.SetActive(true);
                avatarEditHeader.UpdateData(cfg, backCallback, moreCallback);
                return avatarEditHeader.rectTransform().GetHeight();
            case UIPanelHeader.GameHead:
                HideHeader();
                break;
            case UIPanelHeader.HallHead:
                HideHeader();
                break;
            case UIPanelHeader.AlertHeader:
                HideHeader();
                if (alertHeader == null)
                {
                    GameObject go = GameObject.Instantiate(headerPrefabs[4]);
                    go.transform.SetParent(FixedTrans, false);
                    alertHeader = go.GetComponent<AlertHeader>();
                    if (UnityCallOtherPlatform.isIphoneX())
                    {
                        alertHeader.rectTransform().SetHeight(116 + 60);
                    }
                }
                alertHeader.gameObject.SetActive(true);
                // The alert header takes no more-callback.
                alertHeader.UpdateData(cfg, backCallback);
                return alertHeader.rectTransform().GetHeight();
        }
        // None, GameHead and HallHead return 0: no header, no offset.
        return 0;
    }

    private void HideHeader()
    {
        // When the current page is a modal whose config asks for no header, the headers are left
        // as they are, so the page underneath keeps its bar.
        if (!Instance.IsModalPage || (Instance.IsModalPage && Instance.CurrentPage.PanelCfg.Header != UIPanelHeader.None))
        {
            if (commonHeader != null) commonHeader.gameObject.SetActive(false);
            if (commonHeader2 != null) commonHeader2.gameObject.SetActive(false);
            if (avatarEditHeader != null) avatarEditHeader.gameObject.SetActive(false);
            if (alertHeader != null) alertHeader.gameObject.SetActive(false);
        }
    }

    public static IPanel JumpToPage(string pName, bool isPush = true, IUIData uiData = null, bool isClearStack = false, bool isCachePage = true)
    {
        // Jumping to the framework panel first closes every page and cached panel except those in
        // IgnoreCleanList.
        if (pName == "UI_IMFrameworkPanel")
        {
            Dispose(IgnoreCleanList);
        }

        Instance.ChangePage(pName, isPush, uiData, isClearStack, isCachePage);
        // Returns the modal page when one was opened, otherwise the stack top.
        return Instance.CurrentPage;
    }
    public static void JumpByScheme(string schemeStr, bool isPush = true, bool isClearStack = false, bool isCachePage = true)
    {
        // The jump happens inside the callback, whenever GetUiDataByScheme supplies a panel name
        // and data.
        Instance.schemeCfg.GetUiDataByScheme(schemeStr, (panelName, uiData) =>
        {
            Debug.Log("schemeStr = " + schemeStr + " , panelName = " + panelName);
            JumpToPage(panelName, isPush, uiData, isClearStack, isCachePage);
        });
    }

    public static void BackToPage(IUIData uiData = null, bool isDestroy = false)
    {
        // This data type navigates forward to the framework panel instead of back, which also
        // triggers the Dispose in JumpToPage.
        if (uiData is UI_IMFrameworkPanelData)
        {
            JumpToPage("UI_IMFrameworkPanel", true, uiData);
            return;
        }
        Instance.BackTo(uiData, isDestroy);
    }

    public static IUIData PrevUIData
    {
        get { return Instance.PreviousUIData; }
    }
    /// <summary>
    /// Each skip removes the modal or the top page plus one snapshot, then BackTo runs with the
    /// newest remaining snapshot. Example: stack A,B,C with snapshots of A and B and skipNumber 1
    /// pops C and B's snapshot, leaving A's snapshot; BackTo then pops B and resumes A with it.
    /// </summary>
    public static void BackSkipTo(IUIData uiData = null, int skipNumber = 0, bool isDestroy = false, bool isSkipDestroy = false)
    {
        IUIData backUIData = PrevUIData;
        for (int i = 0; i < skipNumber; i++)
        {
            if (Instance.modalPage != null)
            {
                Instance.modalPage.Close(true);
                Instance.modalPage = null;
            }
            else if (Instance.panelStack.Count > 0)
            {
                var preUI = Instance.panelStack.Pop();
                if (isSkipDestroy) preUI.Close(!Instance.panelStack.Contains(preUI));
            }
            //弹出要跳过的界面
            Instance.panelStackData.Pop();
            backUIData = PrevUIData;
        }
        //弹回到最近界面
        Instance.BackTo(backUIData, isDestroy);
    }
    /// <summary>
    /// Ignored panels leave the stack but stay in UIDict; all others are closed and uncached. Both
    /// stacks end empty either way.
    /// </summary>
    public static void Dispose(params string[] ignorePanels)
    {
        if (Instance.modalPage != null)
        {
            Instance.modalPage.Close(true);
            Instance.modalPage = null;
        }
        int count = Instance.panelStack.Count;
        for (int i = 0; i < count; i++)
        {
            IPanel preUI = Instance.panelStack.Pop();
            if (!ignorePanels.Contains(preUI.PanelInfo.PanelName))
            {
                preUI.Close(true);
            }
        }
        Instance.panelStackData.Clear();
        Instance.panelStack.Clear();

        // Keys are collected first because a Dictionary cannot be changed while it is enumerated.
        List<string> dels = new List<string>();
        foreach (var item in Instance.UIDict)
        {
            UIPanel panel = item.Value as UIPanel;
            if (panel != null)
            {
                if (!ignorePanels.Contains(panel.PanelInfo.PanelName))
                {
                    item.Value.Close(true);
                    dels.Add(item.Key);
                }
            }
        }
        foreach (var item in dels)
        {
            if (Instance.UIDict.ContainsKey(item))
            {
                Instance.UIDict.Remove(item);
            }
        }
    }

    public static bool IsActive(string pageName)
    {
        if (string.IsNullOrEmpty(pageName)) return false;
        // Only the modal page or the stack top counts; pages lower in the stack return false.
        if (Instance.modalPage != null && Instance.modalPage.ToString() == pageName)
        {
            return true;
        }
        else if (Instance.panelStack.Count > 0 && Instance.panelStack.Peek().PanelInfo.PanelName == pageName)
        {
            return true;
        }
        return false;
    }

    public static float UpdateHeader(UIPanelCfg cfg, UnityAction backCallback = null, UnityAction moreCallback = null, bool showMore = true)
    {
        return Instance.ShowHeader(cfg, backCallback, moreCallback, showMore);
    }

    /// <summary>
    /// 返回标题栏的返回按钮y坐标值
    /// </summary>
    /// <param name="p">返回此RectTransform（null为世界坐标）坐标系下的Y值</param>
    public static float? GetBackBtnY(RectTransform p)
    {
        RectTransform rt = null;
        // Headers are checked in a fixed order and the first active one supplies the back button;
        // null when none is active.
        if (Instance.commonHeader != null && Instance.commonHeader.gameObject.activeSelf)
        {
            rt = Instance.commonHeader.BackBtn.rectTransform();
        }
        else if (Instance.commonHeader2 != null && Instance.commonHeader2.gameObject.activeSelf)
        {
            rt = Instance.commonHeader2.BackBtn.rectTransform();
        }
        else if (Instance.avatarEditHeader != null && Instance.avatarEditHeader.gameObject.activeSelf)
        {
            rt = Instance.avatarEditHeader.BackBtn.rectTransform();
        }
        else if (Instance.alertHeader != null && Instance.alertHeader.gameObject.activeSelf)
        {
            rt = Instance.alertHeader.backBtn.rectTransform();
        }

        if (rt != null)
        {
            if (p == null)
            {
                // With p null the value is the button's localPosition.y.
                return rt.localPosition.y;
            }
            else
            {
                // Converted into p's space by AppUtils.InverseRectTransformPoint.
                return AppUtils.InverseRectTransformPoint(rt, p).y;
            }
        }
        return null;
    }

    /// <summary>
    /// Moves curr to the back button's Y in its parent's space, keeping x and z; returns false when
    /// curr or its parent is null or no header is active.
    /// </summary>
    public static bool AlignY2Head(RectTransform curr)
    {
        if (curr == null || curr.parent == null)
        {
            return false;
        }
        Debug.Log("curr.name = " + curr.name);
        var y = GetBackBtnY(curr.parent.rectTransform());
        if (!y.HasValue)
        {
            return false;
        }
        var v3 = curr.localPosition;
        v3.y = y.Value;
        Debug.Log("v3.y = " + v3.y);
        curr.localPosition = v3;
        return true;
    }

    public static Camera Camera
    {
        get { return Instance.UICamera; }
    }

    public static Canvas RootCanvas
    {
        get { return Instance.UIRoot; }
    }

    public static IPanel CurrPage
    {
        get { return Instance.CurrentPage; }
    }

    public static T GetUI<T>() where T : UIPanel
    {
        // needCreate is false here, so this returns null unless the panel is already cached.
        return GetUI<T>(null, false);
    }

    public static T GetUI<T>(IUIData data, bool needCreate = true, bool isFakeDialog = false) where T : UIPanel
    {
        // The cache key is the type's full name, so it finds panels opened by name only when that
        // name equals the string.
        T panel = Instance.GetPanel(typeof(T).ToString(), data, needCreate) as T;
        // A fake dialog is a page shown on the message-box layer like a dialog.
        if (isFakeDialog && panel != null) panel.Dialog();
        return panel;
    }

    public static void Load(string name, Action<string> callback)
    {
        // Loading is hosted on Instance with the High LRU cache GC level.
        ImageManagerExtension.Load(Instance, name, callback, LRUCacheGCLevel.High);
    }

    public static void Delay(float seconds, Action action)
    {
        // The delay is scheduled on Instance, which survives scene loads.
        MonoBehaviourExtension.Delay(Instance, seconds, action);
    }
}
