using UnityEngine;
/// <summary>
/// Not an Action, so calls on it bind to the Delegate overload of InvokeGracefully.
/// </summary>
//计时器控制节点
/// <summary>
/// 计时器控制节点
/// </summary>
public class TimerModel
{
    /// <summary>
    /// 计时器ID
    /// </summary>
    public int Id;
    /// <summary>
    /// 计时器需要触发的时间
    /// </summary>
    public double Time;
    /// <summary>
    /// 计时器需要触发的事件
    /// </summary>
    private TimerDelegate timeEndHandler;
    /// <summary>
    /// 计时器控制节点
    /// </summary>
    /// <param name="id"></param>
    /// <param name="time"></param>
    /// <param name="td"></param>
    public TimerModel(int id, double time, TimerDelegate td)
    {
        Id = id;
        Time = time;
        timeEndHandler = td;
    }
    /// <summary>
    /// 触发需要执行的事件
    /// </summary>
    public void Run()
    {
        // Runs through DynamicInvoke with no arguments; a null handler is skipped without error.
        timeEndHandler.InvokeGracefully();
    }
}
