/*
 * Keeps the static state for current-source and source-list notifications and delivers source-list
 * changes to subscribers held as weak references. SendSourceListChangedEvent takes a snapshot of
 * the live handlers under a lock. It posts the asynchronous ones through FSEventManager, then
 * calls the synchronous ones directly, and checks the finished and power states again before each
 * delivery. TryToPreloadMyContents may start a background thread that launches an app in
 * preloading mode when newly added sources match the configured types and the memory grade allows
 * it. NotifyNonDetectedRemovedSource records a source ID and asks for a source-list update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.System.Config;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    public sealed partial class SourceManager : IConfigStrListener, Common.FSPowerManager.IListener
    {
        private static Queue<long> retryOnCurrentSourceEventQueue = new Queue<long>();

        private static object lockForOnCurrentSourceEvent = new object();
        private static object lockForGetCurrentSourceID = new object();
        /// <summary>
        /// Volatile, so a value written on one thread is seen by readers on other threads without
        /// taking a lock.
        /// </summary>
        private static volatile bool retryOnCurrentSourceEvent = false;
        private static string lastSentCurrentSourceID = null;
        private static string lastSentCurrentSourceServiceType = null;

        /// <summary>
        /// The field has the same name as the enum type, so each key is qualified with Manager. to
        /// reach the enum rather than this dictionary. Looking up a value that is not listed throws
        /// KeyNotFoundException.
        /// </summary>
        internal static readonly Dictionary<SourceServiceType, string> SourceServiceType = new Dictionary<SourceServiceType, string>
        {
            { Manager.SourceServiceType.Unknown, "unknown" },
            { Manager.SourceServiceType.TvService, "tv-service" },
            { Manager.SourceServiceType.VcService, "vc-service" },
            { Manager.SourceServiceType.Rvu, "rvu" },
            { Manager.SourceServiceType.Dlna, "dlna" },
            { Manager.SourceServiceType.Ptp, "ptp" },
            { Manager.SourceServiceType.Usb, "usb" },
            { Manager.SourceServiceType.Widi, "widi" },
            { Manager.SourceServiceType.AppSource, "app-source" },
            { Manager.SourceServiceType.RemoteWorkspace, "remoteworkspace" },
            { Manager.SourceServiceType.UsbCam, "usbcam" }
        };

        /// <summary>
        /// The defaults (false and null) mean an instance that is never filled in reads as a failed
        /// lookup.
        /// </summary>
        private class CurrentSourceInfoResult
        {
            public bool Result { get; set; } = false;
            public string SourceID { get; set; } = null;
            public string SystemSourceType { get; set; } = null;
        }
    }

    public sealed partial class SourceManager
    {
        /// <summary>
        /// Guards both source-list handler lists while handlers are added, removed or copied for
        /// sending.
        /// </summary>
        private static readonly object lockForSourceListChagnedEvent = new object();
        private static readonly object lockForCurrentSourceEvent = new object();

        /*
         *  Await to Main thread
         *  ==> SendSourceListChangedEvent
         */
        private static readonly List<WeakReference<SourceListChangedEvent>> sourceListChangedSyncEventHandler = new List<WeakReference<SourceListChangedEvent>>();

        /*
         *  Non Await to Main thread
         *  ==> SendSourceListChangedEvent
         */
        private static readonly List<WeakReference<SourceListChangedEvent>> sourceListChangedAsyncEventHandler = new List<WeakReference<SourceListChangedEvent>>();

        /// <summary>
        /// Weak references let a subscriber be collected while still registered; TryGetTarget then
        /// yields null and the entry is skipped.
        /// </summary>
        private static readonly List<WeakReference<CurrentSourceEvent>> currentSourceEventHandler = new List<WeakReference<CurrentSourceEvent>>();

        private static readonly object lockForInit = new object();
        private static readonly object lockForFlagSetting = new object();

        // Made on first use, so that IsCreated can tell whether there is one to finish.
        private static SourceManager instance = null;
        private static bool finished = false;

        private static object lockForOnSourceChangeEvent = new object();

        private static volatile bool retryOnSourceChangeEvent = false;

        /// <summary>
        /// Acts only on SourceList events. It returns early when preloading is not ready or the
        /// list is null.
        /// </summary>
        private void TryToPreloadMyContents(SourceChangeEventType from, Dictionary<string, SourceInfo> sourceInfoList)
        {
            if (!myContentsPreloadReady)
            {
                FSLogger.InfoC("Not ready to preload MyContents.");
                return;
            }

            FSLogger.DebugC("TryToPreloadMyContents - from:[%s1]", FSLogger.GetEnumName(from));

            if (sourceInfoList == null)
            {
                FSLogger.DebugC("sourceInfoList is null");
                return;
            }

            if (from == SourceChangeEventType.SourceList)
            {
                try
                {
                    // Each id in latestAddedList is looked up in sourceInfoList. An id missing
                    // from the dictionary throws KeyNotFoundException, which the catch below logs,
                    // and then no preload starts.
                    if (latestAddedList.Any(id => sourceTypesForMyContentsPreloading.Any(source => source == sourceInfoList[id].SourceType.ToString())))
                    {
                        FSLogger.DebugC("Start OnPreloadMyContents");

                        // Runs on its own thread, so the config read and the app launch do not
                        // block the caller.
                        Thread preloadMyContentsThread = new Thread(OnPreloadMyContents);
                        preloadMyContentsThread.Start();
                    }
                }
                catch (Exception e)
                {
                    FSLogger.DebugC("Exception: %s1", e.Message);
                }
            }
        }

        private static void OnPreloadMyContents()
        {
            FSThread.SetName("PreloadMyContents");

            FSLogger.DebugC("OnPreloadMyContents Thread");

            //Retrieves the DDR memory size for this television.
            int ddrMemorySize;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.DDR_MEMORY_SIZE, out ddrMemorySize);

            // The raw config integer is cast to the memory-grade enum, and grades are then
            // compared by their numeric order.
            SystemInfoDdrE ddrSize = (SystemInfoDdrE)ddrMemorySize;

            // Grades below normal skip preloading entirely.
            if (ddrSize < SystemInfoDdrE.SYSTEM_TV_MEMORY_GRADE_NORMAL)
            {
                FSLogger.DebugC("Do not preload ddrMemorySize: %d1|%s1", ddrMemorySize, FSLogger.GetEnumName(ddrSize));
                return;
            }

            // Launches only when the app is not already running and passes preloading=true as a
            // launch parameter.
            if (!CommonApp.IsRunning("com.quavilor.tv.mycontents"))
            {
                FSLogger.DebugC("Preloading...");

                Dictionary<string, string> parameters = new Dictionary<string, string>
                {
                    {"preloading", "true" }
                };

                AppLauncher.LaunchApp("com.quavilor.tv.mycontents", parameters, false);
            }
        }

        /// <summary>
        /// Returns without notifying anyone if the manager has finished or the power is off.
        /// Asynchronous handlers are queued first, and synchronous ones are then called inline on
        /// the current thread.
        /// </summary>
        private void SendSourceListChangedEvent(SourceListChangedEventArgs e, FSEventManager.Priority priority)
        {
            if (CheckSourceManagerIsFinished())
            {
                FSLogger.ErrorC("Finished ==> DO NOT SEND Update Event!!!");
                return;
            }

            if (!GetInstance().IsPowerOn())
            {
                FSLogger.ErrorC("POWER OFF ==> DO NOT SEND Update Event!!!");
                return;
            }

            using (new CheckDeadlock("SendSourceListChangedEvent"))
            {
                List<SourceListChangedEvent> responsibleLatestMainSync = new List<SourceListChangedEvent>();
                List<SourceListChangedEvent> responsibleLatestMainAsync = new List<SourceListChangedEvent>();

                // Handlers are only copied while the lock is held. They are invoked after it is
                // released, so they never run while holding it.
                lock (lockForSourceListChagnedEvent)
                {
                    foreach (var wr in sourceListChangedSyncEventHandler)
                    {
                        SourceListChangedEvent s;
                        wr.TryGetTarget(out s);
                        if (s != null)
                        {
                            // A synchronous handler is called inline only when the caller is on
                            // the main thread. Otherwise it is moved to the asynchronous list, so
                            // it still runs through the event manager instead of on a foreign
                            // thread.
                            if (Thread.CurrentThread.ManagedThreadId == BPIFactory.GetInstance().MainThreadID())
                            {
                                responsibleLatestMainSync.Add(s);
                            }
                            else
                            {
                                FSLogger.ErrorC("SYNC --> MAIN");
                                responsibleLatestMainAsync.Add(s);
                            }
                        }
                    }

                    foreach (var wr in sourceListChangedAsyncEventHandler)
                    {
                        SourceListChangedEvent s;
                        wr.TryGetTarget(out s);
                        if (s != null)
                        {
                            responsibleLatestMainAsync.Add(s);
                        }
                    }
                }

                // The finished and power states are checked again for every handler because they
                // can change partway through the loop. A change stops all remaining deliveries,
                // including the synchronous ones.
                foreach (SourceListChangedEvent item in responsibleLatestMainAsync)
                {
                    if (CheckSourceManagerIsFinished())
                    {
                        FSLogger.ErrorC("Finished ==> DO NOT SEND Update Event!!!");
                        return;
                    }

                    if (!GetInstance().IsPowerOn())
                    {
                        FSLogger.ErrorC("POWER OFF ==> DO NOT SEND Update Event!!!");
                        return;
                    }

                    // The handler and its arguments travel together as an object[2], with index 0
                    // holding the handler and index 1 the event args. The callback unpacks them in
                    // that order and passes context.userdata as the sender.
                    FSEventManager.Send(
                        delegate (FSEventManager.Object context)
                        {
                            // The posted callback may run later, so the finished state is checked
                            // again at delivery time. Power is not checked here.
                            if (CheckSourceManagerIsFinished())
                            {
                                FSLogger.ErrorC("Finished ==> DO NOT SEND Update Event!!!");
                                return;
                            }

                            SourceListChangedEvent d = ((object[])context.param)[0] as SourceListChangedEvent;
                            if (d != null)
                            {
                                d(context.userdata, ((object[])context.param)[1] as SourceListChangedEventArgs);
                            }
                        },
                        new FSEventManager.Object(this, new object[2] { item, e }),
                        priority);
                }

                // The synchronous handlers run only after every asynchronous one has been posted,
                // and CheckTime covers the whole synchronous pass.
                using (new CheckTime("Sync:SendSourceListChangedEvent"))
                {
                    foreach (SourceListChangedEvent item in responsibleLatestMainSync)
                    {
                        if (CheckSourceManagerIsFinished())
                        {
                            FSLogger.ErrorC("Finished ==> DO NOT SEND Update Event!!!");
                            return;
                        }

                        if (!GetInstance().IsPowerOn())
                        {
                            FSLogger.ErrorC("POWER OFF ==> DO NOT SEND Update Event!!!");
                            return;
                        }

                        item(this, e);
                    }
                }
            }
        }

        /// <summary>
        /// A null or empty ID, or one already in notDetectedRemovedList, is ignored, so repeated
        /// reports of the same source trigger only one list update.
        /// </summary>
        private void NotifyNonDetectedRemovedSource(string sourceID)
        {
            if (string.IsNullOrEmpty(sourceID) == false && !notDetectedRemovedList.Contains(sourceID))
            {
                FSLogger.ErrorC("Add [%s1] to notDetectedRemovedList", sourceID);
                notDetectedRemovedList.Add(sourceID);
                _TryToUpdateSourceList(false);
            }
        }
    }
}
