/*
 * Wraps message conversion in callback form. Pack passes ToJson output to a callback. Unpack reads
 * the same envelope as BaseMsg.Parse, but from a string, and logs errors instead of throwing.
 */
using System;
using UnityEngine;
using LitJson;

public class PackageMsg
{
	/// <summary>
	/// 打包消息
	/// </summary>
    public void Pack(BaseMsg source, Action<string> onPacked)
    {
        // A null message or callback returns silently, so the callback is never invoked.
        if (source == null || onPacked == null)
        {
            return;
        }

        onPacked(source.ToJson());
    }

	/// <summary>
	/// 解析消息
	/// </summary>
    public void Unpack(string source, Action<BaseMsg> onUnpacked)
    {
        // Any failure is caught and logged, including one thrown inside onUnpacked, so bad input
        // never reaches the callback.
        try
        {
			string _mType;
			string _jsonData;
            int _gameId;
            long _roomId;
			JsonData _extend;

			JsonData a = JsonMapper.ToObject(source);
			_mType = a["type"].ToString();
			var _da = a["data"];
			_jsonData = _da == null ? "{}" : JsonMapper.ToJson(_da);
			_extend = a["extend"];
            _gameId = int.Parse(_extend["gId"].ToString());
            _roomId = long.Parse(_extend["roomId"].ToString());
            BaseMsg _recvBase = new BaseMsg(_mType, _gameId, _roomId, _jsonData);
            onUnpacked(_recvBase);
        }
        catch(Exception e)
        {
            Debug.LogError("数据格式异常： " + e.ToString());
        }        
    }
}
