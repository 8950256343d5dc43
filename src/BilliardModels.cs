/*
 * Declares the data shapes exchanged with the game server as JSON: request bodies, response and
 * broadcast bodies, and the nested records they carry such as users, balls, ball counts and chat
 * message bodies. Nearly all are plain public fields with no behaviour; the one computed member is
 * UsersData.GenderType. LitJson's JsonMapper, used by BilliardModel, matches JSON keys to these
 * field names, so renaming a field changes which key it reads or writes.
 */
using System.Collections.Generic;

public class ContinueWaitingRes
{
}

public class ActBodyData : TextBodyData
{
    public long ActId;

    public int TagId;

    public long SendUserID;

    public long TargetUserID;

    public string ShowText;
}

public class BodyData
{
    public int giftId;

    public long toUserId;

    public string audioUrl;

    public string imageUrl;

    public string content;
}

public class CoutDownData
{
    public int roundResult;

    public int gameStart;

    public int defaultGameStart;

    public int defaultRoundResult;
}

public class EmojiBodyData : TextBodyData
{
    public string imageUrl;
}

public class FromUserData
{
    public long userId;

    public string nickName;

    public string headUrl;
}

public class GameCommonMessageData
{
    public long gameId;

    public int groupId;

    public long messageId;

    public int type;

    public int msgChannel;

    public FromUserData fromUser;

    public BodyData body;
}

public class GameSegmentData
{
    public int maxStarCount;
    public int segment;
    public string segmentName;
    public int starCount;
    public int level;
    public int subLevel;
    public string levelImageUrl;
    public List<string> starImageUrl;

}

public class GiftBodyData : TextBodyData
{
    public long GiftId;
}

/// <summary>
/// These are the elements of the leftBalls lists in RoundStartRes and RoomInfoRes. BilliardModel
/// keeps the round-start list as received, without checking colours for duplicates.
/// </summary>
public class LeftBallData
{
    /// <summary>
    /// 球的颜色
    /// </summary>
    public int color;

    /// <summary>
    /// 数量
    /// </summary>
    public int count;

    /// <summary>
    /// 分数
    /// </summary>
    public int score;
}

/// <summary>
/// Holds one ball on the table. BilliardModel keys its dictionary by id, so two balls sharing an id
/// collapse into one entry.
/// </summary>
public class OldMapData
{
    public double x;

    public double y;

    public string headUrl;

    public string id;

    /// <summary>
    /// 弹珠持有的人
    /// </summary>
    public long userId;

    public string nickName;

    public int color;
}

public class RankingListData
{
    public long userId;

    public string headUrl;

    public string nickName;

    public int score;

    public int gender;

    public GameSegmentData gameSegment;

    public GameSegmentData lastGameSegment;

    public TaskCompletedValue gainedUserScore;
}

public class RoomData
{
    public List<UsersData> users;

    public List<VisitorData> visitor;
}

/// <summary>
/// Base of ActBodyData, EmojiBodyData and GiftBodyData, which therefore all carry content too.
/// BodyData is a separate class that repeats content rather than inheriting it.
/// </summary>
public class TextBodyData
{
    public string content;
}

public class UsersData
{
    public int roomId;

    public int status;

    public int score;

    public int role;

    public long userId;

    public string nickName;

    public string headUrl;

    public string halfBodyImg;

    public int gender;

    public int skipRound;

    public int position;

    public string giftUrl;

    /// <summary>
    /// Computed from gender on each read: 1 gives Boy, 2 gives Girl, and any other value, including
    /// 0 when the key was absent, gives Unknown.
    /// </summary>
    public GenderType GenderType
    {
        get
        {
            switch (gender)
            {
                case 1:
                    return GenderType.Boy;
                case 2:
                    return GenderType.Girl;
                default:
                    return GenderType.Unknown;
            }
        }
    }

    public bool lineUp;

    public int value;

    public int withdrawTimes;
}

public class VisitorData
{
    public long userId;

    public string headUrl;

    public int gender;

    public string nickName;

    public string giftUrl;

    public int role;

    public bool lineUp;

    public int speak; // 1: 可连麦
}

/// <summary>
/// BilliardModel forwards this whole object to the UI with SetOtherPlayerShoot, but only when round
/// equals its current round.
/// </summary>
public class DissBallBroadcastRes
{
    public long userId;

    public int round;

    public double x;

    public double y;

    public double power;
}

/// <summary>
/// Its direction fields are named vectorX and vectorY, whereas DissBallBroadcastRes names them x
/// and y, so the two classes are not interchangeable for JSON mapping.
/// </summary>
public class DissBallReq
{
    public int round;

    public double vectorX;
    
    public double vectorY;
    
    public double power;
}

/// <summary>
/// When round matches, its map replaces the whole ball dictionary in BilliardModel, so an empty
/// list leaves the table empty.
/// </summary>
public class DissBallResultBroadcastRes
{
    public int round;

    public List<OldMapData> map;

}

public class DissBallResultReq
{
    public int round;

    public List<OldMapData> map;
}

public class EntryGameRequestReq
{
}

public class FireTheHoleBroadcastRes
{
    public long userId;

    public int value;

    public int position;

    public int score;

}

public class FireTheHoleRes
{
    public int id;

    public int round;

}

public class GameMsgRequestReq
{
    public long gameId;

    public int type;

    public int msgChannel;

    public long from;


    public long to;

    public BodyData body;
    
}

public class GameMsgRes
{
    public int msgType;

    public int msgChannel;

    public FromUserData fromUser;

    public string to;

    public object body;

    public long roomId;

    public int gameId;

}

public class GameOverRes
{
    public int roomId;

    public int countdown;

    public int result;

    public List<RankingListData> rankingList;

    public List<GameOverMeadlVO> medalList;
}

/// <summary>
/// On GAME_START its map rebuilds the model's ball dictionary, with no round check.
/// </summary>
public class GameStartRes
{
    public List<OldMapData> map;
}

public class GroupInfoRequestReq
{
    public int groupId;

}

public class GroupInfoRes
{
    public List<UsersData> users;

    public int roomSizeMin;

    public int roomSizeMax;

    public int groupId;

}

public class GroupMatchRequestReq
{
    public int groupId;

}

public class GroupMatchRes
{
    public int roomId;

    public bool start;

}

public class JoinGroupRequestReq
{
    public int groupId;

}

public class JoinGroupRes
{
    public UsersData userInfo;

}

public class JoinRoomReq
{
    public long userId;

    public long roomId;

}

public class JoinRoomRes
{
    public UsersData userInfo;

}

public class LeaveGroupRequestReq
{
    public long groupId;

}

/// <summary>
/// 退出
/// </summary>
public class LeaveGroupRes
{
    public long userId;

}

public class LeaveRoomForceRes
{
    public long userId;

}

public class LeaveRoomReq
{
}

public class LeaveRoomRes
{
    public long userId;
    public int role;
    public int position;
}

/// <summary>
/// Only round is read. When it equals the current round, the model raises RoundEnd with that round
/// number.
/// </summary>
public class PullDissBallResultRes
{
    public int round;

}

public class Rematch_RequestReq
{

}

public class RematchRes
{
    public int roomId;

}

public class RoomInfoRes
{
    public int roomId;

    public string teamId;

    public int status;

    public int type;

    public int round;

    public int role;

    public double progress;

    public List<LeftBallData> leftBalls;

    public bool hasClicked;

    public long currentUserId;

    public long lastOperateTime; //服务器的时间

    public int remainOperateTime;

    public int defaultOperateTime; //系统默认倒计时时间

    public int mineUserCount;

    public long countDownMS;
    public bool ready;
    public RoomData room;

    /// <summary>
    /// 弹珠数据
    /// </summary>
    public List<OldMapData> map;

    public CoutDownData countDown;
}

public class RoundResultRes
{
    public long roomid;

    public int countdown;

    public List<UsersData> users;

    public List<OldMapData> map;

}

public class RoundStart
{
}

/// <summary>
/// BilliardModel.OnReceiveRoundStart reads this: round becomes the current round, leftBalls
/// replaces the remaining-ball list, addBall is merged into the ball dictionary, and countdown is
/// divided by 1000 before it reaches the UI.
/// </summary>
public class RoundStartRes
{
    public int roomId;

    public int round;

    public int countdown;

    public double progress;

    public List<LeftBallData> leftBalls;

    public long currentUserId;

    public List<OldMapData> addBall;
}

public class SwitchLineUpRequestReq
{
    public bool lineUp;
}

public class SwitchLineUpRes
{
    public long userId;

    public bool lineUp;
}

public class SwitchRoleRequestReq
{
    public int role;

    public int position;

}

public class SwitchRoleRes
{
    public long userId;

    public int role;

    public int position;

}

public class SyncRotationBroadcastRes
{
    public double x;

    public double y;

    public long userId;
}

public class SyncRotationReq
{
    public double x;

    public double y;
}

/// <summary>
/// BilliardModel sends SYNC_USERS_REQUEST with a literal {} body, the same JSON an empty class
/// produces.
/// </summary>
public class SyncUsersRequestReq
{
}

public class SyncUsersRes
{
    public List<UsersData> users;

    public List<VisitorData> visitors;
}
