/*
 * Event type for queued downloads, the one MultiDownloadHandler switches on, carrying one
 * ResQueueDownData. Add events carry data and options, and the handler fills in their TaskId.
 * Remove events carry only that task id, and check events carry only data. The constructor is
 * public, so events can also be built with any id.
 */
namespace Avatar.DownloadPlugin.Dispatch
{
    public class ResQueueDownEvent : AbsResDownloadEvent
    {
        /// <summary>
        /// 添加资源
        /// </summary>
        public const int AddEvent = 1;

        /// <summary>
        /// 停止资源
        /// </summary>
        public const int RemoveEvent = 2;

        /// <summary>
        /// 检查资源是否正在下载中
        /// </summary>
        public const int CheckEvent = 3;

        public ResQueueDownData ResQueueDownData;


        public ResQueueDownEvent(int eventId, ResDownloadOptions options) : base(eventId, options)
        {
        }

        public static ResQueueDownEvent CreateCheckEvent(ResQueueDownData downData)
        {
            return new ResQueueDownEvent(CheckEvent, null)
            {
                ResQueueDownData = downData
            };
        }

        public static ResQueueDownEvent CreateAddEvent(ResQueueDownData downData, ResDownloadOptions options)
        {
            return new ResQueueDownEvent(AddEvent, options)
            {
                ResQueueDownData = downData
            };
        }

        /// <summary>
        /// A remove event built without an id passes null on to the handler's abort.
        /// </summary>
        public static ResQueueDownEvent CreateRemoveEvent(string taskId = null)
        {
            var removeEvent = new ResQueueDownEvent(RemoveEvent, null)
            {
                TaskId = taskId
            };
            return removeEvent;
        }
    }
}
