/*
 * Builds a scrollable task list from a coin-task model fetched through TaskModel. InitUI and
 * OnResume both request the model, and the callback stores any non-null result and calls UpdateUI.
 * UpdateUI empties DailyTaskContent and then appends rows in a fixed order: user level,
 * activities, daily tasks, then grow tasks. Each Update* helper parents only the elements its
 * factory returns, and ClearUIComponents drops the serialized references when the panel is
 * released.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_CommonDailyTaskPanel : UIPanel
{
    /// <summary>
    ///     界面的名称，窗口管理器会使用此名称管理和获取此界面
    /// </summary>
    public const string NAME = "UI_CommonDailyTaskPanel";
    [SerializeField] public Text CurrentLevelText;
    [SerializeField] public Text NextLevelText;
    [SerializeField] public Image Foreground;
    [SerializeField] public Text TotalCoinText;
    [SerializeField] public Text TotalExperienceText;
    [SerializeField] public Image ActivityContent;
    [SerializeField] public Image LeftImage;
    [SerializeField] public Text LeftText;
    [SerializeField] public Text RightText;
    /// <summary>
    /// Parent of every row this panel creates; UpdateUI destroys its children before rebuilding, so
    /// rows never pile up across fetches.
    /// </summary>
    [SerializeField] public RectTransform DailyTaskContent;
    /// <summary>
    /// Last non-null model delivered by FetchCoinTaskData; UpdateUI reads all four sections from
    /// it.
    /// </summary>
    private UserTaskModel _userTaskModel;
    
    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_CommonDailyTaskPanelData ?? new UI_CommonDailyTaskPanelData();

        // Only requests the data; rows appear once the callback delivers a non-null model.
        FetchCoinTaskData();

        AppUtils.RefreshLayout(this, this.rectTransform());

    }

    protected override void OnShow()
    {
        base.OnShow(); 
        Avatar.AvCharacterCompany.Instance.AllLeave();
    }

    protected override void OnResume(IUIData uiData = null)
    {
        // Refetches on every resume; a null reply leaves the previous rows in place.
        FetchCoinTaskData();
    }
    protected override void RegisterUIEvent()
    {

    }

    protected override void OnUpdate()
    {
    }

    private void FetchCoinTaskData()
    {
        TaskModel.Instance.FetchCoinTaskData(delegate(UserTaskModel model)
        {
            // A null reply is ignored: _userTaskModel and the existing rows stay as they were, and
            // UpdateUI is not called.
            if (model != null)
            {
                _userTaskModel = model;
                UpdateUI();
            }
        });
    }

    private void UpdateUI()
    {
        if (_userTaskModel == null)
            return;

        // Clearing first means a rebuild never duplicates rows. Example: level info, 2 activities,
        // 3 daily tasks and an empty grow list give 8 children: level, activity block, footer,
        // daily header, 3 items, footer.
        DailyTaskContent.DestroyAllChild();

        UpdateUserLevelInfo(_userTaskModel.userLevelInfo);

        UpdateActivity(_userTaskModel.activityList, _userTaskModel.activityHeaderModel);

        UpdateDailyTaskList(_userTaskModel.dailyTaskList, _userTaskModel.dailyTaskHeaderModel);
        
        UpdateGrowTaskList(_userTaskModel.growTaskList, _userTaskModel.growTaskHeaderModel);
    }

    void UpdateUserLevelInfo(UserLevelInfoModel userLevelInfo)
    {
        // Null level info adds no level row; the other sections still build.
        if (userLevelInfo == null)
            return;
        var elem = UI_TaskLevelElement.Create(userLevelInfo);
        if (elem != null)
        {
            elem.transform.SetParent(DailyTaskContent, false);
        }
    }
    
    void UpdateActivity(List<ActivityTaskModel> activityList, TaskHeaderModel activityHeaderModel)
    {
        // Null or empty lists skip the section completely, footer included; otherwise the whole
        // list goes into one activity element, followed by a footer.
        if (activityList == null)
            return;
        if (activityList.Count <= 0)
            return;
        var elem = UI_TaskActivityElement.Create(activityList, activityHeaderModel);
        if (elem != null)
        {
            elem.transform.SetParent(DailyTaskContent, false);

        }
        // The footer is added even when the activity factory returns null.
        var elem2 = UI_TaskFooterElement.Create();
        if (elem2 != null)
        {
            elem2.transform.SetParent(DailyTaskContent, false);
        }
    }
    
    void UpdateDailyTaskList(List<DailyTaskModel> dailyTaskList, TaskHeaderModel dailyTaskHeaderModel)
    {
        // Same skip rule as activities: no tasks means no header, no items and no footer.
        if (dailyTaskList == null)
            return;
        if (dailyTaskList.Count <= 0)
            return;
        var elem = UI_TaskHeaderElement.Create(dailyTaskHeaderModel);
        if (elem != null)
        {
            elem.transform.SetParent(DailyTaskContent, false);

        }

        // One item element per task, appended in list order between the header and the footer.
        foreach (var task in dailyTaskList)
        {
            var taskItem = UI_TaskItemElement.Create(task);
            taskItem.transform.SetParent(DailyTaskContent, false);
        }
        
        var elem2 = UI_TaskFooterElement.Create();
        if (elem2 != null)
        {
            elem2.transform.SetParent(DailyTaskContent, false);
        }
    }
    
        
    /// <summary>
    /// Grow tasks share DailyTaskModel and the same header, item and footer elements as daily
    /// tasks, so both sections render alike; only the list and header model differ.
    /// </summary>
    void UpdateGrowTaskList(List<DailyTaskModel> growTaskList, TaskHeaderModel growTaskHeaderModel)
    {
        if (growTaskList == null)
            return;
        if (growTaskList.Count <= 0)
            return;
        var elem = UI_TaskHeaderElement.Create(growTaskHeaderModel);
        if (elem != null)
        {
            elem.transform.SetParent(DailyTaskContent, false);

        }

        foreach (var task in growTaskList)
        {
            var taskItem = UI_TaskItemElement.Create(task);
            taskItem.transform.SetParent(DailyTaskContent, false);
        }
        
        var elem2 = UI_TaskFooterElement.Create();
        if (elem2 != null)
        {
            elem2.transform.SetParent(DailyTaskContent, false);
        }
    }

    protected override void ClearUIComponents()
    {
        // UpdateUI needs DailyTaskContent, so it must not run after these references are cleared.
        CurrentLevelText = null;
        NextLevelText = null;
        Foreground = null;
        TotalCoinText = null;
        TotalExperienceText = null;
        ActivityContent = null;
        LeftImage = null;
        LeftText = null;
        RightText = null;
        DailyTaskContent = null;
    }

    private UI_CommonDailyTaskPanelData mPrivateData = null;
    /// <summary>
    /// The getter creates a default data object on first read, so callers never get null. The
    /// setter also writes the base mUIData so both refer to one object. Assigning null clears both,
    /// and the next read creates a fresh object that mUIData does not hold.
    /// </summary>
    public UI_CommonDailyTaskPanelData mData
    {
        get
        {
            return mPrivateData ?? (mPrivateData = new UI_CommonDailyTaskPanelData());
        }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }
}
