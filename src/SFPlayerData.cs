/*
 * Per-player network state: transform and movement lists, action code, role, kill and rescue
 * counts, the id being helped to unfreeze, and two timers.
 */
using System.Collections.Generic;

/// <summary>
///   <para>游戏角色数据结构</para> 
/// </summary>   
public class SFPlayerData
{
    public List<float> position;
    public List<float> rotation;
    public List<float> modelRotation;
    public List<float> scale;
    public List<float> moveDirection;
    public long helpUnfreezeingId;
    public int actionCode;
    public int role;
    public int killCount;
    public int rescueCount;
    public float invincibleTime;
    public float iceboundTime;
}
