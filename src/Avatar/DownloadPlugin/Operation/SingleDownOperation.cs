/*
 * Downloads one URL through a streaming BestHTTP request into a temporary file in the save folder,
 * named by the URL's md5. It then moves that file to its final name and reports the outcome to the
 * listener. Execute moves the state from Initial to Progressing, and the request callback then
 * sets Finished or Error. Only an Initial operation is sent, so a retry needs
 * ResetFailDownloadState, Reset or TryAbort first. The callback may run several times while
 * streaming; each run appends its batch of fragments, and at the end the byte total is checked
 * against the request's download length.
 */
using System;
using System.IO;
using BestHTTP;
using UnityEngine;

namespace Avatar.DownloadPlugin.Operation
{
    public class SingleDownOperation : IDownloadOperation
    {
        /// <summary>
        /// 下载回调监听
        /// </summary>
        public IResDownloadListener DownloadListener
        {
            get { return _downloadListener; }
            set { _downloadListener = value; }
        }

        /// <summary>
        /// 下载操作优先级
        /// </summary>
        public ResTaskPriority OperationPriority
        {
            get { return _downloadPriority; }
            set { _downloadPriority = value; }
        }

        /// <summary>
        /// 下载后文件原始压缩格式(压缩格式 --> 下载数据格式--> 数据)
        /// </summary>
        public ResCompressType OriginCompressType
        {
            get { return _originCompressType; }
        }

        /// <summary>
        /// 下载路径
        /// </summary>
        public string DownloadUrl
        {
            get { return _downloadUrl; }
        }


        /// <summary>
        /// 下载状态
        /// </summary>
        public ResDownloadState DownloadState
        {
            get { return ResDownloadState; }
        }

        /// <summary>
        /// 保存的本地文件全路径
        /// </summary>
        public string SaveFullName
        {
            get { return Path.Combine(SaveFolderPath, _saveFileName); }
        }


        private readonly string _downloadUrl;
        private readonly string _saveFileName;

        /// <summary>
        /// The temporary name is the URL's md5 without the "t" prefix that the default final name
        /// gets, so both files can sit in the same folder.
        /// </summary>
        private readonly string _saveTmpFileName;

        //存储的文件全路径 缓存文件夹
        protected readonly string SaveFolderPath;

        //下载文件的压缩格式
        private ResCompressType _originCompressType;

        //下载监听
        private IResDownloadListener _downloadListener;

        //下载优先级
        private ResTaskPriority _downloadPriority;

        //下载
        private HTTPRequest _httpRequest;

        //下载状态
        protected ResDownloadState ResDownloadState;

        //下载文件长度 unit：byte
        private int _totalLength;

        public SingleDownOperation(string downloadUrl, string saveFileName = null, string saveFolderPath = null,
            ResTaskPriority priority = ResTaskPriority.Medium)
        {
            _downloadUrl = downloadUrl;
            _saveTmpFileName = Util.md5(downloadUrl);
            _saveFileName = string.IsNullOrEmpty(saveFileName) ? "t" + Util.md5(downloadUrl) : saveFileName;
            // The default folder uses the raw saveFileName argument, not the defaulted name. With
            // name "a.zip" and no folder, the final path is
            // temporaryCachePath/.DownPlugin/a.zip/a.zip; with neither given, it is
            // temporaryCachePath/.DownPlugin/ followed by "t" and the md5.
            SaveFolderPath = string.IsNullOrEmpty(saveFolderPath)
                ? TemporaryCachePath(saveFileName ?? string.Empty)
                : saveFolderPath;
            OperationPriority = priority;
        }

        private string TemporaryCachePath(string name)
        {
            var path = Path.Combine(Application.temporaryCachePath, ".DownPlugin", name);
            return path;
        }

        /// <summary>
        /// 重置失败状态(重头开始下载)
        /// </summary>
        public void ResetFailDownloadState()
        {
            // A finished download is kept; Error, Progressing and Initial all go back to Initial,
            // so the next Execute sends again.
            if (ResDownloadState != ResDownloadState.Finished)
            {
                ResDownloadState = ResDownloadState.Initial;
            }
        }

        /// <summary>
        /// 响应为错误信息
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private bool IsResponseError(int code)
        {
            // Only 4xx and 5xx codes count as errors; 2xx and 3xx codes go on to the streaming
            // path.
            if (code >= 400 && code <= 499)
            {
                NorrovelDebug.InfoBlue("请求出现异常， 客户端错误，code:" + code);
                return true;
            }

            if (code >= 500 && code <= 599)
            {
                NorrovelDebug.InfoBlue("请求出现异常， 服务器错误，code:" + code);
                return true;
            }

            return false;
        }


        /// <summary>
        /// 是否下载完成
        /// </summary>
        public bool IsDownloaded
        {
            get
            {
                // The download counts as done when the final path is a file with at least one
                // byte, or a directory holding at least one file or subdirectory. An empty file or
                // folder counts as not downloaded.
                if (File.Exists(SaveFullName))
                {
                    var fileInfo = new FileInfo(SaveFullName);
                    return fileInfo.Exists && fileInfo.Length > 0;
                }

                if (Directory.Exists(SaveFullName))
                {
                    var dirInfo = new DirectoryInfo(SaveFullName);
                    return dirInfo.Exists && (dirInfo.GetDirectories().Length > 0 || dirInfo.GetFiles().Length > 0);
                }

                return false;
            }
        }


        /// <summary>
        /// 启动下载
        /// </summary>
        public void Execute()
        {
            // An empty URL fails at once and reports the final path, since no temp file exists
            // yet.
            if (string.IsNullOrEmpty(_downloadUrl))
            {
                OnDispatchErrorAction(SaveFullName);
                return;
            }

            // The request is built once and reused by later Execute calls, so settings such as
            // priority are taken at the first call.
            if (_httpRequest == null)
            {
                // Data arrives as streamed fragments of up to 1 MB, with a 30-second timeout that
                // also applies while streaming and the HTTP cache disabled.
                _httpRequest = new HTTPRequest(new Uri(_downloadUrl))
                {
                    UseStreaming = true,
                    EnableTimoutForStreaming = true,
                    Timeout = TimeSpan.FromSeconds(30),
                    StreamFragmentSize = 1024 * 1024,
                    DisableCache = true,
                    Priority = (int) OperationPriority,
                    OnProgress = (request, downloadSize, totalSize) =>
                    {
                        DownloadListener?.OnProgress(downloadSize, totalSize);
                    },
                    Callback = OnRequestCallback
                };
            }

            // Execute does nothing unless the state is Initial, so repeated calls while
            // Progressing, Finished or Error have no effect.
            if (ResDownloadState != ResDownloadState.Initial)
                return;
            // Zeroing the count makes the first callback open the temp file with Create, which
            // truncates anything left from an earlier attempt.
            _totalLength = 0;
            _httpRequest.Send();
            ResDownloadState = ResDownloadState.Progressing;
        }


        /// <summary>
        /// 请求回调
        /// </summary>
        /// <param name="originalRequest"></param>
        /// <param name="response"></param>
        protected virtual void OnRequestCallback(HTTPRequest originalRequest, HTTPResponse response)
        {
            // Every failure in this method reports the temp path, not the final one.
            string tmpSaveFilePath = Path.Combine(SaveFolderPath, _saveTmpFileName);
            try
            {
                if (response == null || IsResponseError(response.StatusCode))
                {
                    // A 404 also posts an AvatarResNotFound message carrying the request's
                    // absolute URL before the error is reported.
                    if (response != null && response.StatusCode == 404)
                    {
                        MsgMgr.SendMessage(UIEventID.AvatarResNotFound, originalRequest.Uri.AbsoluteUri);
                    }

                    OnDispatchErrorAction(tmpSaveFilePath);
                    return;
                }

                if (!Directory.Exists(SaveFolderPath))
                {
                    Directory.CreateDirectory(SaveFolderPath);
                }


                var list = response.GetStreamedFragments();

                //追加将已经下载的数据存储到缓存文件中
                using (var stream = new FileStream(tmpSaveFilePath, _totalLength == 0 ? FileMode.Create : FileMode.Append))
                {
                    // Example: fragments of 1 MB and 1 MB in one callback, then 0.5 MB in the
                    // next, give 2,097,152 bytes after the first callback, written with Create,
                    // and 2,621,440 after the second, appended.
                    foreach (var bytes in list)
                    {
                        _totalLength += bytes.Length;
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }

                if (response.IsStreamingFinished)
                {
                    var saveFileInfo = new FileInfo(tmpSaveFilePath);

                    // The summed fragment bytes must equal the request's DownloadLength; a
                    // mismatch throws, and the catch below reports an error.
                    if (_totalLength != originalRequest.DownloadLength)
                    {
                        throw new EndOfStreamException("文件下载大小与请求大小不一致");
                    }

                    _originCompressType = FindContentType(response);
                    OnDispatchFinishedAction(saveFileInfo); //回调完成
                    response.Dispose();
                    response = null;
                }
            }
            catch (Exception)
            {
                // Any exception, such as an IO failure or the length mismatch, ends the download
                // in Error.
                OnDispatchErrorAction(tmpSaveFilePath);
            }
        }

        protected virtual void OnDispatchFinishedAction(FileInfo saveFileInfo)
        {
            // The move is skipped when the temp and final paths resolve to the same file, which
            // happens if saveFileName equals the URL's md5 and the folder is the same.
            if (saveFileInfo.FullName != new FileInfo(SaveFullName).FullName)
            {
                //已经存在先删除
                if (File.Exists(SaveFullName))
                {
                    // FileInfo.MoveTo fails when the target exists, so the old file is deleted
                    // first.
                    File.Delete(SaveFullName);
                }

                saveFileInfo.MoveTo(SaveFullName);
            }

            ResDownloadState = ResDownloadState.Finished;
            DownloadListener?.OnFinished(_downloadUrl, SaveFullName, ResDownloadState);
            NorrovelDebug.InfoGreen("文件下载成功，目录：" + SaveFullName);
        }

        protected void OnDispatchErrorAction(string fullName)
        {
            ResDownloadState = ResDownloadState.Error;
            // Listeners receive whichever path the caller passed: the temp path from the callback,
            // or SaveFullName from Execute.
            DownloadListener?.OnFinished(_downloadUrl, fullName, ResDownloadState);
            NorrovelDebug.WarningRed("FileUrl:" + _downloadUrl + " download failed");
        }

        /// <summary>
        /// 检查文件的压缩格式
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        private static ResCompressType FindContentType(HTTPResponse response)
        {
            // Matching is by substring on the lowercased header, zip before rar. For example,
            // "application/zip" gives Zip, "application/x-rar-compressed" gives Rar, and
            // "application/octet-stream" or a missing header gives Raw.
            var contentType = response.GetFirstHeaderValue("content-type");
            if (!string.IsNullOrEmpty(contentType))
            {
                var value = contentType.ToLower();
                if (value.Contains(ResCompressType.Zip.ToString().ToLower()))
                    return ResCompressType.Zip;

                if (value.Contains(ResCompressType.Rar.ToString().ToLower()))
                    return ResCompressType.Rar;
            }

            return ResCompressType.Raw;
        }

        /// <summary>
        /// 尝试终止下载
        /// </summary>
        /// <returns></returns>
        public bool TryAbort()
        {
            // Always returns true and sets Initial, so a following Execute sends the kept request
            // again.
            _httpRequest?.Abort();
            ResDownloadState = ResDownloadState.Initial;
            return true;
        }

        /// <summary>
        /// 清理资源
        /// </summary>
        public void Clear()
        {
            // Detaching both callbacks stops any further progress or finish reports to the
            // listener; the request object itself stays referenced.
            if (_httpRequest != null)
            {
                _httpRequest.OnProgress = null;
                _httpRequest.Callback = null;
                _httpRequest.Clear();
            }
        }

        /// <summary>
        /// 置空
        /// </summary>
        public void Reset()
        {
            // Unlike ResetFailDownloadState, this also returns a Finished operation to Initial.
            ResDownloadState = ResDownloadState.Initial;
        }

        /// <summary>
        /// 是否是同一个下载地址
        /// </summary>
        /// <param name="downloadUrl"></param>
        /// <returns></returns>
        public bool Same(string downloadUrl)
        {
            return !string.IsNullOrEmpty(downloadUrl) && downloadUrl == _downloadUrl;
        }

        public bool IsFinished
        {
            // Error and Finished both count as finished, so callers must check DownloadState to
            // tell them apart.
            get { return ResDownloadState == ResDownloadState.Error || ResDownloadState == ResDownloadState.Finished; }
        }

        public bool IsProgressing
        {
            get { return ResDownloadState == ResDownloadState.Progressing; }
        }
    }
}
