/*
 * A recommended head figure whose key is derived from keyType on every assignment. On the first
 * assignment it also builds a download list through FigureDownloadTask.PrepareDownloadList; the
 * new property hides the base keyType.
 */
using Avatar.DownloadPlugin;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class AvatarRecommendHeadFigure: UserFigureVO
{
    public string coverUrl;
    
    public string key;

    private AvatarPart _keyType;

    public new AvatarPart keyType
    {
        get => _keyType;
        set
        {
            key = AvatarPartKey.KeyString(value);
            _keyType = value;
            SetupPartKey(key);
        }
    }


    public FreeListDownloadData listDownloadData;

    void SetupPartKey(string key)
    {
        // Later assignments keep the first list, even if they change the part.
        if (listDownloadData != null) return;

        listDownloadData = FigureDownloadTask.PrepareDownloadList(this, false);
    }
}
