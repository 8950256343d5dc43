/*
 * Extends the single-file download so that, once the file arrives, an archive whose compress type
 * matches the configured one is unpacked into the folder at SaveFullName. Otherwise the base
 * finish handling runs unchanged. If unpacking fails, the downloaded file and the partly filled
 * folder are removed and the error path is taken. If it succeeds, the archive is deleted and the
 * listener is told the download finished, with the folder as its path.
 */
using System.IO;
using Avatar.DownloadPlugin;
using Avatar.DownloadPlugin.Utils;

namespace Avatar.DownloadPlugin.Operation
{
    public class DownCompressOperation : SingleDownOperation
    {
        private readonly ResDownloadOptions _options;

        public DownCompressOperation(string downloadUrl, 
            string saveFileName, 
            string saveFolderPath,
            ResDownloadOptions options, ResTaskPriority priority)
            : base(downloadUrl, saveFileName, saveFolderPath, priority)
        {
            this._options = options;
        }

        protected override void OnDispatchFinishedAction(FileInfo fileInfo)
        {
            // Unpacking happens only when a compress type is configured and it equals the origin
            // type. For example, None, or a configured type that differs from the origin, both go
            // back to the base finish path.
            if (this._options.AsResCompressType == ResCompressType.None
                || this._options.AsResCompressType != OriginCompressType)
            {
                base.OnDispatchFinishedAction(fileInfo);
                return;
            }

            if (!Directory.Exists(SaveFullName))
            {
                Directory.CreateDirectory(SaveFullName);
            }

            // 解压文件
            var storageStrategy = new ZipStorageStrategy();
            // The trailing slash makes the target a directory path for the unzip call. UnCompress
            // reports failure as false rather than throwing.
            if (!storageStrategy.UnCompress(fileInfo.FullName, SaveFullName + "/"))
            {
                fileInfo.Delete();
                
                // Removes anything already extracted, so no half-unpacked folder is left behind.
                SaveFullName.DeleteDirIfExists();

                OnDispatchErrorAction(fileInfo.FullName);
                return;
            }

            // 如果没有抛出异常，解压文件后删除临时文件
            fileInfo.Delete();

            // The state is set before the listener runs, since the listener may read it.
            this.ResDownloadState = ResDownloadState.Finished;
            DownloadListener?.OnFinished(DownloadUrl, SaveFullName, ResDownloadState.Finished);
        }
    }
}
