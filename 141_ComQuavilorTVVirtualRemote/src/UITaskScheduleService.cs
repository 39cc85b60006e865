/*
 * Treats the thread that first uses the class as the UI thread, and exposes that thread and a task
 * scheduler for its synchronization context through one shared instance.
 */
using System;
using System.Threading.Tasks;
using System.Threading;
using Tizen.Applications;

namespace Com.Quavilor.TV.VirtualRemote
{
    public class UITaskScheduleService
    {
        private static readonly UITaskScheduleService instance = new UITaskScheduleService();

        private static readonly TaskScheduler task;
        private static readonly Thread uiThread;

        /// <summary>
        /// Runs once, on whichever thread first uses the type, so that thread must be the UI
        /// thread. If no scheduler can be made, task stays null and GetUITaskScheduler returns
        /// null.
        /// </summary>
        static UITaskScheduleService()
        {
            if (SynchronizationContext.Current == null)
            {
                TizenSynchronizationContext.Initialize();
            }
            uiThread = Thread.CurrentThread;
            try
            {
                task = TaskScheduler.FromCurrentSynchronizationContext();
            }
            catch (Exception ex)
            {
                CommLogger.Info("SubTask", "TaskScheduler.fromCurrentSynchronizationcontext = " + ex.Message);
            }
        }
        public static UITaskScheduleService Instance
        {
            get
            {
                return instance;
            }
        }
        public TaskScheduler GetUITaskScheduler()
        {
            return task;
        }

        public bool IsOnUIThread()
        {
            return uiThread == Thread.CurrentThread;
        }

        public Thread GetUIThread()
        {
            return uiThread;
        }
    }
}
