/*
 * Incoming action-change payload. SFModel casts actionCode to ActionType to choose which event to
 * raise.
 */
using System.Collections.Generic;

/// <summary>
///   <para>角色运动状态改变数据</para> 
/// </summary>   
public class SFPlayerActionChangeRes : SFTransformData
{
    public int actionCode;
    public long helpUserId;
    public List<float> moveDirection;
    public List<float> attackAngle;
    public List<long> targetUserId;
    public int status;
}
