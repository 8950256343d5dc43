/*
 * Shared enums and contracts for the download plugin: download and local states, asset kind, task
 * priority and compression type, plus interfaces for operations, listeners, tasks and event
 * handlers. SimpleFileDatabase leaves serialization to a subclass. It only decides where each
 * document lives on disk and how missing or empty files read back.
 */
using System;
using System.IO;
using System.Text;
using Avatar.DownloadPlugin.Dispatch;

namespace Avatar.DownloadPlugin
{
    /// <summary>
    /// 下载状态（界面按它显示下载图标、进度动画、失败刷新）
    /// </summary>
    public enum ResDownloadState
    {
        Initial,
        Progressing,
        Finished,
        Error,
        Need
    }

    /// <summary>
    /// 资源在本地的状态
    /// </summary>
    public enum ResLocalState
    {
        Local,
        Remote,
        Downloading,
        Waiting
    }

    /// <summary>
    /// 资源类型，决定缓存目录（AssetStorageHelper.FindCacheDir）
    /// </summary>
    public enum AssetType
    {
        Dress,
        Texture,
        Anim,
        Gift,
        Game,
        Apk,
        Capture,
        MutiPackaged,
        Other
    }

    /// <summary>
    /// 下载任务优先级：预加载用 Low，界面发起的用 Medium
    /// </summary>
    public enum ResTaskPriority
    {
        Low,
        Medium
    }

    /// <summary>
    /// 压缩类型。名字小写后与响应的 Content-Type 比对，不要改名。
    /// </summary>
    public enum ResCompressType
    {
        None,
        Raw,
        Zip,
        Rar
    }

    /// <summary>
    /// 单个下载操作（SingleDownOperation 与 SingleDownloadTask 共有；调用方经接口只用 Reset）
    /// </summary>
    public interface IDownloadOperation
    {
        void Reset();
    }

    /// <summary>
    /// 下载进度与结果的监听
    /// </summary>
    public interface IResDownloadListener
    {
        void OnProgress(long downSize, long totalSize);
        void OnFinished(string downloadUrl, string savePath, ResDownloadState state);
    }
}

namespace Avatar.DownloadPlugin.Task
{
    /// <summary>
    /// 单个下载任务
    /// </summary>
    public interface ISingleDownloadTask
    {
        string TaskId { get; }
        string DownloadUrl { get; }
        bool IsDownloaded { get; }
        void Execute();
        bool TryAbort();
        void Clear();
        void AddProgressAction(Action<long, long> action);
        void AddFinishAction<T>(Action<T> action);
    }
}

namespace Avatar.DownloadPlugin.Dispatch
{
    /// <summary>
    /// 下载事件的处理者，按事件名注册到分发中心
    /// </summary>
    public interface IResDownloadHandler
    {
        void OnEvent(AbsResDownloadEvent @event);
    }

    /// <summary>
    /// 单个下载事件的 id（与 ResDownEvent 的 AddEvent、CheckEvent 相同，其余 id 为终止任务）
    /// </summary>
    public enum EventId
    {
        AddTask = 1,
        CheckDown = 3
    }
}

namespace Avatar.DownloadPlugin.Utils
{
    /// <summary>
    /// 下载后的解压方式
    /// </summary>
    public interface IResStorageStrategy
    {
    }
}

namespace Avatar.DownloadPlugin.Db
{
    /// <summary>
    /// 一个文档一个文件的简单数据库：目录/类型名/id.扩展名，内容由子类序列化
    /// </summary>
    public abstract class SimpleFileDatabase
    {
        /// <summary>
        /// Root folder; each document type gets its own subfolder beneath it.
        /// </summary>
        private readonly string _directory;

        /// <summary>
        /// 文件扩展名，不带点
        /// </summary>
        public string FileExtension { get; set; }

        /// <summary>
        /// 写出时是否缩进
        /// </summary>
        public bool OutputIndent { get; set; }

        protected SimpleFileDatabase(string directory)
        {
            _directory = directory;
        }

        /// <summary>
        /// Produces the text that Save writes; FindOneById calls Deserialize only for files with
        /// non-empty text.
        /// </summary>
        protected abstract string Serialize(object value);

        protected abstract TDocument Deserialize<TDocument>(string data);

        /// <summary>
        /// 保存（覆盖）一个文档
        /// </summary>
        public void Save<TDocument>(string id, TDocument document)
        {
            var path = DocumentPath<TDocument>(id);
            try
            {
                // The type's subfolder is created on the first save. An existing file is replaced
                // whole and written as UTF-8.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, Serialize(document), Encoding.UTF8);
            }
            catch (IOException e)
            {
                // Only IOException is wrapped, with the path added to the message; other
                // exceptions from the serializer or the file system pass through unchanged.
                throw new FileDatabaseException("Save " + path + " failed: " + e.Message);
            }
        }

        /// <summary>
        /// 按 id 读出一个文档，没有时返回 default
        /// </summary>
        public TDocument FindOneById<TDocument>(string id)
        {
            var path = DocumentPath<TDocument>(id);
            // A missing file and an empty file both return default, which is null for reference
            // types; read errors are not caught here.
            if (!File.Exists(path))
            {
                return default(TDocument);
            }

            var data = File.ReadAllText(path, Encoding.UTF8);
            if (string.IsNullOrEmpty(data))
            {
                return default(TDocument);
            }

            return Deserialize<TDocument>(data);
        }

        private string DocumentPath<TDocument>(string id)
        {
            // Example: directory "db", FileExtension "json", a TDocument named Profile and id "42"
            // give db/Profile/42.json; with no extension the file is db/Profile/42. Only the
            // type's short Name is used, without its namespace.
            var name = string.IsNullOrEmpty(FileExtension) ? id : id + "." + FileExtension;
            return Path.Combine(_directory, typeof(TDocument).Name, name);
        }
    }
}
