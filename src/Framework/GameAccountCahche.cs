/*
 * Lazily created, process-wide holder of account cache data whose only field, LeaveTime, is set
 * once when the instance is built.
 */
using System;
using System.Diagnostics;

/// <summary>
/// 账号相关的运行期缓存。GameCacheInfo.LeaveTime 是上一次运行结束的时刻：
/// 在它之前开始发送、还处于"发送中"的消息不会再有结果，要标成失败。
/// 本进程启动之前发出的消息都属于上一次运行，所以取本进程的启动时刻。
/// </summary>
public class GameAccountCahche
{
    public class CacheInfo
    {
        public DateTime LeaveTime;
    }

    private static GameAccountCahche mInstance;

    public CacheInfo GameCacheInfo { get; private set; }

    private GameAccountCahche()
    {
        GameCacheInfo = new CacheInfo { LeaveTime = Process.GetCurrentProcess().StartTime };
    }

    public static GameAccountCahche GetInstance()
    {
        // The instance is created on the first call with no lock; every later call returns that
        // same object.
        if (mInstance == null)
        {
            mInstance = new GameAccountCahche();
        }
        return mInstance;
    }
}
