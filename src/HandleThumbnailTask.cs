/*
 * Creates thumbnails for queued images one at a time. Each frame, Update takes the next ImageInfo
 * only when no other job is running, and skips it if the thumbnail file already exists. Otherwise
 * it downloads the full-size image, writes a scaled thumbnail to disk, and announces the finished
 * image. Both enqueuing and dequeuing lock the queue, while isHandling keeps a single download
 * active.
 */
using Avatar;
using Avatar.DownloadPlugin;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HandleThumbnailTask : MonoSingleton<HandleThumbnailTask>
{ 
    Queue<ImageInfo> handleQueue = new Queue<ImageInfo>();

    /// <summary>
    /// Set before a job starts and cleared on every exit path, including failed downloads; if it
    /// stayed true the queue would stop draining.
    /// </summary>
    bool isHandling = false;

    private void Awake()
    {
      
    }
 

    private void StartPing()
    {
    }

    void Update()
    { 
        lock (handleQueue)
        {
            if (handleQueue.Count > 0 && !isHandling)
            {
                isHandling = true;
                var imgInfo = handleQueue.Dequeue();
                // The thumbnail's cache path comes from the small image URL, while the download
                // below uses the large one.
                string localFileName = URLMap.ImageCacheUrl + AppUtils.GetImageCacheName(imgInfo.CurMinUrl);
                if (System.IO.File.Exists(localFileName))
                {
                    isHandling = false;
                    return;
                }

                var handleData = new FreeDownloadData(imgInfo.CurMaxUrl, null);
                AssetDownloadManager.Instance.DownFile(handleData, (result) =>
                {
                    Debug.Log("result : " + result.DownloadState);
                    if (result.DownloadState != ResDownloadState.Finished || !System.IO.File.Exists(result.FullName))
                    {
                        isHandling = false;
                        return;
                    }
                    var bytes = System.IO.File.ReadAllBytes(result.FullName);

                    // LoadImage replaces these dimensions with those of the decoded image.
                    Texture2D texture = new Texture2D(imgInfo.CurMinWidth, imgInfo.CurMinHeight);
                    ImageConversion.LoadImage(texture, bytes); 
                    var size = AppUtils.GetThumbnailSize(imgInfo.CurMinWidth, imgInfo.CurMinHeight);
                    ThumbnailFactory.CreateThumbnail(texture, localFileName, size.x, size.y);
                    Debug.Log("~ 创建缩略图成功 ~");
                    //发送图片进行替换
                    MsgMgr.SendMessage(UIEventID.ImageMsgLoadComplete, imgInfo.Uuid,imgInfo.CurMinUrl);

                    isHandling = false;
                });

            }
        }
         
    }

    public void CreateImageThumbnial(ImageInfo msg)
    {
        lock (handleQueue)
        {
            handleQueue.Enqueue(msg);
        }
    }

   
}
