/*
 * Task lists and level info for the task screen. TaskModel.FetchCoinTaskData fills the three
 * header fields on the client, each one only when its matching list is non-empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserTaskModel
{
    public List<ActivityTaskModel> activityList;
    public List<DailyTaskModel> dailyTaskList;
    public string dailyTaskRereshTime;
    public List<DailyTaskModel> growTaskList;
    public UserLevelInfoModel userLevelInfo;

    /// 可客户端传入组合UI数据
    public TaskHeaderModel activityHeaderModel;
    public TaskHeaderModel dailyTaskHeaderModel;
    public TaskHeaderModel growTaskHeaderModel;
}

public class TaskHeaderModel
{
    public Color imageColor;
    public string title;
    public string tip;
    public TaskHeaderModel(Color imageColor, string title, string tip)
    {
        this.imageColor = imageColor;
        this.title = title;
        this.tip = tip;
    }
}
