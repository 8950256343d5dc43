using System;

namespace Avatar.DownloadPlugin
{
    /// <summary>
    /// Shared base for single and queued tasks; Id is the task id that the controller's Download
    /// and DownloadQueue calls return.
    /// </summary>
    public class ResBaseDownData
    {
        /// <summary>
        /// 任务ID
        /// </summary>
        public string Id;

        /// <summary>
        /// 通知是否要下载的委托
        /// </summary>
        /// <returns></returns>
        public Action<bool> OnCheckDownAction;

        /// <summary>
        /// Stores the id as given; queue data adds its own prefix before reaching here.
        /// </summary>
        public ResBaseDownData(string id)
        {
            Id = id;
        }
    }
    
    /// <summary>
    /// 资源下载数据
    /// </summary>
    public class ResDownData : ResBaseDownData
    {

        /// <summary>
        /// 保存的文件夹,为空则为默认缓存目录
        /// </summary>
        public string SaveFolderPath;

        /// <summary>
        /// 保存文件名字
        /// </summary>
        public string SaveFileName;

        /// <summary>
        /// 下载路径
        /// </summary>
        public string DownloadUrl;

        /// <summary>
        /// Free-form payload; ResDownloadResult has a matching Extra field.
        /// </summary>
        public string Extra;

        /// <summary>
        /// 下载进度反馈
        /// </summary>
        /// <returns></returns>
        public Action<long, long> OnProgressAction;

        /// <summary>
        /// 下载完成事件
        /// </summary>
        public Action<ResDownloadResult> OnDownFinishAction;

        public ResDownData(string id) : base(id)
        {
        }
    }
}
