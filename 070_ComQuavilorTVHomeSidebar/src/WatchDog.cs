/*
 * Keeps a native deadlock watchdog fed. The private constructor registers with libsmart-deadlock
 * and, only if that succeeds, starts a timer whose handler sends a notify call on each tick.
 */
using System.Runtime.InteropServices;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;

namespace Com.Quavilor.TV.Home.Sidebar
{
    internal class WatchDog : Singleton<WatchDog>, ITimer
    {
        private static readonly uint TIMER_WATCHDOG = 20000;

        [DllImport("libsmart-deadlock.so", EntryPoint = "smart_deadlock_register_watchdog_service")]
        static extern int smart_deadlock_register_watchdog_service(int time);

        [DllImport("libsmart-deadlock.so", EntryPoint = "smart_deadlock_watchdog_notify")]
        static extern int smart_deadlock_watchdog_notify();

        private CSTimer watchDogTimer = null;

        private WatchDog()
        {
            int ret = smart_deadlock_register_watchdog_service(30);
            FSLogger.ErrorC("register watchdog %d1", ret);
            // A non-zero result means registration failed; no timer is then created, so OnTimer
            // never runs.
            if (ret != 0)
            {
                return;
            }
            if (watchDogTimer == null)
            {
                watchDogTimer = BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_WATCHDOG);
                watchDogTimer.SetHandler(this);
            }
            else
            {
                watchDogTimer.Stop(true);
            }
            watchDogTimer.Start();
        }

        ~WatchDog()
        {
            // The null-conditional covers the case where registration failed and no timer was
            // created.
            watchDogTimer?.Stop(true);
            watchDogTimer = null;
        }

        /// <summary>
        /// Returns true even when the notify call fails, and only logs the error code.
        /// </summary>
        public bool OnTimer()
        {
            int ret = smart_deadlock_watchdog_notify();
            if (ret != 0)
            {
                FSLogger.ErrorC("watchdog notify returns error: %d1", ret);
            }

            return true;
        }
    }
}
