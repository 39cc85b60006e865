// Stand-in for the Tizen platform's main-loop synchronization context
// (Tizen.Applications.TizenSynchronizationContext): Post queues the callback for the application's
// main loop, which runs the queue between input lines (RunPending); Send runs it at once.
using System.Collections.Concurrent;
using System.Threading;

namespace Tizen.Applications
{
    public class TizenSynchronizationContext : SynchronizationContext
    {
        private static readonly ConcurrentQueue<(SendOrPostCallback Callback, object State)> s_pending = new ConcurrentQueue<(SendOrPostCallback, object)>();

        public static void Initialize()
        {
            SetSynchronizationContext(new TizenSynchronizationContext());
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            s_pending.Enqueue((d, state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            d(state);
        }

        /// <summary>
        /// Runs every callback posted so far; returns how many ran.
        /// </summary>
        public static int RunPending()
        {
            int count = 0;
            while (s_pending.TryDequeue(out var item))
            {
                item.Callback(item.State);
                count++;
            }
            return count;
        }
    }
}
