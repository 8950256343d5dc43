/*
 * Runs a list of queued downloads as one preloading batch on the TaskQueueCenter. The handler
 * keeps the last non-null list and subscribes to each item's finish callback. As items finish,
 * they are removed from that list by id and cleared from the center, so the stored list shrinks to
 * what is still pending. A start event adds the batch, and an end event aborts and clears
 * preloading, but only while the center reports that it is preloading.
 */
using System.Collections.Generic;

namespace Avatar.DownloadPlugin.Dispatch
{
    public class MultiPreLoadingHandler : InternalDownloadTaskHandler<List<ResQueueDownData>>,
        IResDownloadHandler
    {
        public MultiPreLoadingHandler(TaskQueueCenter taskQueueCenter) : base(taskQueueCenter)
        {
        }

        private List<ResQueueDownData> _downQueues;

        private bool IsPreLoading => _taskQueueCenter.IsPreLoading;


        private void AbortAllPreTask()
        {
            if (IsPreLoading)
            {
                _taskQueueCenter.AbortPreLoadingTask();
                _taskQueueCenter.ClearPreLoadingTask();
            }
        }

        protected override void AbortTask(string taskId)
        {
            _taskQueueCenter.AbortPreLoadingTask();
        }


        protected override string AddTask(List<ResQueueDownData> queueDownList,
            ResDownloadOptions options)
        {
            if (queueDownList != null)
            {
                _downQueues = queueDownList;
            }

            // A null list (StartPreload after StopPreload) starts again what is left of the stored
            // list; with nothing stored it returns null and adds no task.
            queueDownList = queueDownList ?? _downQueues;

            if (queueDownList == null)
            {
                return null;
            }

            queueDownList.ForEach(downData => { downData.OnDownFinishAction += OnDownFinishAction; });

            _taskQueueCenter.AddPreLoadingTask(queueDownList, options);

            return "";
        }

        private void OnDownFinishAction(ResQueueDownResult result)
        {
            // Finds the item whose Id equals the result's TaskId; an unknown id leaves the list
            // unchanged, but the id is still cleared from the center.
            var index = _downQueues.FindIndex(data => data.Id == result.TaskId);
            if (index >= 0)
            {
                _downQueues.RemoveAt(index);
            }

            _taskQueueCenter.ClearPreLoadingTask(result.TaskId);
        }


        public void OnEvent(AbsResDownloadEvent @event)
        {
            var queueDownDatas = (@event as ResPreLoadingEvent)?.QueueDownDatas;
            var type = @event.EventId;
            // Only start and end are handled; a check event or any other id does nothing here.
            switch (type)
            {
                case ResPreLoadingEvent.StartTaskListEvent:
                    AddTask(queueDownDatas, @event.Options);
                    break;
                case ResPreLoadingEvent.EndTaskListEvent:
                    AbortAllPreTask();
                    break;
            }
        }
    }
}
