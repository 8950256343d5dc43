/*
 * Runs frame-driven timers from static state. init must run before Refresh, because it allocates
 * timerList. Refresh adds Time.deltaTime to each RefTimer, fires the due ones, then removes the
 * closed ones in a separate backward pass. The three factory methods each build a RepeatTimer and
 * store it in pipeProgressTimer, replacing the previous reference, so PipeProgressTimerClose and
 * PipeProgressTimerRelease act only on the most recently created timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 计时器委托
/// </summary>
public delegate void TimerDelegate();

public class TimerManager : SingletonOfMono<TimerManager>
{
    /// <summary>
    /// 创建的计时器列表
    /// </summary>
    private static List<RefTimer> timerList;

    /// <summary>
    /// 匹配进度计时器
    /// </summary>
    private static RepeatTimer pipeProgressTimer;

    /// <summary>
    /// 初始化
    /// </summary>
    public void init()
    {
        this.transform.localPosition = Vector3.zero;
        timerList = new List<RefTimer>();
    }

    /// <summary>
    /// Each tick lowers sec and fades the image toward alpha 1 - sec/totalSec over 0.1s; with sec 5
    /// and totalSec 10, the first tick gives sec 4 and alpha 0.6. The float casts avoid integer
    /// division, which would give 0. The second delegate closes the timer and invokes action.
    /// </summary>
    public static void MarchingTime(Transform image, int sec, int totalSec, Action action)
    {
        // timer is declared before it is built so the lambdas can capture it and call Close on the
        // very instance being constructed.
        RepeatTimer timer = null;
        pipeProgressTimer = timer = new RepeatTimer(
            () =>
            {
                sec -= 1;
                Debug.LogError("匹配进度====" + (float) sec / (float) totalSec);
                UITweenAlpha ga = image.GetComponent<UITweenAlpha>();
                ga.AlphaTo(1 - (float) sec / (float) totalSec, 0.1f);
            },
            () =>
            {
                timer.Close();
                action.Invoke();
            },
            sec);
    }

    /// <summary>
    /// On each tick, action1 runs when sec reaches exactly zero and action2 when IM's x position
    /// equals exactly 3.5; both checks run in the same tick, so both actions can fire together.
    /// </summary>
    public static void TimerControl(Action action1, Action action2, Transform IM, int sec)
    {
        RepeatTimer timer = null;
        pipeProgressTimer = timer = new RepeatTimer(
            () =>
            {
                sec -= 1;
                if (sec == 0)
                {
                    timer.Close();
                    action1.Invoke();
                }

                if (IM.position.x == 3.5f)
                {
                    timer.Close();
                    action2.Invoke();
                }
            },
            () => { return; },
            sec);
    }

    /// <summary>
    /// Returns the GameObject of the new timer's UnityTimer so the caller can keep or destroy it; a
    /// null action is allowed.
    /// </summary>
    public static GameObject SimpleTimer(Transform image, int sec, int totalSec, Action action)
    {
        RepeatTimer timer = null;
        pipeProgressTimer = timer = new RepeatTimer(
            () =>
            {
                sec -= 1;
                Debug.LogError("匹配进度====" + sec);
            },
            () =>
            {
                timer.Close();
                if (action != null)
                {
                    action.Invoke();
                }
            },
            sec);

        return pipeProgressTimer.UnityTimer.gameObject;
    }

    /// <summary>
    /// 关闭匹配进度计时器
    /// </summary>
    public static void PipeProgressTimerClose()
    {
        // Close leaves pipeProgressTimer set; PipeProgressTimerRelease instead stops and destroys
        // the UnityTimer and nulls the field.
        if (pipeProgressTimer != null)
        {
            pipeProgressTimer.Close();
        }
    }

    /// <summary>
    /// 释放匹配进度计时器
    /// </summary>
    public static void PipeProgressTimerRelease()
    {
        // UnityTimer is tested as a UnityEngine.Object, so an already-destroyed timer object
        // counts as false and is skipped.
        if (pipeProgressTimer != null && pipeProgressTimer.UnityTimer)
        {
            pipeProgressTimer.UnityTimer.Stop();
            pipeProgressTimer.UnityTimer.destoryMe();
            pipeProgressTimer = null;
        }
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public static void Refresh()
    {
        // 更新计时器
        for (int i = 0; i < timerList.Count; i++)
        {
            // passTime grows every frame even while the timer is paused, so a timer resumed after
            // a long pause fires on its next frame.
            RefTimer refTimer = timerList[i];

            // 计算已等待时间
            refTimer.passTime += Time.deltaTime;

            // 是否执行计时器
            if (refTimer.isClosed == false && refTimer.isPaused == false && refTimer.passTime >= refTimer.intervalTime)
            {
                // isSoon skips one firing: a due timer with the flag set neither runs nor
                // subtracts its interval, and the flag is cleared, so it fires on a later frame.
                if (refTimer.isSoon == false)
                {
                    // Subtracting instead of zeroing keeps the overshoot: interval 1.0 and
                    // passTime 1.3 leave 0.3 toward the next tick. A timer fires at most once per
                    // frame even when passTime spans several intervals.
                    refTimer.passTime -= refTimer.intervalTime;
                    refTimer.timerHandler();
                }

                refTimer.isSoon = false;
            }
        }

        // 清除计时器
        for (int i = timerList.Count - 1; i >= 0; i--)
        {
            // Closed timers are removed in this backward pass so RemoveAt never shifts indices
            // still to be visited, and no removal happens while handlers run.
            RefTimer refTimer = timerList[i];

            if (refTimer.isClosed)
            {
                timerList.RemoveAt(i);
            }
        }
    }
}
