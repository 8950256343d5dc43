/*
 * Lists important notifications from IMCacheModel and marks them read. The panel subscribes to
 * ImReceiveImportantNotice in InitUI and unsubscribes in OnDestroy. Each received notice, each
 * resume and each element's RefreshAction call Reload, which rebuilds Content from the cache.
 * After a rebuild it broadcasts ImUpdateUnreadMessageNumber.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_ImportantNoticePanelData : UIPanelData
{
}

public class UI_ImportantNoticePanel : UIPanel
{
    /// <summary>
    ///     界面的名称，窗口管理器会使用此名称管理和获取此界面
    /// </summary>
    public const string NAME = "UI_ImportantNoticePanel";

    [SerializeField] public RectTransform Content;
    /// <summary>
    /// Snapshot from the last Reload that returned a list; UpdateData iterates it.
    /// </summary>
    private List<ImportantNotification> _notifications = null;

    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_ImportantNoticePanelData ?? new UI_ImportantNoticePanelData();
        
        MsgMgr.AddListener(UIEventID.ImReceiveImportantNotice, OnReceiveImportantNotice);
        
        Reload();
        
        // Reports a list-show event with the current user's id; OnResume sends the same report.
        MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_SHOW
            , "importantNotice"
            , "listShow"
            , Singleton<BaseModel>.Instance.Self.id.ToString()
            , ""
            , UI_ImportantNoticePanel.NAME
            , ""),false);
    }

    protected override void OnResume(IUIData uiData = null)
    {
        Reload();
        
        MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_SHOW
            , "importantNotice"
            , "listShow"
            , Singleton<BaseModel>.Instance.Self.id.ToString()
            , ""
            , UI_ImportantNoticePanel.NAME
            , ""),false);
    }

    protected override void RegisterUIEvent()
    {

    }

    protected override void OnUpdate()
    {
    }

    /// <summary>
    /// Pairs with the AddListener call in InitUI, so a destroyed panel receives no more notices.
    /// </summary>
    private void OnDestroy()
    {
        MsgMgr.RemoveListener(UIEventID.ImReceiveImportantNotice, OnReceiveImportantNotice);
    }

    void OnReceiveImportantNotice(EventMessage message)
    {
        Reload();
    }

    void Reload()
    {
        _notifications = IMCacheModel.Instance.FetchAllImportantNotifications();
        // A null result leaves the current rows untouched; an empty list still clears Content and
        // sends the unread-count message.
        if (_notifications != null)
        {
            UpdateData();
        }
    }

    void UpdateData()
    {
        Content.DestroyAllChild();
        
        foreach (var notification in _notifications)
        {
            var elem = UI_ImportantNoticeElement.Create(notification);
            // Lets an element trigger a full rebuild of this list.
            elem.RefreshAction = this.Reload;
            elem.transform.SetParent(Content.transform, false);

            // Each unread notification shown is flipped to read and written back to the cache, so
            // the next fetch returns it as read.
            if (!notification.IsRead)
            {
                notification.IsRead = true;
                IMCacheModel.Instance.UpdateImportantNotification(notification);
            }
        }
        
        MsgMgr.SendMessage(UIEventID.ImUpdateUnreadMessageNumber);
    }

    /// <summary>
    ///     清理UI组件引用，方便被缓存池释放时减少对象引用，节约内存
    /// </summary>
    protected override void ClearUIComponents()
    {
        Content = null;
    }

    private UI_ImportantNoticePanelData mPrivateData = null;
    public UI_ImportantNoticePanelData mData
    {
        get
        {
            return mPrivateData ?? (mPrivateData = new UI_ImportantNoticePanelData());
        }
        set
        {
            this.mUIData = value;
            mPrivateData = value;
        }
    }


}
