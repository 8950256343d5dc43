/*
 * Describes files to download and turns them into ResDownData entries and ResQueueDownData queues.
 * AssetDownloadData is keyed by its Id and builds a cache file name from part key, id, sometimes
 * the last time, and an MD5 of the URL, while its AssetType chooses the cache folder.
 * DressDownloadData groups several of these into one queue under its own Id, forcing each one to
 * the Dress type first. FreeDownloadData and FreeListDownloadData handle files known only by URL
 * and are keyed by a new GUID on each conversion. SuitData only pairs an id with a last-time
 * string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Avatar.DownloadPlugin.Utils;
using XLua;

namespace Avatar.DownloadPlugin
{
    //默认下载数据--扩展public string Extra字段,以Json格式返回
    [Hotfix]
    public class BaseDownloadData
    {
        /// <summary>
        /// For non-texture assets LastTime goes into the file name, so a changed LastTime gives a
        /// new cache file.
        /// </summary>
        public long LastTime;
        public string Id;
        /// <summary>
        /// Stays 0 unless set elsewhere; DressDownloadData.ContentSize adds these values up.
        /// </summary>
        public long ContentLength = 0;
        public BaseDownloadData(long lastTime, string id)
        {
            LastTime = lastTime;
            Id = id;
        }
    }
    [Hotfix]
    public class AssetDownloadData:BaseDownloadData
    {
        public string Url;
        public string Extra;
        public string PartKey;
        /// <summary>
        /// With the first constructor this field keeps the enum's default value.
        /// </summary>
        public AssetType AssetType;
        public AssetDownloadData(long lastTime, string id, string url, string partKey = null, string extra = null) : base(lastTime, id)
        {
            Url = url;
            PartKey = partKey;
            Extra = extra;
        }
        public AssetDownloadData(long lastTime, string id, string url
            , string partKey, AssetType assetType, string extra = null) : base(lastTime, id)
        {
            Url = url;
            PartKey = partKey;
            AssetType = assetType;
            Extra = extra;
        }
        /// <summary>
        /// Textures leave LastTime out and get a postfix for ETC or PVR extensions. Other types
        /// include it, e.g. PartKey "hair", Id "7", LastTime 100 gives "hair_7_100_" followed by
        /// the URL's MD5. A null PartKey or Id concatenates as empty text, and a null Url returns
        /// an empty string.
        /// </summary>
        public string GenLastChildFolderName()
        {
            if (Url == null) return "";
            if (AssetType == AssetType.Texture)
            {
                // The extension is lowercased before the suffix test.
                if (IOExtension.GetFileExtendName(Url).ToLower().EndsWith(ETCPVRManager.EXT_ETC))
                {
                    return PartKey + "_" + Id + "_" + SecurityUtility.Md5Sum(Url) + ETCPVRManager.POST_FIX_ETC;
                }
                else if (IOExtension.GetFileExtendName(Url).ToLower().EndsWith(ETCPVRManager.EXT_PVR))
                {
                    return PartKey + "_" + Id + "_" + SecurityUtility.Md5Sum(Url) + ETCPVRManager.POST_FIX_PVR;
                }

                return PartKey + "_" + Id + "_" + SecurityUtility.Md5Sum(Url);
            }

            return PartKey + "_" + Id + "_" + LastTime + "_" + SecurityUtility.Md5Sum(Url);
        }

        /// <summary>
        /// A null Id becomes an empty key, and the save folder follows the current AssetType.
        /// </summary>
        public ResDownData Convert()
        {
            return new ResDownData(Id ?? "")//产品规定用id做唯一Key
            {
                DownloadUrl = Url,
                SaveFileName = GenLastChildFolderName(),
                SaveFolderPath = AssetStorageHelper.FindCacheDir(AssetType),
                Extra = Extra
            };
        }
    }
    [Hotfix]
    public class DressDownloadData : BaseDownloadData
    {
        public List<AssetDownloadData> DressDataList;

        public DressDownloadData(long lastTime, string id) : base(lastTime, id) { }

        /// <summary>
        /// Adds up every entry's ContentLength, so an empty list gives 0.
        /// </summary>
        public long ContentSize => DressDataList.Sum(data => data.ContentLength);

        public ResQueueDownData ConvertToResQueueData(Action<ResQueueDownResult> finishAction = null,
            Action<bool> checkAction = null)
        {
            var resQueueDownData = ResQueueDownData.CreateQueueData(Id ?? "");
            //产品规定用id做唯一Key
            var list = DressDataList.Where(data => data != null)
                .Select(data =>
                {
                    // This changes the caller's entries in place, so their names and folders
                    // follow the Dress branch afterwards as well. Null entries are skipped, and
                    // ToList runs the conversion at once.
                    data.AssetType = AssetType.Dress;
                    return data.Convert();
                }).ToList();
            resQueueDownData.DownloadList = list;
            // Handlers are added with += only when they are given, so a reused queue object would
            // collect handlers.
            if (finishAction != null) resQueueDownData.OnDownFinishAction += finishAction;
            if (checkAction != null) resQueueDownData.OnCheckDownAction += checkAction;
            return resQueueDownData;
        }
    }

    [Hotfix]
    public class FreeDownloadData
    {
        public string Url;
        public AssetType AssetType;
        public string Extra;

        public FreeDownloadData(string url, string extra = null, AssetType assetType = AssetType.Other)
        {
            Url = url;
            AssetType = assetType;
            Extra = extra;
        }

        /// <summary>
        /// The name depends only on the URL, so the same URL maps to the same cache file even
        /// though each conversion gets a different GUID key.
        /// </summary>
        public string GenLastChildFolderName()
        {
            return SecurityUtility.Md5Sum(Url);
        }

        public ResDownData ConvertToResDownData()
        {
            var guid = Guid.NewGuid();
            return new ResDownData(guid.ToString("N"))
            {
                DownloadUrl = Url,
                SaveFileName = GenLastChildFolderName(),
                SaveFolderPath = AssetStorageHelper.FindCacheDir(AssetType),
                Extra = Extra
            };
        }
    }
    [Hotfix]
    public class FreeListDownloadData
    {
        public ArrayList FileList;

        public ResQueueDownData ConvertToResQueueData(Action<ResQueueDownResult> finishAction = null,
            Action<bool> checkAction = null)
        {
            // The queue key is a new GUID on every call, so converting the same list twice gives
            // two different queues.
            var resQueueDownData = ResQueueDownData.CreateQueueData(Guid.NewGuid().ToString("N"));
            var resDownDataList = new List<ResDownData>();
            if (FileList != null)
            {
                foreach (var data in FileList)
                {
                    if (data == null) continue;
                    // Entries of any other type are skipped silently, and a null FileList gives an
                    // empty download list.
                    if (data is AssetDownloadData assetData)
                    {
                        resDownDataList.Add(assetData.Convert());
                    }
                    else if (data is FreeDownloadData freeData)
                    {
                        resDownDataList.Add(freeData.ConvertToResDownData());
                    }
                }
            }

            resQueueDownData.DownloadList = resDownDataList;
            if (finishAction != null) resQueueDownData.OnDownFinishAction += finishAction;
            if (checkAction != null) resQueueDownData.OnCheckDownAction += checkAction;
            return resQueueDownData;
        }
    }
    //穿搭与形象下载数据
    [Hotfix]
    public class SuitData
    {
        public string Id;
        /// <summary>
        /// Unlike BaseDownloadData.LastTime, this one is kept as a string.
        /// </summary>
        public string LastTime;

        public SuitData(string id, string lastTime)
        {
            Id = id;
            LastTime = lastTime;
        }
    }
}
