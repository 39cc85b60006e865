using System;
using System.Collections.Generic;
using Tizen.Applications;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Defers UI work to the main loop: Add queues a task with its argument and returns its id,
    /// Remove drops it while still queued; the queue runs once the current event is done, tasks of
    /// higher priority first, in the order they were added within a priority.
    /// </summary>
    internal class UITaskManager
    {
        internal enum Priority
        {
            High,
            Normal,
            Low,
        }

        private class UITask
        {
            internal uint Id;
            internal Priority Priority;
            internal Action Run;
        }

        private static readonly UITaskManager instance = new UITaskManager();
        private readonly List<UITask> tasks = new List<UITask>();
        private uint lastId = 0;
        private bool scheduled = false;

        internal static UITaskManager Instance => instance;

        internal uint Add<T>(Action<T> task, T param, Priority priority = Priority.Normal)
        {
            if (task == null)
            {
                return 0;
            }

            UITask entry = new UITask { Id = ++lastId, Priority = priority, Run = () => task(param) };
            int index = tasks.FindIndex(t => t.Priority > priority);
            tasks.Insert(index < 0 ? tasks.Count : index, entry);
            if (!scheduled)
            {
                scheduled = true;
                MainLoop.AddTimer(0, RunTasks);
            }
            return entry.Id;
        }

        internal void Remove(uint id)
        {
            tasks.RemoveAll(t => t.Id == id);
        }

        private bool RunTasks()
        {
            scheduled = false;
            while (tasks.Count > 0)
            {
                UITask task = tasks[0];
                tasks.RemoveAt(0);
                task.Run();
            }
            return false;
        }
    }
}
