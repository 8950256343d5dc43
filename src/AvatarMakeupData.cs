/*
 * Data holders for the head makeup editor: categories, selectable items and slider ranges, filled
 * from server data and then tied to an AvatarPart through their string key. Category and slider
 * records parse the key lazily when keyType is read. An item instead gets its part assigned
 * through keyType, which also stores the matching key string and belong type and builds the item's
 * single download record from its URLs. HeadMaterialData groups a list of items with a list of
 * sliders.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeadCategoryData
{
    public long id;
    public string name;
    public string selectedIconUrl;
    public string unselectedIconUrl;
    public int weight;
    public int cateType;
    public string key;

    [NonSerialized]
    private AvatarPart _keyType;
    public List<string> colorList;
    public int makeupFlag;
    public int transparencyFlag;
    public int defaultTransparency;

    [NonSerialized]
    private static HeadCategoryData _recommendCateData;

    [NonSerialized]
    private bool _displayed = true;

    public bool displayed { get => _displayed; set => _displayed = value; }

    public AvatarPart keyType
    {
        get
        {
            // AvatarPart.Unknown means not resolved yet, so the key string is parsed on first read
            // and cached; if the key parses to Unknown it is parsed again on every read.
            if (_keyType == AvatarPart.Unknown)
                _keyType = AvatarPartKey.Key(key);
            return _keyType;
        }
    }

    /// <summary>
    /// Lazily builds one shared category with id 0, cateType 1 and key faceFigure. The same
    /// instance is returned on every call, so any change made to it is seen by all callers.
    /// </summary>
    public static HeadCategoryData RecommendCateData
    {
        get
        {
            if (_recommendCateData == null)
            {
                _recommendCateData = new HeadCategoryData();
                _recommendCateData.id = 0;
                _recommendCateData.name = "推荐";
                _recommendCateData.cateType = 1;
                _recommendCateData.key = "faceFigure";
                _recommendCateData.makeupFlag = 0;
            }
            return _recommendCateData;
        }
    }
}

public class HeadItemMaterialData: MaterialRootData
{
    public string key;
    public AvartPartBelongType belongType;
    [NonSerialized]
    private AvatarPart _keyType;
    /// <summary>
    /// The setter stores the key string and belong type, then _keyType, and only then calls
    /// SetupPartKey. That order matters because SetupPartKey reads belongType and downloadUrl, and
    /// downloadUrl branches on keyType.
    /// </summary>
    public AvatarPart keyType {
        get
        {
            return _keyType;
        }
        set
        {
            key      = AvatarPartKey.KeyString(value);
            belongType = AvatarHelper.BelongPart(value);
            _keyType = value;
            SetupPartKey(key);
        }
    }

    [NonSerialized]
    private bool _displayed = true;
    public bool displayed { get => _displayed; set => _displayed = value; }

    [NonSerialized]
    private string _downloadUrl;
    public Avatar.DownloadPlugin.AssetDownloadData singleDownloadData;
    /// <summary>
    /// Recomputed on every read; _downloadUrl only holds the last result. For hair, the platform
    /// zip URL comes from the first materialUrlList entry, or from the item's own zip field when
    /// the list is null or empty, and a non-empty textureUrl replaces it. Other parts ignore
    /// materialUrlList and prefer textureUrl over the item's own zip field. Platforms other than
    /// iPhone and Android use the iOS URL. Example: hair on Android with one list entry and an
    /// empty textureUrl gives that entry's androidZipUrl.
    /// </summary>
    public string downloadUrl
    {
        get
        {
            if(keyType == AvatarPart.Hair)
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

                if (!string.IsNullOrEmpty(textureUrl))
                {
                    _downloadUrl = textureUrl;
                    return _downloadUrl;
                }
            }
            else
            {
                if(!string.IsNullOrEmpty(textureUrl))
                {
                    _downloadUrl = textureUrl;
                    return _downloadUrl;
                }
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    _downloadUrl = iosZipUrl;
                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                    _downloadUrl = androidZipUrl;
                }
                else
                {
                    _downloadUrl = iosZipUrl;
                }
            }
            
            return _downloadUrl;
        }
    }

    /// <summary>
    /// Builds singleDownloadData once; later calls return at once while it is non-null. Body parts
    /// become a MutiPackaged asset whose URL is etcFileUrl, or textureUrl if that is empty. All
    /// other parts become a Dress asset that uses downloadUrl. The record carries lastUpdateTime,
    /// the id as text and the key.
    /// </summary>
    private void SetupPartKey(string key)
    {
        if (singleDownloadData != null) return;
        Avatar.DownloadPlugin.AssetType assetType = belongType == AvartPartBelongType.Body ? 
                  Avatar.DownloadPlugin.AssetType.MutiPackaged : Avatar.DownloadPlugin.AssetType.Dress;
        string url = assetType == Avatar.DownloadPlugin.AssetType.Dress ? downloadUrl : (!string.IsNullOrEmpty(etcFileUrl) ? etcFileUrl : textureUrl);
        singleDownloadData = new Avatar.DownloadPlugin.AssetDownloadData(lastUpdateTime, id.ToString(), url, key)
        {
            AssetType = assetType
        };
    }
}

public class HeadSliderMaterialData
{
    public long id;
    public string name;
    public float minValue;
    public float maxValue;
    public long categoryId;
    public string icon;
    public string key;
    [NonSerialized]
    private AvatarPart _keyType;
    public List<HeadSliderMaterialData> subSlideList;
    public AvatarPart keyType
    {
        get
        {
            if (_keyType == AvatarPart.Unknown)
                _keyType = AvatarPartKey.Key(key);
            return _keyType;
        }
    }

    /// <summary>
    /// True only for two or more sub-sliders; a list with a single entry counts as having none.
    /// </summary>
    public bool ContainSubSliders
    {
        get
        {
            return subSlideList != null && subSlideList.Count > 1;
        }
    }
}

public class HeadMaterialData
{
    public List<HeadItemMaterialData> list;
    public List<HeadSliderMaterialData> slideList;
}
