/*
 * Event type for single downloads, carrying one ResDownData. The constructor is private, so events
 * come only from the factories. An add carries data and options, a remove carries only a task id,
 * and a check carries only data; remove and check both have null options.
 */
namespace Avatar.DownloadPlugin.Dispatch
{
    /// <summary>
    /// Its ids 1 to 3 reuse the same numbers as the other event classes, so a handler must know
    /// which class it receives.
    /// </summary>
    public class ResDownEvent : AbsResDownloadEvent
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

        public ResDownData ResDownData;


        private ResDownEvent(int eventId, ResDownloadOptions options) : base(eventId, options)
        {
        }

        public static ResDownEvent CreateAddEvent(ResDownData downData, ResDownloadOptions options)
        {
            return new ResDownEvent(AddEvent, options)
            {
                ResDownData = downData
            };
        }

        public static ResDownEvent CreateRemoveEvent(string taskId = null)
        {
            var removeEvent = new ResDownEvent(RemoveEvent, null)
            {
                TaskId = taskId
            };
            return removeEvent;
        }

        public static ResDownEvent CreateCheckEvent(ResDownData downData)
        {
            return new ResDownEvent(CheckEvent, null)
            {
                ResDownData = downData
            };
        }
    }
}
