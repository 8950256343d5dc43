/*
 * Returned hit result, giving the thrower's id and the targets' transforms.
 */
using System.Collections.Generic;

/// <summary>
///   <para>击中别人后的结果同步结构体【返回】</para> 
/// </summary>   
public class SFAttackResultRes
{
    public long userId;
    public List<SFTransformData> target;
}
