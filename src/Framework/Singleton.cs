/*
 * Generic lazily created singleton base that uses double-checked locking.
 */
using System;

/// <summary>
/// 普通单例基类。第一次取 Instance 时用 T 的无参构造函数创建（构造函数可以是私有的）。
/// instance 是公开字段：BaseModel 登出时把它置空，下一次取 Instance 就会重新创建。
/// </summary>
public abstract class Singleton<T> where T : class
{
    public static T instance;

    private static readonly object mLock = new object();

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                // The second null check inside the lock keeps two threads that both saw null from
                // creating two instances.
                lock (mLock)
                {
                    if (instance == null)
                    {
                        // The true argument lets Activator call a non-public parameterless
                        // constructor; a type without one throws here.
                        instance = (T)Activator.CreateInstance(typeof(T), true);
                    }
                }
            }
            return instance;
        }
    }
}
