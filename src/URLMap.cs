/*
 * Builds file locations and URLs for save data, config and image caches from Application paths and
 * a per-user RootFolderName. Per-user paths are computed on first read and then cached, so
 * RootFolderName must be set before reading them, and Clear must be called before switching users.
 * With no RootFolderName, ArchiveUrl falls back to the temp folder and ImageCacheUrl returns an
 * empty string, and neither result is cached.
 */
using System.IO;
using UnityEngine;

public class URLMap
{
    /// <summary>
    /// The archive and image cache getters read this only while their cached value is empty.
    /// </summary>
    public static string RootFolderName;
    static string ArchiveUrlPath = null;
    static string StartCfgUrlPath = null;
    static string ImageCachePath = null;
    public static string TempImageCachePath;

    /// <summary>
    /// Runs before the first use of any URLMap member, so the temp folder exists before ArchiveUrl
    /// can return it.
    /// </summary>
    static URLMap()
    {
        TempImageCachePath = Application.persistentDataPath + "/TempImageCachePath/";
        if (!Directory.Exists(TempImageCachePath))
        {
            Directory.CreateDirectory(TempImageCachePath);
        }
    }

    /// <summary>
    /// 存档数据路径
    /// </summary>
    public static string ArchiveUrl
    {
        get
        {
            if (string.IsNullOrEmpty(ArchiveUrlPath))
            {
                // The fallback is not cached, so a read after RootFolderName is set builds the
                // real path.
                if (string.IsNullOrEmpty(RootFolderName))
                {
                    Debug.LogWarning("用户未登录，不能使用地数据缓存路径 ：ArchiveUrl");
                    return TempImageCachePath;
                }

                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        // For example, RootFolderName "u1" gives persistentDataPath + "/u1/".
                        ArchiveUrlPath = Application.persistentDataPath + "/" + RootFolderName + "/";
                        break;
                    default:
                        ArchiveUrlPath = Application.persistentDataPath + "/" + RootFolderName + "/";
                        break;
                }

                return ArchiveUrlPath;
            }
            else
                return ArchiveUrlPath;
        }
    }

    public static string CfgUrl
    {
        get
        {
            var platform = Application.platform;
            switch (platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    return "file://" + Application.dataPath + "/Raw/";
                case RuntimePlatform.Android:
                    return "jar:file://" + Application.dataPath + "!/assets/";

                default:
                    return "file://" + Application.streamingAssetsPath + "/";
            }
        }
    }

    /// <summary>
    /// 启动表路径
    /// </summary>
    public static string StartCfgUrl
    {
        get
        {
            if (string.IsNullOrEmpty(StartCfgUrlPath))
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                    case RuntimePlatform.IPhonePlayer:
                        // Independent of RootFolderName, so it is the same for every user.
                        StartCfgUrlPath = Application.persistentDataPath + "/start_config";
                        break;
                    default:
                        StartCfgUrlPath = Application.persistentDataPath + "/start_config";
                        break;
                }

                return StartCfgUrlPath;
            }
            else

                return StartCfgUrlPath;
        }
    }

    /// <summary>
    /// 图片缓存目录
    /// </summary>
    public static string ImageCacheUrl
    {
        get
        {
            if (string.IsNullOrEmpty(ImageCachePath))
            {
                if (string.IsNullOrEmpty(RootFolderName))
                {
                    Debug.LogError("用户未登录，不能使用图片缓存路径 ：ImageCacheUrl");
                    // Callers must handle this empty result, since no fallback folder is given.
                    return string.Empty;
                }

                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        ImageCachePath = Application.persistentDataPath + "/" + RootFolderName + "/ImageCache/";
                        break;
                    default:
                        ImageCachePath = Application.persistentDataPath + "/" + RootFolderName + "/ImageCache/";
                        break;
                }

                return ImageCachePath;
            }
            else

                return ImageCachePath;
        }
    }

    /// <summary>
    /// 清除
    /// </summary>
    public static void Clear()
    {
        // The getters treat empty strings as unset, so the next read recomputes each path.
        StartCfgUrlPath = "";
        ArchiveUrlPath = "";
        RootFolderName = "";
        ImageCachePath = "";
    }
}
