/*
 * Collects string constants that name message types, each equal to its own identifier, plus
 * integer codes for room kinds. Many come in pairs, a name ending in _REQUEST beside the plain
 * name, such as MARK_REQUEST and MARK or REMATCH_REQUEST and REMATCH. Any of these strings can be
 * passed as the type of a MessageData, so a new kind of message needs a constant here.
 */
using UnityEngine;

public class MessageTypeConst
{
    public const string ROOM_INFO_REQUEST = "ROOM_INFO_REQUEST";
    public const string ROOM_INFO = "ROOM_INFO";
    public const string JOIN_ROOM = "JOIN_ROOM";
    public const string LEAVE_ROOM_REQUEST = "LEAVE_ROOM_REQUEST";
    public const string LEAVE_ROOM = "LEAVE_ROOM";

    
    
    public const string GAME_START = "GAME_START";
    public const string GAME_OVER_REQUEST = "GAME_OVER_REQUEST";
    public const string GAME_MSG = "GAME_MSG";
    
    /// <summary>
    /// The two possible outcomes of a join attempt.
    /// </summary>
    public const string JOIN_ROOM_FAIL = "JOIN_ROOM_FAIL";
    public const string JOIN_ROOM_SUCCESS = "JOIN_ROOM_SUCCESS";
    
    /// <summary>
    /// WS_PING and WS_PONG form a ping and reply pair.
    /// </summary>
    public const string WS_PING = "WS_PING"; 
    public const string WS_PONG = "WS_PONG"; 
    
    public const string ROUND_START = "ROUND_START";
    public const string MARK_REQUEST = "MARK_REQUEST";
    public const string MARK = "MARK";
    public const string ROUND_RESULT = "ROUND_RESULT";
    public const string GAME_OVER = "GAME_OVER";
    public const string SWITCH_ROLE_REQUEST = "SWITCH_ROLE_REQUEST";
    public const string SWITCH_ROLE = "SWITCH_ROLE"; 
    public const string JOIN_ROOM_REQUEST = "JOIN_ROOM_REQUEST";
    
    public const string SWITCH_LINE_UP_REQUEST = "SWITCH_LINE_UP_REQUEST";
    public const string SWITCH_LINE_UP = "SWITCH_LINE_UP";
    
    public const string CONTINUE_WAITING = "CONTINUE_WAITING";
    
    public const string REMATCH_REQUEST = "REMATCH_REQUEST";
    public const string REMATCH = "REMATCH";
    
    public const string SYNC_USERS = "SYNC_USERS";
    public const string SYNC_USERS_REQUEST = "SYNC_USERS_REQUEST";

    /// <summary>
    /// Group messages for joining, leaving, matching and info, each with a request form.
    /// </summary>
    public const string JOIN_GROUP_REQUEST = "JOIN_GROUP_REQUEST";
    public const string JOIN_GROUP = "JOIN_GROUP";
    public const string LEAVE_GROUP_REQUEST = "LEAVE_GROUP_REQUEST";
    public const string LEAVE_GROUP = "LEAVE_GROUP";

    public const string GAME_START_REQUEST_V2 = "GAME_START_REQUEST_V2";
    public const string GROUP_MATCH_REQUEST = "GROUP_MATCH_REQUEST";
    public const string GROUP_MATCH = "GROUP_MATCH";

    public const string GROUP_INFO_REQUEST = "GROUP_INFO_REQUEST"; 
    public const string GROUP_INFO = "GROUP_INFO";

    public const string LEAVE_ROOM_FORCE = "LEAVE_ROOM_FORCE";

}

/// <summary>
/// Integer codes for how a room was formed: 1 for matchmaking, 2 for invitation.
/// </summary>
public class RoomType
{
    /// <summary>
    /// 匹配
    /// </summary>
    public const int match = 1;

    /// <summary>
    /// 邀请
    /// </summary>
    public const int invite = 2;
}
