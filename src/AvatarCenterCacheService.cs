/*
 * Keeps per-user avatar data in memory, keyed by user id, and describes local files queued for
 * upload. Each AvatarMemoryCacheData holds a user's home data and character control, and both
 * start null until set. AvatarCenterCacheService owns the dictionary: the update methods create a
 * missing entry on demand, while the read methods return null rather than adding one. The map is
 * not pruned automatically; callers trim it with ClearMemoryCacheData or ClearAll.
 */
using System.Collections.Generic;
using Avatar;

public class UploadFileInfo
{
    public string Path;
    public string FieldName;
    public string FileName;
    public NorrovelUploadMineType MineType;

    /// <summary>
    /// True only when a path is set and a file exists there at the moment of the check, so the
    /// result can change between calls.
    /// </summary>
    public bool Available => !string.IsNullOrEmpty(Path) && System.IO.File.Exists(Path);

    public string MineTypeString
    {
        get
        {
            // Enum values without a case here map to an empty string rather than a MIME type.
            switch (MineType)
            {
                case NorrovelUploadMineType.ImageJpeg: return "image/jpeg";
                case NorrovelUploadMineType.ImagePng: return "image/png";
                default: return "";
            }
        }
    }

    public UploadFileInfo(string path, string fieldName, string fileName, NorrovelUploadMineType mineType)
    {
        Path = path;
        FieldName = fieldName;
        FileName = fileName;
        MineType = mineType;
    }

    public void DeleteFile()
    {
        // Deleting only when Available means a missing file or empty path is a silent no-op.
        if (Available)
        {
            System.IO.File.Delete(Path);
        }
    }
}

public class UploadDetailInfo
{
    public string finalUrl;
    public string key;
    public string token;
}

public class UploadInfo
{
    public string mimeType;
    public List<UploadDetailInfo> uploadInfoList;
}
 
public class AvatarMemoryCacheData
{  
    public long UserId;
    public AvatarHomeData HomeData;
    public AvatarCharacterControl CharacterControl;
     
    public AvatarMemoryCacheData(long userId)
    {
        UserId = userId;
    }
     
    public void UpdateControl(AvatarCharacterControl control)
    {  
        CharacterControl = control;
    }

    public void UpdateHomeData(AvatarHomeData homeData)
    {   
        HomeData = homeData;
    }
}

public class AvatarCenterCacheService
{
    Dictionary<long, AvatarMemoryCacheData> _cacheDatas = new Dictionary<long, AvatarMemoryCacheData>();
     
     
    public void ClearAll()
    {
        _cacheDatas.Clear();
    }

    /// <summary>
    /// Empties the cache except for two entries: the one for currentUserId and the one for the
    /// signed-in user from BaseModel. For example, with entries 1, 2 and 3, signed-in user 1 and
    /// currentUserId 3, only 3 and 1 remain.
    /// </summary>
    public void ClearMemoryCacheData(long currentUserId)
    {
        AvatarMemoryCacheData meData = null;
        if (_cacheDatas.ContainsKey(Singleton<BaseModel>.Instance.userId))
        {
            meData = _cacheDatas[Singleton<BaseModel>.Instance.userId];
        }

        AvatarMemoryCacheData userData = null;
        if (_cacheDatas.ContainsKey(currentUserId))
        {
            userData = _cacheDatas[currentUserId];
        }

        _cacheDatas.Clear();
        if (userData != null)
        {
            _cacheDatas.Add(currentUserId, userData);
        }

        // When currentUserId is the signed-in user, that entry was already re-added above, and
        // this check avoids a duplicate Add, which would throw.
        if (meData != null && !_cacheDatas.ContainsKey(meData.UserId))
        {
            _cacheDatas.Add(meData.UserId, meData);
        }

    }

    public void CreateUser(long userId)
    {
        // An existing entry is kept as is and is not reset.
        if (_cacheDatas.ContainsKey(userId)) return;
         
        var data = new AvatarMemoryCacheData(userId);
        _cacheDatas.Add(userId, data); 
    }

    public AvatarMemoryCacheData CacheData(long userId)
    {
        if (!_cacheDatas.ContainsKey(userId))
        {
            return null; 
        }

        return _cacheDatas[userId];
    }

    public void UpdateCacheHomeData(long userId, AvatarHomeData data)
    {
        if (_cacheDatas.ContainsKey(userId))
        {
            _cacheDatas[userId].UpdateHomeData(data);
        }
        else
        {
            var cachedata = new AvatarMemoryCacheData(userId);
            cachedata.UpdateHomeData(data);
            _cacheDatas.Add(userId, cachedata);
        }
    } 

    public void UpdateCacheControl(long userId, AvatarCharacterControl control)
    {
        if (_cacheDatas.ContainsKey(userId))
        {
            _cacheDatas[userId].UpdateControl(control);
        }
        else
        {
            var cachedata = new AvatarMemoryCacheData(userId);
            cachedata.UpdateControl(control);
            _cacheDatas.Add(userId, cachedata);
        }
    }
     
    /// <summary>
    /// Null means either that no entry exists or that the entry has only control data so far.
    /// </summary>
    public AvatarHomeData CacheHomeData(long userId)
    {
        if (_cacheDatas.ContainsKey(userId))
        {
            return _cacheDatas[userId].HomeData;
        }
        else
        {
            return null;
        }
    }
}
