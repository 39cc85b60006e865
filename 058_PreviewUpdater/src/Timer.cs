/*
 * Runs periodic callbacks on a background worker thread: each handler is registered under a unique
 * key with a period. The worker sleeps until the nearest item is due or until AddTimer or
 * RemoveTimer signal the semaphore. Items are gathered under autolock and their handlers are
 * called after the lock is released.
 */
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using System;
using Tizen.Tv.App.FirstScreen.Common;

namespace PreviewUpdater
{
    public class Timer
    {
        private static Stopwatch watch = Stopwatch.StartNew();
        public class Item
        {
            public long starttime;
            public long ms;
            public OnHandler handler;
            public Item(long ms, OnHandler handler)
            {
                this.starttime = CurrentTime();
                this.ms = ms;
                this.handler = handler;
            }

            public long End()
            {
                return starttime + ms;
            }

            public long RemainedTime()
            {
                return (starttime + ms) - CurrentTime();
            }

            public void SetNextTime()
            {
                starttime += ms;
            }
        }
        /// <summary>
        /// Scales stopwatch ticks to microseconds: with a 10 MHz frequency, 1000000000 / 10000000 =
        /// 100 ns per tick, so 25 ticks give 25 * 100 / 1000 = 2.
        /// </summary>
        private static long CurrentTime()
        {
            return (1000 * 1000 * 1000) / (Stopwatch.Frequency) * (watch.ElapsedTicks) / 1000;
        }
        public interface OnHandler
        {
            void OnTimer();
        }
        private Dictionary<string, Item> dictionary = new Dictionary<string, Item>();
        public readonly object autolock = new object();
        private bool escape = false;
        /// <summary>
        /// Each release ends the worker's current wait early, with at most 50 wakeups pending.
        /// </summary>
        Semaphore semWakeup = new Semaphore(0, 50);
        public Timer()
        {
            // In the background: nothing ends the worker, and it must not hold the process once the service exits.
            Thread thread = new Thread(m_Main) { IsBackground = true };
            thread.Start();

        }
        private void RecalculateTimer()
        {
        }
        private void m_Main(object unused)
        {
            int delay = 1000;
            while (!escape)
            {
                semWakeup.WaitOne(delay);
                if (escape)
                    return;
                RecalculateTimer();
                List<Item> invokeList = new List<Item>();
                lock (autolock)
                {
                    // Starts at 1000000, so the wait is at most 1000 ms; any item not yet due with
                    // less remaining time lowers it.
                    long delayms = 1000 * 1000;
                    foreach (KeyValuePair<string, Item> item in dictionary)
                    {
                        long remainedTime = item.Value.RemainedTime();
                        if (remainedTime < 0)
                        {
                            invokeList.Add(item.Value);
                            // Steps forward one period from the old start rather than from now, so
                            // the schedule does not drift; an item several periods late fires once
                            // per pass.
                            item.Value.SetNextTime();
                        }
                        else
                        {
                            if (remainedTime < delayms)
                                delayms = remainedTime;
                        }
                    }
                    delay = (int)delayms / 1000;
                }
                // Runs outside the lock, so other threads can add or remove timers while handlers
                // run.
                foreach (Item item in invokeList)
                    item.handler.OnTimer();
            }
        }

        public void AddTimer(string key, long ms, OnHandler handler)
        {
            Logger.Debug(String.Format("AddTimer {0} {1}", key, ms));
            lock (autolock)
            {
                // Only one timer may exist per key; adding the same key again throws.
                if (!dictionary.ContainsKey(key))
                {
                    dictionary.Add(key, new Item(ms, handler));
                }
                else
                {
                    throw new System.InvalidOperationException(key + " is already existed in Timer");
                }
                // Wakes the worker so its wait accounts for the new item; a full semaphore already
                // has wakeups pending, so that exception is ignored.
                try { semWakeup.Release(); } catch (SemaphoreFullException) { }
            }
        }
        public void RemoveTimer(string key)
        {
            lock (autolock)
            {
                if (dictionary.ContainsKey(key))
                {
                    dictionary.Remove(key);
                }
                // An unknown key changes nothing but still wakes the worker.
                try { semWakeup.Release(); } catch (SemaphoreFullException) { }
            }
        }
    }
}
