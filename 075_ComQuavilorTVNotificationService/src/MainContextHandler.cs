/*
 * Keeps one shared holder that makes sure a synchronization context exists and stores one captured
 * context for later use. SetMainContext must run on the intended thread before GetMainContext
 * returns anything but null.
 */
using System.Threading;
using Tizen.Applications;

namespace Com.Quavilor.TV.NotificationServiceApp
{
    class MainContextHandler
    {
        static MainContextHandler instance = null;

        SynchronizationContext mainContext;

        MainContextHandler()
        {
            // Installs Tizen's context only when the creating thread has none, so a later capture
            // on that thread is not null.
            if (SynchronizationContext.Current == null)
            {
                TizenSynchronizationContext.Initialize();
            }
        }

        public static MainContextHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MainContextHandler();
                }
                return instance;
            }
        }

        public void SetMainContext()
        {
            // Captures whichever thread calls this, so it should be called from the main thread.
            mainContext = SynchronizationContext.Current;
        }

        public SynchronizationContext GetMainContext()
        {
            return mainContext;
        }
    }
}
