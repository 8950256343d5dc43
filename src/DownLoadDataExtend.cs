/*
 * Looks up gift and animation configs, checks whether the matching asset is already cached, and
 * downloads it when it is not, reporting state changes and the final local path through callbacks.
 * Gift and animation requests store their path callbacks in one shared CallBackManager under the
 * asset's folder-name key. A request that arrives while the same asset is downloading is therefore
 * answered when that earlier download completes. Action playback builds on this: it resolves the
 * animation first, then fetches each user's avatar figure, and fires the caller's callback once
 * the ActionUserData reports it is complete. Game resources take a separate path, building a
 * LargeFileDownData from the game's config and starting it directly.
 */
using Avatar;
using Avatar.DownloadPlugin;
using Core.Tool;
using System;
using System.Collections.Generic;

/// <summary>
/// 下载具体数据扩展
/// </summary>
public static class DownLoadDataExtend
{
    /// <summary>
    /// Makes the shared callback manager once, before the first call.
    /// </summary>
    static DownLoadDataExtend()
    {
        // Static field initializers run before this body, so this instance replaces the one
        // created at the field declaration and is the one every method shares.
        _callBackManager = new CallBackManager();
    }

    /// <summary>
    /// 检查礼物数据是否有缓存(不下载)
    /// </summary>
    public static void CheckGift(this long id, Action<ResLocalState> callback)
    {
        // A gift with no entry in the model's gift list is reported as Remote without touching the
        // download manager.
        GiftConfigData currentDat = GetGiftConfigData(id);
        if (currentDat == null)
        {
            callback(ResLocalState.Remote);
            return;
        }
        var configPath = AvatarHelper.Gift;
        var lastUpdateTime = currentDat.lastUpdateTime;
        var resourceUrl = currentDat.sourceUrl;
        // Built from the same values as in CheckAndDownGift, so the check and the download
        // describe the same cached asset.
        var adData = new AssetDownloadData(lastUpdateTime, id.ToString(), resourceUrl, configPath)
        {
            AssetType = AssetType.Gift
        };
        AssetDownloadManager.Instance.CheckAssetState(adData, state =>
        {
            // The state from the download manager is forwarded unchanged; this method only checks
            // and never starts a download.
            callback?.CanInvoke()?.Invoke(state);
        });
    }

    /// <summary>
    /// 检测动作数据是否有本地缓存(不下载)
    /// </summary>
    public static void CheckAnim(this ActionInfoVO configData, Action<ResLocalState> callback)
    {
        // A null config is answered synchronously with Remote.
        if (configData == null)
        {
            callback(ResLocalState.Remote);
            return;
        }
        var configPath = AvatarHelper.Anim;
        var lastUpdateTime = configData.lastUpdateTime;
        var resourceUrl = configData.resourceUrl;
        var adData = new AssetDownloadData(lastUpdateTime, configData.id.ToString(), resourceUrl, configPath)
        {
            AssetType = AssetType.Anim
        };
        AssetDownloadManager.Instance.CheckAssetState(adData, state =>
        {
            callback?.CanInvoke()?.Invoke(state);
        });
    }


    #region 礼物方法
    /// <summary>
    /// 检查并且下载礼物
    /// </summary>
    public static void CheckAndDownGift(this long id, string extra, Action<string, string> callback = null, Action<ResLocalState> statusChangeCallback = null)
    {
        // Without a gift config both callbacks fire at once: the status as Remote and the path as
        // null, with extra passed back unchanged.
        GiftConfigData currentDat = GetGiftConfigData(id);
        if (currentDat == null)
        {
            statusChangeCallback?.CanInvoke()?.Invoke(ResLocalState.Remote);
            callback?.Invoke(null, extra);
            return;
        }
        var configPath = AvatarHelper.Gift;
        var lastUpdateTime = currentDat.lastUpdateTime;
        var resourceUrl = currentDat.sourceUrl;
        var adData = new AssetDownloadData(lastUpdateTime, id.ToString(), resourceUrl, configPath)
        {
            AssetType = AssetType.Gift
        };
        // Key shared by every request for this asset, so callbacks from overlapping requests
        // collect under one entry.
        var cacheKey = adData.GenLastChildFolderName();//缓存对应
        AssetDownloadManager.Instance.CheckAssetState(adData, state =>
       {
           // Local assets also go through DownGift so the path comes back through the same
           // completion handler as a fresh download; Remote is reported to the caller as Waiting
           // until the download reports its own state.
           if (state == ResLocalState.Local || state == ResLocalState.Remote)
           {
               statusChangeCallback?.CanInvoke()?.Invoke(state == ResLocalState.Local ? ResLocalState.Local : ResLocalState.Waiting);
               // Stored before DownGift starts, so the callback is already in place even if the
               // download completes right away.
               _callBackManager.AddCallback(cacheKey, extra, callback);
               AssetDownloadManager.Instance.DownGift(adData, (result) =>
               {
                   string path = null;
                   // Only a Finished download yields a path; any other outcome passes null to the
                   // callbacks stored under this key.
                   if (result.DownloadState == ResDownloadState.Finished)
                       path = result.FullName;
                   statusChangeCallback?.CanInvoke()?.Invoke(AvatarHelper.ExchangeStatus(result.DownloadState));
                   _callBackManager.InvokeCallback(cacheKey, path);
               });
           }
           else if (state == ResLocalState.Downloading)
           {
               // Another request is already fetching this asset, so only the callback is stored;
               // it runs when that request's completion handler calls InvokeCallback with the same
               // key. States other than Local, Remote and Downloading invoke neither callback.
               statusChangeCallback?.CanInvoke()?.Invoke(state);
               _callBackManager.AddCallback(cacheKey, extra, callback);
           }
       });
    }

    #endregion

    #region 动作方法
    /// <summary>
    /// 检查并下载动作资源
    /// </summary>
    public static void CheckAndDownAnim(long id, string extra, Action<string, string> callback = null, Action<ResLocalState> statusChangeCallback = null, ActionInfoVO aInfo = null,bool findLocalOnly = false)
    {
        // Without an ActionInfoVO the info is fetched from the chat model first, with
        // findLocalOnly handed to that fetch; the fetched value, possibly null, goes to the
        // ActionInfoVO overload without a progress callback.
        if (aInfo == null)
        {
            Singleton<ChatModel>.Instance.FetchAnimationInfo(id, (vo) =>
            {
                CheckAndDownAnim(vo,extra, callback, statusChangeCallback);
            },findLocalOnly);
        }
        else
        {
            CheckAndDownAnim(aInfo, extra, callback, statusChangeCallback);
        }
    }

    /// <summary>
    /// 检查并下载动作资源(指定动画信息)
    /// </summary>
    public static void CheckAndDownAnim(this ActionInfoVO configData, string extra, Action<string, string> callback = null, Action<ResLocalState> statusChangeCallback = null, Action<long,long> progressAction = null)
    {
        // Mirrors CheckAndDownGift step for step; the null, Local, Remote and Downloading cases
        // behave the same way.
        if (configData == null)
        {
            statusChangeCallback?.CanInvoke()?.Invoke(ResLocalState.Remote);
            callback?.Invoke(null, extra);
            return;
        }
        var configPath = AvatarHelper.Anim;
        var lastUpdateTime = configData.lastUpdateTime;
        var resourceUrl = configData.resourceUrl;
        var adData = new AssetDownloadData(lastUpdateTime, configData.id.ToString(), resourceUrl, configPath)
        {
            AssetType = AssetType.Anim
        };
        var cacheKey = adData.GenLastChildFolderName();//缓存对应
        AssetDownloadManager.Instance.CheckAssetState(adData, state =>
        {
            if (state == ResLocalState.Local || state == ResLocalState.Remote)
            {
                statusChangeCallback?.CanInvoke()?.Invoke(state == ResLocalState.Local ? ResLocalState.Local : ResLocalState.Waiting);
                _callBackManager.AddCallback(cacheKey, extra, callback);
                // progressAction only reaches a download started here; a request that joins an
                // in-flight download gets no progress updates.
                AssetDownloadManager.Instance.DownAnim(adData, (result) =>
                {
                    string path = null;
                    if (result.DownloadState == ResDownloadState.Finished)
                        path = result.FullName;
                    statusChangeCallback?.CanInvoke()?.Invoke(AvatarHelper.ExchangeStatus(result.DownloadState));
                    _callBackManager.InvokeCallback(cacheKey, path);

                }, progressAction);
            }
            else if (state == ResLocalState.Downloading)
            {
                statusChangeCallback?.CanInvoke()?.Invoke(state);
                _callBackManager.AddCallback(cacheKey, extra, callback);
            }
        });
    }

    /// <summary>
    /// Holds two kinds of entries: path callbacks keyed by asset folder name, and ActionUserData
    /// callbacks keyed by ActionUserData.Key.
    /// </summary>
    static CallBackManager _callBackManager = new CallBackManager();
    #endregion

    #region 礼物相应数据

    /// <summary>
    /// 获取礼物数据
    /// </summary>
    private static GiftConfigData GetGiftConfigData(long id)
    {
        // Linear scan of the gift list; the first entry with a matching id wins, and null means
        // the gift is unknown.
        foreach (var item in Singleton<ChatModel>.Instance.giftList)
        {
            if (item.id == id)
                return item;
        }
        return null;
    }
    #endregion

    #region 动作用户数据
    /// <summary>
    /// 检查动作资源及各用户形象的下载状态
    /// </summary>
    public static void CheckDownloadState(List<long> userIds, long actId, string extra, Action<ActionUserData, string> callback, ActionInfoVO configData = null, bool findLocalOnly = false)
    {
        // Collects the animation path and each user's figure data; its Key identifies this
        // request's callback in the shared manager.
        var actionUserData = new ActionUserData(userIds, actId);
        if (configData != null)
            actionUserData.ActionInfo = configData;
        // Stored before the animation request so the callback is in place whether the animation
        // resolves immediately or later.
        _callBackManager.AddCallback(actionUserData.Key, extra, callback);
        CheckAndDownAnim(actId, extra, (actPath, orgExtra) =>
        {
            // If the animation could not be obtained, the callback runs right away with the partly
            // filled ActionUserData and no user figures are requested.
            if (string.IsNullOrEmpty(actPath))
            {
                _callBackManager.InvokeCallback(actionUserData);
                return;
            }
            actionUserData.ActionPath = actPath;
            // One figure download per user id; each completion checks whether the whole set is
            // finished.
            foreach (var userId in userIds)
            {
                DonwloadUser(userId, extra, actionUserData);
            }
        }, null, configData, findLocalOnly);
    }

    /// <summary>
    /// 播放动作(先下载动作及用户形象)
    /// </summary>
    public static void Play(List<long> userIds, long actId, string extra, Action<ActionUserData, string> callback)
    {
        // A null or empty user list is answered at once with null data, and nothing is downloaded.
        if (userIds == null || userIds.Count == 0)
        {
            callback?.CanInvoke()?.Invoke(null, extra);
            return;
        }
        // Always resolves the animation info through the chat model, since no config is supplied
        // and findLocalOnly is false.
        CheckDownloadState(userIds, actId, extra, callback, null, false);
    }

    private static void CheckActionUserFinish(ActionUserData actionUserData)
    {
        // Finish decides when the set is complete; until then each figure result is only stored.
        if (actionUserData.Finish())
            _callBackManager.InvokeCallback(actionUserData);
    }

    private static void DonwloadUser(long userId, string extra, ActionUserData actionUserData)
    {
        Singleton<AvatarFigureService>.Instance.Down(userId, extra, false, (data, extraout) =>
        {
            // The figure result is stored for this user before the completion check runs.
            actionUserData.AddAvatarFigureData(userId, data);
            CheckActionUserFinish(actionUserData);
        });
    }
    #endregion

    #region 游戏资源
    /// <summary>
    /// 检查并下载游戏数据
    /// </summary>
    public static void CheckAndDownGameData(this LargeFileDownData assetDownloadData, string extra, Action<string, string> callback = null, Action<ResLocalState> statusChangeCallback = null, Action<long, long> progressAction = null)
    {
        // The callback receives the download path and this cache key; neither the caller's extra
        // string nor the download's returned extra is passed on.
        var cacheKey = assetDownloadData.GenLastChildName();
        assetDownloadData.StartDownload((path, returnExtra) =>
        {
            if (callback != null)
                FuncOrActionOrEventExtension.InvokeSafe(callback, path, cacheKey);
        }, progressAction);
    }

    /// <summary>
    /// 检查并下载游戏资源
    /// </summary>
    public static void CheckAndDownGameResource(GameId gid, GameResource resource, string extra, Action<string, string> callback = null, Action<ResLocalState> statusChangeCallback = null, Action<long, long> progressAction = null)
    {
        // Resolves the URL and size for this game and resource kind, then starts the download the
        // same way as CheckAndDownGameData.
        var downData = GetDownLoadData(gid, resource);
        var cacheKey = downData.GenLastChildName();
        downData.StartDownload((path, returnExtra) =>
        {
            if (callback != null)
                FuncOrActionOrEventExtension.InvokeSafe(callback, path, cacheKey);
        }, progressAction);
    }

    /// <summary>
    /// 获取游戏资源下载数据
    /// </summary>
    public static LargeFileDownData GetDownLoadData(GameId Gid, GameResource ResourceKey)
    {
        var gameData = Singleton<HomeHallModel>.Instance.GetGameDataById(Gid);
        string url = "";
        long size = 0L;
        // The file name defaults to the numeric game id, so game id 7 gives "7"; only the shared
        // UI resource overrides it.
        string name = ((int)Gid).ToString();
        switch (ResourceKey)
        {
            case GameResource.Base:
                url = gameData.gameResource.baseResourceUrl;
                size = gameData.gameResource.baseResourceUrlSize;
                break;
            case GameResource.Map:
                url = gameData.gameResource.mapUrl;
                size = gameData.gameResource.mapUrlSize;
                break;
            case GameResource.Config:
                // The Running game takes its config URLs from the current game config rather than
                // from the game data.
                if (Gid == GameId.Running)
                {
                    url = ModelHandle.GetInstance().GetCurrentGameConfig().mapConfigJsonUrl;
                    size = ModelHandle.GetInstance().GetCurrentGameConfig().mapConfigJsonUrlSize;
                }
                else
                {
                    url = gameData.gameResource.dataResourceUrl;
                    size = gameData.gameResource.dataResourceUrlSize;
                }
                break;
            case GameResource.ReadyBase:
                url = gameData.gamePrepareResource.baseResourceUrl;
                size = gameData.gamePrepareResource.baseResourceUrlSize;
                break;
            case GameResource.ReadyMap:
                url = gameData.gamePrepareResource.mapUrl;
                size = gameData.gamePrepareResource.mapUrlSize;
                break;
            case GameResource.ReadyConfig:
                if (Gid == GameId.Running)
                {
                    url = ModelHandle.GetInstance().GetCurrentGameConfig().preMapConfigJsonUrl;
                    size = ModelHandle.GetInstance().GetCurrentGameConfig().preMapConfigJsonUrlSize;
                }
                else
                {
                    url = gameData.gamePrepareResource.dataResourceUrl;
                    size = gameData.gamePrepareResource.dataResourceUrlSize;
                }
                break;
            // For games other than Running, AnimConfig leaves the URL empty and the size zero; any
            // resource kind not listed does the same.
            case GameResource.AnimConfig:
                if (Gid == GameId.Running)
                {
                    url = ModelHandle.GetInstance().GetCurrentGameConfig().animationConfigUrl;
                    size = ModelHandle.GetInstance().GetCurrentGameConfig().animationConfigSize;
                }
                break;
            case GameResource.GameUiPublic:
                // The common UI resource of every game maps to this one name.
                name = "commonui";
                url = gameData.gameResource.commonUIResourceUrl;
                size = gameData.gameResource.commonUIResourceUrlSize;
                break;
            case GameResource.GameUI:
                url = gameData.gameResource.uiResourceUrl;
                size = gameData.gameResource.uiResourceUrlSize;
                break;
        }
        return new LargeFileDownData(0L, name, url, FileType.Game, size, true, "");
    }
    #endregion
}
