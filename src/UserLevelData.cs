/// <summary>
/// 用户等级数据
/// </summary>
public class UserLevelData
{
    /// <summary>
    /// 当前段位
    /// </summary>
    public int segment { get; set; }

    /// <summary>
    /// 段位名称
    /// </summary>
    public string segmentName { get; set; }

    /// <summary>
    /// 星级数
    /// </summary>
    public int starCount { get; set; }

    /// <summary>
    /// 最大星级数
    /// </summary>
    public int maxStarCount { get; set; }

    /// <summary>
    /// 当前段位的等级
    /// </summary>
    public int level { get; set; }

    /// <summary>
    /// 当前等级
    /// </summary>
    public int subLevel { get; set; }
}
