/*
 * Plain data holders for a game list. GameListData wraps a list of HomeGameData entries, and each
 * entry carries resource URLs, two HomeGameConfig resource sets, a GameSegment rank record, text
 * fields and max and min values. The only logic is in the coverUrl setter. It rewrites each
 * assigned URL through ImageUtils.CropQiNiuImageUrl for the home-list page at middle device level,
 * so readers get the processed URL and never the raw one.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Spine;

public class GameListData
{
    public List<HomeGameData> list;
}


public class HomeGameData
{
    //分段资源
    public string baseResourceUrl;
    public string dataResourceUrl;
    public string mapUrl;

    private string _coverUrl;
    public string coverUrl
    {
        get
        {
            return _coverUrl;
        }
        set
        {
            // The stored value is already processed when it is assigned. Each new assignment
            // processes only the incoming value, never the one already stored.
            _coverUrl = ImageUtils.CropQiNiuImageUrl(value, ImageUtils.CropImagePage.HomeList, DeviceLevel.Middle);
        }
    }
    public int gId;
    public HomeGameConfig gamePrepareResource;
    public HomeGameConfig gameResource;
    public GameSegment gameSegment;
    public int gameType;
    public int onlineCount;
    public string resourceUrl;
    public string schemaUrl;
    public string walkAspectUrl;

    /// <summary>
    /// 规则介绍
    /// </summary>
    public string ruleDesc;
    public string preDesc;

    public int max;
    public int min;
}

public class HomeGameConfig
{
    public string baseResourceUrl;
    public string dataResourceUrl;
    public string mapUrl;
    public string uiResourceUrl;
    public string commonUIResourceUrl;

    public long baseResourceUrlSize;
    public long dataResourceUrlSize;
    public long mapUrlSize;
    public long uiResourceUrlSize;
    public long commonUIResourceUrlSize;
}

public class GameSegment
{
    public int level;
    public string levelImgaeUrl;
    public int maxStarCount;
    public int segment;
    public string segmentName;
    public int starCount;
    public List<string> starImageUrl;
    public int subLevel;
}
