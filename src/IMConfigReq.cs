/*
 * Request body carrying a single update version string, exposed to Lua scripts.
 */
using XLua;
using UnityEngine;

[XLua.LuaCallCSharp]
public class IMConfigReq
{
    public string updateV;
}
