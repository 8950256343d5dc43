/*
 * Builds BaseMsg objects. The empty and heartbeat messages are created lazily once and then
 * shared, while NetMsg builds a new message on each call, tagged with BaseModel's current gameId
 * and roomId.
 */
using UnityEngine;

public class WSMsgFactory
{
    static BaseMsg nullMsg, heartMsg;

    //lua空消息
    public static BaseMsg NullMsg()
    {
        if (nullMsg == null)
        {
            nullMsg = new BaseMsg();
        }
        return nullMsg;
    }
    //lua心跳消息
    public static BaseMsg HeartMsg()
    {
        if (heartMsg == null)
        {
            // The heartbeat keeps the gameId and roomId from its first call, so later changes to
            // BaseModel do not reach the cached message.
            heartMsg = new BaseMsg("WS_PONG" , Singleton<BaseModel>.Instance.gameId, Singleton<BaseModel>.Instance.roomId, "{}");
        }
        return heartMsg;
    }

    // 一些常用的游戏内消息预制
    //lua通用网络消息
    public static BaseMsg NetMsg(string type, string data)
    {
        return new BaseMsg(type, Singleton<BaseModel>.Instance.gameId, Singleton<BaseModel>.Instance.roomId, data);
    }
    //lua通用网络消息
    public static BaseMsg NetMsg(NewTcpMsgType type, string data)
    {
        // The third argument is built as text, for example roomId 12 and gameId 3 give
        // {"roomId":12,"gid":3}.
        return new BaseMsg(type, Singleton<BaseModel>.Instance.gameId, "{\"roomId\":" + Singleton<BaseModel>.Instance.roomId + ",\"gid\":" + Singleton<BaseModel>.Instance.gameId + "}", data);
    }
}
