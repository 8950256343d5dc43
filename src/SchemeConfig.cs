/*
 * Turns a link string into the name of a UI panel plus its data object, delivered through a
 * callback. GetUiDataByScheme first percent-decodes the link and validates it as an absolute URI
 * with one of three accepted schemes. It then sends web links to a web-view panel and routes
 * custom-scheme links by path: the path-to-panel table supplies the panel name, and a chain of
 * path comparisons builds the matching data object from the query parameters. Some routes also
 * report a click statistic or write the game selection into the shared BaseModel singleton before
 * the callback runs. The static Is* helpers reuse the same validation to test whether a link
 * targets one specific path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
///  scheme解析预制体，需要修改scheme类型，请先查看SchemeConfig
/// </summary>
public class SchemeConfig
{

    //优优匣子定义的scheme
    private static readonly string YOYO_SCHEME = "zenraro";
    /// <summary>
    /// Accepted scheme names are compared against Uri.Scheme, which the Uri class reports in lower
    /// case, so these constants must stay lower case.
    /// </summary>
    private static readonly string HTTP_SCHEME = "http";
    private static readonly string HTTPS_SCHEME = "https";

    //待跳转资源path
    private static readonly string HOME_PATH = "/home";
    /// <summary>
    /// Path constants serve both as keys into the panel table and as the values compared against
    /// the parsed URI path, so a route needs an entry in both places.
    /// </summary>
    private static readonly string GAME_PATH = "/game";
    private static readonly string MESSAGE_LIST_PATH = "/im/messageList";
    private static readonly string FRIENDS_LIST_PATH = "/im/friendsList";
    private static readonly string FRIENDS_RECOMMEND_PATH = "/im/friends/recommend";
    private static readonly string FRIENDS_PHONE_PATH = "/im/friends/phone";
    private static readonly string FRIENDS_CHAT_PATH = "/im/friends/chat";
    private static readonly string FRIENDS_ADD_FRIEND_PATH = "/im/friends/addFriend";
    private static readonly string IMPORTANT_NOTICE_PATH = "/im/importantNotice";

    private static readonly string AVATAR_PINCH_FACE_PATH = "/avatar/info/pinchFace";
    private static readonly string AVATAR_RELOADING_PATH = "/avatar/info/reloading";

    private static readonly string AVATAR_TAKE_SCENE_PATH = "/avatar/takeSceneList";
    private static readonly string AVATAR_TAKE_PHOTO_SCENE_PATH = "/avatar/takePhotoScene";
    private static readonly string AVATAR_TAKE_PHOTO_ROOM_PATH = "/avatar/takePhotoRoom";
    private static readonly string INFO_PATH = "/avatar/info";

    private static readonly string HOME_GAME_LIST_PATH = "/home/gamelist";

    private static readonly string FRIENDS_MEW_FRIEND_PATH = "/im/friends/newFriend";
    private static readonly string TASK_DAILY_TASK_PATH = "/task/dailyTask";

    //itsItem和itsCategory的关键key
    private static readonly string ITS_ITEM_ID = "itsItemId";
    /// <summary>
    /// Query keys read for every custom-scheme link; either may be absent, and then its id stays 0.
    /// </summary>
    private static readonly string ITS_CATEGORY_ID = "itsCategoryId";

    /// <summary>
    /// scheme与预制体名字对应字典
    /// </summary>
    private readonly Dictionary<string, string> _dictionary = new Dictionary<string, string>
    {
        //优优匣子scheme定义的大厅，个人聊天界面，消息列表
        {HOME_PATH, "UI_IMFrameworkPanel"},
        {GAME_PATH, "UI_CommonReadyPanel"},
        {MESSAGE_LIST_PATH, "UI_IMFrameworkPanel"},
        {FRIENDS_LIST_PATH, "UI_IMFrameworkPanel"},
        {FRIENDS_RECOMMEND_PATH, "UI_RecommendFriendsPanel"},
        {FRIENDS_PHONE_PATH, "UI_PhoneBookPanel"},
        {FRIENDS_CHAT_PATH, "UI_IMChatPanel"},

        {AVATAR_PINCH_FACE_PATH, "UI_AvatarEditFacePanel"},
        {AVATAR_RELOADING_PATH, "UI_AvatarEditBodyPanel"},

        {AVATAR_TAKE_SCENE_PATH, "UI_TakePhotoSceneListPanel"},
        {AVATAR_TAKE_PHOTO_SCENE_PATH, "UI_TakePhotoScenePanel"},
        {AVATAR_TAKE_PHOTO_ROOM_PATH, "UI_TakePhotoRoomPanel"},

        {INFO_PATH, "UI_AvatarInfoPanel"},
        {FRIENDS_ADD_FRIEND_PATH, "UI_AddFriendPanel"},
        {HOME_GAME_LIST_PATH, "UI_HomeCategoryListPanel"},
        {FRIENDS_MEW_FRIEND_PATH, "UI_NewFriendPanel"},
        {TASK_DAILY_TASK_PATH, "UI_CommonDailyTaskPanel"},
        {IMPORTANT_NOTICE_PATH,"UI_ImportantNoticePanel"}
    };

    /// <summary>
    /// Resolves a link to a panel name and a data object and hands both to callback; nothing is
    /// returned. The callback is never invoked for a link that fails validation. For a web link it
    /// runs once, immediately. For the add-friend route it may run later, after a user fetch, or
    /// not at all if that fetch fails. Routes read required parameters with Parse or the indexer,
    /// so a missing or non-numeric required parameter throws instead of reaching the callback.
    /// </summary>
    public void GetUiDataByScheme(string schemeStr, Action<string, IUIData> callback)
    {
        //需要先进行此行转义，防止itsitems地址中有/，导致链接解析chapter的时候出现问题。
        schemeStr = UnityWebRequest.UnEscapeURL(schemeStr);

        ///1 。验证并获取Uri对象
        if (!IsValidScheme(schemeStr, out Uri schemeUri))
        {
            // An invalid link is only logged; the caller receives no callback and no error.
            Debug.Log("<color=red>scheme格式不对 : " + schemeStr + "</color>");
            return;
        }

        // panelName starts empty and is filled by the table lookup below; a few routes overwrite
        // it afterwards.
        string panelName = "";
        IUIData uiData = null;
        //2.拿到所有参数
        Dictionary<string, string> dic = Util.GetSchemeParams(schemeStr);

        // AbsolutePath keys the panel table, while LocalPath, the unescaped form, selects the
        // branch; for the listed paths both hold the same text.
        string absPath = schemeUri.AbsolutePath;
        string scheme = schemeUri.Scheme;
        string localPath = schemeUri.LocalPath;

        //3.webview是去往网页
        if (scheme.Equals(HTTP_SCHEME) || scheme.Equals(HTTPS_SCHEME))
        {
            // A web link keeps the whole decoded string, query included, as the data for the
            // web-view panel.
            panelName = "UI_WebViewPanel";
            UI_WebViewPanelData _webUiData = new UI_WebViewPanelData(schemeStr);
            uiData = _webUiData;
            callback?.Invoke(panelName, uiData);
            return;
        }

        //4.优优匣子
        if (scheme.Equals(YOYO_SCHEME))
        {
            // Both ids are parsed leniently through ParseLong, so a value like "x12" becomes 0
            // rather than throwing.
            long itsCategoryId = 0;//分类id
            long itsItemId = 0; //itemid
            if (dic.ContainsKey(ITS_CATEGORY_ID))
            {
                itsCategoryId = dic[ITS_CATEGORY_ID].ParseLong();
            }

            if (dic.ContainsKey(ITS_ITEM_ID))
            {
                itsItemId = dic[ITS_ITEM_ID].ParseLong();
            }

            // A custom-scheme path missing from the table skips every branch and falls to the
            // default at the end; for example, a link with path /shop opens UI_IMFrameworkPanel on
            // its Hall page.
            if (_dictionary.TryGetValue(absPath, out panelName))
            {
                //进去消息列表
                if (localPath.Equals(MESSAGE_LIST_PATH))
                {
                    // The message list, friend list and home paths all share UI_IMFrameworkPanel
                    // and differ only in the page it opens on.
                    uiData = new UI_IMFrameworkPanelData()
                        { defaultPage = UI_IMFrameworkPanelData.IM_FW_Page.Chat };
                    callback?.Invoke(panelName, uiData);
                    return;
                }

                //进去好友列表
                if (localPath.Equals(FRIENDS_LIST_PATH))
                {
                    uiData = new UI_IMFrameworkPanelData()
                        { defaultPage = UI_IMFrameworkPanelData.IM_FW_Page.FriendList };
                    callback?.Invoke(panelName, uiData);
                    return;
                }

                //进去个人大厅
                if (localPath.Equals(HOME_PATH))
                {
                    uiData = new UI_IMFrameworkPanelData()
                        { defaultPage = UI_IMFrameworkPanelData.IM_FW_Page.Hall };
                    callback?.Invoke(panelName, uiData);
                    return;
                }

                //进去聊天界面
                else if (localPath.Equals(FRIENDS_CHAT_PATH))
                {

                    // friendId is required here: the indexer throws KeyNotFoundException when the
                    // link lacks it.
                    string tmpImid = dic["friendId"];
                    UI_IMChatPanelData _uidata = new UI_IMChatPanelData();
                    _uidata.imid = tmpImid;
                    uiData = _uidata;
                    callback?.Invoke(panelName, uiData);
                    return;
                }

                else if (localPath.Equals(FRIENDS_ADD_FRIEND_PATH))
                {
                    // No return follows this branch, but no later branch can also match, so
                    // control ends after it.
                    string imId = dic["friendId"];
                    UI_AddFriendPanelData uiDataLocal = new UI_AddFriendPanelData();
                    uiData = uiDataLocal;
                    // A cached user record is used directly; otherwise the callback waits for
                    // FetchUserInfo and then re-reads the cache on success.
                    UserVO uVo = Singleton<FriendModel>.Instance.GetUserDataByImid(imId);
                    if (uVo == null)
                    {
                        // uiDataLocal and uiData are the same object, so setting userVo inside the
                        // lambda updates what the callback receives.
                        Singleton<FriendModel>.Instance.FetchUserInfo(imId, success =>
                        {
                            if (success)
                            {
                                uVo = Singleton<FriendModel>.Instance.GetUserDataByImid(imId);
                                uiDataLocal.userVo = uVo;
                                callback?.Invoke(panelName, uiData);
                            }
                            else
                            {
                                // On a failed fetch the callback is never invoked, so the panel
                                // does not open.
                                Debug.LogFormat("load user info failed!");
                            }
                        });
                    }
                    else
                    {
                        uiDataLocal.userVo = uVo;
                        callback?.Invoke(panelName, uiData);
                    }
                }
                //捏脸
                else if (localPath.Equals(AVATAR_PINCH_FACE_PATH))
                {
                    // Face editing starts from the current figure in BaseModel, with fromSchema
                    // and reDownload set and the category and item ids passed through.
                    UI_AvatarEditFacePanelData _data = new UI_AvatarEditFacePanelData();
                    _data.fromSchema = true;
                    _data.reDownload = true;
                    _data.userFigureVo = Singleton<BaseModel>.Instance.figure;
                    _data.itsCategoryId = itsCategoryId;
                    _data.itsItemId = itsItemId;
                    bool hideMakeupTab = false;
                    // makeupFlag is true for any nonzero integer: "1" or "-2" give true, while
                    // "0", non-numeric text or a missing key leave it false, because a failed
                    // TryParse leaves tmp at 0.
                    if (dic.ContainsKey("makeupFlag"))
                    {
                        int tmp;
                        int.TryParse(dic["makeupFlag"], out tmp);
                        hideMakeupTab = tmp != 0;
                    }

                    _data.makeupFlag = hideMakeupTab;
                    uiData = _data;
                    callback?.Invoke(panelName, uiData);
                    return;
                }
                //捏脸换装
                else if (localPath.Equals(AVATAR_RELOADING_PATH))
                {
                    // Body editing mirrors the face route, using the shared figure and passing the
                    // category and item ids through unchanged.
                    UI_AvatarEditBodyPanelData _data = new UI_AvatarEditBodyPanelData();
                    _data.figureVo = Singleton<BaseModel>.Instance.figure;
                    _data.fromSchema = true;
                    _data.reWear = true;
                    _data.itsCategoryId = itsCategoryId;
                    _data.itsItemId = itsItemId;
                    uiData = _data;
                    callback?.Invoke(panelName, uiData);
                    return;
                }
                //拍摄场景列表
                else if (localPath.Equals(AVATAR_TAKE_SCENE_PATH))
                {
                    // A click statistic is reported before the callback, with the item id as its
                    // value; a link with no itsItemId reports "0".
                    MonoSingleton<StatisticsManager>.Instance.Report(
                        new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_CLICK,
                            "photoList", "", itsItemId.ToString(), "",
                            typeof(UI_HomeCategoryItemElement).ToString()));
                    UI_TakePhotoSceneListPanelData _data = new UI_TakePhotoSceneListPanelData();
                    _data.fromSchema = true;
                    _data.itsCategoryId = itsCategoryId;
                    _data.itsItemId = itsItemId; //这个可能导致拍摄场景的界面build回闪
                    _data.from = typeof(UI_HomeCategoryItemElement).ToString();//标注某些场景走的方式
                    uiData = _data;
                    callback?.Invoke(panelName, uiData);
                    return;
                }
                //拍摄场景
                else if (localPath.Equals(AVATAR_TAKE_PHOTO_SCENE_PATH))
                {
                    // sceneId and userId are required and parsed strictly; photoTogetherUserId
                    // becomes -1 when absent but still throws if it is present and non-numeric.
                    long sceneId = long.Parse(dic["sceneId"]);
                    int userId = int.Parse(dic["userId"]);
                    long photoTogetherUserId = dic.ContainsKey("photoTogetherUserId") ? long.Parse(dic["photoTogetherUserId"]) : -1;
                    string description = string.Empty;
                    TakePhotoType type = TakePhotoType.Single;//默认为单人
                    if (dic.ContainsKey("description"))
                    {
                        description = dic["description"];
                    }
                    string iconUrl = string.Empty;
                    if (dic.ContainsKey("iconUrl"))
                    {
                        iconUrl = dic["iconUrl"];
                    }
                    string bgUrl = string.Empty;
                    if (dic.ContainsKey("bgImgUrl"))
                    {
                        bgUrl = dic["bgImgUrl"];
                    }

                    if (dic.ContainsKey("type"))
                    {
                        // type is cast straight from the integer, so a number with no named
                        // TakePhotoType member still passes through.
                        type = (TakePhotoType)int.Parse(dic["type"]);
                    }

                    // This report uses this class's own type name as its source, unlike the
                    // scene-list route, which uses UI_HomeCategoryItemElement.
                    MonoSingleton<StatisticsManager>.Instance.Report(
                        new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_CLICK,
                            StatisticsConstant.STATISTICS_TYPE_TAKEPHOTO,
                            "material", sceneId.ToString(),
                            StatisticsConstant.STATISTICS_FROM_HALL_CLICK, this.GetType().ToString()));
                    UI_TakePhotoScenePanelData _data = new UI_TakePhotoScenePanelData();
                    _data.id = sceneId;
                    _data.userId = userId;
                    _data.description = description;
                    _data.bgImgUrl = bgUrl;
                    _data.type = type;
                    _data.from = StatisticsConstant.STATISTICS_FROM_HALL_CLICK;
                    _data.photoTogetherUserId = photoTogetherUserId;
                    uiData = _data;
                    callback?.Invoke(panelName, uiData);
                    return;
                }
                //拍摄房间
                else if (localPath.Equals(AVATAR_TAKE_PHOTO_ROOM_PATH))
                {
                    // The room route requires sceneId, roomId, userId and iconUrl; if any one is
                    // missing, the route throws before the statistic is reported.
                    long sceneId = long.Parse(dic["sceneId"]);
                    long roomId = long.Parse(dic["roomId"]);
                    int userId = int.Parse(dic["userId"]);
                    string iconUrl = dic["iconUrl"];
                    string bgUrl = string.Empty;
                    if (dic.ContainsKey("bgImgUrl"))
                    {
                        bgUrl = dic["bgImgUrl"];
                    }

                    MonoSingleton<StatisticsManager>.Instance.Report(
                        new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_CLICK,
                            StatisticsConstant.STATISTICS_TYPE_TAKEPHOTO,
                            "material", sceneId.ToString(),
                            StatisticsConstant.STATISTICS_FROM_HALL_CLICK,
                            this.GetType().ToString()));
                    UI_TakePhotoRoomPanelData _data = new UI_TakePhotoRoomPanelData();
                    _data.id = sceneId;
                    _data.roomId = roomId;
                    _data.userId = userId;
                    _data.bgImgUrl = bgUrl;
                    _data.from = StatisticsConstant.STATISTICS_FROM_HALL_CLICK;
                    // The state is chosen from roomId and userId. A roomId of 0 or less gives
                    // Create. A roomId of 5 with userId equal to BaseModel.Self.id gives Invite. A
                    // roomId of 5 with any other userId gives Join.
                    if (roomId > 0)
                    {
                        if (userId == Singleton<BaseModel>.Instance.Self.id)
                        {
                            _data.state = RoomState.Invite;
                        }
                        else
                        {
                            _data.state = RoomState.Join;
                        }
                    }
                    else
                    {
                        _data.state = RoomState.Create;
                    }

                    uiData = _data;
                    callback?.Invoke(panelName, uiData);
                    return;
                }
                //用户名片
                else if (localPath.Equals(INFO_PATH))
                {
                    if (dic.IsNull() || !dic.ContainsKey("id"))
                    {
                        panelName = "UI_IMFrameworkPanel";
                        return;
                    }
                    // Once the key exists, a non-numeric id throws from long.Parse; showTip
                    // defaults to 0 when absent.
                    long id = long.Parse(dic["id"]);
                    int showTip = 0;
                    if (dic.ContainsKey("showTip"))
                    {
                        showTip = dic["showTip"].ToInt();
                    }
                    UI_AvatarInfoPanelData _data = new UI_AvatarInfoPanelData()
                        { userId = id, forceUpdate = true, showTip = showTip}; //强制更新

                    uiData = _data;
                    callback?.Invoke(panelName, uiData);
                    return;
                }
                //游戏界面
                else if (localPath.Equals(GAME_PATH))
                {
                    // gId is required and is cast to GameId without a range check.
                    GameId gameId = (GameId)int.Parse(dic["gId"]);//游戏类型Id
                    if (dic.ContainsKey("roomId"))//游戏对局id
                    {
                        // roomId, groupId and gameType are written only when present, so an absent
                        // key leaves whatever value BaseModel already held from earlier.
                        Singleton<BaseModel>.Instance.roomId = long.Parse(dic["roomId"]);
                    }
                    if (dic.ContainsKey("groupId"))//群聊邀请传递groupId
                    {
                        Singleton<BaseModel>.Instance.groupId = long.Parse(dic["groupId"]);
                    }
                    if (dic.ContainsKey("gameType"))//游戏类型 0标准 1快速
                    {
                        Singleton<BaseModel>.Instance.gameType = int.Parse(dic["gameType"]);
                    }
                    Singleton<BaseModel>.Instance.gameId = (int)gameId;
                    // The panel name from the table is replaced here according to the value: gId 9
                    // selects UI_CommonReadyLandscapePanel, while gId 3 keeps UI_CommonReadyPanel.
                    if (Singleton<BaseModel>.Instance.gameId >= 8)
                    {
                        panelName = "UI_CommonReadyLandscapePanel";
                    }
                    else
                    {
                        panelName = "UI_CommonReadyPanel";
                    }
                    UI_CommonReadyPanelData _uidata = new UI_CommonReadyPanelData();
                    // CurGameType is read back from BaseModel, which was just set from gId, so
                    // both carry the same value.
                    _uidata.CurGameType = (GameId)Singleton<BaseModel>.Instance.gameId;
                    _uidata.isEnterFromScheme = true;
                    uiData = _uidata;
                    callback?.Invoke(panelName, uiData);
                    return;
                }
                //游戏列表界面
                else if (localPath.Equals(HOME_GAME_LIST_PATH))
                {
                    // Only itsItemId is forwarded to the game list; itsCategoryId is parsed but
                    // not passed.
                    UI_HomeCategoryListPanelData data = new UI_HomeCategoryListPanelData();
                    data.itsItemId = itsItemId;
                    uiData = data;
                    callback?.Invoke(panelName, uiData);
                    return;
                }
                //新朋友
                else if (localPath.Equals(FRIENDS_MEW_FRIEND_PATH))
                {
                    // The remaining routes open their panel with a fresh, empty data object and
                    // read no parameters.
                    uiData = new UI_NewFriendPanelData();
                    callback?.Invoke(panelName, uiData);
                    return;
                }
                //推荐好友
                else if (localPath.Equals(FRIENDS_RECOMMEND_PATH))
                {
                    uiData = new UI_RecommendFriendsPanelData();
                    callback?.Invoke(panelName, uiData);
                    return;
                }
                //好友通讯录
                else if (localPath.Equals(FRIENDS_PHONE_PATH))
                {
                    uiData = new UI_PhoneBookPanelData();
                    callback?.Invoke(panelName, uiData);
                    return;
                }
                //每日任务
                else if (localPath.Equals(TASK_DAILY_TASK_PATH))
                {
                    uiData = new UI_CommonDailyTaskPanelData();
                    callback?.Invoke(panelName, uiData);
                    return;
                }
                //公告
                else if (localPath.Equals(IMPORTANT_NOTICE_PATH))
                {
                    uiData = new UI_ImportantNoticePanelData();
                    callback?.Invoke(panelName, uiData);
                    return;
                }
            }
            else
            {
                //默认
                panelName = "UI_IMFrameworkPanel";
                // The fallback for custom-scheme paths not in the table is the framework panel on
                // its Hall page, the same result as /home.
                uiData = new UI_IMFrameworkPanelData()
                    { defaultPage = UI_IMFrameworkPanelData.IM_FW_Page.Hall };
                callback?.Invoke(panelName, uiData);
            }
        }
    }

    //Unity 2017版本的string转Uri对象的方法，可能与我们设定的scheme协议存在冲突，Unity 2020版本已修复
    private static bool IsValidScheme(string scheme, out Uri uri)
    {
        // TryCreate with UriKind.Absolute rejects relative or malformed strings without throwing;
        // the scheme check then limits results to the three accepted names.
        bool isValid = Uri.TryCreate(scheme, UriKind.Absolute, out Uri uriResult)
            && (uriResult.Scheme == HTTP_SCHEME || uriResult.Scheme == HTTPS_SCHEME || uriResult.Scheme == YOYO_SCHEME);
        // uri is null whenever false is returned, so callers must check the result before using
        // it.
        uri = isValid ? uriResult : null;
        return isValid;
    }

    /// <summary>
    /// 是否是合法的用户Scheme
    /// </summary>
    /// <returns></returns>
    public static bool IsAvatarInfoScheme(string scheme)
    {
        // Validity is checked first, so the path test never runs on a null uri; these helpers test
        // the LocalPath of the raw string and, unlike GetUiDataByScheme, do not unescape it first.
        return IsValidScheme(scheme, out Uri uri) ?
            uri.LocalPath.Equals(INFO_PATH) : false;
    }
    /// <summary>
    /// 是否是合法游戏Scheme
    /// </summary>
    /// <param name="scheme"></param>
    /// <returns></returns>
    public static bool IsGameScheme(string scheme)
    {
        return IsValidScheme(scheme, out Uri uri) ?
            uri.LocalPath.Equals(GAME_PATH) : false;
    }
    /// <summary>
    /// 是否是合法拍摄场景Scheme
    /// </summary>
    /// <param name="scheme"></param>
    /// <returns></returns>
    public static bool IsTakePhotoScene(string scheme)
    {
        // Like IsGameScheme, this is an exact path comparison: /avatar/takePhotoScene matches,
        // while /avatar/takeSceneList does not.
        return IsValidScheme(scheme, out Uri uri) ?
            uri.LocalPath.Equals(AVATAR_TAKE_PHOTO_SCENE_PATH) : false;
    }

    /// <summary>
    /// 是否是合法拍摄同屏Scheme
    /// </summary>
    /// <param name="scheme"></param>
    /// <returns></returns>
    public static bool IsTakePhotoRoom(string scheme)
    {
        // True only for the exact room path with an accepted scheme; a query string does not
        // affect LocalPath, so it does not change the result.
        return IsValidScheme(scheme, out Uri uri) ?
            uri.LocalPath.Equals(AVATAR_TAKE_PHOTO_ROOM_PATH) : false;
    }
}
