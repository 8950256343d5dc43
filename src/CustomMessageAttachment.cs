/*
 * Carries a flat set of game-session values that Newtonsoft.Json reads and writes as one object:
 * state, group, room, game, gift, animation, users, share links, chat text and source type. Every
 * member is marked with JsonProperty, and each explicit key equals the member's name, so each
 * value appears under that key. Each property only stores and returns its private backing field,
 * with no checks. Unset numbers therefore stay 0 and unset strings stay null.
 */
using Newtonsoft.Json;
using UnityEngine;
using NimUtility;

/// <summary>
/// Passes itself as the generic argument of NimJsonObject, so any base member typed by that
/// argument works with this class.
/// </summary>
public class CustomMessageAttachment : NimJsonObject<CustomMessageAttachment>
{
    private GameState _CurState;
    /// <summary>
    /// The key comes from the attribute string, so renaming the property leaves the JSON unchanged,
    /// while editing the string changes the key both sides must agree on; GameState's own shape
    /// decides how this value is written.
    /// </summary>
    [JsonProperty("CurState")]
    public GameState CurState
    {
        get
        {
            return _CurState;
        }
        set
        {
            _CurState = value;
        }
    }
    private long _CurGroupId;
    [JsonProperty("CurGroupId")]
    public long CurGroupId
    {
        get
        {
            return _CurGroupId;
        }
        set
        {
            _CurGroupId = value;
        }
    }
    private long _CurRoomId;
    [JsonProperty("CurRoomId")]
    public long CurRoomId
    {
        get
        {
            return _CurRoomId;
        }
        set
        {
            _CurRoomId = value;
        }
    }
    private int _CurGameId;
    [JsonProperty("CurGameId")]
    public int CurGameId
    {
        get
        {
            return _CurGameId;
        }
        set
        {
            _CurGameId = value;
        }
    }
    private int _CurGiftId;
    [JsonProperty("CurGiftId")]
    public int CurGiftId
    {
        get
        {
            return _CurGiftId;
        }
        set
        {
            _CurGiftId = value;
        }
    }
    /// <summary>
    /// Unlike its neighbours this is a public field with no backing property, yet the attribute
    /// makes Newtonsoft.Json handle it the same way, under the key CurGiftNum.
    /// </summary>
    [JsonProperty("CurGiftNum")]
    public int CurGiftNum;
    private int _CurAnimationId;
    [JsonProperty("CurAnimationId")]
    public int CurAnimationId
    {
        get
        {
            return _CurAnimationId;
        }
        set
        {
            _CurAnimationId = value;
        }
    }
    private string _CurAnimationName;
    [JsonProperty("CurAnimationName")]
    public string CurAnimationName
    {
        get
        {
            return _CurAnimationName;
        }
        set
        {
            _CurAnimationName = value;
        }
    }
    private int _CurAnimationTag;
    [JsonProperty("CurAnimationTag")]
    public int CurAnimationTag
    {
        get
        {
            return _CurAnimationTag;
        }
        set
        {
            _CurAnimationTag = value;
        }
    }
    private string _CurAnimationText;
    [JsonProperty("CurAnimationText")]
    public string CurAnimationText
    {
        get
        {
            return _CurAnimationText;
        }
        set
        {
            _CurAnimationText = value;
        }
    }
    /// <summary>
    /// User ids are long, like the group and room ids, while the game, gift, animation, action and
    /// room-type values are int; a JSON number beyond int range fails to deserialize into the int
    /// members.
    /// </summary>
    private long _CurTargetUserId;
    [JsonProperty("CurTargetUserId")]
    public long CurTargetUserId
    {
        get
        {
            return _CurTargetUserId;
        }
        set
        {
            _CurTargetUserId = value;
        }
    }

    private long _CurTogetherUserId;
    [JsonProperty("CurTogetherUserId")]
    public long CurTogetherUserId
    {
        get
        {
            return _CurTogetherUserId;
        }
        set
        {
            _CurTogetherUserId = value;
        }
    }
    private int _CurActionType;
    [JsonProperty("CurActionType")]
    public int CurActionType
    {
        get
        {
            return _CurActionType;
        }
        set
        {
            _CurActionType = value;
        }
    }
    private int _CurGameType;
    [JsonProperty("CurGameType")]
    public int CurGameType
    {
        get
        {
            return _CurGameType;
        }
        set
        {
            _CurGameType = value;
        }
    }
    private string _CurFriendIMId;
    [JsonProperty("CurFriendIMId")]
    public string CurFriendIMId
    {
        get
        {
            return _CurFriendIMId;
        }
        set
        {
            _CurFriendIMId = value;
        }
    }

    private string _GameChatMsg;
    [JsonProperty("GameChatMsg")]
    public string GameChatMsg
    {
        get
        {
            return _GameChatMsg;
        }
        set
        {
            _GameChatMsg = value;
        }
    }
    private string _AndroidUrl;
    /// <summary>
    /// Both platform links are stored and serialized together; nothing here picks one based on the
    /// running platform.
    /// </summary>
    [JsonProperty("AndroidUrl")]
    public string AndroidUrl
    {
        get
        {
            return _AndroidUrl;
        }
        set
        {
            _AndroidUrl = value;
        }
    }
    private string _IOSUrl;
    [JsonProperty("IOSUrl")]
    public string IOSUrl
    {
        get
        {
            return _IOSUrl;
        }
        set
        {
            _IOSUrl = value;
        }
    }
    private string _ShareContent;
    [JsonProperty("ShareContent")]
    public string ShareContent
    {
        get
        {
            return _ShareContent;
        }
        set
        {
            _ShareContent = value;
        }
    }

    private int _CurRoomType;
    [JsonProperty("CurRoomType")]
    public int CurRoomType
    {
        get
        {
            return _CurRoomType;
        }
        set
        {
            _CurRoomType = value;
        }
    }

    private int _gameFromType;
    /// <summary>
    /// Its key starts in lower case, unlike the Cur-prefixed keys, and is written exactly as given.
    /// </summary>
    [JsonProperty("gameFromType")]
    public int gameFromType
    {
        get
        {
            return _gameFromType;
        }
        set
        {
            _gameFromType = value;
        }
    }
}
