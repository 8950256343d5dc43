using System.Linq;
using XLua;
using UnityEngine;

/// <summary>
/// Server-side shape of a gift send. The two factory gift methods build the same keys.
/// </summary>
[XLua.LuaCallCSharp]
public class SendGiftReq
{
    /// <summary>
    /// 发送的礼物id
    /// </summary>
    public long giftId;
    /// <summary>
    /// 发送的礼物数量
    /// </summary>
    public int count;

    /// <summary>
    /// 自定义消息块，Json序列化
    /// </summary>
    public string attachment;
    /// <summary>
    /// 接受方用户ID
    /// </summary>
    public long receiveUserId = 0;
    /// <summary>
    /// 发送
    /// </summary>
    public int from;

    /// <summary>
    /// 扩展消息
    /// </summary>
    public string ext;

    /// <summary>
    /// 接受用户的云信im id
    /// </summary>
    public string receiveImId;
}
