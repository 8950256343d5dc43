/*
 * Handles ResQueueDownEvent messages by forwarding them to the multi-task queue of a
 * TaskQueueCenter. An add registers the queued download and stores the returned task id on the
 * event. The completion callback clears that task again, so finished tasks leave the queue on
 * their own. A remove aborts and then clears by the id on the event, and a check reports through
 * the data's callback whether the center still holds a task for it.
 */
namespace Avatar.DownloadPlugin.Dispatch
{
    public sealed class MultiDownloadHandler : InternalDownloadTaskHandler<ResQueueDownData>, IResDownloadHandler
    {
        public MultiDownloadHandler(TaskQueueCenter taskQueueCenter) : base(taskQueueCenter)
        {
        }

        private bool IsDownloading(ResQueueDownData resQueueDownData)
        {
            return _taskQueueCenter.FindMultiTaskWithId(resQueueDownData) != null;
        }


        protected override string AddTask(ResQueueDownData queueDownData,
            ResDownloadOptions options)
        {
            return _taskQueueCenter.AddMultiTask(queueDownData, options, result =>
            {
                //任务完成清理掉
                _taskQueueCenter.ClearMultiTask(result.TaskId);
            });
        }

        protected override void AbortTask(string taskId)
        {
            _taskQueueCenter.AbortMultiTask(taskId);
            _taskQueueCenter.ClearMultiTask(taskId);
        }


        public void OnEvent(AbsResDownloadEvent @event)
        {
            var queueDownData = (@event as ResQueueDownEvent)?.ResQueueDownData;
            // Ids are matched against the ResQueueDownEvent constants; any other id falls to the
            // default and is ignored.
            var type = @event.EventId;
            switch (type)
            {
                case ResQueueDownEvent.AddEvent:
                    @event.TaskId = AddTask(queueDownData, @event.Options);
                    break;
                case ResQueueDownEvent.RemoveEvent:
                    AbortTask(@event.TaskId);
                    break;
                case ResQueueDownEvent.CheckEvent:
                    queueDownData?.OnCheckDownAction.Invoke(IsDownloading(queueDownData));
                    break;
                default: return;
            }
        }
    }
}
