/*
 * Notification record holding the user id, text, read flag, timestamp, schema and IM id, exposed
 * to Lua. FormatContent fills a [NICKNAME] placeholder in the text with a given name.
 */
using System;
using System.Linq;
using XLua;
using UnityEngine;
using Spine;
using Spine.Unity;
using UnityEngine.UI;

[XLua.LuaCallCSharp]
public class ImportantNotification : ParentNotification
{
    public long userId { get; set; }

    public string content { get; set; }

    public bool IsRead { get; set; }
    public long timestamp { get; set; }
    public string schema { get; set; }
    public string imId { get; set; }

    public DateTime CurStartTime { get; set; }

    public string FormatTimestamp()
    {
        Util.ConvertIntDateTime(this.timestamp);
        return "";
    }
    public string FormatContent(string nickname)
    {
        // A null content throws NullReferenceException here. Text without the placeholder is
        // returned unchanged, otherwise the text is passed to ReplaceFirst with the placeholder
        // and the nickname.
        if (content.Contains("[NICKNAME]"))
        {
            return content.ReplaceFirst("[NICKNAME]", nickname);
        }
        return content;

    }
}
