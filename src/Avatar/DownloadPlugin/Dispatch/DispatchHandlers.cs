/*
 * Routes download requests through events to handlers that share one task registry. A caller
 * builds a ResDownloadControl with its Builder, which sets the options and registers handlers in
 * the dispatcher. The handlers are keyed by event type name and all share the control's
 * TaskQueueCenter. Each public call on the control wraps its arguments in an event and dispatches
 * it. The dispatcher finds the handler by the event's runtime type name, and the handler adds,
 * checks, aborts or clears tasks in the center's dictionaries. An event whose handler was never
 * registered is dropped without effect, and task ids come back to the caller through the event
 * object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Avatar.DownloadPlugin.Task;
using XLua;

namespace Avatar.DownloadPlugin.Dispatch
{
    /// <summary>
    /// 任务队列中心
    /// </summary>
    [Hotfix]
    public class TaskQueueCenter
    {
        /// <summary>
        /// Keyed by TaskId. A finished task is removed by the finish callback that
        /// SingleDownloadHandler.AddTask attaches, and a removed one by ClearSingleTask.
        /// </summary>
        private readonly Dictionary<string, ISingleDownloadTask> _singleTaskDict =
            new Dictionary<string, ISingleDownloadTask>(); //单个下载任务任务

        private readonly Dictionary<string, MultiDownloadTask> _multiTaskDict =
            new Dictionary<string, MultiDownloadTask>(); //多个任务队列

        private readonly Dictionary<string, MultiDownloadTask> _preMultiTaskDict =
            new Dictionary<string, MultiDownloadTask>(); //预加载的任务队列

        private object _thisLock = new object();

        /// <summary>
        /// Counts single and queue tasks only; preload queues in _preMultiTaskDict do not count as
        /// running.
        /// </summary>
        public bool IsExistRunning
        {
            get { return _singleTaskDict.Count > 0 || _multiTaskDict.Count > 0; }
        }

        public bool IsPreLoading
        {
            get { return _preMultiTaskDict.Count > 0; }
        }

        /// <summary>
        /// 添加预加载任务
        /// </summary>
        /// <param name="downDataList"></param>
        /// <param name="options"></param>
        public void AddPreLoadingTask(List<ResQueueDownData> downDataList, ResDownloadOptions options)
        {
            // A task whose id is already stored is still built and readied below but is not
            // stored, so later abort and clear calls reach only the first one.
            var tasks = downDataList.Select(downData =>
            {
                var task = new MultiDownloadTask(downData, options, downData.Id);
                if (_preMultiTaskDict.ContainsKey(task.TaskId))
                {
                    NorrovelDebug.InfoOlive("当前下载队列包含要下载的任务," + task + " ");
                    return task;
                }

                _preMultiTaskDict.Add(task.TaskId, task);
                return task;
            }).ToList();
            // Readying happens only after ToList has run the whole Select. Each preload queue gets
            // no shared-task list and Low priority, below the Medium used for user requests.
            tasks.ForEach(data => data.Ready(null, ResTaskPriority.Low));
        }

        /// <summary>
        /// 终止预加载任务
        ///  终止预加载不会将显示区域的文件终止(队列中的第一个)
        /// </summary>
        public void AbortPreLoadingTask()
        {
            if (_preMultiTaskDict == null || _preMultiTaskDict.Count == 0 ||
                _preMultiTaskDict.Values.Count == 0) return;
            // Tasks are aborted in reverse enumeration order, and the entries stay in the
            // dictionary, so a ClearPreLoadingTask call is still needed to drop them.
            var values = _preMultiTaskDict.Values.ToList();
            for (int i = values.Count - 1; i >= 0; i--)
            {
                values[i]?.Abort();
            }
        }

        /// <summary>
        /// 清空指定预加载任务
        /// </summary>
        /// <param name="taskId"></param>
        public void ClearPreLoadingTask(string taskId)
        {
            // An unknown id is ignored. Otherwise the task is cleared first and then removed, so
            // no entry outlives its cleared task.
            if (!_preMultiTaskDict.ContainsKey(taskId)) return;
            _preMultiTaskDict[taskId].Clear();
            _preMultiTaskDict.Remove(taskId);
        }

        public void ClearPreLoadingTask()
        {
            // The dictionary is emptied once after the loop, because removing entries while
            // enumerating Values would throw.
            foreach (var task in _preMultiTaskDict.Values)
            {
                task.Clear();
                NorrovelDebug.InfoLightblue("预加载队列任务终止：" + task.TaskId);
            }

            _preMultiTaskDict.Clear();
        }

        /// <summary>
        /// 终止单个下载任务
        /// </summary>
        /// <param name="taskId"></param>
        public void AbortSingleTask(string taskId)
        {
            // This only attempts the abort; the entry stays registered until ClearSingleTask
            // removes it.
            if (!_singleTaskDict.ContainsKey(taskId)) return;
            _singleTaskDict[taskId].TryAbort();
        }

        /// <summary>
        /// 清理单个任务
        /// </summary>
        /// <param name="taskId"></param>
        public void ClearSingleTask(string taskId)
        {
            if (!_singleTaskDict.ContainsKey(taskId)) return;
            _singleTaskDict[taskId].Clear();
            _singleTaskDict.Remove(taskId);
        }

        /// <summary>
        /// 添加单个下载任务
        /// </summary>
        /// <param name="resDownData"></param>
        /// <param name="options"></param>
        /// <param name="action"></param>
        public string AddSingleTask(ResDownData resDownData, ResDownloadOptions options, Action<ResDownloadResult> action)
        {
            // Deduplicates by URL. If a task for the same URL already runs, the caller's progress
            // and finish callbacks join it and its id is returned, so options and action are not
            // used in that case.
            var task = AddSingleActionWithUrl(resDownData);
            if (task != null) return task.TaskId;
            // The finish action is attached and the task stored before Execute. This way a task
            // that completes at once still finds its own entry for the callback to clear.
            task = SingleDownloadTask.Create(resDownData, options, ResTaskPriority.Medium);
            task.AddFinishAction(action);
            _singleTaskDict.Add(task.TaskId, task);
            task.Execute();
            return task.TaskId;
        }

        /// <summary>
        /// 添加时是否已经下载了该文件了
        /// </summary>
        /// <param name="resDownData"></param>
        /// <returns></returns>
        private ISingleDownloadTask AddSingleActionWithUrl(ResDownData resDownData)
        {
            // Returns the existing task with the new callbacks added, or null when the URL is new.
            var task = FindSingleTaskWithUrl(resDownData);
            if (task == null) return null;

            task.AddProgressAction(resDownData.OnProgressAction);
            task.AddFinishAction(resDownData.OnDownFinishAction);
            return task;
        }

        /// <summary>
        /// 查找单个任务
        /// </summary>
        /// <param name="resDownData"></param>
        /// <returns></returns>
        public ISingleDownloadTask FindSingleTaskWithUrl(ResDownData resDownData)
        {
            if (_singleTaskDict.Values.Count > 0)
            {
                // Matches on exact string equality of DownloadUrl and returns the first hit in
                // enumeration order.
                return _singleTaskDict.Values.FirstOrDefault(task => task.DownloadUrl == resDownData.DownloadUrl);
            }
            return null;
        }

        /// <summary>
        /// 查找队列任务
        /// </summary>
        /// <param name="resQueueDownData"></param>
        /// <returns></returns>
        public MultiDownloadTask FindMultiTaskWithId(ResQueueDownData resQueueDownData)
        {
            if (_multiTaskDict.Values.Count > 0)
            {
                // Matching uses both the queue id and its file list, as decided by
                // MultiDownloadTask.Same.
                return _multiTaskDict.Values.FirstOrDefault(task => task.Same(resQueueDownData.Id, resQueueDownData.DownloadList));
            }

            return null;
        }

        /// <summary>
        /// 添加多文件下载
        /// </summary>
        /// <param name="options"></param>
        /// <param name="action"></param>
        /// <param name="queueDownData"></param>
        public string AddMultiTask(ResQueueDownData queueDownData, ResDownloadOptions options,
            Action<ResQueueDownResult> action)
        {
            // The callback is attached to the data before the task is built from it.
            queueDownData.OnDownFinishAction += action; //添加文件下载回调方法
            // Computed before the new queue is registered, so the new queue is never matched
            // against itself.
            var sameTaskList = FindSameTaskList(queueDownData);
            var task = new MultiDownloadTask(queueDownData, options, queueDownData.Id);
            // Registered before Ready so AbortMultiTask and ClearMultiTask can find the queue even
            // if it finishes during Ready.
            _multiTaskDict[task.TaskId] = task;
            // Passes in file tasks that other queues already own, so shared URLs are not
            // downloaded twice.
            task.Ready(sameTaskList, ResTaskPriority.Medium);
            return task.TaskId;
        }

        /// <summary>
        /// 终止多文件队列
        /// </summary>
        /// <param name="taskId"></param>
        public void AbortMultiTask(string taskId)
        {
            if (!_multiTaskDict.ContainsKey(taskId)) return;
            // The queue stays registered after Abort; ClearMultiTask removes it.
            _multiTaskDict[taskId].Abort();
            NorrovelDebug.InfoGreen("MultiTask Stop!!!：" + taskId);
        }

        /// <summary>
        /// 清除队列任务
        /// </summary>
        /// <param name="taskId"></param>
        public void ClearMultiTask(string taskId)
        {
            if (!_multiTaskDict.ContainsKey(taskId)) return;
            _multiTaskDict[taskId].Clear();
            _multiTaskDict.Remove(taskId);
        }

        /// <summary>
        /// 获取相同的任务列表
        /// 1、把当前所有任务队列中与要下载的列表相同的任务挑出来放到一个List中
        /// 2、用FindIndex找到列表中同一下载地址的第一个任务，去掉重复的任务
        /// </summary>
        /// <returns></returns>
        private List<ISingleDownloadTask> FindSameTaskList(ResQueueDownData queueData)
        {
            // Collects, from every registered queue, the tasks whose files appear in the requested
            // list.
            List<ISingleDownloadTask> downloadTasks = new List<ISingleDownloadTask>();
            foreach (var task in _multiTaskDict.Values)
            {
                downloadTasks.AddRange(task.SelectExistTaskList(queueData.DownloadList));
            }

            // Keeps only the first task per URL. For example, with [A(url1), B(url2), C(url1)],
            // C's FindIndex is 0, not 2, so the result is [A, B]. Each element runs its own
            // FindIndex, so the cost grows with the square of the list size.
            return downloadTasks.Where((task, i) =>
                downloadTasks.FindIndex(interTask => interTask.DownloadUrl == task.DownloadUrl) == i).ToList();
        }
    }

    /// <summary>
    /// 下载Controller
    /// </summary>
    [Hotfix]
    public class ResDownloadControl
    {
        private ResDownloadOptions _resDownloadOptions; //下载的配置表
        private readonly ResDownloadDispatcher _dispatcher;
        private readonly TaskQueueCenter _taskQueueCenter;

        /// <summary>
        /// Private, so instances come only from Builder, which creates the dispatcher and the one
        /// TaskQueueCenter shared by all handlers.
        /// </summary>
        private ResDownloadControl()
        {
            _dispatcher = new ResDownloadDispatcher();
            _taskQueueCenter = new TaskQueueCenter();
        }

        /// <summary>
        /// Build
        /// </summary>
        [Hotfix]
        public sealed class Builder
        {
            /// <summary>
            /// Build returns this same instance, so calls made on the builder after Build still
            /// change the built control.
            /// </summary>
            private readonly ResDownloadControl _resDownloadControl = new ResDownloadControl();

            public Builder Configuration(ResDownloadOptions options)
            {
                _resDownloadControl._resDownloadOptions = options;
                return this;
            }

            public Builder registerPreDownHandler()
            {
                // The key is the event class name, matching the GetType().Name lookup in Dispatch,
                // so only events whose runtime type is exactly ResPreLoadingEvent reach this
                // handler.
                _resDownloadControl._dispatcher.RegisterHandler(nameof(ResPreLoadingEvent), new MultiPreLoadingHandler(_resDownloadControl._taskQueueCenter));
                return this;
            }

            public Builder registerQueueDownHandler()
            {
                _resDownloadControl._dispatcher.RegisterHandler(nameof(ResQueueDownEvent), new MultiDownloadHandler(_resDownloadControl._taskQueueCenter));
                return this;
            }

            public Builder registerDownHandler()
            {
                _resDownloadControl._dispatcher.RegisterHandler(nameof(ResDownEvent), new SingleDownloadHandler(_resDownloadControl._taskQueueCenter));
                return this;
            }

            public ResDownloadControl Build()
            {
                return _resDownloadControl;
            }
        }

        /// <summary>
        /// 单个文件下载
        /// </summary>
        /// <param name="resDownData"></param>
        /// <returns></returns>
        public string Download(ResDownData resDownData)
        {
            // TaskId is read after Dispatch because the handler writes the new or reused id into
            // the event. If no handler is registered, it keeps whatever value CreateAddEvent gave
            // it.
            var resDownEvent = ResDownEvent.CreateAddEvent(resDownData, _resDownloadOptions);
            _dispatcher.Dispatch(resDownEvent);
            return resDownEvent.TaskId;
        }

        /// <summary>
        /// 队列下载
        /// </summary>
        /// <param name="resDownData"></param>
        /// <returns></returns>
        public string DownloadQueue(ResQueueDownData resDownData)
        {
            // Same pattern as Download, handled by the queue handler registered in
            // registerQueueDownHandler.
            var resEvent = ResQueueDownEvent.CreateAddEvent(resDownData, _resDownloadOptions);
            _dispatcher.Dispatch(resEvent);
            return resEvent.TaskId;
        }

        /// <summary>
        /// 移除一个单文件下载
        /// </summary>
        /// <param name="taskId"></param>
        public void RemoveDownload(string taskId)
        {
            // SingleDownloadHandler treats any event other than add and check as an abort, which
            // both aborts and clears the task.
            _dispatcher.Dispatch(ResDownEvent.CreateRemoveEvent(taskId));
        }

        /// <summary>
        /// 移除一个多文件下载
        /// </summary>
        /// <param name="taskId"></param>
        public void RemoveDownloadQueue(string taskId)
        {
            _dispatcher.Dispatch(ResQueueDownEvent.CreateRemoveEvent(taskId));
        }

        /// <summary>
        /// 开始预加载
        /// </summary>
        public void StartPreLoading(List<ResQueueDownData> resQueueDownData)
        {
            // Uses the options from Configuration; if Configuration was never called, the options
            // are null.
            _dispatcher.Dispatch(ResPreLoadingEvent.CreateStartTaskListEvent(resQueueDownData, _resDownloadOptions));
        }

        /// <summary>
        /// 结束预加载
        /// </summary>
        public void StopPreLoading()
        {
            _dispatcher.Dispatch(ResPreLoadingEvent.CreateEndTaskListEvent());
        }

        /// <summary>
        /// 开启队列
        /// </summary>
        /// <param name="data"></param>
        public void CheckQueue(ResQueueDownData data)
        {
            // Handled by whichever handler is registered for ResQueueDownEvent.
            _dispatcher.Dispatch(ResQueueDownEvent.CreateCheckEvent(data));
        }

        /// <summary>
        /// 检查任务是否在队列中
        /// </summary>
        /// <param name="downData"></param>
        public void Check(ResDownData downData)
        {
            // The answer arrives through the data's OnCheckDownAction, not as a return value.
            _dispatcher.Dispatch(ResDownEvent.CreateCheckEvent(downData));
        }
    }

    /// <summary>
    /// 下载事件分发器
    /// </summary>
    [Hotfix]
    public class ResDownloadDispatcher
    {
        private readonly Dictionary<string, IResDownloadHandler> _handlers =
            new Dictionary<string, IResDownloadHandler>();

        /// <summary>
        /// 发送事件
        /// </summary>
        /// <param name="event"></param>
        /// <typeparam name="TE"></typeparam>
        public void Dispatch<TE>(TE @event) where TE : AbsResDownloadEvent
        {
            // The lookup uses the runtime type name rather than TE, so a subclass of a registered
            // event is not routed to its base class's handler.
            var name = @event.GetType().Name;
            if (_handlers.ContainsKey(name))
            {
                _handlers[name].OnEvent(@event);
            }
        }

        /// <summary>
        /// 注册处理器
        /// </summary>
        /// <param name="eventName"></param>
        /// <param name="handler"></param>
        public void RegisterHandler(string eventName, IResDownloadHandler handler)
        {
            // Registering again under a name replaces the earlier handler instead of throwing.
            if (_handlers.ContainsKey(eventName)) _handlers.Remove(eventName);
            _handlers.Add(eventName, handler);
        }
    }

    /// <summary>
    /// 单个下载处理器
    /// </summary>
    [Hotfix]
    public class SingleDownloadHandler : InternalDownloadTaskHandler<ResDownData>, IResDownloadHandler
    {
        public SingleDownloadHandler(TaskQueueCenter taskQueueCenter) : base(taskQueueCenter)
        {
        }

        /// <summary>
        /// 是否正在下载
        /// </summary>
        /// <param name="resDownData"></param>
        /// <returns></returns>
        private bool IsDownloading(ResDownData resDownData)
        {
            // Checks only single tasks, by URL; files inside queues are not considered.
            return (_taskQueueCenter.FindSingleTaskWithUrl(resDownData) != null);
        }

        /// <summary>
        /// 终止任务
        /// </summary>
        /// <param name="taskId"></param>
        protected override void AbortTask(string taskId)
        {
            // The abort is attempted first, and the entry is then cleared and removed either way.
            _taskQueueCenter.AbortSingleTask(taskId);
            _taskQueueCenter.ClearSingleTask(taskId);
        }

        /// <summary>
        /// 添加任务
        /// </summary>
        /// <param name="resDownData"></param>
        /// <param name="options"></param>
        /// <returns></returns>
        protected override string AddTask(ResDownData resDownData, ResDownloadOptions options)
        {
            return _taskQueueCenter.AddSingleTask(resDownData, options, result =>
            {
                // Once the download ends, the task removes itself from the registry by the id
                // carried in the result.
                _taskQueueCenter.ClearSingleTask(result.TaskId);
            });
        }

        public void OnEvent(AbsResDownloadEvent @event)
        {
            // Only AddTask and CheckDown have their own cases; every other EventId falls through
            // to abort.
            switch (@event.EventId)
            {
                case (int) EventId.AddTask://添加任务
                    // The handler writes the returned id back into the event, and
                    // ResDownloadControl.Download hands that id to its caller.
                    @event.TaskId = AddTask((@event as ResDownEvent)?.ResDownData, @event.Options);
                    break;
                case (int) EventId.CheckDown://检查任务
                    var resDownData = (@event as ResDownEvent)?.ResDownData;
                    // Reports true when a single task with the same URL is registered.
                    resDownData?.OnCheckDownAction.Invoke(IsDownloading(resDownData));
                    break;
                default://终止任务

                    AbortTask(@event.TaskId);

                    break;
            }
        }
    }
}
