/*
 * Holds one row of a chat list, built from a ChatData. Either data constructor calls UpdData,
 * which copies the peer imid, the message id and the start time from the ChatData and stores a
 * short preview text. The preview comes from GetShortContent, which picks a fixed label or an
 * excerpt based on the message type. The unread count is set only by the two-argument constructor
 * or the property, and UpdData never changes it.
 */
using System;
using UnityEngine;

public class ChatListItemData
{
    private string _imid;
    private string _content;
    private string _msgId;
    private int _unreadCount;
    private DateTime _CurStartTime;
    private ChatData _data;
    public string imid//会话imid
    {
        get
        {
            return _imid;
        }
        set
        {
            _imid = value;
        }
    }
    public string content//缩略的会话内容
    {
        get
        {
            return _content;
        }
        set
        {
            _content = value;
        }
    }
    public string msgId
    {
        get
        {
            return _msgId;
        }
        set
        {
            _msgId = value;
        }
    }
    public int unreadCount
    {
        get
        {
            return _unreadCount;
        }
        set
        {
            _unreadCount = value;
        }
    }
    public DateTime CurStartTime
    {
        get
        {
            return _CurStartTime;
        }
        set
        {
            _CurStartTime = value;
        }
    }
    public ChatData Data
    {
        get
        {
            return _data;
        }
        set
        {
            _data = value;
        }
    }

    /// <summary>
    /// Leaves every field at its default, so Data is null until UpdData is called or Data is set.
    /// </summary>
    public ChatListItemData() { }

    public ChatListItemData(ChatData _data)
    {
        UpdData(_data);
    }

    /// <summary>
    /// UpdData runs first and never touches unreadCount, so the count passed here survives.
    /// </summary>
    public ChatListItemData(ChatData _data, int _unreadCount)
    {
        UpdData(_data);
        this.unreadCount = _unreadCount;
    }

    /// <summary>
    /// Overwrites every field except unreadCount, so calling it again on an existing row keeps the
    /// row's unread count. A null _data throws on the first member access.
    /// </summary>
    public void UpdData(ChatData _data)
    {
        this.Data = _data;
        this.imid = _data.CurBaseInfo.otherId;
        this.msgId = _data.CurBaseInfo.Uuid;
        this.CurStartTime = _data.CurStartTime;
        this.content = GetShortContent(_data);
    }

    /// <summary>
    /// Text, PhotoRoom and Voice read a subtype through "as". If CurBaseInfo is not that subtype,
    /// the member access throws instead of falling back to a label.
    /// </summary>
    private string GetShortContent(ChatData data)
    {
        switch (data.CurType)
        {
            case ChatType.First:
                return "我们已经成为好友";
            case ChatType.Image:
                return "[图片]";
            case ChatType.Game:
                return "[好友约玩]";
            case ChatType.PhotoRoom:
                return (data.CurBaseInfo as PhotoRoomInfo).ShareContent;
            case ChatType.Gift:
                return "[礼物]";
            case ChatType.Text:
                // The text preview passes 10 to Util.SubUnistr as the length limit.
                return Util.SubUnistr((data.CurBaseInfo as TextInfo).CurContent,10);
            case ChatType.Video:
                return "[视频]";
            case ChatType.ModelAnimation:
                return "[动画]";
            case ChatType.Voice:
                // The preview is only the number, so a CurLength of 5 shows as "5".
                return (data.CurBaseInfo as VoiceInfo).CurLength.ToString();
            case ChatType.VisitingCard:
                return "[名片]";
            default:
                // Types with no case here, such as GameChatMsg, get an empty preview.
                return "";
        }
    }

}
