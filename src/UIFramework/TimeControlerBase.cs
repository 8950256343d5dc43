/// <summary>
/// 计时器的公共定义
/// </summary>
public class TimeControlerBase
{
    /// <summary>
    /// 计时刷新的格式，值就是 TimeControler 的刷新间隔（秒）
    /// </summary>
    public enum eTimeFomat
    {
        /// <summary>
        /// 每秒刷新，显示剩余总秒数
        /// </summary>
        TIME_FOMAT_SECOND = 1,
    }
}
