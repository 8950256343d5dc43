// Stand-in for Loom (the main-thread dispatcher script): written from the callers in src/; work runs on the thread pool, queued actions on the engine stand-in's main thread.
using System;
using System.Threading.Tasks;

public class Loom
{
    /// <summary>An action waiting for its time on the main thread.</summary>
    public class DelayedQueueItem
    {
        public float time;
        public Action<object> action;
        public object param;
    }

    /// <summary>Runs action(param) on the main thread, after time seconds when time is above zero.</summary>
    public static void QueueOnMainThread(Action<object> action, object param, float time = 0f)
    {
        var item = new DelayedQueueItem { time = time, action = action, param = param };
        if (time <= 0f)
        {
            UnityEngine.StandIn.Post(() => item.action(item.param));
        }
        else
        {
            Task.Delay(TimeSpan.FromSeconds(time)).ContinueWith(_ => UnityEngine.StandIn.Post(() => item.action(item.param)));
        }
    }

    /// <summary>Runs action off the main thread.</summary>
    public static void RunAsync(Action action)
    {
        Task.Run(() =>
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
            }
        });
    }
}
