/*
 * UIPanel is the MonoBehaviour base that IPanel callers drive. Static Load instantiates a prefab
 * under PANEL_ROOT and returns its UIPanel. Init runs the subclass setup hooks, Show and Hide
 * switch the CanvasGroup on and off, and Close tears the panel down. Two flags carry state between
 * these calls: mIsShow gates the per-frame OnUpdate and tells Close whether OnHide is still owed,
 * and mIsDestroyed turns any later Close into a no-op. mUIData holds the page data that Close and
 * PageData copy into PanelInfo so it can be restored later.
 */
using UnityEngine;

/// <summary>
/// 界面基类，所有 UI_XxxPanel 继承它。UIAdapter 通过 IPanel 驱动：
/// Load 创建 -> Init(InitUI + RegisterUIEvent) -> Show / Hide / Resume -> Close。
/// 隐藏只把 CanvasGroup 透明并挡掉点击，物体保持激活（界面用 canvasGroup.alpha 判断是否可见）；
/// OnUpdate 只在显示时每帧调用。
/// </summary>
public abstract class UIPanel : MonoBehaviour, IPanel
{
    /// <summary>
    /// 界面预制体目录（同 UIABConfig.PANEL_ROOT）
    /// </summary>
    private const string PANEL_ROOT = "Prefab/UIPrefab/Panel/";

    /// <summary>
    /// Serialized so each prefab can set its own header setup; PanelCfg rebuilds it if
    /// deserialization left it null.
    /// </summary>
    [SerializeField]
    private UIPanelCfg mPanelCfg = new UIPanelCfg();

    /// <summary>
    /// Returned through IPanel.MoveType; it stays Fixed unless the prefab overrides it.
    /// </summary>
    [SerializeField]
    private UIMoveType mMoveType = UIMoveType.Fixed;

    /// <summary>
    /// 当前界面数据，子类的 mData 属性同时写这里
    /// </summary>
    protected IUIData mUIData;

    private CanvasGroup mCanvasGroup;

    /// <summary>
    /// Starts true, so a panel counts as shown from creation until its first Hide; Close reads it
    /// to decide whether OnHide is still owed.
    /// </summary>
    private bool mIsShow = true;

    /// <summary>
    /// Set only when Close destroys the object, so a second Close returns at once instead of
    /// running OnClose or Destroy again.
    /// </summary>
    private bool mIsDestroyed;

    /// <summary>
    /// 加载界面预制体并实例化，返回它身上的界面组件
    /// </summary>
    public static UIPanel Load(string panelName, string assetBundleName)
    {
        // The path is PANEL_ROOT plus the panel name, e.g. "Prefab/UIPrefab/Panel/" +
        // "UI_IMFrameworkPanel".
        GameObject go = ResLoader.LoadAndCreat(PANEL_ROOT + panelName);
        if (go == null)
        {
            Debug.LogError("界面加载失败 : " + panelName);
            return null;
        }
        // GetComponent yields null if the instantiated root has no UIPanel-derived component, so
        // callers must check the result on both paths.
        return go.GetComponent<UIPanel>();
    }

    #region IPanel

    public Transform Transform
    {
        get { return transform; }
    }

    public UIPanelInfo PanelInfo { get; set; }

    public UIMoveType MoveType
    {
        get { return mMoveType; }
    }

    public void Init(IUIData uiData = null)
    {
        // Reset here so a panel that is initialised again after a Hide gets its OnUpdate calls
        // back.
        mIsShow = true;
        // InitUI runs before RegisterUIEvent so listeners attach to components the subclass has
        // already created.
        InitUI(uiData);
        RegisterUIEvent();
    }

    public void Show()
    {
        // Hide never deactivates the object, so this branch only matters if something else did.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
        mIsShow = true;
        // Called last, after alpha, raycasts and mIsShow are set, so overrides see the panel
        // already visible.
        OnShow();
    }

    public void Hide()
    {
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
        mIsShow = false;
        OnHide();
    }

    public void Resume(IUIData uiData = null)
    {
        // Only non-null data replaces what PanelInfo holds; resuming with null keeps the data
        // saved when the page was covered.
        if (uiData != null && PanelInfo != null)
        {
            PanelInfo.UIData = uiData;
        }
        OnResume(uiData);
    }

    /// <summary>
    /// 关闭界面；destroy 为 true 时销毁物体（引擎在帧末销毁，组件引用到那时才清理）
    /// </summary>
    public void Close(bool destroy = true)
    {
        // UIAdapter.Dispose 先关页面栈里的界面、再关缓存里的界面，同一个界面会被关两次
        if (mIsDestroyed)
        {
            return;
        }
        if (PanelInfo != null)
        {
            // Saves the latest data into PanelInfo before teardown so the page can be rebuilt with
            // it later.
            PanelInfo.UIData = mUIData;
        }
        // 显示中被直接关掉（UIAdapter.Dispose，如回到大厅时；BackSkipTo、模态页）时，先像隐藏一样撤销 OnShow
        if (mIsShow)
        {
            OnHide();
        }
        // Cleared before OnClose so no further OnUpdate runs in the frames before the engine
        // destroys the object.
        mIsShow = false;
        OnClose();
        if (destroy)
        {
            // The flag is set before Destroy because the engine removes the object only at the end
            // of the frame, and a second Close can arrive first.
            mIsDestroyed = true;
            Destroy(gameObject);
            if (PanelInfo != null)
            {
                // Releases the cached asset under the same path Load used, PANEL_ROOT plus the
                // panel name.
                MonoSingleton<UIABManager>.Instance.DisposeCacheOne(PANEL_ROOT + PanelInfo.PanelName);
            }
        }
    }

    #endregion

    /// <summary>
    /// 界面配置（标题栏、标题、更多按钮打开的界面……）
    /// </summary>
    public UIPanelCfg PanelCfg
    {
        get { return mPanelCfg ?? (mPanelCfg = new UIPanelCfg()); }
    }

    public CanvasGroup canvasGroup
    {
        get
        {
            if (mCanvasGroup == null)
            {
                // Looked up once and cached; a group is added when the prefab has none, so Show
                // and Hide always have one to drive.
                mCanvasGroup = GetComponent<CanvasGroup>();
                if (mCanvasGroup == null)
                {
                    mCanvasGroup = gameObject.AddComponent<CanvasGroup>();
                }
            }
            return mCanvasGroup;
        }
    }

    /// <summary>
    /// 当前界面数据；isSave 为 true 时同时存进 PanelInfo（页面被盖住、数据压栈时）
    /// </summary>
    public IUIData PageData(bool isSave)
    {
        if (isSave && PanelInfo != null)
        {
            PanelInfo.UIData = mUIData;
        }
        // Never returns null: with no data yet, a new UIPanelData is returned but not stored in
        // mUIData.
        return mUIData ?? new UIPanelData();
    }

    private void Update()
    {
        // A hidden panel keeps its Update running, but this check skips OnUpdate.
        if (mIsShow)
        {
            OnUpdate();
        }
    }

    /// <summary>
    /// 物体销毁时（OnDisable 之后）清理组件引用；自己写了 OnDestroy 的界面会盖住它，组件引用就不清理
    /// </summary>
    private void OnDestroy()
    {
        ClearUIComponents();
    }

    #region 子类重写

    /// <summary>
    /// 初始化界面（只在创建时调用一次）
    /// </summary>
    protected virtual void InitUI(IUIData uiData = null)
    {
    }

    /// <summary>
    /// ui界面组件注册监听事件
    /// </summary>
    protected virtual void RegisterUIEvent()
    {
    }

    /// <summary>
    /// 每帧调用（界面显示时）
    /// </summary>
    protected virtual void OnUpdate()
    {
    }

    /// <summary>
    /// 显示时调用，默认刷新标题栏
    /// </summary>
    protected virtual void OnShow()
    {
        InitHeader();
    }

    protected virtual void OnHide()
    {
    }

    /// <summary>
    /// 面板重新显示（缓存的界面再次打开或返回到它）时调用
    /// </summary>
    protected virtual void OnResume(IUIData uiData = null)
    {
    }

    protected virtual void OnClose()
    {
    }

    /// <summary>
    /// 销毁前清理组件引用
    /// </summary>
    protected virtual void ClearUIComponents()
    {
    }

    /// <summary>
    /// 按 PanelCfg 显示标题栏，返回键走 OnBackBtnClick，更多键走 OnMoreBtnClick
    /// </summary>
    protected virtual void InitHeader()
    {
        // Passes this panel's config and its own back and more handlers, so an override of
        // OnBackBtnClick takes effect from the header.
        UIAdapter.UpdateHeader(PanelCfg, OnBackBtnClick, OnMoreBtnClick);
    }

    /// <summary>
    /// 返回上一个界面
    /// </summary>
    protected virtual void OnBackBtnClick()
    {
        UIAdapter.BackToPage(GetBackPageData());
    }

    /// <summary>
    /// 打开 PanelCfg.MorePanelName 指定的界面
    /// </summary>
    protected void OnMoreBtnClick()
    {
        // With no target configured the more button does nothing.
        if (string.IsNullOrEmpty(PanelCfg.MorePanelName))
        {
            return;
        }
        // Passes whatever GetMorePageData returns, which is null unless a subclass overrides it.
        UIAdapter.JumpToPage(PanelCfg.MorePanelName, true, GetMorePageData());
    }

    /// <summary>
    /// 返回时交给上一个界面的数据（默认是它被盖住时存下的数据）
    /// </summary>
    protected virtual IUIData GetBackPageData()
    {
        return UIAdapter.PrevUIData;
    }

    /// <summary>
    /// 更多按钮打开的界面的数据
    /// </summary>
    protected virtual IUIData GetMorePageData()
    {
        return null;
    }

    /// <summary>
    /// 安卓返回键（UIAdapter 在当前页面上调用）
    /// </summary>
    public virtual void OnEscapeClick()
    {
        // Defaults to the same path as the header back button.
        OnBackBtnClick();
    }

    #endregion
}
