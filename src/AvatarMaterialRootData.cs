/*
 * Base types for downloadable material records. They hold the shared id, update time and
 * per-platform URL list, plus the root record with per-platform zip URLs, sizes and display
 * fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class MaterialCommonData
{
    public long id;
    public long lastUpdateTime;
    public List<ModelLodUrlFormat> materialUrlList;
}

/// <summary>
/// One Android and iOS URL pair per entry; the URL getters read only the first entry of a list.
/// </summary>
public class ModelLodUrlFormat
{
    public string androidZipUrl;

    public string iosZipUrl;
}


/// <summary>
/// 3d服饰资源
/// </summary>
public class MaterialRootData : MaterialCommonData
{
    public int  categoryId;
    public int  androidZipSize;
    public string androidZipUrl;
    public int iosZipSize;
    public string iosZipUrl;
    public string textureUrl;
    public string etcFileUrl;
    public string coverUrl;
    public bool locked;
    public string name;
    [NonSerialized]
    private long _downloadSize;
    /// <summary>
    /// Caches the platform zip size once it is non-zero; a size of 0 is looked up again on each
    /// read. Platforms other than iPhone and Android report iosZipSize.
    /// </summary>
    public long downloadSize
    {
        get
        {
            if (_downloadSize != 0)
                return _downloadSize;
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                _downloadSize = iosZipSize;
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                _downloadSize = androidZipSize;
            }
            else
            {
                _downloadSize = iosZipSize;
            }
            return _downloadSize;
        }
    }
}
