/*
 * Gathers network settings in one static class: a mutable shared roomId, a few integer timing
 * constants, a tick-to-millisecond helper, and the relative request paths used for HTTP calls. The
 * paths fall into prefixes such as "api/", "gameCommon/", "takePhotoScene/", "gift/" and
 * "minesweeping/". The timing values are const and compiled into callers, while the paths are
 * static readonly and are fixed when the type first initializes.
 */
using System.Net.Sockets;
using System.Net.NetworkInformation;

public class NetCfg
{
	/// <summary>
	/// A public static mutable field, so every reader shares one value and any code may change it;
	/// it starts at 0.
	/// </summary>
	public static long roomId = 0L;
    /// <summary>
    /// A const value, so callers embed 1000 at compile time and must be rebuilt if it changes.
    /// </summary>
    public const int PING_WAIT = 1000;
    public const int CREATE_THUMBNAIL_WAIT = 100;
    /// <summary>
    /// Integer division truncates. For example, 25,000 ticks / 10000 = 2 ms, and 9,999 ticks give
    /// 0. The int cast holds results only up to int.MaxValue milliseconds, about 24.8 days of
    /// ticks.
    /// </summary>
    static public int TickToMilliSec(long v) { return (int)(v / 10000); } //1tick = 100纳秒，1ms = 1000us = 1000000ns
    /// <summary>
    /// Unlike the paths below, this is const, so its value is copied into each caller at compile
    /// time.
    /// </summary>
    public const int SOCK_THREAD_TIMER = 30;  //收包枪闭刷新频率 

    /***********Http********************/
    public readonly static string HTTP_GAME_FETCH_USER_GAMELEVEL = "gameCommon/fetchUserSegment";
    /// <summary>
    /// Like every path here, this is static readonly rather than const, so a changed value takes
    /// effect without rebuilding dependent assemblies.
    /// </summary>
    public readonly static string HTTP_SEND_GROUP_ROOM_STATE_URI = "gameCommon/fetchGroupRoomStatus";
    public readonly static string HTTP_FETCH_MEDAL_LIST = "gameCommon/fetchMedalList";
    /// <summary>
    /// 匹配机制
    /// </summary>
    public readonly static string HTTP_MINE_MATCH_ROOM_URI = "minesweeping/matchRoom";
    /// <summary>
    /// 请求IM聊天快捷语列表
    /// </summary>
    public readonly static string HTTP_IM_CHAT_CONFIG_URI = "api/fetchInteractConfig";
    /// <summary>
    /// 请求IM聊天动作列表
    /// </summary>
    public readonly static string HTTP_IM_ANIMATION_CONFIG_URI = "api/fetchActionsByType";
    /// <summary>
    /// 验证吗接口
    /// </summary>
    public readonly static string HTTP_SEND_IDENTIFY_CODE_URI = "api/sendIdentifyCode";
    /// <summary>
    /// 发送验证码前进行手机号检测接口
    /// </summary>
    public readonly static string HTTP_CHECK_SEND_IDENTIFY_CODE_URI = "api/checkMobileAndSendCode";
    /// <summary>
    /// 手机登录接口
    /// </summary>
    public readonly static string HTTP_MOBILE_LINK_IN_URI = "api/mobileLinkIn";
    /// <summary>
    /// 绑定手机号接口
    /// </summary>
    public readonly static string HTTP_BIND_MOBILE_URI = "api/bindMobile";
    /// <summary>
    /// 账户登录接口
    /// </summary>
    public readonly static string HTTP_ACCOUNT_LINK_IN_URI = "api/accountLogin";
    /// <summary>
    /// 账户注册接口
    /// </summary>
    public readonly static string HTTP_ACCOUNT_REG_LINK_IN_URI = "api/accountReg";
    /// <summary>
    /// 平台号第三方登陆接口
    /// </summary>
    public readonly static string HTTP_PLATFORM_LINK_IN_URI = "api/platformLinkIn";
    /// <summary>
    /// 登出
    /// </summary>
    public readonly static string HTTP_LOGOUT = "api/accountLogout";
    /// <summary>
    /// 登陆所有信息
    /// </summary>
    public readonly static string HTTP_ACCOUNT_FULLINFO = "api/accountFullInfo";
    /// <summary>
    /// Has no summary comment; its path follows the same "api/" prefix as the login entries above
    /// it.
    /// </summary>
    public readonly static string HTTP_START_CONFIG_URI = "api/startConfig";
    /// <summary>
    /// 获取声网token
    /// </summary>
    public readonly static string HTTP_FETCH_AGORA_TOKEN_URI = "api/fetchAgoraToken";
    /// <summary>
    /// 获取用户数据
    /// </summary>
    public readonly static string HTTP_FETCH_USER_DATA_URI = "api/fetchUserData";
    /// <summary>
    /// 分享统计接口
    /// </summary>
    public readonly static string HTTP_RECORD_SHARE_INFO_URI = "api/recordShareInfo";
    /// <summary>
    /// This entry and the next have no summary comment; both use the "api/" prefix.
    /// </summary>
    public readonly static string HTTP_GENERATE_PERSONALIMAGE_URI = "api/generatePersonalImage";
    public readonly static string HTTP_UPLOAD_IMEI_RECORD_URI = "api/imeiRecord";
    /// <summary>
    /// These three use the "gameCommon/" prefix rather than "api/", so the prefix must be kept
    /// exactly as written.
    /// </summary>
    public readonly static string HTTP_FETCH_GAME_LIST_URI = "gameCommon/fetchGameList";
    public readonly static string HTTP_GET_GAME_CONFIG_URI = "gameCommon/getGameConfig";
    public readonly static string HTTP_FETCH_GAME_INFO_URI = "gameCommon/getGameInfoById";
    /// <summary>
    /// 请求表情列表
    /// </summary>
    public readonly static string HTTP_FETCH_EMOJI_LIST_URI = "gameCommon/getEmojiList";
    /// <summary>
    /// 请求广告-公告列表
    /// </summary>
    public readonly static string HTTP_FETCH_NOTICES_URI = "api/getHomeBannerList";
    /// <summary>
    /// 首页模块
    /// </summary>
    public readonly static string HTTP_FETCH_HOME_CATEGORY_URI = "api/getHomeCategoryList";
    /// <summary>
    /// 头像
    /// </summary>
    public readonly static string HTTP_UPLOAD_FACE_PHOTO_URI = "api/uploadFacePhotoV3";
    /// <summary>
    /// A path separate from the upload entry just above it; the two strings differ, so each call
    /// must use its own constant.
    /// </summary>
    public readonly static string HTTP_UPLOAD_FACE_RESULT_URI = "api/fetchUploadFacePhotoResult";
    /// <summary>
    /// 推荐的头像
    /// </summary>
    public readonly static string HTTP_AVATAR_RECOMMEND_HEAD_FIGURE_URI = "api/listRecommendHeadFigure";
    /// <summary>
    /// 单个苹果包商品
    /// </summary>
    public readonly static string HTTP_AVATAR_MATERIAL_DETAIL_URI = "api/getMaterialByIds";
    /// <summary>
    /// 部件组合
    /// </summary>
    public readonly static string HTTP_AVATAR_MATERIAL_GROUP_URI = "api/listMaterialGroup";
    /// <summary>
    /// 个人头像
    /// </summary>
    public readonly static string HTTP_AVATAR_HEAD_MATERIAL_URI = "api/listHeadMaterial";
    /// <summary>
    /// 装扮列表
    /// </summary>
    public readonly static string HTTP_AVATAR_HEAD_CATEGORYS_URI = "api/listHeadCategorysV2";
    /// <summary>
    /// 安卓版本 购买装扮
    /// </summary>
    public readonly static string HTTP_AVATAR_BUY_MATERIALGroup_URI = "api/purchaseMaterialGroup";
    /// <summary>
    /// 个人主页的信息
    /// </summary>
    public readonly static string HTTP_AVATAR_HOME_INFO_URI = "api/fetchUserHomePage";
    /// <summary>
    /// Ping形象
    /// </summary>
    public readonly static string HTTP_AVATAR_PING_FIGURE_URI = "api/pinchFigure";
    /// <summary>
    /// 获取用户形像
    /// </summary>
    public readonly static string HTTP_FETCH_USERS_FIGUREV2 = "api/fetchUserFigureV2";
    //添加好友
    #region //添加好友
    /// <summary>
    /// 推荐
    /// </summary>
    public readonly static string HTTP_INTEREST_USERS_URI = "api/interestedUsers";
    /// <summary>
    /// 换一换
    /// </summary>
    public readonly static string HTTP_RECOMMEND_USERS_URI = "api/recommendUsers";
    /// <summary>
    /// 手机通讯录
    /// </summary>
    public readonly static string HTTP_PHONE_USERS_URI = "api/phoneBookUsers";
    /// <summary>
    /// 首页面搜索好友用户列表
    /// </summary>
    public readonly static string HTTP_FRIENDS_USERS_URI = "api/fetchFriendUsers";
    /// <summary>
    /// 搜索好友用户
    /// </summary>
    public readonly static string HTTP_SEARCH_USERS_URI = "api/searchUsers";
    /// <summary>
    /// 发起关注和移除用户
    /// </summary>
    public readonly static string HTTP_OPERATE_USERS_URI = "api/friendOperate";
    /// <summary>
    /// 举报对方接口
    /// </summary>
    public readonly static string HTTP_ACCUSED_USERS_URI = "api/accusedUser";
    #endregion
    /// <summary>
    /// 请求是否可以和陌生人聊天
    /// </summary>
    public readonly static string HTTP_FETCH_USERS_CANCHAT = "api/fetchStrangerGreetStatus";
    /// <summary>
    /// 请求用户基本信息
    /// </summary>
    public readonly static string HTTP_FETCH_USERS_IMINFO = "api/fetchImUserInfo";
    /// <summary>
    /// 分享卡片用户基本信息
    /// </summary>
    public readonly static string HTTP_FETCH_SHARE_INFO = "api/fetchShareInfo";
    /// <summary>
    /// 获取日志上传地址
    /// </summary>
    public readonly static string HTTP_FETCH_UPLOAD_INFO = "api/getUploadInfo";
    /// <summary>
    /// A path separate from HTTP_FETCH_UPLOAD_INFO above, with its own string.
    /// </summary>
    public readonly static string HTTP_FETCH_FRAME_LOG_UPLOAD_INFO = "api/getFrameLogUploadInfo";

    /// <summary>
    /// Has no summary comment; the value is a plain relative path.
    /// </summary>
    public readonly static string HTTP_UP_PHONE_BOOKS = "api/upPhoneBooks";
	/// <summary>
	/// 返回写首页
	/// </summary>
    public readonly static string HTTP_JOIN_LAST_ROOM = "gameCommon/joinLastRoom";
	/// <summary>
	/// These entries use trailing line comments instead of summaries; the modifier order varies,
	/// but "readonly static" and "static readonly" mean the same in C#.
	/// </summary>
	public readonly static string HTTP_TO_BLACK_LIST = "api/toBlacklist"; //加入黑名单
    public readonly static string HTTP_CANCEL_BLACK_LIST = "api/cancelBlacklist"; //取消加入黑名单
    public readonly static string HTTP_FETCH_BLACK_LIST = "api/fetchUserBlackList"; //获取黑名单
    public readonly static string HTTP_FETCH_USER_BLACK_LISTED = "api/fetchUserBlackListed"; //在指定屏蔽人列表中查找是否含有指定 UID，
	public readonly static string HTTP_INVITE_NEW_USER = "api/inviteNewUser"; //邀请码        	
    /// <summary>
    /// These three drop the HTTP_ prefix in their names, yet they are request paths like the
    /// others.
    /// </summary>
    public static readonly string FETCH_COMPLETED_USER_TASK = "api/fetchCompletedUserTask";
    public static readonly string FETCH_USER_TASK = "api/fetchUserTask";
    public static readonly string UPDATE_COMPLETE_USER_TASK = "api/updateCompletedUserTask";
    /// <summary>
    /// 发动作接口
    /// </summary>
    public readonly static string SENDACTION = "api/sendAction";
    /// <summary>
    /// 礼物赠送接口
    /// </summary>
    public readonly static string HTTP_SEND_GIFT = "gift/sendGift";
    /// <summary>
    /// 收藏动作套装
    /// </summary>
    public readonly static string COLLECT_ACTION = "api/collectAction";
    /// <summary>
    /// 根据id获取动作
    /// </summary>
    public readonly static string FETCH_ACTION_INFO = "api/fetchActionInfoById";
    /// <summary>
    /// 查询房间类型（PS交友房，最佳合照房）
    /// </summary>
    public readonly static string FETCH_TAKE_PHOTO_LABEL_LIST = "takePhotoScene/fetchTakePhotoLabelList";
    /// <summary>
    /// 查询房间列表（PS交友房，最佳合照房）
    /// </summary>
    public readonly static string FETCH_TAKE_PHOTO_SCENE_LIST = "takePhotoScene/fetchTakePhotoSceneList";
    /// <summary>
    /// 拉取我创建的房间
    /// </summary>
    public readonly static string FETCH_MY_ROOM_LIST = "takePhotoScene/fetchMyRoomList";
    /// <summary>
    /// 根据ID查询单个场景（PS交友房，最佳合照房）
    /// </summary>
    public readonly static string FETCH_TAKE_PHOTO_SCENE_INFO = "takePhotoScene/fetchTakePhotoSceneInfo";
    /// <summary>
    /// 查询房间基本信息
    /// </summary>
    public readonly static string FETCH_ROOM_INFO = "takePhotoScene/fetchRoomInfo";
    /// <summary>
    /// 查询房间用户列表
    /// </summary>
    public readonly static string FETCH_ROOM_USER_LIST = "takePhotoScene/fetchRoomUserList";
    /// <summary>
    /// 创建拍照场景的接口
    /// </summary>
    public readonly static string CREATE_ROOM = "takePhotoScene/createRoom";
    /// <summary>
    /// 进入拍照场景的接口
    /// </summary>
    public readonly static string JOIN_ROOM = "takePhotoScene/joinRoom";
    /// <summary>
    /// 进入拍照场景的视频接口
    /// </summary>
    public readonly static string JOIN_VIEDO = "takePhotoScene/joinVideo";
    /// <summary>
    /// This entry and the next belong to the "takePhotoScene/" group alongside the room entries
    /// above.
    /// </summary>
    public static readonly string MODIFY_ROOM_DESCRIPTION = "takePhotoScene/modifyRoomDescription";
    public static readonly string SET_ROOM_TO_SHOW = "takePhotoScene/setRoomToShow";

    /// <summary>
    /// Has no summary comment; it uses the "api/" prefix.
    /// </summary>
    public readonly static string HTTP_TEXT_CHECK = "api/textCheck";

    /// <summary>
    /// Has no summary comment; it uses the "api/" prefix.
    /// </summary>
    public readonly static string HTTP_FETCH_CHECK_TOKEN = "api/fetchCheckToken";

    #region 游戏统计模块
    /// <summary>
    /// Opens the statistics region; the values are static readonly strings like the rest.
    /// </summary>
    public readonly static string COMMON_STATS = "api/commonStats";

    /// <summary>
    /// A path distinct from COMMON_STATS, so the single and batch forms are addressed separately.
    /// </summary>
    public readonly static string BATCH_COMMON_STATS = "api/batchCommonStats";

    /// <summary>
    /// Sits inside the statistics region but has no comment; it uses the "api/" prefix.
    /// </summary>
    public readonly static string HTTP_LOTTERY = "api/lottery";

    //获取每日公益项目，兼职项目，学习成长项目
    public readonly static string HTTP_FETCH_COIN_TASK_DATA = "api/fetchCoinTaskData";

    //记录完成每日公益项目，兼职项目，学习成长项目
    public readonly static string HTTP_RECORD_TASK_EVENT = "api/recordTaskEvent";

    //统计APP置前置后时间
    public readonly static string HTTP_FRONT_BACK_EVENT = "api/switchBackGround";
    #endregion

}
