using System.Collections.Generic;

public class GameRankResultData
{
    /// <summary>
    /// 倒计时（秒）
    /// </summary>
    public int countdown { get; set; }

    /// <summary>
    /// 排行榜列表
    /// </summary>
    public List<UserRankData> rankingList { get; set; }

    /// <summary>
    /// 根据ID获得对应的得分，若没有找到则返回0，避免为null
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int GetScoreValueWithId(int id)
    {
        // A null ranking list gives 0, the same result as a missing player.
        if (rankingList == null)
        {
            return 0;
        }

        // Find returns the first entry with a matching userId; any duplicate entries after it are
        // ignored.
        var rankData = rankingList.Find((rank) =>
        {
            return id.Equals(rank.userId);
        });
        
        // Callers cannot tell a score of 0 from a player who is not in the list.
        return rankData == null ? 0 : rankData.score;
    }
}

/// <summary>
/// 用户排位数据
/// </summary>
public class UserRankData : UserData
{
    /// <summary>
    /// 当前的分段信息
    /// </summary>
    public GameSegmentData gameSegment;
    
    /// <summary>
    /// 上一局的分段信息
    /// </summary>
    public GameSegmentData lastGameSegment;

    /// <summary>
    /// The current and last-game tiers are public fields, not properties, and start null until
    /// assigned.
    /// </summary>
    public TaskCompletedValue gainedUserScore;
}
