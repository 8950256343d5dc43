/// <summary>
/// Groups the room, game and group identifiers; all default to 0 when not set.
/// </summary>
public class CommonData
{
    /// <summary>
    /// 房间ID
    /// </summary>
    public int roomId { get; set; }

    /// <summary>
    /// 游戏ID
    /// </summary>
    public int gId { get; set; }


    /// <summary>
    /// 分组ID
    /// </summary>
    public int groupId { get; set; }
}
