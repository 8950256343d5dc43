using System;
using UnityEngine;

/// <summary>
/// 泛型、委托、事件类的功能扩展
/// </summary>
public static class FuncOrActionOrEventExtension
{
    /// <summary>
    /// 调用示例
    /// </summary>
    public static void Example()
    {
        ((Action)(() =>
        {
            Debug.Log("action called");
        })).InvokeGracefully();
        ((Func<int>)(() =>
        {
            return 1;
        })).InvokeGracefully();
        // A custom delegate type is not an Action, so this binds to the Delegate overload and runs
        // through DynamicInvoke.
        new TestDelegate(() =>
        {
        }).InvokeGracefully();
    }

    /// <summary>
    /// 带返回值的委托调用
    /// </summary>
    public static T InvokeGracefully<T>(this Func<T> selfFunc)
    {
        if (selfFunc != null)
        {
            return selfFunc();
        }
        else
        {
            // A null delegate and a function that returns default give the same result, so callers
            // cannot tell them apart.
            return default(T);
        }
    }

    /// <summary>
    /// 不带参数的委托调用
    /// </summary>
    public static bool InvokeGracefully(this Action selfAction)
    {
        if (selfAction != null)
        {
            selfAction();
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 带参数的委托调用
    /// </summary>
    public static bool InvokeGracefully<T>(this Action<T> selfAction, T t)
    {
        if (selfAction != null)
        {
            selfAction(t);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 带参数的泛型委托调用
    /// </summary>
    public static bool InvokeGracefully<T, K>(this Action<T, K> selfAction, T t, K k)
    {
        if (selfAction != null)
        {
            selfAction(t, k);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 带参数的未知类型委托调用
    /// </summary>
    public static bool InvokeGracefully(this Delegate selfAction, params object[] args)
    {
        if (selfAction != null)
        {
            // DynamicInvoke checks the argument count and types at run time, and wraps exceptions
            // thrown by the target.
            selfAction.DynamicInvoke(args);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 防止委托参数发生变化导致引用丢失的调用方法
    /// </summary>
    public static void InvokeSafe(this Delegate selfAction, params object[] args)
    {
        Delegate[] delegates;

        if (selfAction == null)
        {
            return;
        }
        else
        {
            // Runs the whole delegate only when its target is non-null and not a destroyed Unity
            // object. Static methods have no target, so they take the per-entry path below.
            if (selfAction?.Target != null && !selfAction.Target.Equals(null))
            {
                selfAction.DynamicInvoke(args);
            }
            else
            {
                delegates = selfAction.GetInvocationList();
                if (delegates.Length == 0)
                {
                    return;
                }

                foreach (Delegate d in delegates)
                {
                    // Entries on destroyed targets are skipped; static entries run. An exception
                    // from one entry is only written to the console, and the rest still run.
                    if (d != null && (d.Target == null || !d.Target.Equals(null)))
                    {
                        try
                        {
                            d.DynamicInvoke(args);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e);
                        }
                    }
                }

                return;
            }
        }
    }

    private delegate void TestDelegate();
}
