/*
 * Gift payload with gift id, count and friend IM id, Lua-visible.
 */
using XLua;
using UnityEngine;

[XLua.LuaCallCSharp]
public class SendGiftAttachment
{
    //礼物ID
    public long CurGiftId;
    //数量
    public int CurGiftNum;

    public string CurFriendIMId;

}
