/*
 * Raises the GCDone event after garbage collections by watching finalizers of unreferenced
 * sentinel objects. Adding a subscriber while none exist creates two sentinels, one for generation
 * 0 and one for the maximum generation. Each sentinel's finalizer notifies subscribers with its
 * generation, then rearms itself while subscribers remain and shutdown has not begun.
 */
using System;
using System.Threading;

namespace Tizen.TV.FLUX
{
    internal class GCNotification
    {
        private class GenObject
        {
            private int m_generation;

            public GenObject(int generation)
            {
                m_generation = generation;
            }

            ~GenObject()
            {
                if (GC.GetGeneration(this) >= m_generation)
                {
                    // Snapshotting the delegate keeps a concurrent remove from nulling it between
                    // the check and the call.
                    Action<int> snapshot = Volatile.Read(ref gcDone);

                    if (snapshot != null)
                        snapshot(m_generation);
                }

                if ((gcDone != null) && (!Environment.HasShutdownStarted))
                {
                    // A finalized object that survives is promoted, so generation 0 needs a fresh
                    // allocation to keep firing on gen 0 collections.
                    if (m_generation == 0)
                        new GenObject(0);
                    else
                        GC.ReRegisterForFinalize(this);
                }
                else
                {
                }
            }
        }

        private static Action<int> gcDone;

        public static event Action<int> GCDone
        {
            add
            {
                // Sentinels are only created when going from no subscribers to one, so later
                // subscribers share them.
                if (gcDone == null)
                {
                    new GenObject(0);
                    new GenObject(GC.MaxGeneration);
                }

                gcDone += value;
            }

            remove
            {
                gcDone -= value;
            }
        }
    }
}
