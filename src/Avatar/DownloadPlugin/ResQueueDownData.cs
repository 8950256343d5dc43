/*
 * Describes a queue download: a list of ResDownData items with one finish callback. Instances come
 * only from CreateQueueData, which prefixes ids with queue_, so "abc" becomes "queue_abc".
 */
using System;
using System.Collections.Generic;

namespace Avatar.DownloadPlugin
{
    /// <summary>
    /// 队列下载数据
    /// </summary>
    public class ResQueueDownData : ResBaseDownData
    {
        /// <summary>
        /// 下载列表
        /// </summary>
        public List<ResDownData> DownloadList;
        
        /// <summary>
        /// 下载完的事件
        /// </summary>
        public Action<ResQueueDownResult> OnDownFinishAction;
        
        public static ResQueueDownData CreateQueueData(string id)
        {
            return new ResQueueDownData("queue_"+id);
        }

        private ResQueueDownData(string id) : base(id)
        {
            Id = id;
        }
    }
}
