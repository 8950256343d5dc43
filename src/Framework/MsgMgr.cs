/*
 * Each event number maps to one multicast delegate. Adding combines with + and removing subtracts
 * with -, and the entry is deleted once nothing is left, so the table holds no empty keys. A lock
 * guards the table, but listeners are invoked outside it, so a listener may add or remove
 * listeners or send further messages without deadlocking.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 全局消息中心：按 UIEventID / GameEventID 注册、注销和派发消息。
/// 两个枚举的取值不重叠（UIEventID 从 0 开始，GameEventID 从 1000 开始），所以共用一张按 int 索引的表。
/// 派发是同步的：SendMessage 在调用线程上依次调用当前已注册的回调。
/// </summary>
public static class MsgMgr
{
    public delegate void EventListenerDelegate(EventMessage msg);

    private static readonly Dictionary<int, EventListenerDelegate> mListeners = new Dictionary<int, EventListenerDelegate>();

    public static void AddListener(UIEventID id, EventListenerDelegate listener)
    {
        AddListener((int)id, listener);
    }

    public static void AddListener(GameEventID id, EventListenerDelegate listener)
    {
        AddListener((int)id, listener);
    }

    public static void RemoveListener(UIEventID id, EventListenerDelegate listener)
    {
        RemoveListener((int)id, listener);
    }

    public static void RemoveListener(GameEventID id, EventListenerDelegate listener)
    {
        RemoveListener((int)id, listener);
    }

    public static void SendMessage(UIEventID id, params object[] args)
    {
        SendMessage((int)id, args);
    }

    public static void SendMessage(GameEventID id, params object[] args)
    {
        SendMessage((int)id, args);
    }

    private static void AddListener(int type, EventListenerDelegate listener)
    {
        if (listener == null)
        {
            return;
        }
        lock (mListeners)
        {
            EventListenerDelegate old;
            mListeners.TryGetValue(type, out old);
            // A missing entry leaves old null, and null + listener is just listener. Adding the
            // same listener twice makes it run twice per message.
            mListeners[type] = old + listener;
        }
    }

    private static void RemoveListener(int type, EventListenerDelegate listener)
    {
        if (listener == null)
        {
            return;
        }
        lock (mListeners)
        {
            EventListenerDelegate old;
            if (!mListeners.TryGetValue(type, out old))
            {
                return;
            }
            // Subtraction removes only the most recently added occurrence of listener. Removing a
            // listener that was never added leaves old unchanged.
            EventListenerDelegate left = old - listener;
            if (left == null)
            {
                mListeners.Remove(type);
            }
            else
            {
                mListeners[type] = left;
            }
        }
    }

    /// <summary>
    /// The listeners run in the order they were added. If one throws, the ones after it are not
    /// called and the exception reaches the sender.
    /// </summary>
    private static void SendMessage(int type, object[] args)
    {
        EventListenerDelegate listeners;
        lock (mListeners)
        {
            mListeners.TryGetValue(type, out listeners);
        }
        if (listeners == null)
        {
            return;
        }
        // listeners 是取出时的快照：回调里增删监听只影响下一次派发。
        listeners(new EventMessage(type, args));
    }
}
