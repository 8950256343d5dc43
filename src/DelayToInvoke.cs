/*
 * Coroutine helper that waits the given number of seconds, then runs the action once.
 */
using System;
using System.Collections;
using UnityEngine;

public class DelayToInvoke : MonoBehaviour
{
    public static IEnumerator DelayToInvokeDo(
        Action action,
        float delaySeconds)
    {
      yield return (object) new WaitForSeconds(delaySeconds);
      action();
    }
}
