/// <summary>
/// 缓存管理类
/// </summary>
public class LRUCacheManager
{
    /// <summary>
    /// 清理缓存
    /// </summary>
    /// <param name="ignoreGCLevels">忽略回收的等级</param>
    public static void ClearImageCache(params LRUCacheGCLevel[] ignoreGCLevels)
    {
        // Cache entries are released first so the unload pass finds their textures unreferenced;
        // the managed collection follows.
        MonoSingleton<ImageResManager>.Instance.GC(ignoreGCLevels);
        UnityEngine.Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    /// <summary>
    /// 从内存中强制移除缓存
    /// </summary>
    /// <param name="k"></param>
    public static void RemoveImage(string k,bool isForceGC = false){
        // A full collection runs only on request, since it is costly.
        MonoSingleton<ImageResManager>.Instance.RemoveOneFromMemory(k);
        if(isForceGC)
            System.GC.Collect();
    }
    /// <summary>
    /// 设置缓存大小
    /// </summary>
    /// <param name="newSize"></param>
    public static bool SetImageCacheSize(long newSize)
    {
        return MonoSingleton<ImageResManager>.Instance.SetImageCacheSize(newSize);
    }
}
