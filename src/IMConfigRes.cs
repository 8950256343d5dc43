/*
 * Response shape holding action, game and gift config lists plus an update version, visible to
 * Lua.
 */
using System.Collections.Generic;
using XLua;
using UnityEngine;

[XLua.LuaCallCSharp]
public class IMConfigRes
{
    public List<AnimationConfigData> actionList;
    public List<GameConfigData> gameList;
    public List<GiftConfigData> giftList;
    public string updateV;
}
