/*
 * Hit result sent after a snowball lands: thrower, snowball id, target transforms.
 */
using System.Collections.Generic;

/// <summary>
///   <para>击中别人后的结果同步结构体</para> 
/// </summary>   
public class SFAttackResultReq
{
    public long userId;
    public string snowballId;
    public List<SFTransformData> target;
}
