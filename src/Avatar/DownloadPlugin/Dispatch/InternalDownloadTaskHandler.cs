/*
 * Base for handlers that turn one kind of payload T into tasks on a shared TaskQueueCenter.
 * Subclasses implement adding, which returns a task id, and aborting by that id.
 */
using Avatar.DownloadPlugin.Operation;
using UnityEngine;

namespace Avatar.DownloadPlugin.Dispatch
{
    public abstract class InternalDownloadTaskHandler<T>
    {
        protected TaskQueueCenter _taskQueueCenter;


        protected InternalDownloadTaskHandler(TaskQueueCenter taskQueueCenter)
        {
            _taskQueueCenter = taskQueueCenter;
        }

        protected abstract string AddTask(T data, ResDownloadOptions options);


        protected abstract void AbortTask(string taskId);
    }
}
