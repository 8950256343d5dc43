using System.Collections.Generic;

/// <summary>
/// Request sent when a snowball is spawned; its fields match SFCreateSnowBallRes.
/// </summary>
public class SFCreateSnowBallReq
{
    /// <summary>
    ///     发射雪球玩家的id
    /// </summary>
    public long userId;

    /// <summary>
    /// 生成的雪球id
    /// </summary>
    public string snowballId;

    /// <summary>
    ///     雪球创建坐标
    /// </summary>
    public List<float> position;

    /// <summary>
    ///     雪球朝向
    /// </summary>
    public List<float> rotation;

    /// <summary>
    ///     位移量
    /// </summary>
    public List<float> shootDirection;
}
