/*
 * Top-bar notification data that adds an icon URL, icon location, title and content to
 * BaseNotification, visible to Lua.
 */
using XLua;
using UnityEngine;
using Spine;
using Spine.Unity;
using UnityEngine.UI;

[XLua.LuaCallCSharp]
public class TopBarNotification : BaseNotification
{

    public string iconUrl { get; set; }
    public string iconLocation { get; set; }

    public string title { get; set; }
    public string content { get; set; }

}
