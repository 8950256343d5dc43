namespace Avatar.DownloadPlugin
{
    /// <summary>
    /// 资源下载可选项
    /// </summary>
    public class ResDownloadOptions
    {
        /// <summary>
        /// 压缩类型
        /// </summary>
        public ResCompressType AsResCompressType = ResCompressType.Zip;

        /// <summary>
        /// 重试次数 0~infinite
        /// </summary>
        public int RetryCount = 2;


        /// <summary>
        /// 队列重试次数 0~infinite
        /// </summary>
        public int QueueRetryCount = 2;
    }
}
