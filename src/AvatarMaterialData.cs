/*
 * Material records for purchasable items, per-part material ids and material groups, each
 * resolving a download URL for the running platform. The URL getters recompute on every read. They
 * prefer the first materialUrlList entry and fall back to a field on the record itself, with
 * platforms other than iPhone and Android using the iOS link. Groups hold both their id records
 * and a full material list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MaterialData : MaterialRootData
{
    public bool buyed;
    public int coin;
    public List<int> mutexIdList;
    public int unlockLevel;

    [NonSerialized]
    private string _downloadUrl;
    /// <summary>
    /// With a null or empty materialUrlList this falls back to the inherited iosZipUrl or
    /// androidZipUrl; only the first list entry is ever read.
    /// </summary>
    public string downloadUrl
    {
        get
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (materialUrlList?.Count > 0)
                {
                    _downloadUrl = materialUrlList[0].iosZipUrl;
                }
                else
                    _downloadUrl = iosZipUrl;
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                if (materialUrlList?.Count > 0)
                {
                    _downloadUrl = materialUrlList[0].androidZipUrl;
                }
                else
                    _downloadUrl = androidZipUrl;
            }
            else
            {
                if (materialUrlList?.Count > 0)
                {
                    _downloadUrl = materialUrlList[0].iosZipUrl;
                }
                else
                    _downloadUrl = iosZipUrl;
            }
            return _downloadUrl;
        }
    }
}

public class MaterialIdData : MaterialCommonData
{
    public string sourceUrl;
    public int fileSize;
    public long categoryId;
    public string key;

    [NonSerialized]
    private AvatarPart _keyType;
    public AvatarPart keyType
    {
        get
        {
            // An unknown key stays at AvatarPart.Unknown and is parsed again on every read.
            if (_keyType == AvatarPart.Unknown)
                _keyType = AvatarPartKey.Key(key);
            return _keyType;
        }
    }

    [NonSerialized]
    private string _downloadUrl;
    /// <summary>
    /// Unlike MaterialData, the fallback here is sourceUrl on every platform, so a record without
    /// materialUrlList gives the same link on iPhone and Android.
    /// </summary>
    public string downloadUrl
    {
        get
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (materialUrlList?.Count > 0)
                {
                    _downloadUrl = materialUrlList[0].iosZipUrl;
                }
                else
                    _downloadUrl = sourceUrl;
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                if (materialUrlList?.Count > 0)
                {
                    _downloadUrl = materialUrlList[0].androidZipUrl;
                }
                else
                    _downloadUrl = sourceUrl;

            }
            else
            {
                if (materialUrlList?.Count > 0)
                {
                    _downloadUrl = materialUrlList[0].iosZipUrl;
                }
                else
                    _downloadUrl = sourceUrl;
            }
            return _downloadUrl;
        }
    }
}

public class MaterialGroupData : MaterialCommonData
{
    public bool buyed;
    public int categoryId;
    public int coin;
    public string coverUrl;
    public bool locked;
    public List<MaterialIdData> materialIds;
    public string name;
    public int unlockLevel;

    public List<MaterialData> list;

    /// <summary>
    /// Starts true for each new group and is kept out of serialization.
    /// </summary>
    [NonSerialized]
    private bool _displayed = true;
    public bool displayed { get => _displayed; set => _displayed = value; }
}
