/*
 * Runs one queue of downloads as a batch. Each entry becomes a SingleDownloadTask, unless a task
 * from another queue is already fetching the same URL; that task is then reused, and this batch
 * only attaches its finish callback to it. Every single result goes to OnDownloadFinishAction,
 * which counts results. Once the count reaches the number of queue entries, it passes the
 * collected results to the queue's own finish callback under this task's id. Nothing starts until
 * Ready is called, and Abort and Clear act only on the tasks this batch created.
 */
using Avatar.DownloadPlugin.Operation;

namespace Avatar.DownloadPlugin.Task
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public class MultiDownloadTask : AbsDownloadTask
    {
        #region Data

        /// <summary>
        /// Results are kept in arrival order. SelectExistTaskList also uses them to tell which
        /// owned tasks have already finished.
        /// </summary>
        private readonly List<ResDownloadResult> _downloadResultList = new List<ResDownloadResult>();

        #endregion

        #region Property
        /// <summary>
        /// Owned tasks are keyed by their own generated task id, not by URL, so two entries with
        /// the same URL still get separate keys.
        /// </summary>
        private readonly Dictionary<string, ISingleDownloadTask> _downUrlTasks;
        // Tasks of other queues that this batch waits on; their own queue aborts and clears them.
        private readonly List<ISingleDownloadTask> _sharedTasks = new List<ISingleDownloadTask>();
        #endregion

        #region override function

        /// <summary>
        /// Lists the URLs of owned tasks only, one per line with CRLF; shared tasks are left out.
        /// </summary>
        public string ToString()
        {
            var stringBuilder = new StringBuilder();
            if (_downUrlTasks != null)
            {
                var downUrlTasks = this._downUrlTasks.Values.ToList();
                for (var i = 0; i < downUrlTasks.Count; i++)
                {
                    stringBuilder.Append(downUrlTasks[i].DownloadUrl).Append("\r\n");
                }
            }

            return stringBuilder.ToString();
        }
        
        public Dictionary<string, ISingleDownloadTask> DownloadTaskList
        {
            get
            {
                return this._downUrlTasks;
            }
        }

        #endregion

        #region static function

        #endregion

        #region function

        /// <summary>
        /// With no shared tasks, every queue entry gets its own task. Otherwise, entries whose URL
        /// matches a shared task are skipped, and this batch's callback is attached to those shared
        /// tasks instead. Example: for a queue with URLs A, B, C and a shared task for B, tasks are
        /// created for A and C, and B's result arrives through the shared task.
        /// </summary>
        public void Ready(List<ISingleDownloadTask> sameTaskList = null,
            ResTaskPriority priority = ResTaskPriority.Medium)
        {
            if (sameTaskList == null || sameTaskList.Count <= 0)
            {
                this.CreateDownloadTask(this._resQueueDownData.DownloadList, priority);
                return;
            }

            var tasks = this.SelectNeedCreateTaskList(sameTaskList);

            this._sharedTasks.AddRange(this.AddOnFinishAction(sameTaskList));

            this.CreateDownloadTask(tasks, priority);
        }

        /// <summary>
        /// True only when there is at least one task, owned or shared, and each one reports
        /// IsDownloaded; an empty batch counts as not downloaded.
        /// </summary>
        public bool IsDownloaded
        {
            get
            {
                var tasks = _downUrlTasks.Values.Concat(_sharedTasks).ToList();
                if (tasks.Count > 0)
                {
                    return tasks.All(task => task.IsDownloaded);
                }

                return false;
            }
        }
        
        /// <summary>
        /// With an id, this matches by id. Without one, it counts owned tasks whose URL appears in
        /// the list and compares that count to the list length. For example, owned A and B against
        /// a list of A and B gives 2 == 2, so true. Shared tasks are not counted.
        /// </summary>
        public bool Same(string taskId, List<ResDownData> downloadList)
        {
            if (string.IsNullOrEmpty(taskId))
            {
                return _downUrlTasks.Values.Count(task => 
                    downloadList.Any(data => task.DownloadUrl == data.DownloadUrl)) == downloadList.Count;
            }

            return taskId == this.TaskId;
        }

        #endregion

        #region Callback

        #endregion

        #region private

        /// <summary>
        ///     根据url找task
        /// </summary>
        /// <param name="downUrl"></param>
        /// <returns></returns>
        private IEnumerable<ISingleDownloadTask> GetDownTaskWithUrl(string downUrl)
        {
            // Returns null rather than an empty sequence when there is no task dictionary.
            return _downUrlTasks?.Values.Where(task => task.DownloadUrl == downUrl);
        }

        /// <summary>
        ///     将action添加到实际下载的task中,这样同一个url才可以被相同的task添加action
        /// </summary>
        /// <param name="tasks"></param>
        /// <returns></returns>
        private List<ISingleDownloadTask> AddOnFinishAction(List<ISingleDownloadTask> tasks)
        {
            // Null gives an empty list, so AddRange in Ready still works. Otherwise the same list
            // comes back, with this batch's callback attached to each task.
            if (tasks == null)
            {
                return new List<ISingleDownloadTask>();
            }

            foreach (var task in tasks)
            {
                task.AddFinishAction<ResDownloadResult>(OnDownloadFinishAction);
            }

            return tasks;
        }

        private readonly ResQueueDownData _resQueueDownData;
        /// <summary>
        /// Counts finish callbacks from owned and shared tasks alike.
        /// </summary>
        private int _finishTaskCount;
        public MultiDownloadTask(ResQueueDownData queueDownData, ResDownloadOptions options, string taskId)
            : base(options, taskId)
        {
            this._resQueueDownData = queueDownData;
            this._downUrlTasks = new Dictionary<string, ISingleDownloadTask>();
        }

        /// <summary>
        ///     创建需要下载的task
        /// </summary>
        /// <param name="dstTaskList"></param>
        private void CreateDownloadTask(List<ResDownData> dstTaskList, ResTaskPriority priority)
        {
            foreach (var data in dstTaskList)
            {
                // Create gives every task a new GUID id, so the dictionary key does not collide.
                var task = SingleDownloadTask.Create(data, this.ResDownloadOptions, priority);
                // The callback is attached before Execute because Execute reports an
                // already-downloaded file at once, inside the call; attaching it later would miss
                // that result.
                task.AddFinishAction<ResDownloadResult>(OnDownloadFinishAction);
                task.Execute();
                this._downUrlTasks.Add(task.TaskId, task);
            }
        }

        private void OnDownloadFinishAction(ResDownloadResult downloadResult)
        {
            // 当前资源下完成
            _finishTaskCount++;
            _downloadResultList.Add(downloadResult);

            // 判断队列里的资源都下完了
            if (this._finishTaskCount < this._resQueueDownData.DownloadList.Count)
            {
                return;
            }

            var resQueueDownResult = new ResQueueDownResult(this.TaskId, this._downloadResultList);
            this._resQueueDownData.OnDownFinishAction?.Invoke(resQueueDownResult);
        }

        /// <summary>
        ///     选择需要单独创建下载任务的data
        /// </summary>
        /// <returns></returns>
        public List<ResDownData> SelectNeedCreateTaskList(List<ISingleDownloadTask> downloadTasks)
        {
            // Keeps the queue entries whose URL matches none of the given tasks; an empty task
            // list keeps them all.
            return this._resQueueDownData.DownloadList
                .Where(data =>
                    downloadTasks.Count <= 0 ||
                    downloadTasks.All(tmp => data.DownloadUrl != tmp.DownloadUrl)).ToList();
        }

        /// <summary>
        ///     选择已存在的下载任务
        /// </summary>
        /// <param name="downloadList"></param>
        /// <returns></returns>
        public List<ISingleDownloadTask> SelectExistTaskList(List<ResDownData> downloadList)
        {
            // A finished task has dropped its operation and calls no further finish actions, so
            // only tasks without a result are offered.
            return this._downUrlTasks.Values?.Where(task => 
                _downloadResultList.All(result => result.TaskId != task.TaskId) &&
                downloadList.Any(tmp => task.DownloadUrl == tmp.DownloadUrl)).ToList();
        }

        /// <summary>
        /// Left empty because this batch learns of completion through the finish actions on each
        /// single task, not through this listener method.
        /// </summary>
        public override void OnFinished(string downloadUrl, string savePath, ResDownloadState state)
        {
        }

        public void Abort()
        {
            if (_downUrlTasks == null)
            {
                return;
            }

            // Works on a copy of the values, so changes to the dictionary during the loop cannot
            // break the iteration. The TryAbort results are ignored.
            var retTasks = _downUrlTasks.Values.ToList();
            for (var i = 0; i < retTasks.Count; i++)
            {
                retTasks[i].TryAbort();
            }
        }

        /// <summary>
        /// Clears each owned task, then empties the dictionary and the results. _finishTaskCount
        /// and _sharedTasks are left as they are.
        /// </summary>
        public void Clear()
        {
            if (_downUrlTasks != null)
            {
                var retTasks = _downUrlTasks.Values.ToList();
                for (var i = 0; i < retTasks.Count; i++)
                {
                    retTasks[i].Clear();
                }

                _downUrlTasks?.Clear();
            }

            _downloadResultList?.Clear();
        }

        #endregion

    }
}
