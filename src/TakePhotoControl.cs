/*
 * Sends the photo-taking and room requests to the HTTP server and hands typed results back through
 * callbacks. Most methods put their parameters in a Hashtable, serialize it with JsonMapper, and
 * send it through NetMain to HTTP_SERVER_URL plus an endpoint path from NetCfg. The response
 * delegate treats code 0 as success, maps the JSON onto a result type and invokes the callback.
 * Failure handling differs per method: some stay silent, some pass null, -1 or false, and some
 * show a tip. The class keeps no state between requests.
 */
using System;
using LitJson;
using UnityEngine;
using System.Collections;
using BestHTTP;

public class TakePhotoControl : Singleton<TakePhotoControl>
{

    /// <summary>
    /// The request body is empty. The callback fires only when the code is 0 and the JSON is
    /// non-null; otherwise it is never invoked.
    /// </summary>
    public void FetchTakePhotoLabelList(Action<TakePhotoLabelList> callback)
    {
        MonoSingleton<NetMain>.Instance.Send("", AppConfig.HTTP_SERVER_URL + NetCfg.FETCH_TAKE_PHOTO_LABEL_LIST,
            delegate(JsonData json, int code)
            {
                if (code == 0 && json != null)
                {
                    TakePhotoLabelList result = JsonMapper.ToObject<TakePhotoLabelList>(json.ToJson());
                    if (callback != null)
                    {
                        callback(result);
                    }
                }
            });
    }

    public void FetchTakePhotoSceneList(string pageRecord, long labelId, long itsItemId, Action<TakePhotoSceneList> callback)
    {
        Hashtable hRequestParam = new Hashtable();
        hRequestParam.Add("pageRecord", pageRecord);
        hRequestParam.Add("labelId", labelId);
        // itsItemId is cast to int before serialization, so it goes out as a 32-bit value while
        // labelId stays a long.
        hRequestParam.Add("itsItemId", (int)itsItemId);
        MonoSingleton<NetMain>.Instance.Send(JsonMapper.ToJson(hRequestParam), AppConfig.HTTP_SERVER_URL + NetCfg.FETCH_TAKE_PHOTO_SCENE_LIST,
            delegate (JsonData json, int code)
        {
            if (code == 0 && json != null)
            {
                // On a nonzero code or null JSON this callback is skipped, as in the label list
                // request.
                TakePhotoSceneList result = JsonMapper.ToObject<TakePhotoSceneList>(json.ToJson());
                if (callback != null)
                {
                    callback(result);
                }
            }
        });
    }

    public void FetchMyRoomList(Action<MyRoomList> callback)
    {
        // Sends no parameters; the callback runs only on success with a non-null body.
        MonoSingleton<NetMain>.Instance.Send("", AppConfig.HTTP_SERVER_URL + NetCfg.FETCH_MY_ROOM_LIST,
            delegate (JsonData json, int code)
            {
                if (code == 0 && json != null)
                {
                    MyRoomList result = JsonMapper.ToObject<MyRoomList>(json.ToJson());
                    if (callback != null)
                    {
                        callback(result);
                    }
                }
            });
    }

    public void FetchTakePhotoSceneInfo(long id, Action<TakePhotoSceneInfo> callback)
    {
        Hashtable hRequestParam = new Hashtable();
        hRequestParam.Add("id", id);
        MonoSingleton<NetMain>.Instance.Send(JsonMapper.ToJson(hRequestParam), AppConfig.HTTP_SERVER_URL + NetCfg.FETCH_TAKE_PHOTO_SCENE_INFO,
            delegate (JsonData json, int code)
        {
            if (code == 0 && json != null)
            {
                // The raw response is logged before it is mapped onto TakePhotoSceneInfo.
                Debug.Log(json.ToJson());
                TakePhotoSceneInfo result = JsonMapper.ToObject<TakePhotoSceneInfo>(json.ToJson());
                if (callback != null)
                {
                    callback(result);
                }
            }
        });
    }

    /// <summary>
    /// The response maps to TakePhotoSceneInfo just like the scene info request. Unlike that
    /// method, it reports failure by passing null, so callers must handle a null result.
    /// </summary>
    public void FetchRoomInfo(long id, Action<TakePhotoSceneInfo> callback)
    {
        Hashtable hRequestParam = new Hashtable();
        hRequestParam.Add("roomId", id);
        MonoSingleton<NetMain>.Instance.Send(JsonMapper.ToJson(hRequestParam), AppConfig.HTTP_SERVER_URL + NetCfg.FETCH_ROOM_INFO,
            delegate (JsonData json, int code)
        {
            if (code == 0 && json != null)
            {
                TakePhotoSceneInfo result = JsonMapper.ToObject<TakePhotoSceneInfo>(json.ToJson());
                if (callback != null)
                {
                    callback(result);
                }
                return;
            }
            if (callback != null)
            {
                callback(null);
            }
        });
    }

    public void FetchRoomUserList(long id, Action<RoomUsers> callback)
    {
        Hashtable hRequestParam = new Hashtable();
        hRequestParam.Add("roomId", id);
        // Sends the HttpUtils default for materialAccuracyList along with the room id.
        hRequestParam.Add("materialAccuracyList", HttpUtils.DefaultModelRequestValue);
        MonoSingleton<NetMain>.Instance.Send(JsonMapper.ToJson(hRequestParam), AppConfig.HTTP_SERVER_URL + NetCfg.FETCH_ROOM_USER_LIST,
            delegate (JsonData json, int code)
        {
            if (code == 0 && json != null)
            {
                RoomUsers result = JsonMapper.ToObject<RoomUsers>(json.ToJson());
                if (callback != null)
                {
                    callback(result);
                }
            }
        });
    }

    /// <summary>
    /// Reports the new room id through the callback, or -1 when no id can be found.
    /// </summary>
    public void CreateRoom(long id, Action<long> callback)
    {
        Hashtable hRequestParam = new Hashtable();
        hRequestParam.Add("sceneId", id);


        MonoSingleton<NetMain>.Instance.Send(JsonMapper.ToJson(hRequestParam), AppConfig.HTTP_SERVER_URL + NetCfg.CREATE_ROOM,
            delegate (JsonData json, int code)
            {
                // On success the id is read from a top-level roomId field. Parsing goes through
                // the string form, so a non-numeric value makes Int64.Parse throw inside the
                // delegate.
                if (code == 0 && json != null)
                {
                    if (callback != null)
                    {
                        callback(Int64.Parse(json["roomId"].ToString()));
                    }
                    return;
                }
                // The nested lookup runs even when the code is nonzero. For example, a nonzero
                // code with {"data":{"roomId":42}} still yields callback(42) and no tip.
                if (json != null && json.IsObject && json.HasKey("data") && json["data"] != null
                    && json["data"].IsObject && json["data"].HasKey("roomId") && json["data"]["roomId"] != null)
                {              
                    Debug.Log(json.ToJson());
                    // On this path the id is read from the nested data object. If that key is
                    // absent this path is skipped and creation is reported as failed below.
                    Debug.Log(json["data"]["roomId"].ToString());
                    if (callback != null)
                    {
                        callback(long.Parse(json["data"]["roomId"].ToString()));
                    }
                    return;
                }
                // The caller gets -1 before the failure tip is shown.
                if (callback != null)
                {
                    callback(-1);
                }
                MessageBoxExtension.ShowTip("创建房间失败", 30, 1.5f); 
            });
    }

    public void JoinRoom(long id, Action callback)
    {
        Hashtable hRequestParam = new Hashtable();
        hRequestParam.Add("roomId", id);
        MonoSingleton<NetMain>.Instance.Send(JsonMapper.ToJson(hRequestParam), AppConfig.HTTP_SERVER_URL + NetCfg.JOIN_ROOM,
            delegate (JsonData json, int code)
            {
                // Success depends only on the code, and the JSON is not read. On failure the
                // callback is not called and only a tip appears.
                if (code == 0)
                {
                    if (callback != null)
                    {
                        callback();
                    }
                    return;
                }
                MessageBoxExtension.ShowTip("加入房间失败", 30, 1.5f);
            });
    }

    public void JoinVideo(long id, long userId, Action callback)
    {
        Hashtable hRequestParam = new Hashtable();
        hRequestParam.Add("sceneId", id);
        hRequestParam.Add("takePhotoUserId", userId);
        // Sends the scene id and the user to join, and follows the same rules as JoinRoom: the
        // callback runs only on code 0, otherwise a tip is shown.
        MonoSingleton<NetMain>.Instance.Send(JsonMapper.ToJson(hRequestParam), AppConfig.HTTP_SERVER_URL + NetCfg.JOIN_VIEDO,
            delegate (JsonData json, int code)
        {
            if (code == 0)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            MessageBoxExtension.ShowTip("加入合照失败", 30, 1.5f);
        });
    }

    public void ModifyRoomDescription(long roomId, string description, Action<bool> callback)
    {
        Hashtable hRequestParam = new Hashtable();
        hRequestParam.Add("description", description);
        hRequestParam.Add("roomId", roomId);
        MonoSingleton<NetMain>.Instance.Send(JsonMapper.ToJson(hRequestParam), AppConfig.HTTP_SERVER_URL + NetCfg.MODIFY_ROOM_DESCRIPTION,
            delegate (JsonData json, int code)
            {
                if (code == 0)
                {
                    if (callback != null)
                    {
                        callback(true);
                    }
                    return;
                }
                // Failure sends false to the callback first and then shows the tip.
                if (callback != null)
                {
                    callback(false);
                }
                MessageBoxExtension.ShowTip("修改失败", 30, 1.5f);
            });
    }

    public void SetRoomToShow(long roomId, Action callback)
    {
        Hashtable hRequestParam = new Hashtable();
        hRequestParam.Add("roomId", roomId);
        MonoSingleton<NetMain>.Instance.Send(JsonMapper.ToJson(hRequestParam), AppConfig.HTTP_SERVER_URL + NetCfg.SET_ROOM_TO_SHOW,
            delegate (JsonData json, int code)
            {
                if (code == 0)
                {
                    if (callback != null)
                    {
                        callback();
                    }
 
                    return;
                }
                // The callback runs whether or not the request succeeded, so the caller cannot
                // tell the two outcomes apart.
                if (callback != null)
                {
                    callback();
                }
            });
    }

    // 获取用户名片数据
    public void FetchUserInfo(FriendsItem itemEle, long uid, Action<FriendsItem, UserVO> callback)
    {
        // Passes the caller's list item back with the result, so the response can be matched to
        // the row that asked for it. On a nonzero code the callback gets the item with a null
        // user.
        MonoSingleton<NetMain>.Instance.Send(IMHttpMsgFactory.FetchUserInfoMsg( "", uid), AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FETCH_USERS_IMINFO,
            delegate(JsonData json, int code)
            {
                if (code == 0)
                {
                    UserVO model = JsonMapper.ToObject<UserVO>(json["imUserInfo"].ToJson());

                    // The user is stored in FriendModel under its imId before the callback runs,
                    // so the callback already sees the updated entry.
                    Singleton<FriendModel>.instance[model.imId] = model;

                    if (callback != null)
                    {
                        callback(itemEle, model);
                    }
                }
                else if (callback != null)
                {
                    callback(itemEle, null);
                }
            });
    }

    /// <summary>
    /// Works like the list-item overload, caching the user in FriendModel on success and passing
    /// null to the callback on a nonzero code.
    /// </summary>
    public void FetchUserInfo(long uid, Action<UserVO> callback)
    {
        MonoSingleton<NetMain>.Instance.Send(IMHttpMsgFactory.FetchUserInfoMsg(  "", uid), AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FETCH_USERS_IMINFO,
            delegate(JsonData json, int code)
            {
                if (code == 0)
                {
                    UserVO model = JsonMapper.ToObject<UserVO>(json["imUserInfo"].ToJson());

                    Singleton<FriendModel>.instance[model.imId] = model;

                    if (callback != null)
                    {
                        callback(model);
                    }
                }
                else if (callback != null)
                {
                    callback(null);
                }
            });
    }
}
