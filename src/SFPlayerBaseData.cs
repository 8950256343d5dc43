/// <summary>
///   <para>角色初始化UserState数据结构</para> 
/// </summary>   
public class SFPlayerBaseData
{
    public long userId; // 玩家id

    public string nickName; // 玩家昵称

    public string headUrl; // 玩家头像

    public int gender; // 性别

    /// <summary>
    /// Snowball-specific player state nested under the base profile.
    /// </summary>
    public SFPlayerData extends;
}
