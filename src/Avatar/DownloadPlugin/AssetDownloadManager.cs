/*
 * Acts as the single entry point for checking and downloading avatar assets: dress suits, free
 * file lists, gifts, games, animations, textures and loose files. Each request is turned into a
 * ResDownData or ResQueueDownData and handed to one shared ResDownloadControl. Local checks go to
 * AssetStorageHelper on disk, and suit checks also use a JSON store that keeps the last downloaded
 * LastTime for each suit Id. Every on-demand download except DownFile first stops preloading, and
 * in this class only StartPreload or StartFirstPreload start it again. Check methods answer
 * through a callback with Local, Remote or Downloading rather than a return value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Avatar.DownloadPlugin.Db;
using Avatar.DownloadPlugin.Dispatch;
using Avatar.DownloadPlugin.Utils;
using JetBrains.Annotations;
using UnityEngine;
using XLua;

namespace Avatar.DownloadPlugin
{
   
    public class AssetDownloadManager
    {
        
        /// <summary>
        /// Shared download engine, built once in the constructor; every download, check and stop
        /// call in this class goes through it.
        /// </summary>
        private readonly ResDownloadControl _resDownloadControl;
        private static AssetDownloadManager _downloadManager;
        /// <summary>
        /// Keyed by suit Id and holding SuitData with the LastTime of the last finished suit
        /// download; DownSuit writes it and CheckSuitState reads it.
        /// </summary>
        private readonly SimpleJsonDataBase _jsonDataBase;
        
        
        /// <summary>
        /// Created on first read; every later read returns the same instance, so the JSON store and
        /// download control are shared across the app.
        /// </summary>
        public static AssetDownloadManager Instance
        {
            get
            {
                if (_downloadManager == null)
                {
                    _downloadManager = new AssetDownloadManager();
                }

                return _downloadManager;
            }
        }
        
        private AssetDownloadManager()
        {
            // The JSON store sits under the Avatar folder of Unity's temporary cache path, the
            // same root AssetStorageHelper uses for most asset types.
            _jsonDataBase = new SimpleJsonDataBase(System.IO.Path.Combine(Application.temporaryCachePath,"Avatar"));
            // Retry counts of 1 replace the option defaults of 2, for single items and for queues.
            var resDownloadOptions = new ResDownloadOptions()
            {
                RetryCount = 1,
                QueueRetryCount = 1,
                AsResCompressType = ResCompressType.Zip
            };
            _resDownloadControl = new ResDownloadControl.Builder()
                .Configuration(resDownloadOptions)
                .registerDownHandler()
                .registerPreDownHandler()
                .registerQueueDownHandler()
                .Build();
        }

        #region 套装

        /// <summary>
        /// 检查是否已有套装文件包更改
        /// </summary>
        /// <returns></returns>
        public bool CheckSuitChanged([NotNull]IEnumerable<AssetDownloadData> downList)
        {
            // Maps each item to its dress cache folder path and yields true as soon as one folder
            // is missing. Only the folder's presence counts; the files inside are not checked.
            // Building the path also creates the shared Dress base folder if it is absent. An
            // empty list gives false.
            var exist = (from directoryPath in
                        downList.Select(data => data.GenLastChildFolderName()).ToList().Select(fileDir => fileDir.FindCacheDirForDress())
                    where !System.IO.Directory.Exists(directoryPath) //直接判断文件夹存在比较快，不用判断里面的每个文件
                    select directoryPath).Any();
            return exist;
        }

        /// <summary>
        /// 检查更改
        /// </summary>
        /// <param name="downList"></param>
        /// <param name="action">检查结果</param>
        public void CheckSuitState(DressDownloadData downList, Action<ResLocalState> action)
        {
            //检查队列信息当前是否在下载
            _resDownloadControl.CheckQueue(downList.ConvertToResQueueData(null, (isDownloading) =>
            {
                // The queue check answers through this callback. While the same queue is active it
                // reports Downloading and skips the stored-record and file checks.
                if (isDownloading)
                {//如果正在下载,等待下载完成
                    if (action != null)
                        action.InvokeGracefully(ResLocalState.Downloading);
                }
                else
                {
                    //没有下载信息采用文件判别
                   var dressCfg = _jsonDataBase.FindOneById<SuitData>(downList.Id??""); //套装唯一Id在某个瞬间只会有一份
                    // If a stored record's LastTime text differs from the request's LastTime
                    // (turned into a string with +""), the result is Remote without looking at
                    // files. If there is no record, the file check decides; a null Id looks up the
                    // empty key.
                    if (dressCfg != null && dressCfg.LastTime != downList.LastTime+"")
                    {
                        if (action != null)
                            action.InvokeGracefully(ResLocalState.Remote);
                        return;
                    }
                    
                    // Remote if any dress item's folder fails AssetFilesExist. For Dress, that
                    // check deletes folders holding one file or fewer. An empty DressDataList
                    // yields Local.
                    var exist = downList.DressDataList.Any(downData =>
                          !AssetStorageHelper
                              .AssetFilesExist(AssetType.Dress, downData.GenLastChildFolderName()));

                    action?.InvokeGracefully(exist? ResLocalState.Remote : ResLocalState.Local);
                }
            }));
        }
        
       

        /// <summary>
        /// 检查信物状态
        /// </summary>
        /// <param name="downloadList"></param>
        /// <param name="action"></param>
        public void CheckFreeListState(FreeListDownloadData downloadList, Action<ResLocalState> action)
        {
            //检查队列信息当前是否在下载
            _resDownloadControl.CheckQueue(downloadList.ConvertToResQueueData(null, (isDownloading) =>
            {
                if (isDownloading)
                {//如果正在下载,等待下载完成
                    if (action != null)
                        action.InvokeGracefully(ResLocalState.Downloading);
                }
                else
                {					
					// Becomes true at the first missing item, which leads to Remote; an empty
					// FileList leaves it false and gives Local.
					bool exist = false;
				
                    foreach (var obj in downloadList.FileList)
                    {
						// FreeDownloadData and AssetDownloadData items are each checked against
						// their own AssetType. Entries of any other type are skipped and cannot
						// force Remote.
						if (obj is FreeDownloadData data)
						{
							var folderName = data.GenLastChildFolderName();
							if (!AssetStorageHelper.AssetFilesExist(data.AssetType, folderName))
							{
								exist = true;
								break;
							}
						}
						else if (obj is AssetDownloadData)
						{
							var downData = obj as AssetDownloadData;
							var folderName = downData?.GenLastChildFolderName();
							if (!AssetStorageHelper 
								.AssetFilesExist(downData.AssetType,folderName))
							{
								exist = true;
								break;
							}
						}
						
                    }
                    
                    action?.InvokeGracefully(exist? ResLocalState.Remote : ResLocalState.Local);
                }
            }));
        }

        /// <summary>
        /// 下载套装
        /// </summary>
        /// <param name="downList"></param>
        /// <param name="finishAction"></param>
        /// <returns></returns>
        public string DownSuit(DressDownloadData downList, Action<ResQueueDownResult> finishAction)
        {
            // Appended after the caller's handler, so once the queue finishes the caller runs
            // first and then this suit's LastTime is saved. The handler does not inspect the
            // result, and this record is what CheckSuitState compares next time.
            finishAction += (cfg)=> 
            {
                _jsonDataBase.Save<SuitData>(downList.Id??"",new SuitData(downList.Id??"",downList.LastTime+""));
            };
            // Preloading is stopped before queuing and stays stopped until StartPreload or
            // StartFirstPreload is called.
            StopPreload();
            // Returns the queue task id that StopDownList accepts.
            return _resDownloadControl.DownloadQueue(downList.ConvertToResQueueData(finishAction));
        }

        /// <summary>
        /// 下载装扮
        /// </summary>
        /// <param name="downList">Down list.</param>
        /// <param name="finishAction">Finish action.</param>
        public string DownDressList(DressDownloadData downList, Action<ResQueueDownResult>  finishAction)
        {
            // Same path as DownSuit but no LastTime record is saved, so CheckSuitState later
            // relies on files and any older stored record.
            StopPreload();
            return _resDownloadControl.DownloadQueue(downList.ConvertToResQueueData(finishAction)) ;
        }
        
        #endregion 套装

        #region 信物

        /// <summary>
        /// 下载文件列表
        /// </summary>
        /// <param name="listDownloadData"></param>
        /// <param name="finishAction"></param>
        /// <returns></returns>
        public string DownloadFileList(FreeListDownloadData listDownloadData, Action<ResQueueDownResult> finishAction)
        {
            StopPreload();
            return  _resDownloadControl.DownloadQueue(listDownloadData.ConvertToResQueueData(finishAction));
        }

        #endregion 信物

        #region 附属资源

        /// <summary>
        /// 检查单一附属资源文件
        /// </summary>
        /// <param name="downloadData"></param>
        /// <param name="action"></param>
        public void CheckAssetState(AssetDownloadData downloadData,Action<ResLocalState> action)
        {
            
            // A local hit answers Local at once, without asking the download control.
            if (CheckAssetExist(downloadData))
            {
                if (action != null)
                    action.InvokeGracefully(ResLocalState.Local);
                return;
            }
            ResDownData resDownData = downloadData.Convert();
            // The control reports through this flag whether the item is already being downloaded
            // (Downloading) or not (Remote).
            resDownData.OnCheckDownAction = (b) =>
            {
                if (action != null)
                    action.InvokeGracefully(b ? ResLocalState.Downloading : ResLocalState.Remote);
            };
            _resDownloadControl.Check(resDownData);
        }

        public bool CheckAssetExist(AssetDownloadData downloadData)
        {
            var fileName = downloadData.GenLastChildFolderName();
            bool isExist;
            // Texture needs a single non-empty file. Gift needs a folder with at least one
            // top-level file. Game accepts a folder with any file or subfolder. Every other type
            // goes through AssetFilesExist, which may delete incomplete entries.
            switch (downloadData.AssetType)
            {
                case AssetType.Texture:
                    isExist = AssetStorageHelper.AssetFileExist(downloadData.AssetType, fileName);
                    break;
                case AssetType.Gift:
                    isExist = AssetStorageHelper.GiftFilesExist(fileName);
                    break;
                case AssetType.Game:
                    isExist = AssetStorageHelper.GameFilesExist(fileName);
                    break;
                default:
                    isExist = AssetStorageHelper.AssetFilesExist(downloadData.AssetType, fileName);
                    break;
            }
            return isExist;
        }
        
        /// <summary>
        /// 下载礼物
        /// </summary>
        public string DownGift(AssetDownloadData downloadData, Action<ResDownloadResult> finishAction)
        {
            // Overwrites the caller's AssetType before Convert runs, so the converted item and its
            // cache folder use Gift whatever was set before; the other Down wrappers do the same
            // with their own type.
            downloadData.AssetType = AssetType.Gift;
            return Down(downloadData, finishAction);
        }
        
        /// <summary>
        /// 下载小游戏
        /// </summary>
        public string DownGame(AssetDownloadData downloadData, Action<ResDownloadResult> finishAction)
        {
            downloadData.AssetType = AssetType.Game;
            return Down(downloadData, finishAction);
        }
        
        /// <summary>
        /// 下载小游戏
        /// </summary>
        public string DownGame(AssetDownloadData downloadData, Action<ResDownloadResult> finishAction,Action<long,long> progressAction)
        {
            downloadData.AssetType = AssetType.Game;
            return Down(downloadData, finishAction,progressAction);
        }

        /// <summary>
        /// 下载互动动画
        /// </summary>
        public string DownAnim(AssetDownloadData downloadData, Action<ResDownloadResult> finishAction)
        {
            downloadData.AssetType = AssetType.Anim;
            return Down(downloadData, finishAction);
        }
        
        public string DownAnim(AssetDownloadData downloadData, Action<ResDownloadResult> finishAction,Action<long,long> progressAction)
        {
            downloadData.AssetType = AssetType.Anim;
            return Down(downloadData, finishAction,progressAction);
        }

        /// <summary>
        /// 下载装扮
        /// </summary>
        public string DownDress(AssetDownloadData downloadData, Action<ResDownloadResult> finishAction)
        {
            downloadData.AssetType = AssetType.Dress;
            return Down(downloadData, finishAction);
        }

        /// <summary>
        /// 下载贴图
        /// </summary>
        public string DownTexture(AssetDownloadData downloadData, Action<ResDownloadResult> finishAction)
        {
            downloadData.AssetType = AssetType.Texture;
            return Down(downloadData, finishAction);
        }
        #endregion

        #region 字库

        public string DownFile(FreeDownloadData freeDownloadData, Action<ResDownloadResult> finishAction)
        {
            // Unlike Down, this path does not stop preloading.
            var resData = freeDownloadData.ConvertToResDownData();
            resData.OnDownFinishAction = finishAction;
            return _resDownloadControl.Download(resData);
        }
        
        public string DownFile(FreeDownloadData freeDownloadData,Action<ResDownloadResult> finishAction,
            Action<long, long> OnProgressAction)
        {
            var resData = freeDownloadData.ConvertToResDownData();
            resData.OnDownFinishAction = finishAction;
            resData.OnProgressAction = OnProgressAction;
            return _resDownloadControl.Download(resData);
        }
        #endregion

        /// <summary>
        /// 停止下载任务
        /// </summary>
        /// <param name="taskId">任务ID</param>
        public void StopDown(string taskId)
        {
            // Takes the id returned by single-item downloads such as DownGift or DownFile; queue
            // ids go to StopDownList.
            _resDownloadControl.RemoveDownload(taskId);
        }
        
        /// <summary>
        /// 停止队列下载任务
        /// </summary>
        /// <param name="taskId">任务ID</param>
        public void StopDownList(string taskId)
        {
            _resDownloadControl.RemoveDownloadQueue(taskId);
        }

        
        /// <summary>
        /// 下载资源
        /// </summary>
        /// <param name="downloadData"></param>
        /// <param name="finishAction"></param>
        /// <returns></returns>
        private string Down(AssetDownloadData downloadData,Action<ResDownloadResult> finishAction,
            Action<long, long> progressAction=null)
        {
            //下载前会暂停预加载任务
            StopPreload();
            // The callbacks are set after Convert, so these values take effect whatever Convert
            // produced; a null progressAction leaves progress unreported.
            var resData = downloadData.Convert();
            resData.OnProgressAction = progressAction;
            resData.OnDownFinishAction = finishAction;
            return _resDownloadControl.Download(resData);
        }


        /// <summary>
        /// 停止预加载任务
        /// </summary>
        public void StopPreload()
        {
            _resDownloadControl.StopPreLoading();
        }

        /// <summary>
        /// 开始激活预加载任务
        /// </summary>
        public void StartPreload()
        {
            // Passes null instead of a queue list; StartFirstPreload is the path that supplies
            // one.
            _resDownloadControl.StartPreLoading(null);
        }

        /// <summary>
        /// 启动可刷新优先队列缓存任务
        /// </summary>
        /// <param name="dressList"></param>
        /// <param name="animList"></param>
        public void StartFirstPreload(List<DressDownloadData> dressList, List<AssetDownloadData> animList = null)
        {
            // The list starts with one empty group, so if the first dress item alone reaches the
            // limit, that empty group stays first.
            var suitQueueList = new List<List<ResQueueDownData>>();

            var suitQueue = new List<ResQueueDownData>();
            suitQueueList.Add(suitQueue);

            long suitQueueSize = 0;
            foreach (var item in dressList)
            {
                suitQueueSize += item.ContentSize;
                // Groups suits by a running ContentSize total. Once the total reaches 8 MiB
                // (8*1024*1024), the current item opens a new group and the total restarts at that
                // item's size. Example with three 3 MiB items a, b, c: the totals are 3, 6, then
                // 9, which triggers, giving [a, b] and [c] with the total reset to 3.
                if (suitQueueSize >= 8*1024*1024)
                {
                    suitQueue = new List<ResQueueDownData>() {item.ConvertToResQueueData()};
                    suitQueueList.Add(suitQueue);
                    suitQueueSize = item.ContentSize;
                }
                else
                {
                    suitQueue.Add(item.ConvertToResQueueData());
                }
            }


            var animQueue = new List<ResQueueDownData>();

            //全部动画资料
            animList = animList ?? new List<AssetDownloadData>();
            // Each chunk from SplitList(10) becomes one queue with a fresh Guid in format N (32
            // hex digits), which CreateQueueData prefixes with queue_. Every item is set to Anim
            // before conversion, which changes the caller's objects.
            foreach (var animList1 in animList.SplitList(10))
            {
                var guid = Guid.NewGuid();
                var data = ResQueueDownData.CreateQueueData(guid.ToString("N"));
                data.DownloadList = animList1.Select(downData =>
                {
                    downData.AssetType = AssetType.Anim;
                    return downData.Convert();
                }).ToList();
                animQueue.Add(data);
            }

            _resDownloadControl.StartPreLoading(SortDownloadQueue(suitQueueList, animQueue));
        }

        private List<ResQueueDownData> SortDownloadQueue(List<List<ResQueueDownData>> suitQueueList,
            List<ResQueueDownData> animQueue)
        {
            var sortQueue = new List<ResQueueDownData>();
            // Interleaves by index: round i appends every queue in suit group i, then animation
            // queue i, until the longer side runs out. Example: suit groups [a, b] and [c] with
            // animation queues x, y, z give a, b, x, c, y, z.
            var count = Math.Max(suitQueueList?.Count ?? 0, animQueue?.Count ?? 0);
            for (int i = 0; i < count; i++)
            {
                if (suitQueueList != null && i < suitQueueList.Count)
                {
                    sortQueue.AddRange(suitQueueList[i]);
                }

                if (animQueue != null && i < animQueue.Count)
                {
                    sortQueue.Add(animQueue[i]);
                }
            }

            return sortQueue;
        }
    }
}
