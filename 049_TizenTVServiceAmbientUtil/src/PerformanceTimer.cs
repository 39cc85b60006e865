/*
 * Measures wall-clock time from construction to Dispose and logs it in seconds with the given
 * label. It is meant to wrap an operation in a using block.
 */
using System;

namespace Tizen.TV.Service.Ambient.Util
{
    internal class PerformanceTimer : IDisposable
    {
        string comment;

        long start;

        public PerformanceTimer (string comment)
        {
            this.comment = comment;
            start = GetTick();
        }

        bool disposed = false;

        ~PerformanceTimer()
        {
            if (!disposed)
            {
                Log.Error(DEFINE.COMMON.LOG_TAG, "WRONG USAGE! PLEASE DISPOSE THIS : " + comment);

                Dispose();
            }
        }

        public void Dispose()
        {
            var took = GetTick() - start;

            // Ticks are 100 ns, so dividing by 10,000,000 gives seconds: 25,000,000 ticks logs "E
            // 2.5s".
            Log.Error(DEFINE.COMMON.LOG_TAG, "E " + (took / 1000f / 1000f / 10f) + "s (" + comment + ")");

            disposed = true;
        }

        private long GetTick()
        {
            return DateTime.Now.Ticks;
        }
    }
}
