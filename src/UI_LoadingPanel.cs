using UnityEngine;

/// <summary>
/// 加载界面。只是为了演示
/// </summary>
public class UI_LoadingPanel : UIPanel
{
    /// <summary>
    /// UI界面名称，打开界面时需要用到
    /// </summary>
    public const string NAME = "UI_LoadingPanel";

    /// <summary>
    /// 界面UI逻辑上需要用到的数据,如果没有则没必要覆写mData了
    /// </summary>
    private UI_LoadingPanelData mPrivateData = null;

    /// <summary>
    /// 初始化界面数据
    /// </summary>
    /// <param name="uiData"></param>
    protected override void InitUI(IUIData uiData = null)
    {
        // A missing or mistyped uiData falls back to an empty data object, so mData is never left
        // null after init.
        mData = uiData as UI_LoadingPanelData ?? new UI_LoadingPanelData();
    }

    /// <summary>
    /// 注册响应消息
    /// </summary>
    protected override void RegisterUIEvent()
    {
    }

    /// <summary>
    /// 每帧调用 无轮是否显示
    /// </summary>
    protected override void OnUpdate()
    {

    }

    protected override void ClearUIComponents()
    {
    }

    /// <summary>
    /// 界面显示的数据对象，实际上使用的 mUIData
    /// </summary>
    public UI_LoadingPanelData mData
    {
        get
        {
            // Lazily creates the data on first read, so reads before InitUI still get a usable
            // object.
            return mPrivateData ?? (mPrivateData = new UI_LoadingPanelData());
        }

        set
        {
            // Sets both the base field and the typed cache so they always refer to the same
            // object.
            mUIData = value; mPrivateData = value;
        }
    }
}
