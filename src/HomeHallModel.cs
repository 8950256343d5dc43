/*
 * Singleton front end for the lobby's HTTP data. Each fetch method posts a JSON body through
 * NetMain to AppConfig.HTTP_SERVER_URL plus a NetCfg path, parses the reply with LitJson and
 * passes the result, or null on a nonzero code or null data, to an optional callback. The game
 * list from FetchGameListData is kept in gameList. GetGameDataById reads that list, FetchGameInfo
 * appends single games to it, and ClearGameList drops it. Static fake models give placeholder
 * content, and PlayerPrefs holds a per-user flag recording the first arrival in the hall.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;


public class HomeHallModel : Singleton<HomeHallModel>
{
    /// <summary>
    /// Shared cache of lobby games. It is null until the first fetch or FetchGameInfo call, and
    /// ClearGameList resets it to null.
    /// </summary>
    private GameListData gameList;
    private bool hasRequested = false;

    /// <summary>
    /// 请求大厅游戏数据
    /// </summary>
    public void FetchGameListData(long itsItemId = 0, Action<GameListData> callback = null)
    {
        // Any earlier cached list is replaced only when a request succeeds. A failed request
        // leaves it as it was.
        var url = AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FETCH_GAME_LIST_URI;
        // The body is built by string concatenation, so itsItemId 0 gives {"itsItemId":0}.
        var json = "{\"itsItemId\":" + itsItemId + "}";
        MonoSingleton<NetMain>.Instance.Send(
            json,
            url, (data, code) =>
            {
                if (code == 0 && data != null)
                {
                    // The whole response node is re-serialized and mapped onto GameListData, so
                    // its fields must sit at the top level of data.
                    var jd = JsonMapper.ToObject<GameListData>(data.ToJson());
                    gameList = jd;
                    callback?.Invoke(jd);
                }
                else
                {
                    callback?.Invoke(null);
                }
            },
            BestHTTP.HTTPMethods.Post
        );
    }

    /// <summary>
    /// 根据游戏枚举获取游戏数据
    /// </summary>
    public HomeGameData GetGameDataById(GameId gId)
    {
        // Linear search over the cached list that returns the first game whose gId equals the
        // enum's integer value. It returns null if nothing has been fetched yet or if no game
        // matches.
        if (gameList != null)
        {
            for (int i = 0; i < gameList.list.Count; i++)
            {
                if (gameList.list[i].gId == (int)gId) return gameList.list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 点击登出代码时要做资源清空
    /// </summary>
    public void ClearGameList()
    {
        // Both the list and the reference are dropped, so the next GetGameDataById returns null
        // until the data is fetched again.
        if(gameList!=null && gameList.list != null)
        {
            gameList.list.Clear();
            gameList = null;
        }
    }

    /// <summary>
    /// 请求大厅游戏信息
    /// </summary>
    public void FetchGameInfo(long gId, Action<HomeGameData> callback = null)
    {
        // An empty list is created here so the cache loop below and the Add in the response
        // handler always have a list to use.
        if (gameList == null)
        {
            gameList = new GameListData();
            gameList.list = new List<HomeGameData>();
        }

        foreach (HomeGameData g in gameList.list)
        {
            // On a cache hit the callback runs synchronously, before this method returns, and no
            // request is sent.
            if (g.gId == (int)gId)
            {
                callback?.Invoke(g);
                return;
            }
        }

        var url = AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FETCH_GAME_INFO_URI;
        // The parameter is a long, so gId 42 gives the body {"gameId":42}.
        var json = "{\"gameId\":" + gId + "}";
        MonoSingleton<NetMain>.Instance.Send(json,
            url, (data, code) =>
            {
                HomeGameData games = null;
                if (code == 0 && data != null)
                {
                    // Only the infoData node is mapped. The parsed game is appended to the shared
                    // cache, so later GetGameDataById and FetchGameInfo calls find it without
                    // another request.
                    games = JsonMapper.ToObject<HomeGameData>(data["infoData"].ToJson());
                    gameList.list.Add(games);
                }
                // On failure games stays null, so the callback receives null and nothing is
                // cached.
                callback?.Invoke(games);
            },
            BestHTTP.HTTPMethods.Post
        );
    }

    public void FetchNotices(Action<List<BannerNoticeModel>> callback = null)
    {
        var url = AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FETCH_NOTICES_URI;
        MonoSingleton<NetMain>.Instance.Send("{}",
            url, (data, code) =>
            {
                if (code == 0 && data != null)
                {
                    // With no callback the response is not parsed at all.
                    if (callback != null) {
                        // The notices are read from the list node of the response.
                        var resultModel = JsonMapper.ToObject<List<BannerNoticeModel>>(data["list"].ToJson());
                        callback(resultModel);
                        return;
                    }
                }
                callback?.Invoke(null);
            },
            BestHTTP.HTTPMethods.Post
        );   
    }

    public void FetchHomeContentList(long itsCategoryId = 0, long itsItemId = 0, Action<HomeModel> callback = null)
    {
        var url = AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FETCH_HOME_CATEGORY_URI;
        // Both ids are placed as raw numbers in the body, so the defaults give
        // {"itsCategoryId":0,"itsItemId":0}.
        MonoSingleton<NetMain>.Instance.Send("{\"itsCategoryId\":"+ itsCategoryId +",\"itsItemId\":"+ itsItemId +"}",
            url, (data, code) =>
            {
                if (code == 0 && data != null)
                {
                    if (callback != null) {
                        // HomeModel is mapped from the whole response, so focusList, list and
                        // nextCollarTime are read from its top level.
                        var model = JsonMapper.ToObject<HomeModel>(data.ToJson());
                        callback(model);
                        return;
                    }
                }
                callback?.Invoke(null);
            },
            BestHTTP.HTTPMethods.Post
        );   
    }

    private const string ARRIVED_HALL = "is_arrived_hall";
    private const string LAST_ARRIVED_HALL = "last_arrived_hall";

    public bool IsArriveHall
    {
        get
        {
            // The key is the user id with a fixed suffix appended, so each user on the device has
            // a separate flag.
            var key = Singleton<BaseModel>.Instance.userId + ARRIVED_HALL;
            // The flag reads as true only when the key exists and holds 1.
            return PlayerPrefs.HasKey(key) && PlayerPrefs.GetInt(key) == 1;
        }
    }

    public void ArrivedHall()
    {
        // Nothing is written until the user info has loaded, because without it the user id used
        // in the key is not yet known.
        if (Singleton<BaseModel>.instance.selfInfo != null && Singleton<BaseModel>.instance.selfInfo.user != null)
        {
            var key = Singleton<BaseModel>.Instance.userId + ARRIVED_HALL;
            // The flag is written once and never overwritten or cleared here.
            if (!PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetInt(key, 1);
            }
        }
    }

    /// <summary>
    /// Each read builds a new single-element list holding a placeholder notice with IsFake set.
    /// </summary>
    public static List<BannerNoticeModel> BannerNoticeFakeModels
    {
        get
        {
            var list = new List<BannerNoticeModel>();
            var item = new BannerNoticeModel();
            item.IsFake = true;
            list.Add(item);
            return list;
        }
    }
    
    /// <summary>
    /// Each read builds a new placeholder home layout with 3 categories of 4 items each and 3 focus
    /// entries, giving 12 category items in all. Every object has IsFake set and all other fields
    /// at their defaults.
    /// </summary>
    public static HomeModel FakeHomeModel
    {
        get
        {
            HomeModel model = new HomeModel();
            model.IsFake = true;
            
            // 构造分类
            List<HomeCategoryModel> categoryModels = new List<HomeCategoryModel>(3);
            for (var i = 0; i < 3; i++)
            {
                var categoryModel = new HomeCategoryModel();
                categoryModel.IsFake = true;
                // 构造假数据
                List<HomeCategoryItemModel> homeCategoryItemModels = new List<HomeCategoryItemModel>(4);
                for (var j = 0; j < 4; j++)
                {
                    var m = new HomeCategoryItemModel();
                    m.IsFake = true;
                    homeCategoryItemModels.Add(m);
                }
                categoryModel.itemList = homeCategoryItemModels;
                
                categoryModels.Add(categoryModel);
            }
            
            model.list = categoryModels;
            
            // 构造广告假数据
            List<FocusModel> focusFakeList = new List<FocusModel>(3);
            for (var i = 0; i < 3; i++)
            {
                var m = new FocusModel();
                m.IsFake = true;
                focusFakeList.Add(m);
            }

            model.focusList = focusFakeList;
            
            return model;
        }
    }
}
