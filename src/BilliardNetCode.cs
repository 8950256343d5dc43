/// <summary>
/// 台球 消息网关类型
/// </summary>
public class BilliardNetCode
{
    /// <summary>
    /// 请求房间信息
    /// </summary>
    public const string ROOM_INFO_REQUEST = "ROOM_INFO_REQUEST";

    /// <summary>
    /// 房间信息
    /// </summary>
    public const string ROOM_INFO = "ROOM_INFO";

    /// <summary>
    /// 加入房间 请求
    /// </summary>
    public const string JOIN_ROOM_REQUEST = "JOIN_ROOM_REQUEST";

    /// <summary>
    /// 加入房间
    /// </summary>
    public const string JOIN_ROOM = "JOIN_ROOM";

    /// <summary>
    /// 离开 房间 请求
    /// </summary>
    public const string LEAVE_ROOM_REQUEST = "LEAVE_ROOM_REQUEST";

    /// <summary>
    /// 离开房间
    /// </summary>
    public const string LEAVE_ROOM = "LEAVE_ROOM";

    /// <summary>
    /// 发送游戏开始请求
    /// </summary>
    public const string GAME_START_REQUEST = "GAME_START_REQUEST";

    /// <summary>
    /// 游戏开始了
    /// </summary>
    public const string GAME_START = "GAME_START";

    /// <summary>
    /// 游戏回合 的内容 肯定只有一个 “ROOM”
    /// </summary>
    public const string ROUND_START = "ROUND_START";

    /// <summary>
    /// 游戏步骤开始，具体场景还需要其它解析内容
    /// </summary>
    public const string ROUND_STEP_START = "ROUND_STEP_START";

    /// <summary>
    /// 同步 瞄准 角度 需要一个double 类型的值
    /// </summary>
    public const string SYNC_ROTATION = "SYNC_ROTATION";

    /// <summary>
    /// 同步 瞄准 角度 广播
    /// </summary>
    public const string SYNC_ROTATION_BROADCAST = "SYNC_ROTATION_BROADCAST";

    /// <summary>
    /// 滴入某个球
    /// </summary>
    public const string DISS_BALL = "DISS_BALL";

    /// <summary>
    /// 滴入某个球， 广播
    /// </summary>
    public const string DISS_BALL_BROADCAST = "DISS_BALL_BROADCAST";

    /// <summary>
    /// 击球请求 ，直接以字符串数组方式传递参数 “力度”、“z轴旋转角度”、“tz角度”、“其它力度值”
    /// </summary>
    public const string FIRE_THE_HOLE = "FIRE_THE_HOLE";

    /// <summary>
    /// 击球广播 ，直接以字符串数组方式传递参数 “力度”、“z轴旋转角度”、“tz角度”、“其它力度值”
    /// </summary>
    public const string FIRE_THE_HOLE_BROADCAST = "FIRE_THE_HOLE_BROADCAST";

    /// <summary>
    /// 抛球回馈 结果
    /// </summary>
    public const string DISS_BALL_RESULT = "DISS_BALL_RESULT";

    /// <summary>
    /// 抛球回馈 结果
    /// </summary>
    public const string DISS_BALL_RESULT_BROADCAST = "DISS_BALL_RESULT_BROADCAST";

    /// <summary>
    /// 我抛球了，我要拿抛球结果,发送此消息
    /// </summary>
    public const string PULL_DISS_BALL_RESULT = "PULL_DISS_BALL_RESULT";

    /// <summary>
    /// 发送轮结果
    /// </summary>
    public const string ROUND_RESULT = "ROUND_RESULT";

    /// <summary>
    /// 房间游戏结束 ---- 给老服务器的广播
    /// </summary>
    public const string GAME_OVER = "GAME_OVER";

    /// <summary>
    /// 自定义 游戏消息 请求
    /// </summary>
    public const string GAME_MSG_REQUEST = "GAME_MSG_REQUEST";

    /// <summary>
    /// 自定义 游戏消息 广播
    /// </summary>
    public const string GAME_MSG = "GAME_MSG";

    /// <summary>
    /// 心跳
    /// </summary>
    public const string WS_PING = "WS_PING";

    /// <summary>
    /// 心跳广播
    /// </summary>
    public const string WS_PONG = "WS_PONG";

    /// <summary>
    /// 请求交换主客场
    /// </summary>
    public const string SWITCH_ROLE_REQUEST = "SWITCH_ROLE_REQUEST";

    /// <summary>
    /// 广播球权游戏交换结果
    /// </summary>
    public const string SWITCH_ROLE = "SWITCH_ROLE";

    /// <summary>
    /// 进入游戏 请求
    /// </summary>
    public const string ENTRY_GAME_REQUEST = "ENTRY_GAME_REQUEST";

    /// <summary>
    /// 进入下个场景之后，循环请求 执行下一步操作
    /// </summary>
    public const string CONTINUE_WAITING = "CONTINUE_WAITING";

    /// <summary>
    /// 请求 再来一场
    /// </summary>
    public const string REMATCH_REQUEST = "REMATCH_REQUEST";

    /// <summary>
    /// 广播 再来一场
    /// </summary>
    public const string REMATCH = "REMATCH";

    /// <summary>
    /// 交换队形 请求
    /// </summary>
    public const string SWITCH_LINE_UP_REQUEST = "SWITCH_LINE_UP_REQUEST";

    /// <summary>
    /// 交换队形 广播
    /// </summary>
    public const string SWITCH_LINE_UP = "SWITCH_LINE_UP";

    /// <summary>
    /// 请求 同步玩家信息 应该在交换队形或者换边完成之后执行此操作
    /// 注：如果玩家中途退出之后，此时应该执行退出房间操作
    /// </summary>
    public const string SYNC_USERS_REQUEST = "SYNC_USERS_REQUEST";

    /// <summary>
    /// 广播同步玩家信息
    /// </summary>
    public const string SYNC_USERS = "SYNC_USERS";

    /// <summary>
    /// 强制离开房间，比赛期间退出房间的通知 -- 应该立刻断线，要全部下线
    /// </summary>
    public const string LEAVE_ROOM_FORCE = "LEAVE_ROOM_FORCE";

    /// <summary>
    /// 加入比赛 请求
    /// </summary>
    public const string JOIN_GROUP_REQUEST = "JOIN_GROUP_REQUEST";

    /// <summary>
    /// 加入比赛 
    /// </summary>
    public const string JOIN_GROUP = "JOIN_GROUP";

    /// <summary>
    /// 离开比赛 （请求)
    /// </summary>
    public const string LEAVE_GROUP_REQUEST = "LEAVE_GROUP_REQUEST";

    /// <summary>
    /// 离开比赛 
    /// </summary>
    public const string LEAVE_GROUP = "LEAVE_GROUP";

    /// <summary>
    /// 进入匹配中
    /// </summary>
    public const string GROUP_MATCH_REQUEST = "GROUP_MATCH_REQUEST";

    /// <summary>
    /// 匹配返回
    /// </summary>
    public const string GROUP_MATCH = "GROUP_MATCH";

    /// <summary>
    /// 比赛信息 请求
    /// </summary>
    public const string GROUP_INFO_REQUEST = "GROUP_INFO_REQUEST";

    /// <summary>
    /// 比赛信息
    /// </summary>
    public const string GROUP_INFO = "GROUP_INFO";
}
