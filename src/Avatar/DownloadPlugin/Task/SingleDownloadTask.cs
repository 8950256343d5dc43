/*
 * Wraps one DownCompressOperation for a single queue entry and acts as that operation's listener.
 * Execute reports an already-downloaded file at once as a finished result; otherwise it starts the
 * operation. On an outcome other than finished, it resets and re-executes, up to the retry count
 * in the options. It then builds a ResDownloadResult, passes it to the entry's finish callbacks
 * and clears itself, dropping both the operation and the entry data.
 */
using Avatar.DownloadPlugin.Operation;

namespace Avatar.DownloadPlugin.Task
{
    using System;
    
    public class SingleDownloadTask : AbsDownloadTask, ISingleDownloadTask, IDownloadOperation
    {
        #region Data

        private SingleDownOperation _singleDownOperation;
        private ResDownData _resDownData;
        
        private ResDownloadResult _resDownloadResult;
        #endregion
        
        #region Property
        
        // 暂时只有下载任务需要这两个属性
        public string DownloadUrl
        {
            get
            {
                // Reads through the operation, so this is usable only until Clear drops it.
                return this._singleDownOperation.DownloadUrl;
            }
        }

        public bool IsDownloaded
        {
            get
            {
                return this._singleDownOperation.IsDownloaded;
            }

        }
        #endregion
        
        #region ctor

        private SingleDownloadTask()
            : base(null)
        {
        }

        private SingleDownloadTask(SingleDownOperation operation, 
            ResDownloadOptions options,
            ResDownData resDownData)
            : base(options)
        {
            this._singleDownOperation = operation;
            // Registering as listener routes the operation's progress and finish reports back into
            // OnProgress and OnFinished.
            this._singleDownOperation.DownloadListener = this;

            _resDownData = resDownData;
        }
        #endregion

        #region 实现了IDownTask的接口
        public bool Same(string downloadUrl)
        {
            return this._singleDownOperation.Same(downloadUrl);
        }
        #endregion

        #region function
        public void AddProgressAction(Action<long, long> action)
        {
            if (action != null)
            {
                _resDownData.OnProgressAction += action;
            }
        }

        public void AddFinishAction<T>(Action<T> action)
        {
            if (action != null)
            {
                // Only an Action<ResDownloadResult> is kept. For any other T the cast yields null,
                // and adding null leaves the delegate unchanged.
                _resDownData.OnDownFinishAction += action as Action<ResDownloadResult>;
            }
        }

        public void Execute()
        {
            // 如果已经下载过了就不要继续下载了
            if (this._singleDownOperation.IsDownloaded)
            {
                // The result uses the operation's save path and this task's id, the same fields
                // OnFinished fills.
                var resDownloadResult = new ResDownloadResult(this._singleDownOperation.SaveFullName, this.DownloadUrl,
                    this.TaskId,
                    ResDownloadState.Finished,
                    this._resDownData.Extra);
                
                // 不需要回调retry,直接走成功的回调
                try
                {
                    // The operation is not run here and Clear is not called, so the task keeps its
                    // operation and data. A throwing callback is only written to the console.
                    this._resDownData.OnDownFinishAction?.InvokeSafe(resDownloadResult);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }

                return;
            }

            // 当前是其他状态时,执行下载
            this._singleDownOperation?.Execute();
        }

        public bool TryAbort()
        {
            return this._singleDownOperation?.TryAbort() ?? false;
        }

        public void Clear()
        {
            this._singleDownOperation?.Clear();
            this._singleDownOperation = null;
            this._resDownData = null;
        }

        public void Reset()
        {
            this._singleDownOperation?.Reset();
        }

        public override void OnProgress(long downSize, long totalSize)
        {
            this._resDownData?.OnProgressAction?.InvokeSafe(downSize, totalSize);
        }

        public override void OnFinished(string downloadUrl, string savePath, ResDownloadState state)
        {
            // 如果下载失败会再次尝试
            if (state != ResDownloadState.Finished && RetryCount < this.ResDownloadOptions.RetryCount)
            {
                RetryCount++;
                Reset();
                if (!this._singleDownOperation.IsDownloaded)
                {
                    this.Execute();
                    return;
                }
            }

            // 创建下载完成后的结果信息
            _resDownloadResult = new ResDownloadResult(savePath, downloadUrl,
                TaskId,
                state, this._resDownData.Extra);
            
            this._resDownData.OnDownFinishAction?.InvokeSafe(_resDownloadResult);
            // Clear runs after the callbacks, so they can still read this task. From then on,
            // DownloadUrl and IsDownloaded have no operation to read.
            Clear();
        }

        #endregion
        
        #region static function

        /// <summary>
        /// Each call creates a new operation and, through the base constructor, a new GUID task id.
        /// </summary>
        public static SingleDownloadTask Create(ResDownData downData,
            ResDownloadOptions options,
            ResTaskPriority priority = ResTaskPriority.Medium)
        {
            var operation = new DownCompressOperation(
                downData.DownloadUrl, 
                downData.SaveFileName,
                downData.SaveFolderPath,
                options,
                priority);

            return new SingleDownloadTask(operation, options, downData);
        }

        #endregion
        
    }
}
