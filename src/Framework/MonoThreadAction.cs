/*
 * One static concurrent queue is shared by all callers. It carries callbacks from any thread to
 * the main thread, where the Update of whichever MonoThreadAction instance runs first drains it.
 */
using System;
using System.Collections.Concurrent;
using UnityEngine;

/// <summary>
/// 把回调从其它线程（云信、七牛、录音等 SDK 的回调线程）转到主线程执行。
/// Run 只是入队；挂在启动对象上的 MonoThreadAction 每帧 Update 时按顺序执行队列里的回调。
/// </summary>
public class MonoThreadAction : MonoBehaviour
{
    private static readonly ConcurrentQueue<Action> mActions = new ConcurrentQueue<Action>();

    public static void Run(Action<string> action, string param = "")
    {
        if (action == null)
        {
            return;
        }
        // param is captured now, so the callback gets the value passed to Run even if it runs
        // frames later.
        mActions.Enqueue(() => action(param));
    }

    void Update()
    {
        Action action;
        // Callbacks enqueued while this loop runs, including by the callbacks themselves, also run
        // in this same frame.
        while (mActions.TryDequeue(out action))
        {
            action();
        }
    }
}
