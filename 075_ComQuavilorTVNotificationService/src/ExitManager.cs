/*
 * Keeps the service process alive while work is in progress and ends it once it is idle. All
 * instances share one static timer and one count of live instances. Each constructor creates the
 * timer if needed, restarts it and adds one to the count. Dispose subtracts one. Every timer tick
 * checks whether the process may exit; if it may, the tick stops the timer and posts
 * NotificationServiceApp.ExitApp to the main context. ExitApp in turn calls DestroyTimer.
 */
using System;
using System.Threading;
using System.Resources;
using Tizen.Applications.DataControl;

namespace Com.Quavilor.TV.NotificationServiceApp
{
    class ExitManager : IDisposable
    {
        private static readonly object lockObject = new object();
        /// <summary>
        /// Tick limit after which exit is forced even while instances are live or push registration
        /// is unfinished.
        /// </summary>
        private const int MAX_WAITING_COUNT = 15;
        /// <summary>
        /// Only ever incremented, never reset, so ticks add up across every ExitManager created in
        /// the process.
        /// </summary>
        private static int waitingCountToExit = 0;
        private static Timer exitTimer = null;
        private static volatile int exitObjCount = 0;

        public ExitManager(int sec = 5)
        {
            lock (lockObject)
            {
                if (exitTimer == null)
                {
                    exitTimer = new Timer(OnTimerCb);
                }
                // The first tick comes sec seconds from now, then one every 5 seconds. A newer
                // instance delays the next check, e.g. ExitManager(10) pushes the first tick 10
                // seconds out.
                exitTimer.Change(sec * 1000, 5000);
                ++exitObjCount;
                ComUtil.LOGI($"make exit manager:{exitObjCount}");
            }
        }

        public static void OnTimerCb(object state)
        {
            ++waitingCountToExit;
            ComUtil.LOGI($"wait count...{waitingCountToExit}");
            bool bExit;
            lock (lockObject)
            {
                // Exit when push registration is complete and no instance is live, or once the
                // 16th tick has passed.
                bExit = (PushManager.IsCompleteRegisterPush && exitObjCount == 0) || waitingCountToExit > MAX_WAITING_COUNT;
            }
            if (bExit)
            {
                lock (lockObject)
                {
                    try
                    {
                        // The timer is stopped before the exit is posted, so later ticks cannot
                        // post it again.
                        exitTimer?.Change(Timeout.Infinite, Timeout.Infinite);
                        MainContextHandler.Instance.GetMainContext()?.Post((a) => { NotificationServiceApp.ExitApp(); }, null);
                    }
                    catch (Exception e)
                    {
                        ComUtil.LOGI(e.ToString());
                        if (e is ObjectDisposedException)
                        {
                            ComUtil.LOGI("Timer has already been disposed.");
                        }
                    }
                }
            }
        }

        public void Dispose()
        {
            lock (lockObject)
            {
                --exitObjCount;
                ComUtil.LOGI($"remove object to exit:{exitObjCount}");
            }
        }

        public static void DestroyTimer()
        {
            lock (lockObject)
            {
                if (exitTimer == null)
                {
                    return;
                }

                ComUtil.LOGI("DestroyTimer");

                try
                {
                    exitTimer.Dispose();
                }
                catch (Exception e)
                {
                    ComUtil.LOGI(e.ToString());
                    if (e is ObjectDisposedException)
                    {
                        ComUtil.LOGI("Timer has already been disposed.");
                    }
                }
                finally
                {
                    // Cleared even if Dispose threw, so a later constructor creates a fresh timer.
                    exitTimer = null;
                }
            }
        }
    }
}
