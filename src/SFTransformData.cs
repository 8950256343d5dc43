/*
 * Shared transform payload: user id plus position, rotation and model rotation as float lists.
 */
using System.Collections.Generic;

/// <summary>
///   <para>玩家的位置信息</para> 
/// </summary>   
public class SFTransformData
{
    public long userId;
    public List<float> position;
    public List<float> rotation;
    public List<float> modelRotation;
}
