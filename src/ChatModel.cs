/*
 * Holds the chat configuration for gifts, games and solo and double animation actions, keeps the
 * recently used action lists, and sends action and gift messages over HTTP. The constructor reads
 * the stored version strings from PlayerPrefs and the cached lists from a local archive. The Fetch
 * methods then send those versions to the server. When the returned version differs, they replace
 * the lists and persist them; when it matches but the local list is empty, they retry with version
 * "-1". Action lookups search a cache of singly fetched actions before the two tag lists. The Send
 * methods set the ChatData state, post the request, and report the business status through
 * callbacks and UI messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Avatar.DownloadPlugin;
using BestHTTP;
using LitJson;
using UnityEngine;

public class ChatModel : Singleton<ChatModel>
{
    /// <summary>
    /// Upper bound on each recently used list. UpdateRecentlyAnimation drops the last entry once a
    /// list holds this many.
    /// </summary>
    private const int RECENTLY_COUNT = 12;
    /// <summary>
    /// PlayerPrefs key for the gift and game config version, compared against the server's updateV.
    /// </summary>
    private const string GIFT_LOCAL_VERSION_KEY = "giftVersion";
    private const string SOLO_LOCAL_VERSION_KEY = "soloAnimationVersion";
    private const string DOUBLE_LOCAL_VERSION_KEY = "doubleAnimationVersion";
    /// <summary>
    /// PlayerPrefs keys for the tag id the server marks as checked by default. DefaultCheckedTagId
    /// reads them back.
    /// </summary>
    private const string DEFAULT_SOLO_CHECKED_TAG_KEY = "default_solo_checked_tag_key";
    private const string DEFAULT_DOUBLE_CHECKED_TAG_KEY = "default_double_checked_tag_key";

    /// <summary>
    /// Archive file that holds the gift, game and tag lists and the recently used lists, as JSON
    /// objects stored under string keys.
    /// </summary>
    private const string ARCHIVE_NAME = "ChatResCfg.data";

    /// <summary>
    /// Becomes true only after a successful gift and game fetch. Until then the gameList and
    /// giftList getters return empty lists, even when cached data was loaded at startup.
    /// </summary>
    private bool isFetchedGiftList = false;
    /// <summary>
    /// Set on any successful animation response of the matching type. InitAnimListCallBack waits
    /// for both flags before it preloads assets.
    /// </summary>
    public bool isFetchSoloAnimList = false;
    public bool isFetchDoubleAnimList = false;

    /// <summary>
    /// Archive store shared by the load step and by every background write in this class.
    /// </summary>
    private IArchiveManager cacheMgr;

    /// <summary>
    /// Version strings sent to the server. An empty string means nothing is stored locally, and
    /// "-1" is set to force a full reload.
    /// </summary>
    private string giftVersion;
    private string soloAnimVersion;
    private string doubleAnimVersion;

    private NetMain netMain;

    /// <summary>
    /// Public backing field. Reading it directly skips the fetched check that the gameList getter
    /// applies.
    /// </summary>
    public List<GameConfigData> _gameList; 
    
    /// <summary>
    /// Returns the stored list only after a successful fetch. Otherwise it returns a fresh empty
    /// list, so callers never get null but also can't add to the real list.
    /// </summary>
    public List<GameConfigData> gameList
    {
        get
        {
            if (isFetchedGiftList && _gameList != null)
            {
                return _gameList;
            }
            return new List<GameConfigData>();
        }
        private set
        {
            _gameList = value;
        }
    }

    public List<GiftConfigData> _giftList;
    /// <summary>
    /// Same fetched gate as gameList. The empty-list fallback is a new instance on each call.
    /// </summary>
    public List<GiftConfigData> giftList
    {
        get
        {
            if (isFetchedGiftList && _giftList != null)
            {
                return _giftList;
            }
            return new List<GiftConfigData>();
        }
        private set
        {
            _giftList = value;
        }
    }

    /// <summary>
    /// Tag groups, each holding an actionList. A tag with id -1 receives newly collected actions in
    /// CollectAnimation.
    /// </summary>
    public List<ActionTagInfoVO> soloActionTagList;
    public List<ActionTagInfoVO> doubleActionTagList;

    /// <summary>
    /// Most recent first, capped at RECENTLY_COUNT, and persisted to the archive on each update.
    /// </summary>
    public List<ActionInfoVO> recentlySoloList;
    public List<ActionInfoVO> recentlyDoubleList;

    /// <summary>
    /// Actions fetched one at a time by FetchAnimationInfo. It is searched first by
    /// GetActionInfoById and is not persisted.
    /// </summary>
    public List<ActionInfoVO> cacheActionList;

    /// <summary>
    /// The versions must be read before LoadDataFromLocalFile, because that step clears a version
    /// whose tag list came back empty.
    /// </summary>
    public ChatModel()
    {
        cacheMgr = new ArchiveManager(ARCHIVE_NAME);

        netMain = MonoSingleton<NetMain>.Instance;

        cacheActionList = new List<ActionInfoVO>();

        recentlySoloList = new List<ActionInfoVO>();
        recentlyDoubleList = new List<ActionInfoVO>();

        // A missing key leaves the version empty rather than null, so it can be compared and sent
        // as it is.
        if (PlayerPrefs.HasKey(GIFT_LOCAL_VERSION_KEY))
        {
            giftVersion = PlayerPrefs.GetString(GIFT_LOCAL_VERSION_KEY);
        }
        else
        {
            giftVersion = string.Empty;
        }

        if (PlayerPrefs.HasKey(SOLO_LOCAL_VERSION_KEY))
        {
            soloAnimVersion = PlayerPrefs.GetString(SOLO_LOCAL_VERSION_KEY);
        }
        else
        {
            soloAnimVersion = string.Empty;
        }

        if (PlayerPrefs.HasKey(DOUBLE_LOCAL_VERSION_KEY))
        {
            doubleAnimVersion = PlayerPrefs.GetString(DOUBLE_LOCAL_VERSION_KEY);
        }
        else
        {
            doubleAnimVersion = string.Empty;
        }

        // Fills the lists from the archive. Any list that is still null afterwards is replaced
        // with an empty one.
        LoadDataFromLocalFile();

    }

    /// <summary>
    /// Each list is read from its archive key and deserialized with JsonMapper. The null checks
    /// after each read cover both a missing key and JSON that deserializes to null.
    /// </summary>
    private void LoadDataFromLocalFile()
    {
        if (cacheMgr.HasKey("gift"))
        {
            // Goes through the private setter, so the data lands in _giftList but stays hidden by
            // the getter until a fetch succeeds.
            giftList = JsonMapper.ToObject<List<GiftConfigData>>(cacheMgr.GetThing("gift").ToString());
        }

        if (cacheMgr.HasKey("game"))
        {
            gameList = JsonMapper.ToObject<List<GameConfigData>>(cacheMgr.GetThing("game").ToString());
        }

        if (cacheMgr.HasKey("recentlySoloList"))
        {
            recentlySoloList = JsonMapper.ToObject<List<ActionInfoVO>>(cacheMgr.GetThing("recentlySoloList").ToString());
        }

        if (recentlySoloList == null)
        {
            // Capacity is only preallocated here. The count cap is enforced in
            // UpdateRecentlyAnimation.
            recentlySoloList = new List<ActionInfoVO>(RECENTLY_COUNT);
        }

        if (cacheMgr.HasKey("recentlyDoubleList"))
        {
            recentlyDoubleList = JsonMapper.ToObject<List<ActionInfoVO>>(cacheMgr.GetThing("recentlyDoubleList").ToString());
        }

        if (recentlyDoubleList == null)
        {
            recentlyDoubleList = new List<ActionInfoVO>(RECENTLY_COUNT);
        }

        if (cacheMgr.HasKey("soloActionTagList"))
        {
            soloActionTagList = JsonMapper.ToObject<List<ActionTagInfoVO>>(cacheMgr.GetThing("soloActionTagList").ToString());
        }

        if (soloActionTagList == null)
        {
            soloActionTagList = new List<ActionTagInfoVO>();
        }

        if (cacheMgr.HasKey("doubleActionTagList"))
        {
            doubleActionTagList = JsonMapper.ToObject<List<ActionTagInfoVO>>(cacheMgr.GetThing("doubleActionTagList").ToString());
        }
        if (doubleActionTagList == null)
        {
            doubleActionTagList = new List<ActionTagInfoVO>();
        }
        
        // With no cached tags, the stored version is cleared so the first FetchAnimationCfg does
        // not send a version that has no data behind it locally.
        if (soloActionTagList.Count == 0)
        {
            soloAnimVersion = string.Empty;
        }
        
        if (doubleActionTagList.Count == 0)
        {
            doubleAnimVersion = string.Empty;
        }
    }

    /// <summary>
    /// Returns null, not an empty list, when the input is null or empty. Otherwise it returns a new
    /// list of the items whose IsSupportAction accepts the gender, in their original order.
    /// </summary>
    public List<ActionInfoVO> FilterActionWithGender(List<ActionInfoVO> originActionList, GenderType gender)
    {
        if (originActionList == null || originActionList.Count <= 0)
        {
            return null;
        }
        return originActionList.Where(item => item.IsSupportAction(gender)).ToList();
    }

    /// <summary>
    /// Moves the action to the front of the solo list when aType is 1, or of the double list for
    /// any other value. For example, an id already at index 5 is removed and newVO is inserted at
    /// index 0, so the count stays the same. A new id in a full list of 12 first drops index 11,
    /// then inserts at 0.
    /// </summary>
    public void UpdateRecentlyAnimation(ActionInfoVO newVO, int aType)
    {
        if (aType == 1)
        {
            ActionInfoVO vo = null;
            for (int i = 0; i < recentlySoloList.Count; i++)
            {
                // Items are matched by id only, so the stored object is replaced by newVO and any
                // changed showText is carried over.
                if (recentlySoloList[i].id == newVO.id)
                {
                    vo = recentlySoloList[i];
                    recentlySoloList.RemoveAt(i);
                    break;
                }
            }
            if (vo != null)
            {
                recentlySoloList.Insert(0, newVO);
            }
            else
            {
                if (recentlySoloList.Count == RECENTLY_COUNT)
                {
                    recentlySoloList.RemoveAt(RECENTLY_COUNT - 1);
                }
                recentlySoloList.Insert(0, newVO);
            }
            // The list is serialized and written to the archive on a background task, so the write
            // may finish after this method returns.
            new AsyncTask(() => cacheMgr.SetThing("recentlySoloList", new JSONObject(JsonMapper.ToJson(recentlySoloList))))
                .Start();
        }
        else
        {
            ActionInfoVO vo = null;
            for (int i = 0; i < recentlyDoubleList.Count; i++)
            {
                if (recentlyDoubleList[i].id == newVO.id)
                {
                    vo = recentlyDoubleList[i];
                    recentlyDoubleList.RemoveAt(i);
                    break;
                }
            }
            if (vo != null)
            {
                recentlyDoubleList.Insert(0, newVO);
            }
            else
            {
                if (recentlyDoubleList.Count == RECENTLY_COUNT)
                {
                    recentlyDoubleList.RemoveAt(RECENTLY_COUNT - 1);
                }
                recentlyDoubleList.Insert(0, newVO);
            }
            new AsyncTask(() => cacheMgr.SetThing("recentlyDoubleList", new JSONObject(JsonMapper.ToJson(recentlyDoubleList))))
                .Start();
        }
        // Listeners receive aType so they can refresh only the affected list.
        MsgMgr.SendMessage(UIEventID.ACTION_RECENTLY_CHANGE, aType);
    }

    /// <summary>
    /// Sends the local giftVersion. On failure, with a non-zero code or null json, it calls back
    /// false and changes nothing. On success it marks the lists as fetched and either replaces them
    /// or confirms the local copy.
    /// </summary>
    public void FetchGiftAndGameCfg(Action<bool> callback = null)
    {
        netMain.Send(IMHttpMsgFactory.FetchGiftMsg(giftVersion), AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_IM_CHAT_CONFIG_URI, (json, code) =>
        {
            if (code != 0 || json == null)
            {
                NorrovelDebug.WarningRed("[ IM ] 获取礼物和游戏列表 配置数据 失败 ： " + code);
                if (callback != null)
                {
                    callback(false);
                }
                return;
            }

            isFetchedGiftList = true;

            // Example: local "7" and server "8" take the replace branch. Server "7" keeps the
            // local lists, unless one of them is empty.
            var version = json["updateV"].ToString();
            if (giftVersion != version)
            {
                // The raw JSON strings are kept so the same text can be written to the archive
                // without serializing again.
                var giftStr = json["giftList"].ToJson();
                var gameStr = json["gameList"].ToJson();
                giftList = JsonMapper.ToObject<List<GiftConfigData>>(giftStr);
                gameList = JsonMapper.ToObject<List<GameConfigData>>(gameStr);
                new AsyncTask(() =>
                {
                    cacheMgr.SetThing("gift", new JSONObject(giftStr));
                    cacheMgr.SetThing("game", new JSONObject(gameStr));
                }).Start();

                // The version is stored only after the in-memory lists are replaced. The archive
                // write may still be running at this point.
                giftVersion = version;
                PlayerPrefs.SetString(GIFT_LOCAL_VERSION_KEY, giftVersion);
            }
            else
            {
                // isFetchedGiftList is already true here, so these getters return the real loaded
                // lists rather than the empty fallback.
                if (gameList.Count == 0 || giftList.Count == 0)
                {
                    // Storing "-1" and calling again makes the next request send "-1", so a
                    // response with any other version takes the replace branch. The original
                    // callback is passed along and is called once by the retry.
                    giftVersion = "-1";
                    PlayerPrefs.SetString(GIFT_LOCAL_VERSION_KEY, "-1");
                    FetchGiftAndGameCfg(callback);
                    return;
                }
            }
            if (callback != null)
            {
                callback(true);
            }
        });
    }


    /// <summary>
    /// Compares the server version with the updateV argument, not with the stored field.
    /// RequestBaseCfgData passes the stored field. actionType 1 updates the solo list, and any
    /// other value updates the double list.
    /// </summary>
    public void FetchAnimationCfg(int actionType, string updateV, Action<bool> callback = null)
    {       
        netMain.Send(IMHttpMsgFactory.FetchAnimationMsg(actionType, updateV), AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_IM_ANIMATION_CONFIG_URI, (json, code) =>
        {
            bool isSolo = actionType == 1;
            if (code != 0 || json == null)
            {
                NorrovelDebug.WarningRed("[ IM ] 获取" + (isSolo ? "单人动作" : "双人动作") + "列表 配置数据 失败 ： " + code);
                if (callback != null)
                {
                    callback(false);
                }
                return;
            }
            var version = json["updateV"].ToString();
            // int.Parse throws if defaultCheckedTagId is missing or not an integer. The exception
            // would escape the response handler before any list is touched.
            var defaultCheckedTagId = int.Parse(json["defaultCheckedTagId"].ToString());
            var tags = json["tags"];

            if (isSolo)
            {
                // Set before the version check, so a response whose version matches still counts
                // as fetched for InitAnimListCallBack.
                isFetchSoloAnimList = true;
                if (version != updateV)
                {
                    Debug.Log("[ IM ] 单人动作列表成功： " + tags.ToJson());
                    soloActionTagList = JsonMapper.ToObject<List<ActionTagInfoVO>>(tags.ToJson());
                    soloAnimVersion = version;
                    PlayerPrefs.SetString(SOLO_LOCAL_VERSION_KEY, version);
                    // The default tag id is saved only when the list is replaced, keeping it
                    // paired with the tag list it came from.
                    PlayerPrefs.SetInt(DEFAULT_SOLO_CHECKED_TAG_KEY, defaultCheckedTagId);

                    new AsyncTask(() =>
                    {
                        cacheMgr.SetThing("soloActionTagList", new JSONObject(tags.ToJson()));
                    }).Start();
                }
                else
                {
                    // Example: the stored version is "5", the archive held no tags, and the server
                    // answers "5". Only that combination reaches here. It stores "-1" and requests
                    // again with "-1".
                    if (soloActionTagList.Count == 0)
                    {
                        soloAnimVersion = "-1";
                        PlayerPrefs.SetString(SOLO_LOCAL_VERSION_KEY, "-1");
                        FetchAnimationCfg(actionType, soloAnimVersion, callback);
                        return;
                    }
                }
                if (callback != null)
                {
                    callback(true);
                }
            }
            else
            {

                isFetchDoubleAnimList = true;
                if (version != updateV)
                {
                    Debug.Log("[ IM ] 双人动作列表成功： " + tags.ToJson());
                    doubleActionTagList = JsonMapper.ToObject<List<ActionTagInfoVO>>(tags.ToJson());
                    doubleAnimVersion = version;
                    PlayerPrefs.SetString(DOUBLE_LOCAL_VERSION_KEY, version);
                    PlayerPrefs.SetInt(DEFAULT_DOUBLE_CHECKED_TAG_KEY, defaultCheckedTagId);

                    new AsyncTask(() =>
                    {
                        cacheMgr.SetThing("doubleActionTagList", new JSONObject(tags.ToJson()));
                    }).Start();
                }
                else
                {
                    if (doubleActionTagList.Count == 0)
                    {
                        doubleAnimVersion = "-1";
                        PlayerPrefs.SetString(DOUBLE_LOCAL_VERSION_KEY, "-1");
                        FetchAnimationCfg(actionType, doubleAnimVersion, callback);
                        return;
                    }
                }
                if (callback != null)
                {
                    callback(true);
                }
            }
        });
    }

    /// <summary>
    /// -1 表示没有请求到
    /// </summary>
    /// <param name="actionType"></param>
    /// <returns></returns>
    public int DefaultCheckedTagId(int actionType)
    {
        if (actionType == 1)
        {
            if (PlayerPrefs.HasKey(DEFAULT_SOLO_CHECKED_TAG_KEY))
            {
                var tagId = PlayerPrefs.GetInt(DEFAULT_SOLO_CHECKED_TAG_KEY);
                var isExist = false;
                // The check guards against a saved id whose tag is no longer in the list after a
                // reload.
                foreach (ActionTagInfoVO item in soloActionTagList)
                {
                    if (item.id == tagId)
                    {
                        isExist = true;
                        break;
                    }
                }
                if (isExist)
                {
                    return tagId;
                }
            }
        }
        else
        {
            if (PlayerPrefs.HasKey(DEFAULT_DOUBLE_CHECKED_TAG_KEY))
            {
                var tagId = PlayerPrefs.GetInt(DEFAULT_DOUBLE_CHECKED_TAG_KEY);
                var isExist = false;
                foreach (ActionTagInfoVO item in doubleActionTagList)
                {
                    if (item.id == tagId)
                    {
                        isExist = true;
                        break;
                    }
                }
                if (isExist)
                {
                    return tagId;
                }
            }

        }
        return -1;
    }

    /// <summary>
    /// The callback receives an empty string on success or the server's bizMessage on a business
    /// error. On an HTTP or network failure it is not called and only a warning is logged.
    /// </summary>
    public void CollectAnimation(long aId, string showText, Action<string> callback = null)
    {
        MonoSingleton<NetMain>.Instance.Send(AppConfig.HTTP_SERVER_URL + NetCfg.COLLECT_ACTION, IMHttpMsgFactory.CollectAnimationMsg(aId, showText),
            delegate (HTTPRequest req, HTTPResponse resp)
            {
                if (resp != null && resp.IsSuccess)
                {
                    var json = JsonMapper.ToObject(resp.DataAsText);
                    int statusCode = int.Parse(json["bizStatus"].ToString());
                    if (statusCode == 0)
                    {
                        //动作收藏成功
                        var actionInfo = JsonMapper.ToObject<ActionInfoVO>(json["data"].ToJson());

                        // The collected action is inserted at the front of the first tag whose id
                        // is -1. If no such tag exists in the list for its type, the action is not
                        // added to any list, but the callback and event still fire.
                        if (actionInfo.actionType == 1)
                        {
                            foreach (var tagInfo in soloActionTagList)
                            {
                                if (tagInfo.id == -1)
                                {
                                    tagInfo.actionList.Insert(0, actionInfo);
                                    break;
                                }
                            }
                        }
                        else if (actionInfo.actionType == 2)
                        {
                            foreach (var tagInfo in doubleActionTagList)
                            {
                                if (tagInfo.id == -1)
                                {
                                    tagInfo.actionList.Insert(0, actionInfo);
                                    break;
                                }
                            }
                        }

                        if (callback != null)
                        {
                            callback("");
                        }

                        MsgMgr.SendMessage(UIEventID.COLLECT_ACTION_CHANGE, actionInfo.actionType);
                    }
                    else
                    {
                        string errMsg = json["bizMessage"].ToString();
                        if (callback != null)
                        {
                            callback(errMsg);
                        }
                    }

                }
                else
                {
                    if (resp != null)
                    {
                        NorrovelDebug.WarningRed("[ IM ] 收藏动作失败 ，服务器异常 : " + resp.Message + ",StatusCode = " + resp.StatusCode);
                    }
                    else
                    {
                        NorrovelDebug.WarningRed("服务器异常 : null");
                    }
                }
                // The response is disposed and the request aborted after every outcome, once the
                // handler has finished reading the data.
                if (resp != null)
                {
                    resp.Dispose();
                }
                if (req != null)
                {
                    req.Abort();
                }
            });
    }

    /// <summary>
    /// Looks up locally with an empty showText, so any showText matches. The network is used only
    /// when nothing is found and findLocalOnly is false. With findLocalOnly set, a miss calls back
    /// with null.
    /// </summary>
    public void FetchAnimationInfo(long actionId, Action<ActionInfoVO> callback = null, bool findLocalOnly = false)
    {
        ActionInfoVO vo = GetActionInfoById(actionId);
        //如果本地没有找到，再去请求
        if (vo == null && !findLocalOnly)
        {
            netMain.Send(IMHttpMsgFactory.CollectAnimationMsg(actionId), AppConfig.HTTP_SERVER_URL + NetCfg.FETCH_ACTION_INFO, (json, code) =>
            {
                if (code != 0 || json == null)
                {
                    NorrovelDebug.WarningRed("[ IM ] 获取单个动作信息{ " + actionId + " }数据 失败 ： " + code);
                    if (callback != null)
                    {
                        callback(null);
                    }

                    return;
                }

                // The whole response json is deserialized as the action, and only a non-null
                // result is appended to cacheActionList. Later lookups find it there before the
                // tag lists.
                ActionInfoVO actionInfo = JsonMapper.ToObject<ActionInfoVO>(json.ToJson());
                if (actionInfo != null)
                {
                    cacheActionList.Add(actionInfo);
                }
                if (callback != null)
                {
                    callback(actionInfo);
                }
            });
        }
        else
        {
            if (callback != null)
            {
                callback(vo);
            }
        }
    }
    /// <summary>
    /// 在进入背包-动作页面， 需要请求全部的配置数据，但是请求完成与否不会提示
    /// </summary>
    public void RequestBaseCfgData()
    {
        FetchGiftAndGameCfg();
        FetchAnimationCfg(1, soloAnimVersion, InitAnimListCallBack);
        FetchAnimationCfg(2, doubleAnimVersion, InitAnimListCallBack);
    }

    /// <summary>
    /// Called once per animation fetch, whatever the success flag. The preload starts only on a
    /// call made after both isFetch flags are true, and only when the device reaches the network
    /// over a local area network. It can therefore run more than once if both lists have been
    /// fetched before.
    /// </summary>
    void InitAnimListCallBack(bool b)
    {
        if (isFetchSoloAnimList && isFetchDoubleAnimList)
        {
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                Singleton<AvatarModelService>.Instance.GetMaterialGroup(Singleton<BaseModel>.Instance.gender, 0, 0, (list, lockFlag, lockTips) =>
                {
                    // An empty or null material group list stops the preload before any action
                    // data is gathered.
                    if (list == null || list.Count == 0)
                        return;

                    var totalDownDress = list.Select(item => item.suitDownloadData).ToList();
                    
                    var totalActionList = AllActionList();

                    if (totalActionList == null || totalActionList.Count <= 0)
                        return;

                    // Each action becomes an anim download entry keyed by its id string.
                    // lastUpdateTime is passed with it, along with the resource URL.
                    var datas = totalActionList.Select<ActionInfoVO, AssetDownloadData>(item => new AssetDownloadData(item.lastUpdateTime,item.id.ToString(), item.resourceUrl,
                        AvatarHelper.Anim, AssetType.Anim)).ToList();

                    AssetDownloadManager.Instance.StartFirstPreload(totalDownDress, datas);
                });
            }
        }
    }


    /// <summary>
    /// 获取当前总的动作配置
    /// </summary>
    /// <returns></returns>
    List<ActionInfoVO> AllActionList()
    {
        // Solo actions come first, then double actions. Duplicates across tags are kept.
        var totalActionList = new List<ActionInfoVO>();
        foreach (ActionTagInfoVO tagInfo in soloActionTagList)
        {
            totalActionList.AddRange(tagInfo.actionList);
        }
        foreach (ActionTagInfoVO tagInfo in doubleActionTagList)
        {
            totalActionList.AddRange(tagInfo.actionList);
        }
        return totalActionList;
    }

    /// <summary>
    /// The first match wins, searched in this order: cacheActionList, then solo tags, then double
    /// tags. An empty showText matches any text; otherwise showText must match exactly. Returns
    /// null when nothing matches.
    /// </summary>
    public ActionInfoVO GetActionInfoById(long id, string showText = "")
    {
        foreach (ActionInfoVO item in cacheActionList)
        {
            if (item.id == id && (string.IsNullOrEmpty(showText) || showText == item.showText))
            {
                return item;
            }
        }

        if (soloActionTagList != null)
        {
            foreach (ActionTagInfoVO tagInfo in soloActionTagList)
            {
                foreach (ActionInfoVO item in tagInfo.actionList)
                {
                    if (item.id == id && (string.IsNullOrEmpty(showText) || showText == item.showText))
                    {
                        return item;
                    }
                }
            }
        }

        if (doubleActionTagList != null)
        {
            foreach (ActionTagInfoVO tagInfo in doubleActionTagList)
            {
                foreach (ActionInfoVO item in tagInfo.actionList)
                {
                    if (item.id == id && (string.IsNullOrEmpty(showText) || showText == item.showText))
                    {
                        return item;
                    }
                }
            }
        }

        return null;
    }

    public void SendAnimationMsg(ChatData cData , bool inBlacklist, int setDefaultText, long uid, Action<int, string> callBack)
    {
        // The cast assumes CurBaseInfo is a ModelAnimationInfo. The lookup runs before sending, so
        // the callback can update the same object later.
        var newAInfoVO = GetActionInfoById(((ModelAnimationInfo)cData.CurBaseInfo).CurAnimationId);
        // A blacklisted send is marked failed right away but is still cached and shown locally. No
        // request is made for it.
        cData.SendState = inBlacklist ? ChatSendState.Faile : ChatSendState.Sending;

        var msg = IMHttpMsgFactory.SendAnimationMsg((ChatData)cData, setDefaultText, uid, "");
        //本地缓存IM
        Singleton<IMCacheModel>.Instance.UpdateOrAddSessionMsg(cData.CurBaseInfo.Uuid, cData);
        MsgMgr.SendMessage(UIEventID.IMChange, cData, ChatChangeState.Add);
        if (!inBlacklist)
        {
            MonoSingleton<NetMain>.Instance.Send(AppConfig.HTTP_SERVER_URL + NetCfg.SENDACTION, msg, delegate (HTTPRequest req, HTTPResponse resp)
            {
                if (resp != null && resp.IsSuccess)
                {
                    var json = JsonMapper.ToObject(resp.DataAsText);
                    int statusCode = int.Parse(json["bizStatus"].ToString());
                    string bizMsg = string.Empty;
                    if (statusCode == 0)
                    {
                        // This overwrites showText on the shared action object in the tag or cache
                        // lists, so later lookups by showText see the new text.
                        if (setDefaultText == 1 && newAInfoVO != null)
                        {
                            newAInfoVO.showText = ((ModelAnimationInfo)cData.CurBaseInfo).CurAnimationText;
                        }
                        if (newAInfoVO != null)
                        {
                            // The action's own actionType (1 solo) chooses the recently used list.
                            UpdateRecentlyAnimation(newAInfoVO, newAInfoVO.actionType);
                        }
                    }
                    else
                    {
                        bizMsg = json["bizMessage"].ToString();
                    }
                    
                    var state = statusCode == 0 ? ChatSendState.Success : ChatSendState.Faile;
                    // Only a received HTTP response changes the cached message state. On a failed
                    // request the state set before sending is left as it was, and callBack is not
                    // called.
                    Singleton<IMCacheModel>.Instance.ChangeMsgState(cData.CurBaseInfo.Uuid, state);
                    if (callBack != null)
                    {
                        callBack(statusCode, bizMsg);
                    }
                }
                else
                {
                    if (resp != null)
                    {
                        NorrovelDebug.WarningRed("[ IM ] 发送动作失败 ，服务器异常 : " + resp.Message + ",StatusCode = " + resp.StatusCode);
                    }
                    else
                    {
                        NorrovelDebug.WarningRed("服务器异常 : null");
                    }
                }
                if (resp != null)
                {
                    resp.Dispose();
                }
                if (req != null)
                {
                    req.Abort();
                }
            });
        }
    }

    /// <summary>
    /// Does not add the message to the IM cache or broadcast IMChange, but still updates its cached
    /// state by Uuid once a response arrives.
    /// </summary>
    public void SendGameAnimationMsg(int actionId, string showText , ChatData cData, int setDefaultText, long uid, string teamId, Action<int, string> callBack)
    {
        var newAInfoVO = GetActionInfoById(actionId);
        cData.SendState= ChatSendState.Sending;
        var msg = IMHttpMsgFactory.SendGameChatMsg(actionId, showText, cData, setDefaultText, uid, teamId);
        
        MonoSingleton<NetMain>.Instance.Send(AppConfig.HTTP_SERVER_URL + NetCfg.SENDACTION, msg, delegate (HTTPRequest req, HTTPResponse resp)
        {
            if (resp != null && resp.IsSuccess)
            {
                var json = JsonMapper.ToObject(resp.DataAsText);
                int statusCode = int.Parse(json["bizStatus"].ToString());
                string bizMsg = string.Empty;
                if (statusCode == 0)
                {
                    // The recently used list is updated only when setDefaultText is 1, unlike
                    // SendAnimationMsg, which updates it on every success where the action is
                    // found.
                    if (setDefaultText == 1 && newAInfoVO != null)
                    {
                        newAInfoVO.showText = ((ModelAnimationInfo)cData.CurBaseInfo).CurAnimationText;
                        UpdateRecentlyAnimation(newAInfoVO, newAInfoVO.actionType);
                    }
                }
                else
                {
                    bizMsg = json["bizMessage"].ToString();
                }
                
                var state = statusCode == 0 ? ChatSendState.Success : ChatSendState.Faile;
                Singleton<IMCacheModel>.Instance.ChangeMsgState(cData.CurBaseInfo.Uuid, state);
                if (callBack != null)
                {
                    callBack(statusCode, bizMsg);
                }
            }
            else
            {
                if (resp != null)
                {
                    NorrovelDebug.WarningRed("[ Game ] 发送动作失败 ，服务器异常 : " + resp.Message + ",StatusCode = " + resp.StatusCode);
                }
                else
                {
                    NorrovelDebug.WarningRed("服务器异常 : null");
                }
            }
            if (resp != null)
            {
                resp.Dispose();
            }
            if (req != null)
            {
                req.Abort();
            }
        });
    }

    /// <summary>
    /// Caches and broadcasts the message before sending, the same as SendAnimationMsg. A
    /// blacklisted send is marked failed and no request is made.
    /// </summary>
    public void SendIMGiftMsg(ChatData cData, bool inBlacklist,long receiveUserId, Action<int, string> callBack)
    {
        cData.SendState = inBlacklist ? ChatSendState.Faile : ChatSendState.Sending;
        
        var msg = IMHttpMsgFactory.SendIMGiftMsg((ChatData)cData , receiveUserId);
        //本地缓存IM
        Singleton<IMCacheModel>.Instance.UpdateOrAddSessionMsg(cData.CurBaseInfo.Uuid, cData);
        MsgMgr.SendMessage(UIEventID.IMChange, cData, ChatChangeState.Add);
        
        if (!inBlacklist)
        {
            MonoSingleton<NetMain>.Instance.Send(AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_SEND_GIFT, msg, delegate (HTTPRequest req, HTTPResponse resp)
            {
                if (resp != null && resp.IsSuccess)
                {
                    var json = JsonMapper.ToObject(resp.DataAsText);
                    int statusCode = int.Parse(json["bizStatus"].ToString());
                    string bizMsg = string.Empty;
                    if (statusCode == 0)
                    {
                        //成功，则数据写回本地
                        long payCoin = long.Parse(json["data"]["payCoin"].ToString());
                        Singleton<BaseModel>.Instance.selfInfo.user.userDetailInfo.coinNum -= payCoin;
                        MsgMgr.SendMessage(UIEventID.UpdateCoin);
                    }
                    else
                    {
                        bizMsg = json["bizMessage"].ToString();
                    }
                    var state = statusCode == 0 ? ChatSendState.Success : ChatSendState.Faile;
                    Singleton<IMCacheModel>.Instance.ChangeMsgState(cData.CurBaseInfo.Uuid, state);
                    if (callBack != null)
                    {
                        callBack(statusCode, bizMsg);
                    }
                }
                else
                {
                    if (resp != null)
                    {
                        NorrovelDebug.WarningRed("[ IM ] 发送礼物失败 ，服务器异常 : " + resp.Message + ",StatusCode = " + resp.StatusCode);
                    }
                    else
                    {
                        NorrovelDebug.WarningRed("服务器异常 : null");
                    }
                }
                if (resp != null)
                {
                    resp.Dispose();
                }
                if (req != null)
                {
                    req.Abort();
                }
            });
        }
    }

    /// <summary>
    /// Broadcasts IMChange without the Add state and without caching the message locally. A
    /// successful response deducts payCoin from the balance, the same as SendIMGiftMsg.
    /// </summary>
    public void SendGameGiftMsg(ChatData cData, int count, long giftId, string teamId, Action<int, string> callBack)
    {
        cData.SendState = ChatSendState.Sending;
        var msg = IMHttpMsgFactory.SendGameGiftMsg(cData, count, giftId, teamId);
        MsgMgr.SendMessage(UIEventID.IMChange, cData);
        MonoSingleton<NetMain>.Instance.Send(AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_SEND_GIFT, msg, delegate (HTTPRequest req, HTTPResponse resp)
        {
            if (resp != null && resp.IsSuccess)
            {
                var json = JsonMapper.ToObject(resp.DataAsText);
                int statusCode = int.Parse(json["bizStatus"].ToString());
                string bizMsg = string.Empty;
                if (statusCode == 0)
                {
                    //成功，则数据写回本地
                    long payCoin = long.Parse(json["data"]["payCoin"].ToString());
                    Singleton<BaseModel>.Instance.selfInfo.user.userDetailInfo.coinNum -= payCoin;
                    MsgMgr.SendMessage(UIEventID.UpdateCoin);
                }
                else
                {
                    bizMsg = json["bizMessage"].ToString();
                }
                var state = statusCode == 0 ? ChatSendState.Success : ChatSendState.Faile;
                Singleton<IMCacheModel>.Instance.ChangeMsgState(cData.CurBaseInfo.Uuid, state);
                if (callBack != null)
                {
                    callBack(statusCode, bizMsg);
                }
            }
            else
            {
                if (resp != null)
                {
                    NorrovelDebug.WarningRed("[ Game ] 发送礼物失败 ，服务器异常 : " + resp.Message + ",StatusCode = " + resp.StatusCode);
                }
                else
                {
                    NorrovelDebug.WarningRed("服务器异常 : null");
                }
            }
            if (resp != null)
            {
                resp.Dispose();
            }
            if (req != null)
            {
                req.Abort();
            }
        });
    }

}
