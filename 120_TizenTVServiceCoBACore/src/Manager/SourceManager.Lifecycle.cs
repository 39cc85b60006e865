/*
 * Runs the source manager's startup and shutdown and gives out snapshots of its source table. The
 * private constructor starts two threads. One loads the saved cache, registers the source-list
 * callback and the config keys, and moves readyForUse through Init, Phase1, Phase2 and Done. The
 * other waits out two delays, sets myContentsPreloadReady and then sourceUpdateReady, and forces a
 * source-list refresh. previousSourceInfoList and the latest added, removed, modified and
 * MBR-changed collections are shared state guarded by sourceInfoLock, and the getters wait for
 * Phase1 before reading them under that lock. Finish sets the finished flag, which stops the flag
 * thread, and unregisters every listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.SourceList;

namespace Tizen.TV.Service.CoBA.Core
{
    namespace Manager
    {
        public sealed partial class SourceManager : IConfigStrListener, FSPowerManager.IListener
        {
            /// <summary>
            /// Guards previousSourceInfoList and the latest* collections, so readers copy them
            /// while no writer holding this lock is changing them.
            /// </summary>
            private object sourceInfoLock = new object();
            /// <summary>
            /// Source table keyed by source ID; the getters read it and SaveSourceCache copies it
            /// into the cache.
            /// </summary>
            private Dictionary<string, SourceInfo> previousSourceInfoList = new Dictionary<string, SourceInfo>();
            List<string> latestAddedList = new List<string>();
            List<string> latestRemovedList = new List<string>();
            List<string> latestModifiedList = new List<string>();
            Dictionary<string, string> latestMbrChangedList = new Dictionary<string, string>();
            List<string> notDetectedRemovedList = new List<string>();
            /// <summary>
            /// Startup progress set by InitializingThread; WaitForReady compares it with &lt;, so
            /// the stages rely on increasing values in the order they are set there.
            /// </summary>
            private ReadyForUse readyForUse = ReadyForUse.Init;
            private bool mbrReady = false;
            private bool sourceServiceReady = false;
            private bool myContentsPreloadReady = false;
            /// <summary>
            /// Both flags are set only by FlagSettingThread, and both go back to false if that
            /// thread throws.
            /// </summary>
            private bool sourceUpdateReady = false;
            private SourceCache sourceCache = null;
            private FSPowerManager powerManager = null;
            private string[] sourceTypesForMyContentsPreloading = { SourceType.USB.ToString(), SourceType.PTP.ToString(), SourceType.DLNA.ToString() };
            private string previousStringToHash = null;

            /// <summary>
            /// Returns as soon as the threads are started, so code that needs initialized data must
            /// go through WaitForReady.
            /// </summary>
            private SourceManager()
            {
                using (CheckTime this_ = new CheckTime("SourceManager:Constructor"))
                {
                    readyForUse = ReadyForUse.Init;
                    StartThread();
                }
            }

            ~SourceManager() { }

            /// <summary>
            /// Sets finished first so the flag thread's once-a-second check ends it, then detaches
            /// the power listener and drops the config and source-list registrations; it does not
            /// wait for either thread.
            /// </summary>
            internal void Finish()
            {
                FSLogger.DebugC("Finish SourceManager");
                finished = true;

                if (powerManager != null)
                {
                    powerManager.RemoveListener(this);
                    powerManager = null;
                }

                DeinitVconf();

                DeinitSourceList();

                sourceCache = null;
            }

            void StartThread()
            {
                new Thread(InitializingThread).Start();
                // The first delay gates preload readiness and the second gates source-update
                // readiness; each is counted as that many one-second sleeps.
                new Thread(() => FlagSettingThread(Delay.Delay60Sec, Delay.Delay90Sec)).Start();
            }

            void InitializingThread()
            {
                FSThread.SetName("SrcMgr.Init");
                using (CheckTime this_ = new CheckTime("SourceManager.InitializingThread"))
                {
                    // Until this runs, powerManager is null and CheckPowerStateForFlagSetting
                    // skips its check.
                    powerManager = new FSPowerManager();
                    powerManager?.SetListener(this);

                    // If the named service is up, it is passed the cache name ".sourceCache" under
                    // key "0"; otherwise nothing is requested.
                    if (ServiceManager.GetInstance().IsServiceReady("no_delete_on_smarthub_reset"))
                    {
                        ServiceManager.GetInstance().InvokeService("no_delete_on_smarthub_reset",
                            new Dictionary<string, string> { { "0", ".sourceCache" } });
                    }

                    // lockForInit is held across cache load, callback registration and config
                    // registration, so other code taking it waits until all three are done.
                    lock (lockForInit)
                    {
                        LoadSourceCache();
                        this_.Check();
                        // Cached sources are posted at top priority before the live list is
                        // requested, so listeners first get the last saved table.
                        if (sourceCache.SourceInfoList?.Count > 0)
                        {
                            OnSourceChangeEvent(
                                new FSEventManager.Object(this, SourceChangeEventType.Cache, sourceCache.SourceInfoList),
                                FSEventManager.Priority.Top);
                        }

                        // Getters waiting for Phase1 are released here, before the live
                        // source-list callback exists.
                        readyForUse = ReadyForUse.Phase1;

                        // Registers the change callback, then posts a SourceList event so the
                        // current list is fetched without waiting for a change.
                        InitSourceList();
                        OnSourceChangeEvent(new FSEventManager.Object(this, SourceChangeEventType.SourceList), FSEventManager.Priority.Top);
                        readyForUse = ReadyForUse.Phase2;

                        InitVconf();

                        // Posts the Init current-source event through the event manager with
                        // OnCurrentSourceEventForMainThreadSwitching as handler.
                        FSEventManager.Send(OnCurrentSourceEventForMainThreadSwitching,
                            new FSEventManager.Object(this, CurrentSourceEventType.Init, null, 0L),
                            FSEventManager.Priority.Top);
                    }

                    // Done is set after the lock is released.
                    readyForUse = ReadyForUse.Done;
                }
            }

            /// <summary>
            /// Example: delays of 3 and 5 give 3 one-second sleeps, then the preload flag, then 5 -
            /// 3 = 2 more sleeps, then the update flag and a forced refresh.
            /// </summary>
            void FlagSettingThread(Delay delay1, Delay delay2)
            {
                FSThread.SetName("SrcMgr.Flag");
                int timeout1 = Convert.ToInt32(delay1);
                int timeout2 = Convert.ToInt32(delay2);
                // If the delays are out of order, the error is logged and the second delay is
                // raised to the first, so secInBetween is 0 and both flags are set back to back.
                if (timeout1 > timeout2)
                {
                    FSLogger.Exception(new Exception($"Invalid Timeout:[{timeout1}|{timeout2}]"));
                    timeout2 = timeout1;
                }

                int delayOneSec = Convert.ToInt32(Delay.Delay1SecInMsec);
                int secInBetween = timeout2 - timeout1;

                // TryEnter means a second run only logs and returns instead of queuing behind the
                // first.
                if (Monitor.TryEnter(lockForFlagSetting))
                {
                    try
                    {
                        int cnt1 = timeout1;
                        // Every second the power state is checked, which throws unless it is
                        // normal, and the loop returns once Finish has run.
                        while (cnt1-- > 0)
                        {
                            Thread.Sleep(delayOneSec);
                            CheckPowerStateForFlagSetting("myContentsPreloadReady");
                            if (CheckSourceManagerIsFinished())
                            {
                                FSLogger.ErrorC("Finished => No myContentsPreloadReady");
                                return;
                            }
                        }
                        FSLogger.InfoC("Ready to preload MyContents! Timeout:[%d1]", timeout1);
                        myContentsPreloadReady = true;

                        int cnt2 = secInBetween;
                        while (cnt2-- > 0)
                        {
                            Thread.Sleep(delayOneSec);
                            CheckPowerStateForFlagSetting("sourceUpdateReady");
                            if (CheckSourceManagerIsFinished())
                            {
                                FSLogger.ErrorC("Finished => No sourceUpdateReady");
                                return;
                            }
                        }
                        FSLogger.InfoC("Ready to update Source! Timeout:[%d1]", timeout2);
                        sourceUpdateReady = true;

                        // Clears the helper's cached mounted list, then forces an update, passing
                        // true.
                        SourceListHelper.ClearCachedMountedList();
                        _TryToUpdateSourceList(true);
                    }
                    catch (Exception e)
                    {
                        // Any exception, including the power-state one, ends the thread here, and
                        // both flags are reset even if the preload flag was already set.
                        FSLogger.Error(e);
                        myContentsPreloadReady = false;
                        sourceUpdateReady = false;
                    }
                    finally
                    {
                        // Releasing in finally lets a later call run the countdown again after a
                        // failure or an early return.
                        Monitor.Exit(lockForFlagSetting);
                    }
                }
                else
                {
                    FSLogger.ErrorC("Already working : Timeout:[%d1|%d2]", timeout1, timeout2);
                }
            }

            /// <summary>
            /// Throws only when a power manager exists and reports a state other than normal; a
            /// null manager, before init or after Finish, lets the countdown go on.
            /// </summary>
            private void CheckPowerStateForFlagSetting(string msg)
            {
                if (powerManager != null)
                {
                    if (powerManager.PowerState() != FSPowerManager.PowerStateType.NORMAL_POWER_STATE)
                    {
                        throw new Exception("wrong power state for " + msg);
                    }
                }
            }

            /// <summary>
            /// finished is static, since this static method reads it.
            /// </summary>
            private static bool CheckSourceManagerIsFinished()
            {
                return finished;
            }

            /// <summary>
            /// Polls every 10 ms until readyForUse reaches checkFlag; there is no timeout, so it
            /// returns only once the init thread gets that far.
            /// </summary>
            void WaitForReady(ReadyForUse checkFlag = ReadyForUse.Done)
            {
                bool isWaited = false;
                while (readyForUse < checkFlag)
                {
                    isWaited = true;
                    FSLogger.DebugC("..w4r.. %s1|%s2", FSLogger.GetEnumName(readyForUse), FSLogger.GetEnumName(checkFlag));
                    Thread.Sleep(10);
                }

                // The stack trace is logged only when the caller actually had to wait, which shows
                // who called before init was ready.
                if (isWaited)
                {
                    FSLogger.InfoC("End of ..w4r.. : Check Caller -- %s1|%s2", FSLogger.GetEnumName(readyForUse), FSLogger.GetEnumName(checkFlag));
                    FSLogger.InfoC(FSLogger.StackTrace);
                }
            }

            #region Cache related func
            /// <summary>
            /// Replaces sourceCache with a new instance; an empty or null list only logs, and
            /// InitializingThread then posts no Cache event.
            /// </summary>
            void LoadSourceCache()
            {
                sourceCache = new SourceCache();

                if (sourceCache.SourceInfoList == null || sourceCache.SourceInfoList.Count <= 0)
                {
                    FSLogger.DebugC("No Cache Data");
                }
            }

            /// <summary>
            /// Only SourceList events update the cache; Cache and other event types return early,
            /// and a null sourceCache, before load or after Finish, is skipped.
            /// </summary>
            void SaveSourceCache(SourceChangeEventType from)
            {
                if (sourceCache == null)
                {
                    FSLogger.DebugC("sourceCache is not created!!!");
                    return;
                }
                else if (from != SourceChangeEventType.SourceList)
                {
                    FSLogger.DebugC("No SourceList event - from [%s1]", FSLogger.GetEnumName(from));
                    return;
                }

                FSLogger.DebugC("request from SourceList ---> Process CACHE!!!");
                lock (sourceInfoLock)
                {
                    // Assigns a copy taken under the lock, so later changes to the live table do
                    // not reach the cache object.
                    sourceCache.SourceInfoList = new Dictionary<string, SourceInfo>(previousSourceInfoList);
                }
            }
            #endregion

            #region Add eventcallback and Register vconf

            /// <summary>
            /// The delegate is kept in a field so the same instance can later be handed to
            /// IgnoreSourceListChanged.
            /// </summary>
            void InitSourceList()
            {
                using (CheckTime this_ = new CheckTime("CT::SourceManager::InitSourceList"))
                {
                    sourceListEventCallback = new SourceListChanged(DelegateSourceListChanged);
                    Tizen.TV.Service.SourceList.SourceList.NotifySourceListChanged(sourceListEventCallback);
                }
            }

            /// <summary>
            /// Registers this object as listener for two string keys; changes arrive through
            /// IConfigStrListener.
            /// </summary>
            void InitVconf()
            {
                FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.BUS_CONNECTED, this);
                FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.SOURCE_PLATFORM_SERVICE_READY, this);
            }
            #endregion

            #region Finish
            void DeinitSourceList()
            {
                Tizen.TV.Service.SourceList.SourceList.IgnoreSourceListChanged(sourceListEventCallback);
                sourceListEventCallback = null;
            }

            void DeinitVconf()
            {
                FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.BUS_CONNECTED, this);
                FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.SOURCE_PLATFORM_SERVICE_READY, this);
            }
            #endregion

            #region  Get Source Info
            /// <summary>
            /// A null ID throws NullReferenceException; otherwise it waits for Phase1, copies the
            /// whole table under the lock and looks the ID up in the copy, giving null for an
            /// unknown ID.
            /// </summary>
            void _GetSourceInfo(string sourceID, out SourceInfo sourceInfo)
            {
                if (sourceID == null)
                {
                    throw new NullReferenceException("sourceID is null");
                }
                WaitForReady(ReadyForUse.Phase1);
                Dictionary<string, SourceInfo> temp = new Dictionary<string, SourceInfo>();
                lock (sourceInfoLock)
                {
                    temp = new Dictionary<string, SourceInfo>(previousSourceInfoList);
                }

                if (temp.ContainsKey(sourceID))
                {
                    sourceInfo = temp[sourceID];
                }
                else
                {
                    sourceInfo = null;
                }
            }

            /// <summary>
            /// Looks up directly under the lock instead of copying; an unknown ID gives
            /// SourceType.Undefined.
            /// </summary>
            internal SourceType _SourceType(string sourceID)
            {
                if (sourceID == null)
                {
                    throw new NullReferenceException("sourceID is null");
                }
                WaitForReady(ReadyForUse.Phase1);
                lock (sourceInfoLock)
                {
                    if (previousSourceInfoList.ContainsKey(sourceID))
                    {
                        return previousSourceInfoList[sourceID].SourceType;
                    }
                    else
                    {
                        return SourceType.Undefined;
                    }
                }
            }

            /// <summary>
            /// Returns a new list of the IDs, so callers can change it without touching the shared
            /// table.
            /// </summary>
            void _GetCurrentList(out List<string> currentList)
            {
                using (CheckTime this_ = new CheckTime("SourceManager.GetCurrentList"))
                {
                    WaitForReady(ReadyForUse.Phase1);
                    lock (sourceInfoLock)
                    {
                        currentList = previousSourceInfoList.Keys.ToList();
                    }
                }
            }

            void _GetCurrenstSourceInfoList(out Dictionary<string, SourceInfo> currentSourceInfoList)
            {
                WaitForReady(ReadyForUse.Phase1);
                lock (sourceInfoLock)
                {
                    currentSourceInfoList = new Dictionary<string, SourceInfo>(previousSourceInfoList);
                }
            }

            /// <summary>
            /// The added, removed and modified getters each return a ToList copy made under the
            /// lock, so callers never hold the shared lists.
            /// </summary>
            void _GetAddedList(out List<string> addedList)
            {
                WaitForReady(ReadyForUse.Phase1);
                lock (sourceInfoLock)
                {
                    addedList = latestAddedList.ToList();
                }
            }

            void _GetRemovedList(out List<string> removedList)
            {
                WaitForReady(ReadyForUse.Phase1);
                lock (sourceInfoLock)
                {
                    removedList = latestRemovedList.ToList();
                }
            }

            void _GetModifiedList(out List<string> modifiedList)
            {
                WaitForReady(ReadyForUse.Phase1);
                lock (sourceInfoLock)
                {
                    modifiedList = latestModifiedList.ToList();
                }
            }

            /// <summary>
            /// Copies the ID-to-string map under the lock, like the other latest* getters.
            /// </summary>
            void _GetMbrChangedList(out Dictionary<string, string> mbrChangedList)
            {
                WaitForReady(ReadyForUse.Phase1);
                lock (sourceInfoLock)
                {
                    mbrChangedList = new Dictionary<string, string>(latestMbrChangedList);
                }
            }
            #endregion

            #region Check
            /// <summary>
            /// sourceServiceReady is set only when the marker path reports ready and is never
            /// cleared here; a failed check just returns false.
            /// </summary>
            bool _IsSourceServiceReady()
            {
                if (ServiceReadyChecker.WaitServiceReady("/run/user/5001/source_service_ready"))
                {
                    FSLogger.DebugC("Ready to use SourceList");
                    sourceServiceReady = true;
                    return true;
                }

                FSLogger.DebugC("SourceList is not ready yet!!!");
                return false;
            }

            /// <summary>
            /// Same check as _IsSourceServiceReady but for the MBR marker path; mbrReady stays true
            /// once set.
            /// </summary>
            bool _IsMbrReady()
            {
                if (ServiceReadyChecker.WaitServiceReady("/run/user/5001/mbr_service_ready"))
                {
                    FSLogger.DebugC("Ready to use Mbr");
                    mbrReady = true;
                    return true;
                }
                else
                {
                    FSLogger.DebugC("Mbr is not ready yet!!!");
                    return false;
                }
            }
            #endregion
        }
    }
}
