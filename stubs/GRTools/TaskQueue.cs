// Stand-in for GRTools.Multithreading (TaskQueue): written from the callers in src/.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace GRTools.Multithreading
{
    /// <summary>Runs actions on worker threads, at most maxConcurrency of them at a time.</summary>
    public class TaskQueue
    {
        public static readonly TaskQueue DefaultConcurrentQueue = new TaskQueue(Environment.ProcessorCount);

        private readonly SemaphoreSlim _slots;

        public TaskQueue(int maxConcurrency)
        {
            _slots = new SemaphoreSlim(maxConcurrency);
        }

        public void RunAsync(Action action)
        {
            Task.Run(async () =>
            {
                await _slots.WaitAsync();
                try
                {
                    action();
                }
                finally
                {
                    _slots.Release();
                }
            });
        }
    }
}
