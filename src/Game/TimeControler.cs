/*
 * Runs a countdown or count-up on a Unity coroutine and passes each tick's formatted time to a
 * callback. The format is hh:mm:ss, mm:ss or a bare second count. Every Init method first calls
 * StopCountDown, then stores the seconds, callbacks and format flags in shared fields, then starts
 * CountDown or CountUp. fixedTime is the shared counter: the coroutines write it on each tick, and
 * AddSeconds and SetSeconds change it from outside. When a countdown reaches zero, the over
 * callback runs once, and the fields are cleared unless that callback started a new timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using XLua;

    [Hotfix]
    public class TimeControler : MonoBehaviour
    {
        /// <summary>
        /// 动态时间秒
        /// </summary>
        public int fixedTime;

        /// <summary>
        /// Receives the string built by TimeFormat on every tick.
        /// </summary>
        private Action<string> myTimeHandle;

        private bool isShowHour = true;
        /// <summary>
        /// When true, TimeFormat returns only the remaining seconds. InitTotalSecond does not touch
        /// isShowHour, so GetHours and GetMins keep following the previous setting.
        /// </summary>
        private bool isShowTotaleSecond = false;
        private Action myTimeIsOverHandle;

        /// <summary>
        /// 显示的时间格式
        /// </summary>
        public string showTime;

        /// <summary>
        /// Compared by reference after the over callback runs, to tell whether the callback
        /// restarted the timer.
        /// </summary>
        private Coroutine countDownCoroutine;

        /// <summary>
        /// 初始化倒计时
        /// </summary>
        /// <param name="totalTime">总秒数</param>
        /// <param name="timeHandler">倒计时事件</param>
        /// <param name="timeOverHandler">倒计时结束事件</param>
        /// <param name="showHour">是否显示小时</param>
        /// <param name="interval">间隔时间</param>
        public Coroutine Init(int totalTime, Action<string> timeHandler, Action timeOverHandler, bool showHour = false,
            int interval = 1)
        {
            // Stopping first keeps an earlier coroutine from ticking into the new callbacks.
            StopCountDown();
            fixedTime = totalTime;
            myTimeHandle = timeHandler;
            myTimeIsOverHandle = timeOverHandler;
            isShowHour = showHour;
            isShowTotaleSecond = false;
            // interval is both the wait in seconds and the step taken off fixedTime, and it must
            // be nonzero because CountDown divides by it.
            countDownCoroutine = StartCoroutine(CountDown(interval));
            return countDownCoroutine;
        }

        /// <summary>
        /// 初始化倒计时_只显示剩余总秒数
        /// </summary>
        /// <param name="totalTime">总秒数</param>
        /// <param name="timeHandler">倒计时事件</param>
        /// <param name="timeOverHandler">倒计时结束事件</param>
        /// <param name="interval">间隔时间</param>
        public Coroutine InitTotalSecond(int totalTime, Action<string> timeHandler, Action timeOverHandler,
            int interval = 1)
        {
            StopCountDown();
            fixedTime = totalTime;
            myTimeHandle = timeHandler;
            myTimeIsOverHandle = timeOverHandler;
            isShowTotaleSecond = true;
            countDownCoroutine = StartCoroutine(CountDown(interval));
            return countDownCoroutine;
        }

        /// <summary>
        /// 初始化正数计时
        /// </summary>
        /// <param name="startTime">起始秒数</param>
        /// <param name="timeHandler">计时事件</param>
        /// <param name="timeOverHandler">计时结束事件</param>
        /// <param name="showHour">是否显示小时</param>
        /// <param name="interval">间隔时间</param>
        public Coroutine InitUpSecond(int startTime, Action<string> timeHandler, Action timeOverHandler,
            bool showHour = false, int interval = 1)
        {
            StopCountDown();
            fixedTime = startTime;
            myTimeHandle = timeHandler;
            myTimeIsOverHandle = timeOverHandler;
            isShowTotaleSecond = false;
            isShowHour = showHour;
            countDownCoroutine = StartCoroutine(CountUp(interval));
            return countDownCoroutine;
        }

        /// <summary>
        /// 立即停止倒记时并直接执行结束回调
        /// </summary>
        public void StopCountDownAndRunCallback()
        {
            // If the callback calls an Init method, countDownCoroutine changes, and the check
            // below then skips clearing the new timer's callbacks.
            var runningCoroutine = countDownCoroutine;
            myTimeIsOverHandle.InvokeGracefully();
            if (countDownCoroutine == runningCoroutine)
            {
                myTimeHandle = null;
                myTimeIsOverHandle = null;
                if (countDownCoroutine != null)
                {
                    StopCoroutine(countDownCoroutine);
                }
            }
        }

        /// <summary>
        /// 立即停止倒记时
        /// </summary>
        public void StopCountDown()
        {
            myTimeHandle = null;
            myTimeIsOverHandle = null;
            if (countDownCoroutine != null)
            {
                StopCoroutine(countDownCoroutine);
            }
        }

        /// <summary>
        /// 计时器
        /// </summary>
        private IEnumerator CountDown(int interval)
        {
            while (true)
            {
                // Example: 125 seconds, interval 60. The first tick fires at once and shows 01:05,
                // then after a 60-second wait it shows 00:05. After another 60-second wait, the
                // remaining 5 seconds go one per second, showing 00:04 down to 00:00. The starting
                // value itself is never shown. With a start of zero or less, no tick runs and the
                // over handler fires straight away.
                int fixedTimeTmp = fixedTime;
                var totalCountTimes = fixedTimeTmp / interval;
                for (int i = 1; i <= totalCountTimes; i++)
                {
                    fixedTime = fixedTimeTmp - i * interval;
                    showTime = TimeFormat();
                    myTimeHandle.InvokeGracefully(showTime);
                    yield return new WaitForSeconds(interval);
                }
                
                int overSeconds = fixedTimeTmp % interval;
                for (int i = 1; i <= overSeconds; i++)
                {
                    yield return new WaitForSeconds(1);
                    fixedTime = fixedTimeTmp - totalCountTimes * interval - i;
                    showTime = TimeFormat();
                    myTimeHandle.InvokeGracefully(showTime);
                }
                
                // AddSeconds during the final wait leaves fixedTime above zero, so the outer loop
                // starts a new pass from that value instead of ending.
                if (fixedTime <= 0)
                {
                    var runningCoroutine = countDownCoroutine;
                    myTimeIsOverHandle.InvokeGracefully();
                    // Same restart guard as StopCountDownAndRunCallback, so a timer started from
                    // inside the over callback keeps its handlers.
                    if (countDownCoroutine == runningCoroutine)
                    {
                        myTimeHandle = null;
                        myTimeIsOverHandle = null;
                        if (countDownCoroutine != null)
                        {
                            StopCoroutine(countDownCoroutine);
                        }
                    }
                    yield break;
                }
            }
        }

        /// <summary>
        /// 计数器
        /// </summary>
        private IEnumerator CountUp(int interval)
        {
            while (true)
            {
                // Shows the current value first, then adds the interval's seconds per tick.
                // CountUp never calls the over handler.
                showTime = TimeFormat();
                myTimeHandle.InvokeGracefully(showTime);
                fixedTime += interval;
                yield return new WaitForSeconds(interval);
            }
        }

        /// <summary>
        /// 时间格式化
        /// </summary>
        /// <returns></returns>
        private string TimeFormat()
        {
            string timeStr = "";
            // Zero or negative seconds always show as zeros in the current format, never as
            // negative numbers.
            if (fixedTime <= 0)
            {
                if (!isShowTotaleSecond)
                {
                    if (isShowHour)
                    {
                        timeStr = "00:00:00";
                    }
                    else
                    {
                        timeStr = "00:00";
                    }
                }
                else
                {
                    timeStr = "0";
                }

                return timeStr;
            }

            if (isShowTotaleSecond)
            {
                return fixedTime.ToString();
            }

            // Example: 3725 gives 1 hour, 2 minutes and 5 seconds. This shows as 01:02:05 with
            // hours, or as 02:05 without hours, because the hours are dropped rather than folded
            // into the minutes.
            int hours = fixedTime / 3600;
            int minutes = (fixedTime - hours * 3600) / 60;
            int seconds = fixedTime - hours * 3600 - minutes * 60;
            timeStr = (isShowHour ? (hours < 10 ? "0" + hours : "" + hours) + ":" : "") +
                      (minutes < 10 ? "0" + minutes : "" + minutes) +
                      ":" + (seconds < 10 ? "0" + seconds : "" + seconds);
            return timeStr;
        }

        public string GetHours()
        {
            if (isShowHour)
            {
                // Reads the last string stored by a tick, whose first field is hours when hours
                // are shown.
                return showTime.Split(':')[0];
            }
            else
            {
                return string.Empty;
            }
        }

        public string GetMins()
        {
            if (isShowHour)
            {
                // With hours shown the layout is hh:mm:ss, so minutes are the second field;
                // otherwise they are the first.
                return showTime.Split(':')[1];
            }
            else
            {
                return showTime.Split(':')[0];
            }
        }

        /// <summary>
        /// 增加或减少显示时间
        /// </summary>
        /// <param name="seconds">正为增加，负为减少</param>
        public void AddSeconds(int seconds)
        {
            // CountUp builds on the new value, but CountDown overwrites fixedTime on its next tick
            // from the value it captured at the start of the pass.
            fixedTime += seconds;
        }

        /// <summary>
        /// 设置显示时间
        /// </summary>
        /// <param name="seconds">秒数</param>
        public void SetSeconds(int seconds)
        {
            fixedTime = seconds;
        }
    }
