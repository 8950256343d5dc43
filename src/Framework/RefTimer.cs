using System;

/// <summary>
/// TimerManager.Refresh 每帧推进的计时器：passTime 累计到 intervalTime 时调用 timerHandler。
/// </summary>
public class RefTimer
{
    /// <summary>间隔（秒）</summary>
    public float intervalTime;

    /// <summary>已经等待的时间（秒）</summary>
    public float passTime;

    public bool isClosed;

    public bool isPaused;

    /// <summary>为 true 时这一次到点跳过，下一帧再执行</summary>
    public bool isSoon;

    public Action timerHandler;
}
