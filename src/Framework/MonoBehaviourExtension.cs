/*
 * Delayed callbacks built on coroutines started on the given behaviour, which is returned for
 * chaining.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// MonoBehaviour 的扩展方法。
/// </summary>
public static class MonoBehaviourExtension
{
    /// <summary>
    /// seconds 秒后在这个组件上执行 action（用协程，组件所在对象失活或销毁就不再执行）。
    /// </summary>
    public static T Delay<T>(this T behaviour, float seconds, Action action) where T : MonoBehaviour
    {
        behaviour.StartCoroutine(DelayCoroutine(seconds, action));
        return behaviour;
    }

    private static IEnumerator DelayCoroutine(float seconds, Action action)
    {
        // WaitForSeconds follows scaled time, so a Time.timeScale of 0 holds the action back until
        // time resumes.
        yield return new WaitForSeconds(seconds);
        if (action != null)
        {
            action();
        }
    }
}
