/*
 * Declares the payload shapes the client reads from the server for a snowball room. They cover
 * readiness and its countdown, the player who joined, room and current-game state, game-over
 * results per player and per team, and a user's segment. Durations are milliseconds held in long.
 * Team scores are always a Dictionary keyed by string.
 */
using System.Collections.Generic;


/// <summary>
/// Describes one medal with four icon addresses: lit and unlit, each at full and small size.
/// </summary>
public class GameOverMeadlVO
{
    public int id;
    public string medalName;
    public string lightIcon; //点亮状态下勋章的地址
    public string unlitIcon; //未点亮状态下勋章的地址
    public string xsLightIcon; //点亮状态的缩小版的勋章地址
    public string xsUnlitIcon; //未点亮的状态的缩小版的勋章地址
    public int innerTypeId; //前端的类型
}

/// <summary>
/// 准备状态更新
/// </summary>
public class GameReadyVO
{
    public bool ready; //是否准备
    /// <summary>
    /// Countdown length in milliseconds.
    /// </summary>
    public long countDownMS; //倒计时
}

public class LGameJoinRoomVO
{
    public NewGamePlayerBaseData userInfo;
}

/// <summary>
/// 游戏结束的话
/// </summary>
public class LGameOverVO
{
    /// <summary>
    /// 最终的结算得分以及胜利方
    /// </summary>
    public LGameOverInfo gameInfo;
}

/// <summary>
/// winner holds the winning side as an int. detail lists each player's record, and teamScore maps a
/// team key to its points, the same shape used in LSnowBattleInfoVO and LGameInfo.
/// </summary>
public class LGameOverInfo
{
    /// <summary>
    /// 获胜方
    /// </summary>
    public int winner;

    /// <summary>
    /// 对局阶段耗时ms
    /// </summary>
    public long durationMs;

    /// <summary>
    /// 动画1的时长
    /// </summary>
    public long cartoon1Ms;

    /// <summary>
    /// 动画2的时长
    /// </summary>
    public long cartoon2Ms;

    /// <summary>
    /// 下一场开始的倒计时
    /// </summary>
    public long nextGameWaitDurationMs;

    /// <summary>
    /// 战绩信息
    /// </summary>
    public List<LGameOverPlayer> detail;

    /// <summary>
    /// 队伍的积分信息
    /// </summary>
    public Dictionary<string, int> teamScore;
}

/// <summary>
/// 玩家局内数据
/// </summary>
public class LGameOverPlayer
{
    public long userId;
    public string nickName;
    public string headUrl;
    public int originRole;
    public int role;
    public int killCount;
    public int coinCount;
    public bool isMvp;
    public int score;
    public int reward;
    public int rescueCount;
    /// <summary>
    /// winCoin and rankCoin are counted separately from coinCount and reward.
    /// </summary>
    public int winCoin; //获胜奖章的个数
    public int rankCoin; //排名奖章的个数
}

/// <summary>
/// 战斗的地图信息
/// </summary>
public class LSnowBattleInfoVO
{
    public List<NewGamePlayerBaseData> users; //玩家的列表

    /// <summary>
    /// 队伍的积分信息
    /// </summary>
    public Dictionary<string, int> teamScore;
}

/// <summary>
/// A full room snapshot that combines the players, the room state, the current game and the team
/// id.
/// </summary>
public class LGameRoomInfoVO
{
    public List<NewGamePlayerBaseData> users; //玩家的列表
    public LGameRoomInfo roomInfo; //房间信息的
    public LGameInfo gameInfo; //当前局信息
    public long groupId; //队伍id
    /// <summary>
    /// roomSizeMin is the headcount needed to start; roomSizeMax caps how many the room holds.
    /// </summary>
    public int roomSizeMin; //开局最小人数
    public int roomSizeMax; //房间最大人数
}

/// <summary>
/// 房间信息
/// </summary>
public class LGameRoomInfo
{
    public int roomId; //房间id
    public int status; //房间状态
    public int roomType; //房间类型
    /// <summary>
    /// Both times are milliseconds stored as long.
    /// </summary>
    public long countDownMS; //开局倒计时
    public long expectMS; //预期结束时间
}

/// <summary>
/// 当前局信息
/// </summary>
public class LGameInfo
{
    public int gameId; //当前场次的id
    public int mapId; //地图的id
    /// <summary>
    /// readyMS is in milliseconds, like the other time fields.
    /// </summary>
    public long readyMS;

    /// <summary>
    /// 队伍的积分信息
    /// </summary>
    public Dictionary<string, int> teamScore;

    /// <summary>
    /// preMapId sits beside mapId, so the previous and current maps can both be read from one
    /// snapshot.
    /// </summary>
    public int preMapId; //之前的地图信息
    public List<GolodInifo> coins; //遗留金币列表
}

/// <summary>
/// 用户分段信息下行
/// </summary>
public class UserSegmentServerVO
{
    /// <summary>
    /// level and subLevel are numeric tiers. starCount is the current star count out of
    /// maxStarCount, and starImageUrl holds the star image addresses.
    /// </summary>
    public int level; //段位等级 数值
    public string levelImageUrl; //图标url
    public int maxStarCount; //最大星数
    public int segment; //段位
    public string segmentName; //段位名称
    public int starCount; //星数
    public List<string> starImageUrl; //星星的数组
    public int subLevel; //子等级
}
