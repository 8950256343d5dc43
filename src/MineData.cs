using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared constants, static room state and the enums used in server messages.
/// </summary>
public sealed class MineData
{

    public const int PLAYER_COUNT = 6;
    /// <summary>
    /// Compared with incoming ROOM_INFO ids to detect a room change.
    /// </summary>
    public static int RoomId;
    public static bool MyselfIsPlayer;
    /// <summary>
    /// Initialised once, when MineData's static fields are first touched. Its userId is read from
    /// BaseModel at that moment and does not follow later changes.
    /// </summary>
    public static UserData Me = new UserData {
        userId = (int)Singleton<BaseModel>.Instance.userId,
        headUrl = "https://img.example/icon/avatar.jpg",
        gender = Gender.Female,
        nickName = "Robin",
    };


    public class MarkLocatoin
    {
        string _x;
        public  string X { get => _x; set => _x = value; }

        string _y;
        public  string Y { get => _y; set => _y = value; }
        
    }
    
  

    /// <summary>
    /// 性别
    /// </summary>
    public enum Gender {
        /// <summary>
        /// 男性
        /// </summary>
        Male = 1,
        /// <summary>
        /// 女性
        /// </summary>
        Female = 2,
        Unknown = 0
    }
    /// <summary>
    /// 角色类型
    /// </summary>
    public enum Role {
        /// <summary>
        /// 未知
        /// </summary>
        None = 0,
        /// <summary>
        /// 玩家
        /// </summary>
        Player = 1,
        /// <summary>
        /// 观察者
        /// </summary>
        Viewer = 2,
    }
    /// <summary>
    /// 准备状态
    /// </summary>
    public enum ReadyState {
        /// <summary>
        /// 未准备
        /// </summary>
        Unready = 1,
        /// <summary>
        /// 已准备
        /// </summary>
        Ready = 2
    }
    /// <summary>
    /// 游戏状态
    /// </summary>
    public enum GameState {
        /// <summary>
        /// 准备状态
        /// </summary>
        Preparing = 1,
        /// <summary>
        /// 回合进行中
        /// </summary>
        RoundStart = 2,
        /// <summary>
        /// 回合结束
        /// </summary>
        RoundEnd = 3,
        /// <summary>
        /// Negative values mark conditions outside the normal 1 to 3 round cycle.
        /// </summary>
        UserOffline = -1,
        Error = -10086
    }
    /// <summary>
    /// 游戏操作行为类型
    /// </summary>
    public enum RoundMarkType {
        /// <summary>
        /// Values are fixed by the server's numbering.
        /// </summary>
        Nil = 1,
        Number = 2,
        Hide = 3,
        MarkmineTrue = 4,
        MarkmineFalse = 5,
        MarkUser = 6
    }
    public enum RoundMarkAction {
        /// <summary>
        /// 标记地雷
        /// </summary>
        MarkMine = 1,
        /// <summary>
        /// 忽略标记
        /// </summary>
        MarkNil = 2,
        None = 0
    }
}
