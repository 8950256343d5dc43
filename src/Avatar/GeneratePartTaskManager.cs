namespace Avatar
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Runs part-building jobs one at a time; any further job waits in Line until the running one
    /// reports TaskDone.
    /// </summary>
    public static class GeneratePartTaskManager
    {
        private static readonly List<GeneratePartTask> Current;
        private static readonly List<GeneratePartTask> Line;

        static GeneratePartTaskManager()
        {
            List<GeneratePartTask> list2 = new List<GeneratePartTask>();
            Current = list2;
            List<GeneratePartTask> list1 = new List<GeneratePartTask>();
            Line = list1;
        }

        /// <summary>
        /// The part list is copied so later changes by the caller do not affect the queued job.
        /// Returns null when the job was queued; the caller must start a returned job itself.
        /// </summary>
        public static GeneratePartTask Regist(AvatarCharacterControl control, Dictionary<long, string> dirList, Action<AvatarCharacterControl> createdDelegate, bool replaceLast, bool ifInvoke, AvatarLayer layer)
        {
            GeneratePartTask task;
            dirList = new Dictionary<long, string>(dirList);
            GeneratePartTask task1 = new GeneratePartTask(control, dirList, createdDelegate, replaceLast, ifInvoke, layer);
            if (Busy(dirList))
            {
                Line.Add(task1);
                task = null;
            }
            else
            {
                Current.Add(task1);
                task = task1;
            }
            return task;
        }

        /// <summary>
        /// Starts at most one waiting job, the first in queue order. It is not added to Current
        /// here, so a job registered after this point also runs without waiting.
        /// </summary>
        public static void TaskDone(GeneratePartTask task)
        {
            Current.Remove(task);
            List<GeneratePartTask> list = new List<GeneratePartTask>();
            int count = Line.Count;
            int index = 0;
            while (index < count)
            {
                if (!Busy(Line[index].dirList))
                {
                    list.Add(Line[index]);
                    Line.Remove(Line[index]);
                    break;
                }
                index += 1;
            }
            int num3 = list.Count;
            for (int i = 0; i < num3; i++)
            {
                list[i].DoTask();
            }
        }

        /// <summary>
        /// The part list is not looked at; any running job counts as busy.
        /// </summary>
        private static bool Busy(Dictionary<long, string> dirList)
        {
            return (Current.Count > 0);
        }
    }
}
