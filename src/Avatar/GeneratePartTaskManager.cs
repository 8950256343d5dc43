/*
 * Lets one registered part generation run at a time across all controls, using two static lists:
 * Current holds the running task and Line holds the waiting ones in arrival order. Regist returns
 * the task when nothing runs, or queues it and returns null. TaskDone clears the finished task and
 * restarts the first waiting one.
 */
namespace Avatar
{
    using System;
    using System.Collections.Generic;

    public static class GeneratePartTaskManager
    {
        private static readonly List<GeneratePartTask> Current;
        private static readonly List<GeneratePartTask> Line;

        static GeneratePartTaskManager()
        {
            Current = new List<GeneratePartTask>();
            Line = new List<GeneratePartTask>();
        }

        public static GeneratePartTask Regist(AvatarCharacterControl control, Dictionary<long, string> dirList, Action<AvatarCharacterControl> createdDelegate, bool replaceLast, bool ifInvoke, AvatarLayer layer)
        {
            dirList = new Dictionary<long, string>(dirList);
            GeneratePartTask task = new GeneratePartTask(control, dirList, createdDelegate, replaceLast, ifInvoke, layer);
            if (Busy(dirList))
            {
                Line.Add(task);
                // Null tells the caller the work was queued and must not be run now.
                task = null;
            }
            else
            {
                Current.Add(task);
            }
            return task;
        }

        /// <summary>
        /// Starts at most one waiting job, the first in queue order. It is not added to Current
        /// here: its DoTask goes through AvatarCharacterControl.GeneratePart, whose Regist puts it
        /// there.
        /// </summary>
        public static void TaskDone(GeneratePartTask task)
        {
            // Must precede the scan: while the finished task stays in Current, Busy is true and
            // nothing leaves Line.
            Current.Remove(task);
            List<GeneratePartTask> list = new List<GeneratePartTask>();
            int count = Line.Count;
            int index = 0;
            while (index < count)
            {
                if (!Busy(Line[index].dirList))
                {
                    list.Add(Line[index]);
                    // The break right after means the shifted indexes are never read.
                    Line.Remove(Line[index]);
                    break;
                }
                index += 1;
            }
            for (int i = 0; i < list.Count; i++)
            {
                list[i].DoTask();
            }
        }

        private static bool Busy(Dictionary<long, string> dirList)
        {
            // Ignores dirList: any running task makes every new one wait.
            return (Current.Count > 0);
        }
    }
}
