/*
 * Registers, at most once per run, a handler that logs any exception that no code caught as an
 * error through Unity's log.
 */
using System;
using UnityEngine;

/// <summary>
/// 启动时（APPInit.Awake）调用 Init：没有被捕获的异常写进日志，ExceptionHandler 会把错误日志提示出来。
/// </summary>
public static class NorrovelExceptHandler
{
    private static bool mInited;

    public static void Init()
    {
        // The flag stops repeat calls from adding duplicate handlers, which would log each
        // exception several times.
        if (mInited)
        {
            return;
        }
        mInited = true;
        AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
        {
            Debug.LogError("未捕获的异常: " + args.ExceptionObject);
        };
    }
}
