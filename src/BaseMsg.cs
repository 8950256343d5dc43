/*
 * Models one socket message (type, game id, room id, user id and a JSON body) and converts it to
 * and from wire JSON. There are two flavours. The older one uses a string mType and the
 * {"type","data","extend"} envelope written by ToJson and read by Parse. The newer one uses a
 * NewTcpMsgType plus a separate header JSON that the constructors parse, reached through NewParse.
 * Constructors that take a type read norrovelUserId from the shared BaseModel singleton. The
 * generic subclass keeps a typed payload and serializes it each time jsonData is read.
 */
using System;
using Newtonsoft.Json;
using LitJson;
using UnityEngine;

public class BaseMsg
{    
    /// <summary>
    /// Set only by the string-typed constructors and Parse; the NewTcpMsgType constructors leave it
    /// null, which concatenation in ToJson turns into "type":"".
    /// </summary>
    string _mType;
    NewTcpMsgType _newType;
    string _header;
    /// <summary>
    /// Filled only from the header's "sendTimeMS" key in the three-argument header constructor;
    /// every other path leaves it 0.
    /// </summary>
    public long sendTimeMS;
    int _gameId;
    long _roomId;      
    string _norrovelUserId;
    string _jsonData;
    public string mType { get => _mType; set => _mType = value; }
    public NewTcpMsgType newType { get => _newType; set => _newType = value; }
    public string header { get => _header; set => _header = value; }
    public int gameId { get => _gameId; set => _gameId = value; }
    public long roomId { get => _roomId; set => _roomId = value; }
	public string norrovelUserId { get => _norrovelUserId; set => _norrovelUserId = value; }  
    /// <summary>
    /// Only constructors can set the stored value; BaseMsg&lt;T&gt; overrides the getter, so in
    /// that subclass the stored value is never read.
    /// </summary>
    public virtual string jsonData { get => _jsonData; private set => _jsonData = value; }

    public BaseMsg() { }

    public BaseMsg(string _data)
    {
        this.jsonData = _data;
    }

    /// <summary>
    /// norrovelUserId comes from BaseModel at construction, so a message built by Parse carries the
    /// local user's id, not one taken from the wire.
    /// </summary>
    public BaseMsg(string _mType, int _gameId, long _roomId, string _data)
    {
        this.jsonData = _data;
        this.mType = _mType;
        this.gameId = _gameId;
        this.roomId = _roomId;
        this.norrovelUserId = Singleton<BaseModel>.Instance.norrovelUserId;
    }

     /// <summary>
     /// header must be JSON text, since JsonMapper.ToObject throws on anything else. A "roomId" key
     /// also overwrites the shared BaseModel.roomId, so building this message changes global state.
     /// For example, header {"roomId":42} sets both values to 42.
     /// </summary>
     public BaseMsg(NewTcpMsgType _mType, int _gameId, string header, string _data)
    {
        this.jsonData = _data;
        this.newType = _mType;
        this.gameId = _gameId;
        this.header = header;
        JsonData jd = JsonMapper.ToObject(header);
        if (jd.HasKey("roomId"))
        {
           this.roomId = Int64.Parse(jd[("roomId")].ToString());
           Singleton<BaseModel>.Instance.roomId = this.roomId;
        }      
        this.norrovelUserId = Singleton<BaseModel>.Instance.norrovelUserId;
    }

    /// <summary>
    /// Unlike the four-argument form, this one leaves BaseModel.roomId alone and also reads
    /// sendTimeMS and gid; any missing key leaves its field at 0.
    /// </summary>
    public BaseMsg(NewTcpMsgType _mType, string header, string _data)
    {
        this.jsonData = _data;
        this.newType = _mType;
        this.header = header;
        JsonData jd = JsonMapper.ToObject(header);

        if (jd.HasKey("sendTimeMS"))
        {
           this.sendTimeMS =Int64.Parse(jd[("sendTimeMS")].ToString());
        } 
        if (jd.HasKey("roomId"))
        {
           this.roomId = Int64.Parse(jd[("roomId")].ToString());
        }
        if (jd.HasKey("gid"))
        {
           // The header key here is "gid", while ToJson writes "gId".
           this.gameId = int.Parse(jd[("gid")].ToString());
        }
        this.norrovelUserId = Singleton<BaseModel>.Instance.norrovelUserId;
    }


    #region 消息序列化

    /// <summary>
    /// 序列化为JosnStr格式{"type":"","data":{},"extend":{}}
    /// </summary>
    public virtual string ToJson()
    {
        // Built by concatenation, so jsonData must already be valid JSON and mType and
        // norrovelUserId must contain no quotes. Example with mType "a", data {}, gId 3, roomId 7
        // and user "u": {"type":"a","data":{},"extend":{"gId":3,"roomId":7,"jcnuserid":"u"}}.
        return "{\"type\":\"" + mType + "\",\"data\":" + jsonData + ",\"extend\":" +
               "{\"gId\":" + (gameId) +
               ",\"roomId\":" + roomId +
               ",\"jcnuserid\":\"" + norrovelUserId + "\"}}";
    }

    public virtual string NewToJson()
    {
        UnityEngine.Debug.LogError("~~~~~~~~~~~~~~~~~~需要根据服务端修改最新的结构~~~~~~~~~~~~~~~~~~~~");
        return "";        
    }

    /// <summary>
    /// 解析类
    /// </summary>
    public static BaseMsg Parse(byte[] data)
    {
        // The bytes are decoded with Encoding.Default, so the sender must use that encoding.
        JsonData a = JsonMapper.ToObject(System.Text.Encoding.Default.GetString(data));

        string _mType = a["type"].ToString();
        var _da = a["data"];
        // A null "data" value becomes "{}", so the stored body is always JSON text.
        string _jsonData = _da == null ? "{}" : JsonMapper.ToJson(_da);
        JsonData _extend = a["extend"];
        // extend must hold parseable gId and roomId. Parse does not catch errors, so a bad value
        // throws to the caller, whereas PackageMsg.Unpack logs instead.
        int _gameId = Int32.Parse(_extend["gId"].ToString());
        // roomId is parsed as Int64 to match the long field.
        long _roomId = Int64.Parse(_extend["roomId"].ToString());
        return new BaseMsg(_mType, _gameId, _roomId, _jsonData);
    }

    /// <summary>
    /// The whole byte array becomes the body; routing fields come only from header.
    /// </summary>
    public static BaseMsg NewParse(NewTcpMsgType type,string header, byte[] data)
    {
        string _jsonData = System.Text.Encoding.Default.GetString(data);
        return new BaseMsg(type,header,_jsonData);
    }

    #endregion

}


/// <summary>
/// Keeps a typed payload; ToJson in the base class works unchanged because it reads jsonData
/// through the virtual getter.
/// </summary>
public class BaseMsg<T> : BaseMsg where T:IMsgContent
{   

    T msgData;
    /// <summary>
    /// Re-serialized on every read, so later changes to data show up in the next ToJson.
    /// </summary>
    public override string jsonData  { get { return JsonMapper.ToJson(this.data); } }
    public T data{get => msgData;set => msgData = value;  }  
    public BaseMsg(T _data)
    {
        this.data = _data;
    }

    /// <summary>
    /// roomId is an int widened to long. norrovelUserId is not set here, so ToJson writes
    /// "jcnuserid":"" unless a caller assigns it.
    /// </summary>
    public BaseMsg(string _mType, int _gameId, int _roomId, T _data)
    {
        this.data = _data;
        this.mType = _mType;
        this.gameId = _gameId;
        this.roomId = _roomId;
    }
}
