/// <summary>
/// IM 本地数据的工具。
/// </summary>
public static class IMDB
{
    /// <summary>
    /// 测试用时间戳：当前 Unix 毫秒时间戳加上 offsetMs 毫秒。
    /// </summary>
    public static long TestTimestamp(long offsetMs)
    {
        return Base.GetTimeStamp() + offsetMs;
    }
}
