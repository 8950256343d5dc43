/*
 * The folder properties rebuild their path and check the disk on every read. FileName and TimeSpan
 * touch no files, and the file counter and stopwatch are static, process-wide state.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

/// <summary>
/// 统计上报用的目录和时间工具。记录先写在 Statistics_Temp，写满一个文件后移到 Statistics 等待上传，
/// 上传成功后移到 Statistics_Delete 再定时删除。目录名都以 "/" 结尾，取的时候不存在就创建。
/// PersistentDataPath 要在主线程先设置（StatisticsManager.Awake）。
/// </summary>
public static class StatisticsUtil
{
    public static string PersistentDataPath;

    private static readonly Stopwatch mClock = Stopwatch.StartNew();

    private static int mFileIndex;

    public static string StatisticsFolder
    {
        get { return Folder("Statistics"); }
    }

    public static string StatisticsTempFolder
    {
        get { return Folder("Statistics_Temp"); }
    }

    public static string StatisticsDeleteFolder
    {
        get { return Folder("Statistics_Delete"); }
    }

    /// <summary>
    /// 新记录文件的名字（不带扩展名），如 statistics_1531305005589994200_8_：当前纳秒时间戳加本进程内的序号。
    /// </summary>
    public static string FileName()
    {
        // Ticks are 100 ns units since the Unix epoch, so multiplying by 100 gives nanoseconds at
        // 100 ns resolution.
        long nanoseconds = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks * 100;
        // Interlocked keeps the counter unique across threads, so two names made in the same tick
        // still differ.
        return "statistics_" + nanoseconds + "_" + Interlocked.Increment(ref mFileIndex) + "_";
    }

    /// <summary>
    /// 从程序启动起经过的时间（单调递增，不受改系统时间影响）。
    /// </summary>
    public static TimeSpan TimeSpan()
    {
        return mClock.Elapsed;
    }

    private static string Folder(string name)
    {
        // A PersistentDataPath of "/data/app" gives "/data/app/Statistics/".
        string folder = PersistentDataPath + "/" + name + "/";
        if (!Directory.Exists(folder))
        {
            Directory.CreateDirectory(folder);
        }
        return folder;
    }
}
