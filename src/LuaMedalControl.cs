/*
 * Fetches a user's medal wall by building a JSON body with the target user id and posting it
 * through NetMain. The reply is mapped into MedalWallData, which holds the medal entries and the
 * obtained and total counts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class MedalWallData
{
    public List<MedalList> list;
    public int obtainCount;
    public int sumCount;
}

public class MedalList
{
    public UserSegmentServerVO gameSegment;
    public string imgUrl;
    public bool obtain;
    public int medalId;
    public string medalName;
}

public class MedalControl : Singleton<MedalControl>
{
    public string MsgGetMedalWallData(long userId)
    {
        var map = new Hashtable
        {
            {"targetUserId", userId}
        };
        string str = LitJson.JsonMapper.ToJson(map);
        return str;
    }

    public void FetchMedalListData(long userId, Action<MedalWallData> callback)
    {
        // The callback runs only when code is 0 and the payload is non-null; on any other result
        // it is not called. The reply is turned back into JSON text and mapped again into
        // MedalWallData.
        var jsonCall = new Action<JsonData, int>((JsonData json, int code) =>
        {
            if (code == 0 && json != null)
            {
                MedalWallData data = LitJson.JsonMapper.ToObject<MedalWallData>(json.ToJson());
                callback?.Invoke(data);
            }
        });

        NetMain.Instance.Send(MsgGetMedalWallData(userId), AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FETCH_MEDAL_LIST, jsonCall, BestHTTP.HTTPMethods.Post, true, 20);
    }
}
