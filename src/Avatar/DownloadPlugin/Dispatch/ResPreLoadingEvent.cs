/*
 * Event type for preloading, carrying a list of queued downloads. Factories build the three kinds:
 * start takes the list and options, while end and check take neither and pass null options. A
 * start with a null list makes MultiPreLoadingHandler restart from the list it stored last.
 */
using System.Collections.Generic;

namespace Avatar.DownloadPlugin.Dispatch
{
    public class ResPreLoadingEvent : AbsResDownloadEvent
    {
        /// <summary>
        /// 开始执行预加载任务
        /// </summary>
        public const int StartTaskListEvent = 1;

        /// <summary>
        /// 结束预加载任务
        /// </summary>
        public const int EndTaskListEvent = 2;

        /// <summary>
        /// 检查是否正在预加载中
        /// </summary>
        public const int CheckPreLoadingEvent = 3;

        public List<ResQueueDownData> QueueDownDatas;

        private ResPreLoadingEvent(int eventId, ResDownloadOptions options) : base(eventId, options)
        {
        }

        public static ResPreLoadingEvent CreateStartTaskListEvent(List<ResQueueDownData> queueDownDatas,
            ResDownloadOptions options)
        {
            return new ResPreLoadingEvent(StartTaskListEvent, options)
            {
                QueueDownDatas = queueDownDatas
            };
        }

        public static ResPreLoadingEvent CreateEndTaskListEvent()
        {
            return new ResPreLoadingEvent(EndTaskListEvent, null);
        }

        /// <summary>
        /// MultiPreLoadingHandler's switch has no case for this id.
        /// </summary>
        public static ResPreLoadingEvent CreateCheckPreLadingEvent()
        {
            return new ResPreLoadingEvent(CheckPreLoadingEvent, null);
        }
    }
}
