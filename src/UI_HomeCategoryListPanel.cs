/*
 * Shows a portrait list of game category items for the item id held in its panel data. InitUI and
 * OnResume both force portrait and call RequestData. RequestData clears Content, shows a waiting
 * indicator and asks HomeHallModel for the list. SetData then builds one element per entry and
 * hides the indicator.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class UI_HomeCategoryListPanelData : UIPanelData
{
    
    public long categoryId = 0;
    public string title;
    public long itsItemId = 0;
    
}

public class UI_HomeCategoryListPanel : UIPanel{
    /// <summary>
    ///     界面的名称，窗口管理器会使用此名称管理和获取此界面
    /// </summary>
    public const string NAME = "UI_HomeCategoryListPanel";
    
    [SerializeField] public RectTransform Content;

    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_HomeCategoryListPanelData ?? new UI_HomeCategoryListPanelData();
        AppUtils.SetPortrait();
        RequestData();
    }

    protected override void OnResume(IUIData uiData = null)
    {
        // Null data or data of another type keeps the previous mData, so resuming without data
        // reloads the same item id.
        UI_HomeCategoryListPanelData temp = uiData as UI_HomeCategoryListPanelData;
        if (temp != null)
        {
            mData = temp;
        }
        AppUtils.SetPortrait();
        RequestData();
    }

    void RequestData()
    {
        // Clearing before the request keeps a reload from appending to the old rows.
        Content.DestroyAllChild();
        MessageBoxExtension.ShowWaiting(this, false);
        HomeHallModel.Instance.FetchGameListData(mData.itsItemId, SetData);
    }


    void SetData(GameListData d)
    {
        // The waiting indicator is hidden on both the null path and the normal path; a null reply
        // shows a tip and leaves Content empty.
        if (d == null)
        {
            MessageBoxExtension.HideWaiting(this);
            MessageBoxExtension.ShowTip("没有返回数据", 30, 1.5f);
            return;
        }

        foreach (var data in d.list)
        {
            UI_HomeCategoryItemElement.Create(new HomeCategoryItemModel(data), Content, "");
        }

        MessageBoxExtension.HideWaiting(this);
    }

    protected override void RegisterUIEvent()
    {
        
    }

    protected override void OnUpdate()
    {
    }

    /// <summary>
    ///     清理UI组件引用，方便被缓存池释放时减少对象引用，节约内存
    /// </summary>
    protected override void ClearUIComponents()
    {
        Content = null;
    }

    private UI_HomeCategoryListPanelData mPrivateData = null;
    public UI_HomeCategoryListPanelData mData
    {
        get
        {
            return mPrivateData ?? (mPrivateData = new UI_HomeCategoryListPanelData());
        }
        set
        {
            this.mUIData = value;
            mPrivateData = value;
        }
    }
}
