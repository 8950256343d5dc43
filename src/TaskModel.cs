/*
 * Wraps four task-related HTTP POST requests. Each is sent through the NetMain singleton to
 * AppConfig.HTTP_SERVER_URL joined with a NetCfg path. Each response handler treats only a code of
 * 0 with a non-null payload as success, and then maps that payload with LitJson onto a typed
 * model. Successful results go to the caller's callback, or, for completed tasks, to a gold alert
 * and a UIEventID.TaskCompleted message. On failure only FetchCoinTaskData reports back, by
 * passing null, while the other three do nothing.
 */
using System;
using UnityEngine;
using LitJson;
using BestHTTP;


public class TaskModel : Singleton<TaskModel>
{
    /// <summary>
    /// 获取完成的日常任务
    /// </summary>
    public void fetchCompletedUserTask()
    {
        // Sends an empty body. A non-empty completed list shows the gold alert and then broadcasts
        // Completed. An empty or missing list broadcasts Empty, and a failed request broadcasts
        // nothing.
        MonoSingleton<NetMain>.Instance.Send(
            "",
            AppConfig.HTTP_SERVER_URL + NetCfg.FETCH_COMPLETED_USER_TASK,
            (json, code) =>
            {
                if (code == 0 && json != null)
                {
                    var list = JsonMapper.ToObject<TaskCompleteList>(json.ToJson());

                    if (list.list != null && list.list.Count > 0)
                    {
                        UI_CommonGoldAlertElement.Create(list);

                        MsgMgr.SendMessage(UIEventID.TaskCompleted, TaskStatus.Completed);
                    }
                    else
                    {
                        MsgMgr.SendMessage(UIEventID.TaskCompleted, TaskStatus.Empty);
                    }
                }
            },
            HTTPMethods.Post
        );
    }

    /// <summary>
    /// 获取任务数据
    /// </summary>
    /// <param name="callback"></param>
    public void fetchUserTask(Action<TaskList> callback)
    {
        MonoSingleton<NetMain>.Instance.Send(
            "",
            AppConfig.HTTP_SERVER_URL + NetCfg.FETCH_USER_TASK,
            (json, code) =>
            {
                if (code == 0 && json != null)
                {
                    // The response is turned back into JSON text with ToJson so that JsonMapper
                    // can map it onto TaskList.
                    var taskList = JsonMapper.ToObject<TaskList>(json.ToJson());
                    // The callback runs only on success, so a caller gets no call at all when the
                    // request fails.
                    callback?.Invoke(taskList);
                }
            },
            HTTPMethods.Post
        );
    }

    /// <summary>
    /// 更新完成的任务请求
    /// </summary>
    /// <param name="taskId"></param>
    /// <param name="callback"></param>
    public void updateCompletedUserTask(long taskId, Action<TaskCompletedValue> callback)
    {
        // The task id is the only request field, and it is sent as a JSON body.
        var param = new RequestCompletedTaskVo();
        param.taskId = taskId;
        var body = JsonMapper.ToJson(param);
        MonoSingleton<NetMain>.Instance.Send(
            body,
            AppConfig.HTTP_SERVER_URL + NetCfg.UPDATE_COMPLETE_USER_TASK,
            (json, code) =>
            {
                if (code == 0 && json != null)
                {
                    var result = JsonMapper.ToObject<TaskCompletedValue>(json.ToJson());
                    callback?.Invoke(result);
                }
            },
            HTTPMethods.Post
        );
    }

    /// <summary>
    /// 金币相关任务数据
    /// </summary>
    public void FetchCoinTaskData(Action<UserTaskModel> callback = null)
    {
        var url = AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FETCH_COIN_TASK_DATA;

        MonoSingleton<NetMain>.Instance.Send(
            "",
            url,
            (json, code) =>
            {
                if (code == 0 && json != null)
                {
                    // When no callback is given, the response is not parsed at all.
                    if (callback != null)
                    {
                        var result = JsonMapper.ToObject<UserTaskModel>(json.ToJson());

                        /// 活动任务
                        if (result.activityList != null && result.activityList.Count > 0)
                        {
                            // A header is built only for a non-empty list, so a header field stays
                            // null when its list is missing or empty. Colour channels are byte
                            // values scaled to 0–1, for example 140/255 ≈ 0.55, with full alpha.
                            result.activityHeaderModel = new TaskHeaderModel(new Color(140.0f / 255.0f, 221.0f / 255, 76.0f / 255, 255.0f / 255.0f), "限时活动", "");
                        }

                        /// 每日任务
                        if (result.dailyTaskList != null && result.dailyTaskList.Count > 0)
                        {
                            // The daily header's tip is the server's dailyTaskRereshTime text,
                            // passed through unchanged.
                            result.dailyTaskHeaderModel = new TaskHeaderModel(new Color(255.0f / 255.0f, 165.0f / 255, 153.0f / 255.0f), "每日任务", result.dailyTaskRereshTime.ToString());
                        }

                        /// 成长任务
                        if (result.growTaskList != null && result.growTaskList.Count > 0)
                        {
                            result.growTaskHeaderModel = new TaskHeaderModel(new Color(153.0f / 255.0f, 158.0f / 255, 255.0f / 255.0f), "成长任务", "");
                        }

                        callback(result);
                    }
                }
                else
                {
                    // A non-zero code or a null payload reaches the callback as null, so callers
                    // must handle a null model.
                    if (callback != null)
                    {
                        callback(null);
                    }
                }
            },
            HTTPMethods.Post
        );
    }
}
