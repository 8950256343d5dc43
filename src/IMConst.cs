using System;

public enum GameId
{
    /// <summary>
    /// MineGameType shares the values 1–5 under the same names, but 6 is Billiard here and Dissball
    /// there.
    /// </summary>
    Jungle = 1,
    Gobang = 2,
    MineSweeping = 3,
    Reversi = 4,
    Face2D = 5,
    Billiard = 6,
    Undercover = 7,
    Running = 8,
    SnowballFight = 9,
}

public enum FriendData
{
    /// <summary>
    /// Online is 0, so a field that was never set reads as Online.
    /// </summary>
    Online = 0,
    Offline = 1
}

/// <summary>
/// 游戏资源枚举类
/// </summary>
public enum GameResource
{
    Base = 0,//游戏基本包 标准格式
    Map,//游戏地图 标准格式
    Config,//游戏配置文件包jc4
    /// <summary>
    /// ReadyBase is pinned to 3, which is also the implicit next value after Config, so the
    /// numbering runs without gaps from Base 0 to AnimConfig 8.
    /// </summary>
    ReadyBase = 3,//游戏准备场景基本资源包 标准格式
    ReadyMap,//游戏准备场景游戏地图 标准格式
    ReadyConfig,//游戏准备场景游戏配置文件包 标准格式

    GameUiPublic,
    GameUI,

    //动画
    AnimConfig,

}

/// <summary>
/// 游戏场景状态枚举类
/// </summary>
public enum GameScenes
{
    /// <summary>
    /// NoScene is 0, so it is what an unset field holds.
    /// </summary>
    NoScene,

    ReadyScene,
    GameScene
}

/// <summary>
/// 游戏对局状态枚举类
/// </summary>
public enum GameState
{
    Wait,
    Over
}

/// <summary>
/// 性别关键字段
/// </summary>
public enum GenderType
{
    /// <summary>
    /// AvatarGender uses other numbers (Female 0, Male 1), so casting between the two does not map
    /// one gender to the same gender.
    /// </summary>
    Unknown = 0,
    Boy = 1,
    Girl = 2,
}

public enum HallAnimationType
{
    None,
    Avatar,
    NewUserGuide,
}

/// <summary>
/// 登录平台类型 网页端使用unkown登录
/// </summary>
public enum LoginPlatform
{
    /// <summary>
    /// LoginType reuses these names with other numbers: QQ is 4 here but 2 there, and only WeiBo
    /// (3) matches.
    /// </summary>
    Unkown = 0,
    WeiXin = 1,
    Robot = 2,
    WeiBo = 3,
    QQ = 4
}

/// <summary>
/// 登录品牌类型 网页端使用unkown登录
/// </summary>
public enum LoginType
{
    Mobile = 0,
    WeiXin = 1,
    QQ = 2,
    WeiBo = 3,
    Apple = 4
}

public enum MapPanelState
{
    /// <summary>
    /// Values start at 1, so default(MapPanelState), which is 0, matches no member.
    /// </summary>
    Matching = 1,
    Playing = 2,
    GameOver = 3
}

public enum MeshColliderType
{
    Box,//面板
    Capsule,//胶囊
    Sphere,//球形
    Mesh//填充
}

public enum MsgType
{
    /// <summary>
    /// Values start at 1, so the implicit members run EMOJI 2 through Animation 6.
    /// </summary>
    TEXT = 1,
    EMOJI,
    AUDIO,
    GIFT,
    RTVoice,
    Animation
}

// 客户端应发送的action

public enum NewGameNetCode
{
    /// <summary>
    /// Codes are grouped: 1–9 for connection, 1001–1023 for room and match, 80001 and up for game
    /// actions. Value 6 has no member.
    /// </summary>
    NONE = 0, //内部处理用的协议类型
    CONNECT = 1,
    CONNECT_SUCCESS = 2,
    ERROR_FAIL = 3,
    SYS_BREAK = 4,
    SYS_NOTICE = 5,
    MSG_BROADCAST = 7, // 全员消息广播通知
    PING = 8,
    PONG = 9,


    /// <summary>
    /// These names also appear in NewTcpMsgType with other numbers, for example GAME_OVER is 1014
    /// here and 1029 there. A code only has meaning together with its enum.
    /// </summary>
    MATCH_ROOM_REQUEST = 1001, //请求快速匹配房间
    JOIN_ROOM_REQUEST = 1002, //请求加入房间
    JOIN_ROOM = 1003, //通知加入房间结果
    RECONNECT_REQUEST = 1004, // 断线重连
    ROOM_INFO_REQUEST = 1005, // 获取房间信息
    ROOM_INFO = 1006, // 通知房间信息
    LEAVE_ROOM_REQUEST = 1007, // 请求离开房间
    LEAVE_ROOM = 1008, // 通知离开房间结果
    CREATE_ROOM_REQUEST = 1009, // 请求创建房间，后台自动匹配房间id
    GROUP_MATCH_REQUEST = 1010, // 团队匹配
    GROUP_GAME_START_REQUEST = 1011, // 团队进入游戏 队长发送
    GAME_READY = 1012, // 通知进入游戏准备状态
    GAME_START = 1013, // 通知开始游戏
    GAME_OVER = 1014, // 通知游戏结束
    LOADING_FINISH_REQUEST = 1015, // 发起方通知loading结束
    UPDATE_BY_NET_REQUEST = 1016, // 帧同步发起移动公共请求
    UPDATE_BY_NET_BROADCAST = 1017, // 广播帧同步移动公共请求
    FORWARD_FRAME_REQUEST = 1018, // 帧转发
    PREPARE_MOVE_REQUEST = 1019, // 准备行动请求
    PREPARE_MOVE = 1020, // 准备行动

    SYNC_USER_CONNECT_STATUS = 1021, // 同步用户网络状态
    LOAD_INFO = 1022, // 异步加载的信息发送和同步
    PRE_LOADING_FINISH_REQUEST = 1023, // 前置loading结束之后发送本命令

    PICKUP_COIN_REQUEST = 80001, // 请求收集金币
    ATTACK_REQUEST = 80002, // 请求攻击
    AI_RUNAWAY_ROOM_REPORT = 81001, // 人机跑路上报
    DEBUG = 10000 // 测试用
}

public enum NewGameUICode
{
    /// <summary>
    /// The 9001–9009 range does not overlap any NewGameNetCode value, so both enums can share one
    /// int channel.
    /// </summary>
    PICKUP_COIN_ACTION = 9001, //检视金币
    ATTACK_ACTION = 9002, //攻击数据
    ONLINE_ACTION = 9003, //初始化生成computer
    GAME_MSG = 9004, //发送
    FRAME_START = 9005, //发送
    ON_DISCONNECT = 9006, //发送
    ON_CONNECT = 9007, //发送
    ON_SEND_ERROR = 9008, //发送错误之后的通知，通知断线并尝试重连
    ADD_GOLD_COIN=9009,
}

public enum NewTcpMsgType
{
    /// <summary>
    /// PING is 1 here but 8 in NewGameNetCode. Values 6, 7, 1011, 1032–1035 and 90001 have no
    /// member.
    /// </summary>
    NONE = 0, //内部使用的类型
    PING = 1,
    PONG = 2,
    CONNECT = 3,
    CONNECT_SUCCESS = 4,
    CONNECT_FAIL = 5,
    SYS_BREAK = 8,
    SYS_NOTICE = 9,

    MATCH_ROOM_REQUEST = 1001, //主动匹配游戏
    REMATCH_REQUEST = 1002, //请求相同配置再匹配一局
    JOIN_ROOM_REQUEST = 1003, // 请求加入指定房间
    JOIN_ROOM = 1004, // 广播加入房间通知
    JOIN_ROOM_FAIL = 1005, // 加入房间失败通知
    ROOM_INFO_REQUEST = 1006, // 获取房间信息
    ROOM_INFO = 1007, // 通知房间信息
    LEAVE_ROOM_REQUEST = 1008, // 请求离开房间
    LEAVE_ROOM = 1009, // 通知离开房间结果
    CONTINUE_WAITING = 1010, // 有效等待
    CREATE_GROUP_REQUEST = 1012, // 创建团队
    JOIN_GROUP_REQUEST = 1013, // 请求加入团队
    JOIN_GROUP = 1014, // 广播加入团队的消息
    JOIN_GROUP_FAIL = 1015, // 加入团队失败通知
    GROUP_INFO_REQUEST = 1016, // 请求团队信息
    GROUP_INFO = 1017, // 通知团队信息
    GROUP_MATCH_REQUEST = 1018, // 请求离线参与团队匹配（起是发送给对应成员）
    GROUP_GAME_START_REQUEST = 1019, // 请求团队游戏开始
    GROUP_GAME_START_FAIL = 1020, // 团队游戏开始失败
    LEAVE_GROUP_REQUEST = 1021, // 请求离开团队
    LEAVE_GROUP = 1022, // 广播离开队伍通知
    SYNC_USERS_REQUEST = 1023, // 请求用户信息
    SYNC_USERS = 1024, // 通知用户信息
    GAME_READY = 1025, // 通知准备游戏
    GAME_START = 1026, // 通知游戏开始
    SYNC_GAMING_TIME = 1027, // 通知游戏经过的时间
    GROUP_MATCH_FAIL = 1028, // 通知团队匹配失败，需要重新发起匹配
    GAME_OVER = 1029, //通知游戏结果
    LOADING_START_REQUEST = 1030, // loading开始
    LOADING_FINISH_REQUEST = 1031, // loading结束
    ROOM_CLOSE = 1036, //房间销毁
    MSG_BROADCAST = 70000, // 全员消息广播通知
    SYNC_USER_CONNECT_STATUS = 70001, // 通知玩家连接状态
    /// <summary>
    /// In the 70000 block each request is even and its broadcast is the next odd value, for example
    /// MOVE 70004/70005.
    /// </summary>
    MOVE_BEGIN_REQUEST = 70002, // 请求开始移动
    MOVE_BEGIN = 70003, // 广播开始移动
    MOVE_REQUEST = 70004, // 请求移动
    MOVE = 70005, // 广播移动
    MOVE_STOP_REQUEST = 70006, // 请求停止移动
    MOVE_STOP = 70007, // 广播停止移动
    ATTACK_BEGIN_REQUEST = 70008, // 请求开始攻击
    ATTACK_BEGIN = 70009, // 广播攻击开始
    ATTACK_REQUEST = 70010, // 请求攻击
    ATTACK = 70011, // 广播攻击
    PICKUP_COIN_REQUEST = 70012, // 请求收集金币
    PICKUP_COIN = 70013, // 广播收集金币
    COIN_REFRESH = 70014, // 通知金币生成坐标
    BATTLE_INFO_REQUEST = 70015, // 战斗信息请求
    BATTLE_INFO = 70016, // 战斗信息
    TURN_TO_REQUEST = 70017, // 转向发送
    TURN_TO = 70018, // 转向广播

    //雪球战争消息ID
    SF_PLAYER_ACTION_CHANGE_REQUEST = 90002, //玩家动作变化请求
    SF_PLAYER_ACTION_CHANGE = 90003, //玩家动作变化广播（冰冻，解冻，瞄准，发射，准备出发动作）
    SF_BATTLE_INFO_REQUEST = 90004, //战斗进程中获取全量数据
    SF_BATTLE_INFO = 90005, //广播全量数据
    /// <summary>
    /// This notice has no request, so from 90007 on each request is odd and its broadcast is the
    /// next even value.
    /// </summary>
    SF_INVINCIBLE_OVER = 90006, //通知玩家无敌状态已结束
    SF_ATTACK_RESULT_REQUEST = 90007, //上报攻击结果
    SF_ATTACK_RESULT = 90008, //通知玩家攻击失败
    SF_CREATE_SNOWBALL_REQUEST = 90009, //玩家生成雪球请求
    SF_CREATE_SNOWBALL = 90010, //玩家生成雪球广播 
}

public enum PlatformType
{
    /// <summary>
    /// Values start at 1. Own (6) has no display text in PlatformMsg.platMsg.
    /// </summary>
    WxCircle = 1,
    WeChat = 2,
    QQ = 3,
    Sina = 4,
    QZone = 5,
    Own=6
}

public enum PoolNames
{
    None,
    ChatListItem,
    FriendListItem,
    InterestListItem,
    Test,
}

public enum PoolObjectType
{
    Fx_Coin_Ground, //金币洒地
    Fx_Coin_Jump, //掉出金币被收集
    Fx_SnowBall,// 雪球发射
    Fx_SnowBall_Dead,// 扔雪球打死人
    Fx_SnowBall_Hit,// 被攻击
    Fx_Invincible,// 无敌状态
    Fx_Attack,// 攻击
    Fx_AttackTips,// 攻击提示
    Fx_Dead, //死亡特效
    Fx_Dead2, //死亡特效
    Fx_Foot,//脚印特效
    Fx_Wing,//翅膀特效
    Fx_HitBingZhang,
    Fx_Fen,
}

public enum RecorderStatus
{
    Initial,
    Recording,
    Saving,
    Finish,
}

public enum RoleType
{
    /// <summary>
    /// Values start at 1, so 0 is not a valid role.
    /// </summary>
    Normal = 1, // 正常跑酷状态
    Monster = 2, // 丧尸
}

public enum RoomState
{
    Create,
    Invite,
    Join,
    GameInit = 1,
    GameReady = 2,
    GameStart = 3,
    GameRuning = 4
}



public enum SaveFileType
{
    /// <summary>
    /// ShowItem numbers Img as 0 while this enum uses 3, so the two cannot be cast into each other.
    /// </summary>
    Video = 1,
    Gif = 2,
    Img = 3,
}

public enum ScrollState
{
    LoadData, //加载数据
    Check, //正在检查
    Finish, //完成
}

public enum ShareChannel
{
    /// <summary>
    /// This enum starts at 0 with WXFRIEND, while PlatformType starts at 1 with WxCircle, so
    /// casting does not map channels.
    /// </summary>
    WXFRIEND = 0,
    WXCIRCLE,
    QZONE,
    QQ,
    SINA
}

public enum SharePosition
{
    GAME = 0,       // 对局界面
    GAME_RESULT,   //结算界面 
    GOLD,   //金币界面
    INFO,  //详细资料界面
    IM_ACTION, //IM动作界面
    PHOTO, //拍照界面
    VIDEO, //视频界面
    PHOTOROOM, //化身照片区
    INVITE_TASK, //邀请任务界面
    ACTION,
    ACTION_USED,
    PHOTOROOM_USED,
    RECORD,
}

public enum ShowItem
{
    Img = 0,
    Gif,
    Video,
    AddToMine
}

public enum SocketTipType
{
    Reconnecting = 0, //重连中
    ReconnectFail = 1, //重连失败
    ReconnectSucc = 2, // 重连成功-新加
    CloseTips= 3, // 系统关闭-新加

}

public enum TakePhotoSceneType
{
    /// <summary>
    /// TakePhotoType uses the same numbers 0–3, but 0 is Hot here and Photo there.
    /// </summary>
    Hot = 0, //热门拍照
    Single = 1, //单人模型拍照
    Double = 2, //双人模型拍照
    Room = 3, //房间拍照
}

public enum TeamType
{
    /// <summary>
    /// Values start at 1, so an unset field (0) is neither team.
    /// </summary>
    TeamA = 1,
    TeamB = 2
}

/// <summary>
/// 修改过存档资料类型
/// </summary>
public enum TakePhotoType
{
    Photo = 0, //照片
    Single = 1, //单人模型
    Double = 2, //双人模型
    Room = 3, //房间
}

public enum TaskEnterType
{
    mainTop = 0, //大厅顶部滚动任务
    gameTop = 1, //对局顶部滚动任务
    avatarView = 2, //化身界面
}

public enum TaskStatus
{
    None = 0,
    PhoneBook = 1,
    Gift = 2,
    Empty = 3,
    Completed = 4,
    Busy = 5, //其他任务进行中
}

public enum TermsType
{
    User = 0,
    Privacy = 1,
}

#region view

//上传文件类型
public enum UploadMineType
{
    image = 0,
    video = 1,
    text = 2
}

public enum UIMarkType
{
    DefaultUnityElement = 0, //# unity的文字，图片，遮罩之类的都加入默认的PanelMainList里
    Element = 1, //# 元素，不会加入PanelMainList
    Component = 2, //# 组件, 会加入PanelMainList里
}

public enum UIPanelHeader
{
    /// <summary>
    /// None is -1, so an unset field (0) reads as HallHead.
    /// </summary>
    None = -1,
    HallHead = 0,
    GameHead = 1,
    CommonHead = 2,
    CommonMoreHead = 3,
    AlertHeader = 4,
    CommonMoreHead2 = 5,
    AvatarEditHeader = 6,
}

/// <summary>
/// UI界面层级枚举
/// </summary>
public enum UILevel
{
    /// <summary>
    /// Values are cast to int and passed to UIPanelManager.getLayer. Changing a number changes
    /// which layer transform is looked up. Common stays 0.
    /// </summary>
    Bg = -2,
    AnimationUnderPage = -1,
    Common = 0, //# 主界面
    AnimationOnPage = 1,
    PopUI = 2, //# 弹出界面
    Guide = 3, //# 引导界限
    Const = 4, //# 常驻界面
    Toast = 5, //# toast界面
    Forward = 6
} //# 强引导界限

public enum UIMoveType
{
    Move, //UI可上下滑动
    Fixed //UI位置固定无法上下滑动
}



public enum UIModelState
{
    None, //不来回切换
    One, //第一状态
    Two, //第二状态
    Add //每次点击都是增加数字
}

public enum UIPanelFooter
{
    /// <summary>
    /// Unlike UIPanelHeader, None here is 0, so an unset footer is None.
    /// </summary>
    None = 0,
    HallFoot = 1
}



#endregion

public enum VoiceState
{
    None, //没有语音
    ClickDown, // 点击说话
    ClickExit, // 取消说话
    ClickUp, // 结束说话
}

//上传图片类型
public enum NorrovelUploadMineType
{
    ImageJpeg = 0,
    ImagePng = 1,
}

/// <summary>
/// 缓存回收等级
/// </summary>
public enum LRUCacheGCLevel
{
    /// <summary>
    /// IImageManager.GC and ILRUCache.Clear take these levels as exceptions that are skipped during
    /// collection.
    /// </summary>
    High = 0,
    Low = 1,
}

public enum MineGameType
{
    Jungle = 1,
    Gobang = 2,
    MineSweeping = 3,
    Reversi = 4,
    Face2D = 5,
    Dissball = 6,
}

public enum MinePageType
{
    /// <summary>
    /// Values start at 1, so 0 is not a page.
    /// </summary>
    StartPage = 1,
    PlayPage = 2,
}
