/// <summary>
///   <para>玩家无敌结束【返回】</para> 
/// </summary>   
public class SFInvincibleRes
{
    /// <summary>
    /// Player whose invincible time has ended.
    /// </summary>
    public long userId;
}
