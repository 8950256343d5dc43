/*
 * Base for download tasks that also act as their own download listener. It holds the shared
 * options, a retry counter for subclasses and a task id. The id is the one passed in, or a freshly
 * generated GUID when that is null or empty. Progress reporting is refused by default, and finish
 * handling is left to each subclass.
 */
using Avatar.DownloadPlugin.Operation;

namespace Avatar.DownloadPlugin.Task
{
    using System;

    public abstract class AbsDownloadTask : IResDownloadListener
    {
        #region Protected Fields
        protected ResDownloadOptions ResDownloadOptions;

        /// <summary>
        /// Counts retries already made; SingleDownloadTask compares it against the retry limit in
        /// the options.
        /// </summary>
        protected int RetryCount;
        #endregion

        #region Data
        private string _taskId;
        #endregion

        #region Property

        public string TaskId
        {
            get
            {
                return _taskId;
            }
            private set
            {
                _taskId = value;
            }
        }

        #endregion

        #region Event
        #endregion

        #region ctor and dotor
        
        protected AbsDownloadTask(ResDownloadOptions options, string taskId = null)
        {
            this.ResDownloadOptions = options;
            if (string.IsNullOrEmpty(taskId))
            {
                var guid = Guid.NewGuid();
                // The "N" format gives 32 hex digits with no hyphens.
                TaskId = guid.ToString("N");
                return;
            }

            TaskId = taskId;
        }
        #endregion

        #region override function

        #endregion

        #region static function

        #endregion

        #region function

        /// <summary>
        /// Subclasses that report progress must override this; the base version always throws.
        /// </summary>
        public virtual void OnProgress(long downSize, long totalSize)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Callback

        public abstract void OnFinished(string downloadUrl, string savePath, ResDownloadState state);

        #endregion

        #region private

        #endregion
    }
}
