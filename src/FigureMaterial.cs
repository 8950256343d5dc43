/*
 * Describes one downloadable avatar material: its part key, its category, zip URLs for each
 * platform, and the materialUrlList from the base class. It can be built from HeadItemMaterialData
 * or MaterialIdData. downloadUrl picks the URL for the running platform each time it is read.
 */
using System;
using UnityEngine;

[Serializable]
public class FigureMaterial : MaterialCommonData
{
    public string key;
    private AvatarPart _keyType;
    public AvatarPart keyType
    {
        get
        {
            // Unknown is treated as "not yet resolved", so a key that maps to Unknown is looked up again
            // on every read.
            if (_keyType != AvatarPart.Unknown) return _keyType;
            _keyType = AvatarPartKey.Key(key);
            return _keyType;
        }
    }

    public string androidZipUrl;
    public string iosZipUrl;
    private string _downloadUrl;
    /// <summary>
    /// Recomputed on every read: iOS uses iOS URLs, Android uses Android URLs, and every other
    /// platform uses the iOS ones. A non-empty materialUrlList takes priority over the direct
    /// fields, and only its first entry is used. The backing field only keeps the most recent
    /// result.
    /// </summary>
    public string downloadUrl
    {
        get
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (materialUrlList?.Count>0)
                {
                    _downloadUrl = materialUrlList[0].iosZipUrl;
                }
                else
                {
                    _downloadUrl = iosZipUrl;
                }
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                if (materialUrlList?.Count>0)
                {
                    _downloadUrl = materialUrlList[0].androidZipUrl;
                }
                else
                {
                    _downloadUrl = androidZipUrl;
                }
            }
            else
            {
                if (materialUrlList?.Count>0)
                {
                    _downloadUrl = materialUrlList[0].iosZipUrl;
                }
                else
                {
                    _downloadUrl = iosZipUrl;
                }
            }
            return _downloadUrl;
        }
    }
    public long categoryId;

    public FigureMaterial()
    {
    }

    public FigureMaterial(HeadItemMaterialData data)
    {
        id = data.id;
        lastUpdateTime = data.lastUpdateTime;
        androidZipUrl = data.androidZipUrl;
        iosZipUrl = data.iosZipUrl;
        materialUrlList = data.materialUrlList;
        categoryId = data.categoryId;
        key = data.key;
    }

    /// <summary>
    /// MaterialIdData has a single sourceUrl, so both platform fields get the same value and
    /// downloadUrl returns it on any platform, unless materialUrlList has entries.
    /// </summary>
    public FigureMaterial(MaterialIdData data)
    {
        id = data.id;
        lastUpdateTime = data.lastUpdateTime;
        androidZipUrl = data.sourceUrl;
        iosZipUrl = data.sourceUrl;
        materialUrlList = data.materialUrlList;
        categoryId = data.categoryId;
        key = data.key;
    }
}
