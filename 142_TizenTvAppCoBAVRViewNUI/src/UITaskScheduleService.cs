/*
 * Captures the UI thread and a task scheduler from its synchronization context the first time the
 * class is touched, and exposes both through a singleton.
 */
using System;
using System.Threading.Tasks;
using System.Threading;
using Tizen.Applications;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    public class UITaskScheduleService
    {
        private static readonly UITaskScheduleService instance = new UITaskScheduleService();
        private static readonly TaskScheduler task;
        private static readonly Thread uiThread;

        static UITaskScheduleService()
        {
            // Installs the Tizen context when none exists, so that
            // FromCurrentSynchronizationContext has a context to wrap.
            if (SynchronizationContext.Current == null)
                TizenSynchronizationContext.Initialize();

            // The static constructor runs on whichever thread first uses the class, and that
            // thread is recorded as the UI thread. The first use must therefore happen on the UI
            // thread.
            uiThread = Thread.CurrentThread;

            try
            {
                task = TaskScheduler.FromCurrentSynchronizationContext();
            }
            catch (Exception e)
            {
                // If capture fails, the error is only logged and GetUITaskScheduler returns null.
                CommLogger.Info("SubTask", "TaskScheduler.fromCurrentSynchronizationcontext = " + e.Message);
            }
        }

        public static UITaskScheduleService Instance
        {
            get => instance;
        }

        public TaskScheduler GetUITaskScheduler() => task;

        public bool IsOnUIThread() => uiThread == Thread.CurrentThread;

        public Thread GetUIThread() => uiThread;
    }
}
