/*
 * Holds a progress state (dim flag, progress value, progress image) and delivers it, or an
 * install-complete signal, to weakly held IAppSync listeners. Both notifying methods copy the live
 * listeners into a local list while holding the shared lock, then call them after releasing it, so
 * callbacks never run inside the lock.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using System.Runtime.CompilerServices;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA2.BPI;

namespace Tizen.TV.Service.CoBA.Core
{
    internal sealed class AppSyncData
    {
        /// <summary>
        /// Lock object supplied by the constructor; listListener is only read while it is held.
        /// </summary>
        private object sync;

        internal bool dim = false;
        internal int progress = 0;
        internal String progress_img = "";
        /// <summary>
        /// Weak references let a listener be collected without unregistering; collected entries are
        /// skipped when notifying but stay in the list.
        /// </summary>
        internal List<WeakReference<IAppSync>> listListener = new List<WeakReference<IAppSync>>();

        internal AppSyncData(bool dim, int progress, String progress_img, object sync)
        {
            this.dim = dim;
            this.progress = progress;
            this.progress_img = progress_img;
            this.sync = sync;
        }

        internal void InvokeListener()
        {
            FSLogger.DebugC("");
            List<IAppSync> invoke_list = new List<IAppSync>();
            lock (sync)
            {

                foreach (var l in listListener)
                {
                    IAppSync listener = null;
                    // TryGetTarget leaves listener null when the target has been collected, and
                    // the null check below drops it.
                    l.TryGetTarget(out listener);
                    FSLogger.DebugC("listener:%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, listener?.ToString());
                    if (listener != null)
                        invoke_list.Add(listener);
                }
            }

            foreach (var l in invoke_list)
            {
                FSLogger.DebugC("dim:%s1 progress:%d1", progress, 9999999L, 9999999L, 9999999L, 9999999L, dim ? "T" : "F");
                // Each listener receives the same dim, progress and progress_img values.
                l.OnProgress(dim, progress, progress_img);
            }
        }

        internal void InvokeInstallcomplete()
        {
            FSLogger.ErrorC("");
            List<IAppSync> invoke_list = new List<IAppSync>();
            lock (sync)
            {

                foreach (var l in listListener)
                {
                    IAppSync listener = null;
                    l.TryGetTarget(out listener);
                    FSLogger.DebugC("listener:%s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, listener?.ToString());
                    if (listener != null)
                        invoke_list.Add(listener);
                }
            }
            foreach (var l in invoke_list)
            {
                l.OnInstallcomplete();
            }
        }
    }
}
