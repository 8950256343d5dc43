/// <summary>
///   <para>同步玩家状态【返回】</para> 
/// </summary>   
public class SFSyncUserStateRes
{
    /// <summary>
    /// Player whose status is synced.
    /// </summary>
    public long userId;
    public int status;
}
