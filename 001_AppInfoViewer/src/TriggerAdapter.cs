/*
 * Relays application launch and termination notifications from ApplicationManager to subscribers
 * through one shared instance. Each event keeps its own combined delegate. Its add and remove
 * accessors detach that delegate from ApplicationManager, change it and attach it again, so the
 * manager holds one subscription per event; the finalizer detaches both.
 */
using System;
using Tizen.Applications;

namespace AppInfoViewer
{
    internal class TriggerAdapter
    {
        private static volatile TriggerAdapter instance;
        private EventHandler<ApplicationTerminatedEventArgs> applicationTerminatedHandler;
        private EventHandler<ApplicationLaunchedEventArgs> applicationLaunchedHandler;

        /// <summary>
        /// Detaching before combining keeps a single registration with ApplicationManager. Adding A
        /// and then B leaves one subscription of A+B rather than both A and A+B, which would call A
        /// twice.
        /// </summary>
        internal event EventHandler<ApplicationLaunchedEventArgs> ApplicationLaunchedHandler
        {
            add
            {
                if (applicationLaunchedHandler != null)
                {
                    ApplicationManager.ApplicationLaunched -= applicationLaunchedHandler;
                }

                applicationLaunchedHandler += value;
                ApplicationManager.ApplicationLaunched += applicationLaunchedHandler;
            }

            // Removing does nothing when no handler is stored; once the last handler is removed,
            // the field becomes null.
            remove
            {
                if (applicationLaunchedHandler != null)
                {
                    ApplicationManager.ApplicationLaunched -= applicationLaunchedHandler;
                    applicationLaunchedHandler -= value;
                    ApplicationManager.ApplicationLaunched += applicationLaunchedHandler;
                }
            }
        }

        internal event EventHandler<ApplicationTerminatedEventArgs> ApplicationTerminatedHandler
        {
            add
            {
                if (applicationTerminatedHandler != null)
                {
                    ApplicationManager.ApplicationTerminated -= applicationTerminatedHandler;
                }

                applicationTerminatedHandler += value;
                ApplicationManager.ApplicationTerminated += applicationTerminatedHandler;
            }

            remove
            {
                if (applicationTerminatedHandler != null)
                {
                    ApplicationManager.ApplicationTerminated -= applicationTerminatedHandler;
                    applicationTerminatedHandler -= value;
                    ApplicationManager.ApplicationTerminated += applicationTerminatedHandler;
                }
            }
        }

        /// <summary>
        /// Created on first access without locking, unlike ServerAdapter.
        /// </summary>
        internal static TriggerAdapter Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TriggerAdapter();
                }

                return instance;
            }
        }

        private TriggerAdapter()
        {
        }

        /// <summary>
        /// Detaches both combined delegates from ApplicationManager when the instance is finalized.
        /// </summary>
        ~TriggerAdapter()
        {
            UnsetAllHandler();
        }

        private void UnsetAllHandler()
        {
            ApplicationManager.ApplicationLaunched -= applicationLaunchedHandler;
            ApplicationManager.ApplicationTerminated -= applicationTerminatedHandler;
        }
    }
}
