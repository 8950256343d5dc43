/*
 * Config row for a game entry. Its iconUrl setter stores a cropped form of the URL, produced by
 * ImageUtils for the home list at Middle device level.
 */
using UnityEngine;

public class GameConfigData
{
    private string _iconUrl;
    public long id;
    public string name;
    public string path;
    public int gameType;

    public string iconUrl
    {
        get
        {
            return _iconUrl;
        }
        set
        {
            _iconUrl = ImageUtils.CropQiNiuImageUrl(value, ImageUtils.CropImagePage.HomeList, DeviceLevel.Middle);
        }
    }
}
