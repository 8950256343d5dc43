/*
 * Loads textures one at a time from local files or web URLs and keeps them in an LRU cache keyed
 * by the requested path. Load queues a request and merges repeat requests for the same path.
 * LoadNext starts a coroutine for the head of the queue only when nothing else is loading.
 * LoadTexture reads a disk copy of a web image if one exists, otherwise downloads the image and
 * saves a copy. It then runs the callbacks, removes the item from the queue and starts the next
 * load. GC stops this chain and empties both the queue and the cache.
 */
using Core;
using Core.Tool;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// 图片管理器
/// </summary>
public class ImageResManager : MonoSingleton<ImageResManager>, IImageManager
{
    /// <summary>
    /// Entries are the same ImageLoadItem objects used in the queue, stored under their path once a
    /// texture has loaded.
    /// </summary>
    private LRUCache<string, ImageLoadItem> lruCache;
    /// <summary>
    /// Pending requests in arrival order; the item being loaded stays at index 0 until its
    /// coroutine finishes, so repeat requests still merge into it.
    /// </summary>
    List<ImageLoadItem> ImageLoadQuene;
    Coroutine sc;
    /// <summary>
    /// True while a LoadTexture coroutine runs, which keeps loads to one at a time.
    /// </summary>
    bool _isLoading = false;

    void Awake()
    {
        lruCache = new LRUCache<string, ImageLoadItem>();
        ImageLoadQuene = new List<ImageLoadItem>();
        ImageManagerExtension.Register(this);
        // The cache limit is 40% of the platform's reported maximum memory, truncated to a whole
        // number; a reported 1,000,000,000 gives 400,000,000.
        LRUCacheManager.SetImageCacheSize((long)(UnityCallOtherPlatform.GetMaxMemory() * 0.4));
    }

    public Texture2D GetTexture2D(string name)
    {
        // A key can be present without a texture, so both checks are needed before reading it.
        if (!lruCache.ContainsKey(name) || !lruCache[name].CanUse)
        {
            Debug.Log("请先使用Load方法加载 -> " + name);
            return null;
        }
        return lruCache[name].texture;
    }

    public void Load(string path, Action<string> complete, LRUCacheGCLevel gcLevel)
    {
        if (path.IsNullOrEmpty())
        {
            return;
        }

        // A cached path completes at once, without queuing or reloading.
        if (lruCache.ContainsKey(path))
        {
            complete.InvokeSafe(path);
            return;
        }

        var item = InLoadQuene(path);
        if (item == null)
        {
            //未进入队列
            ImageLoadQuene.Add(new ImageLoadItem { Key = path, GCLevel = gcLevel, callbacks = complete });
        }
        else
        {
            //已进入队列
            item.callbacks += complete;
            // A repeat request for a queued path adds its callback and replaces the GC level with
            // the latest one, so one load serves every caller.
            item.GCLevel = gcLevel;
        }
        LoadNext();
    }

    ImageLoadItem InLoadQuene(string path)
    {
        ImageLoadItem item = null;
        foreach (var it in ImageLoadQuene)
        {
            if (it.Key == path)
            {
                item = it;
                break;
            }
        }
        return item;
    }

    void LoadNext()
    {
        if (_isLoading || ImageLoadQuene.Count == 0)
        {
            return;
        }
        var item = ImageLoadQuene[0];
        // The item is not removed here; LoadTexture removes it in its finally block and calls
        // LoadNext again, which is what drives the queue forward.
        sc = StartCoroutine(LoadTexture(item));
        _isLoading = true;
    }

    IEnumerator LoadTexture(ImageLoadItem item)
    {
        var path = item.Key;

        if (AppUtils.IsWebPath(path))
        {
            // Web images are mirrored to disk under a name derived from the URL, so later loads of
            // the same URL read the file instead of the network.
            string imageUrl = AppUtils.GetImageCacheName(path);
            string imageFile = URLMap.ImageCacheUrl + imageUrl;
            if (File.Exists(imageFile))
            {
                yield return StartCoroutine(LoadLocalFile(imageFile, item));
            }
            else
            {
                UnityWebRequest request = UnityWebRequestTexture.GetTexture(path);
                yield return request.SendWebRequest();
                if (request.isHttpError || request.isNetworkError)
                {
                    // Clearing the callbacks means no caller is notified of a network failure, and
                    // the cache gets no entry.
                    item.callbacks = null;
                    Debug.LogError("网络图片资源加载失败：" + request.error + ",path = " + path);
                }
                else
                {
                    byte[] data = (request.downloadHandler as DownloadHandlerTexture).data;

                    // A failed disk write is passed over, so the queue still advances and the
                    // downloaded texture is still used.
                    try
                    {
                        using (FileStream fs1 = new FileStream(imageFile, FileMode.CreateNew))
                        {
                            fs1.Write(data, 0, data.Length);
                            fs1.Flush();
                            fs1.Close();
                        }
                    }
                    catch (Exception)
                    {
                    }

                    yield return null;

                    // The URL, not the disk file name, is passed for the ETC check, and the item
                    // is cached under that URL.
                    var texture = GetTexture2D(path, request.downloadHandler);
                    item.texture = texture;
                    item.Size = texture.MemoryCount();
                    lruCache[path] = item;
                }
                request.Dispose();
                request = null;
            }

        }
        else
        {
            yield return StartCoroutine(LoadLocalFile(path, item));
        }

        // Callbacks run only after the texture is cached, so a callback can read it with
        // GetTexture2D; after a failed local load they still run, and GetTexture2D then returns
        // null.
        try
        {
            var Callbacks = item.callbacks.GetInvocationList();
            if (Callbacks.Length == 0)
            {
                Debug.Log("Load Imge Callback Error : GameObject is Destroyed ");
            }
            else
            {
                foreach (var callback in Callbacks)
                {
                    var action = callback as Action<string>;
                    // Each subscriber is invoked on its own after the CanInvoke check, so one
                    // skipped target does not stop the rest.
                    if (action != null && action.CanInvoke() != null)
                    {
                        action(path);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }
        finally
        {
            // Whatever happened above, the item leaves the queue and the next load starts, so one
            // failure does not stall later requests.
            item.callbacks = null;
            ImageLoadQuene.Remove(item);
            _isLoading = false;
            LoadNext();
        }
    }

    IEnumerator LoadLocalFile(string path, ImageLoadItem item)
    {
        UnityWebRequest request = UnityWebRequestTexture.GetTexture("file://" + path);
        yield return request.SendWebRequest();
        if (request.isHttpError || request.isNetworkError)
        {
            Debug.LogWarning("图片资源加载失败,path = " + path);
        }
        else
        {
            // Only the value from GetFileExtendName reaches the ETC check, while the texture is
            // cached under the item's key, which may be a URL rather than this file path.
            var texture = GetTexture2D(path.GetFileExtendName(), request.downloadHandler);
            item.texture = texture;
            item.Size = texture.MemoryCount();
            lruCache[item.Key] = item;
        }
        request.Dispose();
        request = null;
    }

    public Texture2D GetTexture2D(string path, DownloadHandler downloadHandler)
    {
        // Paths whose lowercased text contains the ETC extension are decoded from raw bytes by
        // ETCPVRManager; all others use the texture Unity already decoded.
        if (path.ToLower().Contains(ETCPVRManager.EXT_ETC))
        {
            return ETCPVRManager.GetETCTecture(downloadHandler.data);
        }
        return (downloadHandler as DownloadHandlerTexture).texture;
    }
    #region ImageLoadItem
    /// <summary>
    /// Serves both as the queue entry holding pending callbacks and as the LRU cache node, linked
    /// through NextNode and PrevNode.
    /// </summary>
    class ImageLoadItem : ILRUCacheItem<string, ImageLoadItem>
    {
        //加载完毕后执行回调
        public Action<string> callbacks;
        /// <summary>
        /// 图片资源
        /// </summary>
        public Texture2D texture;
        public string Key { get; set; }
        public ImageLoadItem NextNode { get; set; }
        public ImageLoadItem PrevNode { get; set; }
        public long Size { get; set; }

        public LRUCacheGCLevel GCLevel { get; set; }

        /// <summary>
        /// False until a load stores a texture, and false again after Dispose.
        /// </summary>
        public bool CanUse { get { return texture != null; } }

        public ImageLoadItem()
        {
            texture = null;
            callbacks = null;
        }

        public void Dispose()
        {
            if (texture != null)
            {
                // Passing true also allows destroying a texture that is an asset.
                UnityEngine.Object.DestroyImmediate(texture, true);
                texture = null;
            }
        }
    }
    #endregion

    public void GC(params LRUCacheGCLevel[] ignoreGCLevels)
    {
        // The flag is reset here directly so LoadNext can start again; queued items, including the
        // one in progress, are dropped without their callbacks running.
        if (_isLoading && sc != null)
        {
            StopCoroutine(sc);
        }
        _isLoading = false;
        foreach (var item in ImageLoadQuene)
        {
            item.Dispose();
        }
        ImageLoadQuene.Clear();
        lruCache.Clear(ignoreGCLevels);
    }

    public void RemoveOneFromMemory(string path)
    {
        if (lruCache.ContainsKey(path))
        {
            lruCache.Remove(path);
        }
    }

    public bool SetImageCacheSize(long size)
    {
        // A limit at or below the current estimated usage is refused; with 500 in use, 500 returns
        // false, while 600 sets the limit and returns true.
        if (size <= lruCache.EstimatedMemorySize)
        {
            return false;
        }
        else
        {
            lruCache.MemorySizeLimit = size;
            return true;
        }
    }
}
