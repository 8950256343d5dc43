/*
 * Collects statistics events and sends them to the server, either one at a time right away or
 * batched into files that a two-second coroutine uploads later. Report hands slow events to a
 * StatisticsFile and starts a new file once the current one holds statisticsReportItemNum records.
 * Timer uploads every .txt in the statistics folder on its first tick, then every
 * statisticsReportIntervalTimeSS seconds while currTimestampMS is set. Files the server accepts
 * are moved to the delete folder, which Timer empties every half interval. GetTimestamp adds the
 * seconds since the last ResetStartTime to currTimestampMS.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using GRTools.Multithreading;
using LitJson;
using UnityEngine;
using XLua;
[Hotfix]
public class StatisticsManager : MonoSingleton<StatisticsManager>
{
    /// <summary>
    /// Fallback batch size that Report uses when statisticsReportItemNum is zero or negative.
    /// </summary>
    private int _defaultStatisticsReportItemNum = 20;
    /// <summary>
    /// Length of one Timer tick; each tick adds this to both counters, so the intervals are checked
    /// in 2-second steps.
    /// </summary>
    private float _delaySeconds = 2f;
    private float _totalSeconds = 0f;
    /// <summary>
    /// Upload interval in seconds. The delete sweep runs at half of it, for example every 300
    /// seconds with 600.
    /// </summary>
    public long statisticsReportIntervalTimeSS = 600; //10分钟
    /// <summary>
    /// Whole seconds from StatisticsUtil.TimeSpan at the last ResetStartTime call, or zero before
    /// any call.
    /// </summary>
    private long _startConfigAPICallbackTime = 0;
    private float _deleteTotalSeconds = 0f;
    public int statisticsReportItemNum;
    /// <summary>
    /// Base timestamp in milliseconds for GetTimestamp. Periodic uploads are skipped while it is
    /// zero or less.
    /// </summary>
    public long currTimestampMS = 0;
    private StatisticsFile _statisticsFile = null;
    private bool _isFirst = true; //App启动时 第一次
    private TaskQueue _serialQueue;
    /// <summary>
    /// One instance, built in Awake, is yielded on every tick.
    /// </summary>
    private WaitForSeconds _waitForSeconds;

    void Awake()
    {
        _serialQueue = new TaskQueue(1);
        _waitForSeconds = new WaitForSeconds(_delaySeconds);
        //这里初始化Application.persistentDataPath
        StatisticsUtil.PersistentDataPath = Application.persistentDataPath;
        StartCoroutine(Timer());
    }

    private System.Collections.IEnumerator Timer()
    {
        while (true)
        {
            yield return _waitForSeconds;
            // The first tick, about two seconds after Awake, uploads leftover files even while
            // currTimestampMS is still zero.
            if (_isFirst == true)
            {
                Debug.Log("<color=red>App启动的上传</color>");
                _isFirst = false;
                UploadRecord();
            }
            _totalSeconds += _delaySeconds;
            _deleteTotalSeconds += _delaySeconds;

            // With the defaults, _totalSeconds reaches 600 after 300 ticks of 2 seconds, and an
            // upload runs.
            if (_totalSeconds >= statisticsReportIntervalTimeSS)
            {
                Debug.Log("上传统计");
                _totalSeconds = 0f;
                if (currTimestampMS > 0)
                {
                    UploadRecord();
                }
            }
            // The division is on a long, so it truncates: an interval of 601 triggers the sweep at
            // 300 seconds.
            if (_deleteTotalSeconds>= statisticsReportIntervalTimeSS/2)
            {
                DeleteAllUnusedFile();
                _deleteTotalSeconds = 0f;
            }
        }
    }

    private void UploadRecord()
    {
        Debug.Log("上传统计");
        // Nothing is uploaded if the folder does not exist yet.
        if (Directory.Exists(StatisticsUtil.StatisticsFolder))
        {
            //遍历上传文件夹里的所有文件
            DirectoryInfo folder = new DirectoryInfo(StatisticsUtil.StatisticsFolder);
            foreach (FileInfo info in folder.GetFiles("*", SearchOption.AllDirectories))
            {
                string name = info.Name;//statistics_1531305005589994200_8_.txt
                // Only .txt files are sent. Any other file in the folder is left in place.
                if (name.EndsWith(".txt"))
                {
                    Debug.Log("上传的文件名字 : " + name);
                    string filePath = StatisticsUtil.StatisticsFolder + name;
                    // Each file goes out in its own request. It is moved away only when the server
                    // answers code 0, so a failed file is sent again on a later pass.
                    SlowReport(filePath);
                }
            }
        }
    }
    /// <summary>
    /// 返回的是秒  转换为 * 1000的毫秒  init的时候是在config api回调的时候调用的obtainTimestamp init时间戳的值 SetData上报的时候是timeSpan的差值和init的时间戳相加
    /// 这样timestamp得到的是带毫秒的时间戳
    /// </summary>
    /// <returns></returns>
    public long GetTimestamp()
    {
        TimeSpan timeSpan = StatisticsUtil.TimeSpan();
        // Whole seconds since ResetStartTime, as milliseconds, plus currTimestampMS. For example, with a reset at
        // 1000 s, a reading of 1005.7 s and currTimestampMS 5000, the result is 5000 + 5000 = 10000.
        return ((long)Math.Floor(timeSpan.TotalSeconds) - _startConfigAPICallbackTime) * 1000 + currTimestampMS;
    }

    /// <summary>
    /// 外部共享接口
    /// </summary>
    /// <param name="model">需要上报的数据</param>
    /// <param name="fast">是否需要马上上报</param>
    public void Report(StatisticsModel model, bool fast = false)
    {
        // Fast events skip the file batch and do not count toward its limit.
        if (fast)
        {
            FastReport(model);
            return;
        }
        // The file is created on the first slow report.
        if (_statisticsFile == null)
        {
            _statisticsFile = new StatisticsFile();
        }
        // An unset or non-positive limit falls back to 20.
        if (statisticsReportItemNum <= 0)
        {
            statisticsReportItemNum = _defaultStatisticsReportItemNum;
        }
        // The check runs before writing, so a full file is handed to MoveToRecord only when a
        // further event arrives, and that event goes into the new file.
        if (_statisticsFile.count >= statisticsReportItemNum)
        {
            //满20个(或者从settings里取值) 结束这次记录
            _statisticsFile.MoveToRecord();
            _statisticsFile = new StatisticsFile();
        }
        //写数据
        _statisticsFile.Record(model);
    }

    /// <summary>
    /// config api回调的时候 重置startTime
    /// </summary>
    public void ResetStartTime()
    {
        //得到当前时间时间戳
        TimeSpan timeSpan = StatisticsUtil.TimeSpan();
        // Truncated to whole seconds, so the subtraction in GetTimestamp works in the same unit.
        _startConfigAPICallbackTime = (long)Math.Floor(timeSpan.TotalSeconds);
    }

    #region 上报数据的逻辑处理

    /// <summary>
    /// Serializes one model and posts it to COMMON_STATS. The result is only logged, and a failed
    /// event is not kept or retried.
    /// </summary>
    private void FastReport(StatisticsModel model)
    {
        //转换为JSON
        string data = JsonUtility.ToJson(model);
        //向服务器上报数据
        MonoSingleton<NetMain>.Instance.Send(data, AppConfig.HTTP_SERVER_URL + NetCfg.COMMON_STATS, delegate (JsonData jd, int code)
        {
            if (code == 0)
            {
                Debug.Log("上报成功");
            }
            else
            {
                Debug.Log("上传失败 ：" + code);
            }
        });
    }

    private void SlowReport(string filePath)
    {
        if (File.Exists(filePath) == false)
        {
            Debug.Log("上传文件不存在 : " + filePath);
            return;
        }
        // FetchRecords turns the file's stored records into a single JSON body for the batch
        // endpoint.
        string json = StatisticsFile.FetchRecords(filePath);
        //向服务器上报数据
        MonoSingleton<NetMain>.Instance.Send(json, AppConfig.HTTP_SERVER_URL + NetCfg.BATCH_COMMON_STATS, delegate (JsonData jd, int code)
        {
            // Only code 0 moves the file. On any other code it stays in the statistics folder for
            // the next upload pass.
            if (code == 0)
            {
                Debug.Log("上报成功");
                //修改名字 转移到 delete 文件夹
                MoveToDeleteFolder(filePath);
            }
            else
            {
                Debug.Log("上传失败 ：" + code);
            }
        });
    }
    /// <summary>
    /// 修改名字 转移到 delete 文件夹
    /// </summary>
    /// <param name="filePath"></param>
    private void MoveToDeleteFolder(string filePath)
    {
        FileInfo info = new FileInfo(filePath);
        // The file keeps its name in the delete folder. FileInfo.MoveTo throws if a file with that
        // name already exists there.
        string pathTo  = StatisticsUtil.StatisticsDeleteFolder + info.Name;
        FileInfo newInfo = new FileInfo(pathTo);
        info.MoveTo(pathTo);
    }
    /// <summary>
    /// 将删除文件夹里的记录全部删除
    /// </summary>
    private void DeleteAllUnusedFile()
    {
        //先把文件复制粘贴到 Statistics_Delete
        //然后定时扫描 Statistics_Delete 里的文件 删除
        if (Directory.Exists(StatisticsUtil.StatisticsDeleteFolder))
        {
            DirectoryInfo folder = new DirectoryInfo(StatisticsUtil.StatisticsDeleteFolder);
            foreach (FileInfo info in folder.GetFiles("*", SearchOption.AllDirectories))
            {
                string name = info.Name;
                Debug.Log("删除的文件名字 : " + name);
                string filePath = StatisticsUtil.StatisticsDeleteFolder + name;
                // Every file in the delete folder is removed, whatever its extension.
                DeleteFile(filePath);
            }
        }
    }
    /// <summary>
    /// 删除文件
    /// </summary>
    /// <param name="filePath"></param>
    private void DeleteFile(string filePath)
    {
        FileInfo info = new FileInfo(filePath);
        info.Delete();
    }
    #endregion
    /// <summary>
    /// True until Timer has run its first tick.
    /// </summary>
    public bool IsFirst()
    {
        return _isFirst;
    }
}
