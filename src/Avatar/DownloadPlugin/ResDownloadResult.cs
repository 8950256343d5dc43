/*
 * Defines the result objects passed to download finish callbacks. ResDownloadResult reports one
 * item's saved path, URL, state and extra text under its task id. ResQueueDownResult groups the
 * per-item results of a queue under the queue's own task id.
 */
using System.Collections.Generic;

namespace Avatar.DownloadPlugin
{
    public class ResBaseDownloadResult
    {
        /// <summary>
        /// 任务Id
        /// </summary>
        public string TaskId;

        public ResBaseDownloadResult(string taskId)
        {
            TaskId = taskId;
        }
    }

    /// <summary>
    /// 资源下载的结果
    /// </summary>
    public sealed class ResDownloadResult: ResBaseDownloadResult
    {
        /// <summary>
        /// 保存的文件路径
        /// </summary>
        public string FullName;
        
        /// <summary>
        /// 下载路径
        /// </summary>
        public string DownloadUrl;

        public string Extra;

        /// <summary>
        /// 下载状态
        /// </summary>
        public ResDownloadState DownloadState;

        public ResDownloadResult(string fullName, string downloadUrl, string taskId, 
            ResDownloadState downloadState,string extra=null) : base(taskId)
        {
            FullName = fullName;
            DownloadUrl = downloadUrl;
            DownloadState = downloadState;
            Extra = extra;
        }
    }

    /// <summary>
    /// 队列下载
    /// </summary>
    public sealed class ResQueueDownResult:ResBaseDownloadResult
    {
        /// <summary>
        /// Holds the per-item results of the queue exactly as the creator passed them in; the list
        /// reference is stored, not copied.
        /// </summary>
        public List<ResDownloadResult> DownloadResults;

        public ResQueueDownResult(string taskId, List<ResDownloadResult> downloadResults) : base(taskId)
        {
            TaskId = taskId;
            DownloadResults = downloadResults;
        }
    }
}
