/*
 * Singleton that starts and tracks per-user avatar figure downloads. Down checks the status held
 * by AvatarFigureService: a finished or failed non-game figure answers the callback at once.
 * Otherwise the callback is queued in the CallBackManager, and unless a download is already
 * Progressing, a new FigureDownloadTask starts fetching and later invokes the queued callbacks.
 * PreDown and StopPreDown maintain a list of user ids to pre-download, with an optional
 * five-second delay run as a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Avatar.DownloadPlugin;
using UnityEngine;

public class FigureDownloadService : Singleton<FigureDownloadService>
{
    /// <summary>
    /// Keyed by user id. Only the first task per user is stored, and that is the one StopPreDown
    /// stops.
    /// </summary>
    private Dictionary<long, FigureDownloadTask> _tasks;
    private List<long> _preDownIds;
    readonly CallBackManager _callBackManager;

    public FigureDownloadService()
    {
        _callBackManager = new CallBackManager();
        _preDownIds = new List<long>();
       _tasks = new Dictionary<long, FigureDownloadTask>();
    }

    /// <summary>
    /// Downloads only if the id is still listed after five seconds, so a StopPreDown during the
    /// wait cancels it.
    /// </summary>
    IEnumerator DelayToInvoke(long userId)
    {
        yield return new WaitForSeconds(5);

        if (_preDownIds.Contains(userId))
        {
            Down(userId, string.Empty, false);
        }
    }

    // 预下载，延时5秒执行
    public void PreDown(long userId, bool delay = false)
    {
        if (!_preDownIds.Contains(userId)) 
        {
            _preDownIds.Add(userId);
        }

        if (delay)
        {
            UIAdapter.Instance.StartCoroutine(DelayToInvoke(userId));
        }
        else
        {
            Down(userId, string.Empty, false);
        }
    }

    // 中断预下载
    public void StopPreDown(long userId) 
    {
        if (_preDownIds.Contains(userId))
        {
            _preDownIds.Remove(userId);
        }

        if (_tasks.ContainsKey(userId))
        {
            _tasks[userId]?.StopTask();
        }

        // 在assetbundle下载前已经中断，形象状态一直出Progressing，所以这里强制刷新一下形象状态
        AvatarFigureService.Instance.NeedUpdate(userId, false);
    }

    // 下载用户形象
    public void Down(long userId, string extra, bool isGame, Action<AvatarFigureData, string> callback = null)
    {
        var state = Check(userId, isGame);
        // Game figures never take this shortcut, so they are fetched again even when already
        // finished.
        if (!isGame && (state == ResDownloadState.Error || state == ResDownloadState.Finished))
        {
            if (callback != null)
            {
                var figureData = AvatarFigureService.Instance.GetFigureData(userId, isGame); 
                callback(figureData, extra);
            }

            return;
        }

        // Queued before the Progressing check, so a second caller during a running download is
        // answered when that download ends.
        _callBackManager.AddCallback(userId, extra, callback);
        if (state == ResDownloadState.Progressing)
        {
            NorrovelDebug.WarningRed("用户形象下载中..Progressing");
            return;
        }

        // The constructor starts the fetch itself, so the task runs whether or not it gets stored
        // below.
        FigureDownloadTask task = new FigureDownloadTask(userId, isGame, (l, data) =>
        {
            _callBackManager.InvokeCallback(l, data);
        });
        if (!_tasks.ContainsKey(userId))
        {
            _tasks.Add(userId, task);
        }
    }


    public ResDownloadState Check(long userId, bool isGame)
    {
        return AvatarFigureService.Instance.GetFigureDataStatus(userId, isGame);
    }
}
