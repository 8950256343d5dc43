/*
 * Each RepeatTimer creates its own GameObject, so timers share no state. The public UnityTimer
 * property lets the owner call destoryMe to remove that object.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 每秒调用一次 onTick，共 count 次，第 count 次之后调用 onFinish。
/// 计时挂在一个新建的 GameObject 的 UnityTimer 组件上；Close 只停止计时，对象由 UnityTimer.destoryMe 销毁。
/// </summary>
public class RepeatTimer
{
    public UnityTimer UnityTimer { get; private set; }

    public RepeatTimer(Action onTick, Action onFinish, int count)
    {
        UnityTimer = new GameObject("RepeatTimer").AddComponent<UnityTimer>();
        UnityTimer.Run(onTick, onFinish, count);
    }

    public void Close()
    {
        if (UnityTimer != null)
        {
            UnityTimer.Stop();
        }
    }
}

/// <summary>
/// RepeatTimer 的计时组件。Stop 之后不再调用任何回调。
/// </summary>
public class UnityTimer : MonoBehaviour
{
    private bool mStopped;

    public void Run(Action onTick, Action onFinish, int count)
    {
        // Run resets the flag, so a stopped timer can be run again. A second Run without Stop
        // starts another coroutine that shares the same flag.
        mStopped = false;
        StartCoroutine(Tick(onTick, onFinish, count));
    }

    public void Stop()
    {
        mStopped = true;
    }

    public void destoryMe()
    {
        mStopped = true;
        // Destroying the object also ends its coroutines; the flag covers callers that still hold
        // this component.
        Destroy(gameObject);
    }

    private IEnumerator Tick(Action onTick, Action onFinish, int count)
    {
        // With count 3 and no Stop, ticks come at about 1 s, 2 s and 3 s, and onFinish follows the
        // third tick directly. A count of 0 or less skips the loop, so onFinish runs at once
        // inside Run, and therefore inside the RepeatTimer constructor.
        for (int i = 0; i < count; i++)
        {
            yield return new WaitForSeconds(1f);
            // The flag is checked after each wait, so a Stop during the wait suppresses the
            // pending tick and onFinish.
            if (mStopped)
            {
                yield break;
            }
            if (onTick != null)
            {
                onTick();
            }
        }
        if (!mStopped && onFinish != null)
        {
            onFinish();
        }
    }
}
