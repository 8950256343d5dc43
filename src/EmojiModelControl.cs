/*
 * Fetches the emoji list by HTTP POST and caches it in _emojiModelData. The request carries the
 * cached version, and a reply replaces the cache only when its list is non-empty; otherwise the
 * callback gets the earlier cache, which may be null.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public class EmojiModel
{
    /// <summary>
    /// 编号
    /// </summary>
    public int id;
    /// <summary>
    /// 路径
    /// </summary>
    public string url;
    public string name;
}

public class EmojiModelData
{
    public List<EmojiModel> list;
    public int version;
}

public class EmojiControl : Singleton<EmojiControl>
{
    #region old
    public EmojiModelData _emojiModelData;


    public void FetchGiftListData(Action<EmojiModelData> callback = null)
    {
        string postData = EmojiMsgFactory.EmojiList(this._emojiModelData);
        MonoSingleton<NetMain>.Instance.Send(postData, AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FETCH_EMOJI_LIST_URI, (JsonData json, int code) =>
        {
            // The callback runs only when code is 0 and json is non-null; failed requests never
            // invoke it.
            if (code == 0 && json != null)
            {
                EmojiModelData emojiModelData = JsonMapper.ToObject<EmojiModelData>(json.ToJson());
                if (emojiModelData.list != null && emojiModelData.list.Count > 0)
                {
                    this._emojiModelData = emojiModelData;
                }
                if (callback != null)
                {
                    callback(this._emojiModelData);
                }
            }
        }, BestHTTP.HTTPMethods.Post, true, 20);
    }
    #endregion
}

public class EmojiMsgFactory
{
    public static string EmojiList(EmojiModelData EmojiModelData)
    {
        // A null model sends version 0, so a cached version of 3 produces {"version":3}.
        return "{\"version\":" + ((EmojiModelData == null) ? 0 : EmojiModelData.version) + "}";
    }
}
