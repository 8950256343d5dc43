/*
 * Defines a panel of handlers that send fixed sample requests to an asset download manager, and a
 * download job class for large files. A LargeFileDownData works out its cache location from the
 * file type, URL, id and timestamp. StartDownload first asks CheckIsLocal whether a usable copy
 * exists. It compares the byte count remembered in PlayerPrefs under the URL with the known or
 * HEAD-fetched Content-Length. When the copy is missing or differs, DownloadFile writes the body
 * to a temp path, unpacks it into FilePath if required, records the length and reports through the
 * finish callback, while ProgressCallback polls the request on the main thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Core.Tool;
using UnityEngine;
using UnityEngine.Networking;
using XLua;

namespace Avatar.DownloadPlugin
{
    /// <summary>
    /// Each handler builds hard-coded sample download data, hands it to
    /// AssetDownloadManager.Instance and logs what comes back.
    /// </summary>
    public class DownloadPanelControl : MonoBehaviour
    {
        public void OnClickSingleDownloadButton()
        {
            var downData = new AssetDownloadData(20190000,"1","https://static.assets.example/zip/demo/191017/1921/5b85a6ecc781488a.zip","Gift",AssetType.Gift);
            AssetDownloadManager.Instance.DownGift(downData, result =>
            {
                NorrovelDebug.InfoBlue(result.DownloadState.ToString());
            });
        }
        public void OnClickSuitDownloadButton()
        {
            var downSuitData = new DressDownloadData(2011111,"1");
            {
                // A suit request carries its pieces in DressDataList, which is created here and
                // filled with two dress entries that share the first argument but differ in the
                // second.
                downSuitData.DressDataList = new List<AssetDownloadData>();
                var downData1 = new AssetDownloadData(20190000,"1","https://static.assets.example/zip/demo/191030/2007/baa4e31277a14e87.zip","Dress",AssetType.Dress);
                var downData2 = new AssetDownloadData(20190000,"2","https://static.assets.example/zip/demo/191030/2007/eb77210eaf0b40cd.zip","Dress",AssetType.Dress);
                downSuitData.DressDataList.Add(downData1);
                downSuitData.DressDataList.Add(downData2);
            }
            AssetDownloadManager.Instance.DownSuit(downSuitData, result =>
            {
                NorrovelDebug.InfoGreen($"{result.DownloadResults.Count}");
            });
        }
        public void OnClickCheckSingleDownloadButton()
        {
            var downData = new AssetDownloadData(20190000,"1","https://static.assets.example/zip/demo/191017/1921/5b85a6ecc781488a.zip","Gift",AssetType.Gift);
            AssetDownloadManager.Instance.CheckAssetState(downData, (state) =>
            {
                NorrovelDebug.InfoBlue("localState:"+state);
            });
        }
        public void OnClickTextureDownButton()
        {
            var downData = new AssetDownloadData(20190000,"1","https://ss2.bdstatic.com/70cFvnSh_Q1YnxGkpoWK1HF6hhy/it/u=1958049139,4685527&fm=26&gp=0.jpg","Texture",AssetType.Texture);
            // A null callback is passed, so nothing here observes the texture result.
            AssetDownloadManager.Instance.DownTexture(downData, null);
        }
        public void OnClickCheckFilesButton()
        {
            var downSuitData = new DressDownloadData(2011111,"1");
            {
                downSuitData.DressDataList = new List<AssetDownloadData>();
                var downData1 = new AssetDownloadData(20190000,"1","https://static.assets.example/zip/demo/191030/2007/baa4e31277a14e87.zip","Dress",AssetType.Dress);
                var downData2 = new AssetDownloadData(20190000,"2","https://static.assets.example/zip/demo/191030/2007/eb77210eaf0b40cd.zip","Dress",AssetType.Dress);
                downSuitData.DressDataList.Add(downData1);
                downSuitData.DressDataList.Add(downData2);
            }
            // Uses the same two-piece suit as the suit download handler, but only queries and logs
            // its local state.
            AssetDownloadManager.Instance.CheckSuitState(downSuitData, (state) =>
            {
                
                NorrovelDebug.InfoGreen($"state:{state}");
            });
        }
        
        public void OnClickGameDown()
        {
        }
    }
    /// <summary>
    /// 大文件下载
    /// 下载压缩包
    /// </summary>
    public class LargeFileDownData
    {
        /// <summary>
        /// Expected size in bytes. A value of 0 means unknown: CheckIsLocal then fetches it with a
        /// HEAD request, and ProgressCallback reports a percentage instead of bytes.
        /// </summary>
        public long ContentLength;
        public FileType FileType;
        /// <summary>
        /// 主键
        /// </summary>
        private string Id;

        /// <summary>
        /// Part of the cache name built by GenLastChildName, so a different value gives a different
        /// path and forces a fresh download.
        /// </summary>
        private long LastTime;

        /// <summary>
        /// 1：解压  0：不解压
        /// </summary>
        private bool UnCompress;

        private float _progress;

        /// <summary>
        /// 下载进度
        /// </summary>
        public float progress
        {
            get => _progress;
            private set => _progress = value;
        }

        private bool _isDone;

        /// <summary>
        /// 下载是否完成
        /// </summary>
        public bool isDone
        {
            get => _isDone;
            private set => _isDone = value;
        }

        /// <summary>
        /// 是否停止下载，外部调用stop方法时设置为true
        /// </summary>
        private bool isStop;

        private string Extra;

        /// <summary>
        /// 文件下载地址
        /// </summary>
        public string Url;

        /// <summary>
        /// 存储到本地的文件路径
        /// </summary>
        public string FilePath;

        /// <summary>
        /// 临时文件的存储路径
        /// </summary>
        private string _tmpPath;

        /// <summary>
        /// 是否开始下载
        /// </summary>
        private bool _startDownload;

        /// <summary>
        /// 下载进度回调
        /// </summary>
        private Action<long,long> _progressCallBack;

        /// <summary>
        /// The in-flight request, assigned when DownloadFile starts so that ProgressCallback can
        /// read its downloadProgress.
        /// </summary>
        private UnityWebRequest _request;
        /// <summary>
        /// With an empty url only the metadata is stored, and Url, FilePath and the temp path stay
        /// null, which StartDownload reports as an immediate failure.
        /// </summary>
        public LargeFileDownData(long lastTime,string id, string url,FileType fileType,long contentLength,bool unCompress,string extra = null)
        {
            Id = id;
            LastTime = lastTime;
            FileType = fileType;
            UnCompress = unCompress;
            ContentLength = contentLength;
            Extra = extra;
            if (!string.IsNullOrEmpty(url))
            {
                Url = url;
                // FindCacheDir creates the type's cache folder if it is missing.
                var assetFile = LargeFileStorageHelper.FindCacheDir(fileType);
                var lastChildName = GenLastChildName();
                FilePath = IOExtension.CombinePath(assetFile, lastChildName);
                if (unCompress)
                {
                    // When unpacking, FilePath becomes the extraction folder, so the archive
                    // itself goes to a sibling file named by the MD5 of the URL.
                    var md5 = Util.md5(url);
                    _tmpPath = IOExtension.CombinePath(assetFile, md5);
                }
                else
                {
                    // Without unpacking, the download is written straight to its final path.
                    _tmpPath = FilePath;
                }
            }
        }

         /// <summary>
         /// Example: a Url ending in pack.zip, Id 7 and LastTime 100 gives pack_7_100.zip when not
         /// unpacking, and the extensionless folder name pack_7_100 when unpacking.
         /// </summary>
         public string GenLastChildName()
         {
             if (!UnCompress)
             {
                 var extName = Path.GetExtension(Url);
                 return $"{Path.GetFileNameWithoutExtension(Url)}_{Id}_{LastTime}{extName}";
             }

             return $"{Path.GetFileNameWithoutExtension(Url)}_{Id}_{LastTime}";
         }

        /// <summary>
        /// This constructor sets only Url and FilePath; the temp path is FilePath and UnCompress is
        /// false.
        /// </summary>
        public LargeFileDownData(string url, string filePath)
        {
            Url = url;
            FilePath = filePath;
            _tmpPath = filePath;
        }

        /// <summary>
        /// 本地已存在文件的时候，要检查文件大小是否有不同，可能会更新了sw。文件大小需从服务器获得。
        /// </summary>
        /// <param name="callback"></param>
        public void CheckIsLocal(Action<bool> callback)
        {
            // A missing target, or one that fails the emptiness checks in LargeFileStorageHelper,
            // is reported as not local right away.
            if (!LargeFileStorageHelper.CheckDataExist(this))
            {
                callback?.CanInvoke()?.Invoke(false);
                return;
            }
            if (ContentLength != 0)
            {
                // PlayerPrefs holds the length that DownloadFile stored under the URL key. A
                // missing or unparsable entry becomes -1, so it can never equal a real length.
                if (!long.TryParse(PlayerPrefs.GetString(Url), out var lastLength))
                {
                    lastLength = -1;
                }
                callback?.CanInvoke()?.Invoke(ContentLength == lastLength);
            }
            else
            {
                // When the length is unknown, it is fetched with a HEAD request on a coroutine, so
                // the callback fires later. A failed request counts as not local.
                UIAdapter.Instance.StartCoroutine(GetFileSize(Url, (suc, length) =>
                {
                    if (!suc)
                    {
                        callback?.CanInvoke()?.Invoke(false);
                        return;
                    }

                    if (!long.TryParse(PlayerPrefs.GetString(Url), out var lastLength))
                    {
                        lastLength = -1;
                    }
                    // The fetched length is kept so that ProgressCallback can report bytes during
                    // the download that follows.
                    ContentLength = length;
                    callback?.CanInvoke()?.Invoke(length == lastLength);
                }));
            }
        }
        /// <summary>
        /// On success finishCallBack receives the local path and Extra; on failure it receives null
        /// and Extra. A local hit reports progress 1 of 1 and skips the network entirely.
        /// </summary>
        public void StartDownload(Action<string, string> finishCallBack, Action<long,long> progressCallBack = null)
        {
            if (string.IsNullOrEmpty(Url))
            {
                finishCallBack?.Invoke(null,Extra);
                return;
            }
            // 先做检查
            CheckIsLocal(isLocal =>
            {
                if (isLocal)
                {
                    progressCallBack?.InvokeSafe(1L,1L);
                    finishCallBack?.InvokeSafe(FilePath,Extra);
                    return;
                }
                UIAdapter.Instance.StartCoroutine(DownloadFile(Url, _tmpPath, finishCallBack,progressCallBack));
            });
        }

        /// <summary>
        /// 获取下载文件大小
        /// </summary>
        /// <param name="url"></param>
        /// <param name="finishCallBack"></param>
        /// <returns></returns>
        private IEnumerator GetFileSize(string url,Action<bool,long> finishCallBack)
        {
            // A HEAD request fetches only the headers, so the size is known without downloading
            // the body.
            UnityWebRequest unityWebRequest = UnityWebRequest.Head(url);
            yield return unityWebRequest.SendWebRequest();
            if (unityWebRequest.isHttpError || unityWebRequest.isNetworkError)
            {
                NorrovelDebug.WarningRed(unityWebRequest.error);
                finishCallBack?.CanInvoke()?.Invoke(false,0);
            }
            else
            {
                //关键代码
                var suc = long.TryParse(unityWebRequest.GetResponseHeader("Content-Length"), out var length);
                // A missing or non-numeric Content-Length header yields false with length 0.
                finishCallBack?.CanInvoke()?.Invoke(suc,length);
            }
        }
        /// <summary>
        /// 文件下载
        /// </summary>
        /// <param name="url"></param>
        /// <param name="filePath"></param>
        /// <param name="finishCallBack">下载完成之后回调可能会用于判断解压情况</param>
        /// <returns></returns>
        private IEnumerator DownloadFile(string url, string filePath, Action<string, string> finishCallBack,Action<long,long> progressCallBack = null)
        {
            // Any stale partial file is deleted and its folder created before DownloadHandlerFile
            // starts writing to filePath.
            var dir = Path.GetDirectoryName(filePath);
            IOExtension.DeleteFileIfExists(filePath);
            IOExtension.CreateDirIfNotExists(dir);
            _progressCallBack = progressCallBack;
            // The using block disposes the request once the coroutine finishes, whatever the
            // outcome.
            using (UnityWebRequest unityWebRequest = new UnityWebRequest(url, "GET"))
            {
                _request = unityWebRequest;
                DownloadHandler downloadHandler = new DownloadHandlerFile(filePath);
                unityWebRequest.downloadHandler = downloadHandler;
                // The flag must be set before ProgressCallback runs, because each queued poll
                // checks it. It is cleared after the request ends, which stops further polls.
                _startDownload = true;
                ProgressCallback();
                yield return unityWebRequest.SendWebRequest();
                if (unityWebRequest.isNetworkError || unityWebRequest.isHttpError)
                {
                    Debug.LogError(unityWebRequest.error);
                    finishCallBack?.CanInvoke()?.Invoke(null, Extra);
                }
                else
                {
                    if (UnCompress)
                    {
                        // These defaults make any throw from FileInfo or the unpack fall through
                        // to the cleanup branch in finally.
                        var isUnCompress = false;
                        var fileLength = 0L;
                        try
                        {
                            fileLength = new FileInfo(filePath).Length;
                            _progressCallBack?.InvokeSafe(fileLength, fileLength);
                            isUnCompress = LargeFileStorageHelper.UnCompress(filePath, FilePath);
                        }
                        catch (Exception e)
                        {
                            NorrovelDebug.ErrorRed("LargeFileStorageHelper UnCompress " + e.Message);
                        }
                        finally
                        {
                            if (isUnCompress)
                            {
                                // The archive's byte length is stored, matching the Content-Length
                                // that CheckIsLocal compares against on the next call.
                                PlayerPrefs.SetString(url, fileLength.ToString());
                                finishCallBack?.InvokeSafe(FilePath,Extra);
                            }
                            else
                            {
                                try
                                {
                                    // The temp archive and any partly extracted folder are both
                                    // deleted, so a half-filled folder is not left behind in the
                                    // cache.
                                    IOExtension.DeleteFileIfExists(filePath);
                                    IOExtension.DeleteDirIfExists(FilePath);
                                }
                                catch (Exception)
                                {
    
                                }
    
                                finishCallBack?.CanInvoke()?.Invoke(null,Extra);
                            }
                        }
                    }
                    else // 无需解压
                    {
                        // Here filePath is the same as FilePath, because the temp path was set
                        // equal to it.
                        var fileLength = new FileInfo(filePath).Length;
                        PlayerPrefs.SetString(url, fileLength.ToString());
                        _progressCallBack?.InvokeSafe(fileLength, fileLength);
                        finishCallBack?.InvokeSafe(filePath, Extra);
                    }
                    // Set only on a successful HTTP response, including the case where unpacking
                    // then failed.
                    isDone = true;
                }
                _startDownload = false;
            }
        }


        /// <summary>
        /// Queues itself through Loom on the main thread, passing 0.5f, and re-queues after each
        /// report while the download is running. Example: ContentLength 2000 and downloadProgress
        /// 0.25 report (500, 2000); with ContentLength 0 and progress 0.4 it reports (40, 100).
        /// </summary>
        private void ProgressCallback()
        {
            Loom.QueueOnMainThread(obj =>
            {
                if (_startDownload && _request != null && _progressCallBack != null)
                {
                    long length = ContentLength;
                    long now = 0;
                    if (length == 0)
                    {
                        // 拿不到文件长度的回调进度到100
                        now = (long) (_request.downloadProgress * 100);
                        length = 100;
                    }
                    else
                    {
                        now = (long) (length * _request.downloadProgress);
                    }

                    // Keeps the reported value from exceeding the total.
                    if (now > length)
                    {
                        now = length;
                    }
                
                    _progressCallBack?.InvokeSafe(now, length);


                    // Polling stops once now reaches length. The final full-progress report comes
                    // from DownloadFile after the file is written.
                    if (now < length)
                    {
                        ProgressCallback();
                    }
                }
            }, null, 0.5f);
        }

        public void Stop()
        {
            isStop = true;
        }
    }
}
