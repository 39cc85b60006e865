/*
 * Keeps one cached record of the last watched source and tells registered listeners when it
 * changes. The record holds either a recently used downloadable app, read from a vconf key and the
 * app database, or a TV/Miracast channel with its present programme. The constructor loads app
 * data, then calls GetRecentInfo. GetRecentInfo, when the AppRecentRegistration flag is 1 and no
 * app is held, refreshes the source or channel and subscribes to TV signals, config changes and
 * service-list changes; when an app is held it drops those subscriptions. The signal and timer
 * handlers do their work on FSParallelThread tasks. They build a copy of the record, swap it in
 * under cacheLock only when it differs, and call InvokeCallback outside that lock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using Tizen.TV.Application.Utility;
using Tizen.TV.Broadcast.Hybridcast;
using Tizen.TV.Broadcast.ItvsHybridInfo;
using Tizen.TV.Broadcast.Pvr;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.System;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.SourceList;
using SourceType = Tizen.TV.Service.CoBA.Core.Manager.SourceType;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    /// A singleton that implements each listener interface itself, so it passes `this` to the BPI,
    /// TVS signal, config, service-list and timer subscription calls and receives every event
    /// through the handlers below.
    /// </summary>
    public class LastWatchedPIG : Singleton<LastWatchedPIG>, OnBPIListener, IServiceListChangedListener, ITvsSignalListener, IConfigIntListener, IConfigStrListener, ITimer
    {
        /// <summary>
        /// Signature for change listeners; the argument tells which kind of change happened to the
        /// cached record.
        /// </summary>
        public delegate void LastWatchedPIGEvent(RecentPIGChangedEvent type);
        /// <summary>
        /// RecentInfoUpdated follows a full re-read of the source by Update, ProgramInfoChanged
        /// follows a programme or channel refresh of the same service, and
        /// RecentInfoUpdatedByTVPlus follows a clear caused by the TV Plus signalling status.
        /// </summary>
        public enum RecentPIGChangedEvent
        {
            RecentInfoUpdated,
            ProgramInfoChanged,
            RecentInfoUpdatedByTVPlus,
            // Named by the recent tile (CompPIGRecent); nothing here raises them.
            APP_ERROR,
            APP_CHANNEL,
            APP_SOURCE
        };
        /// <summary>
        /// Taken around every replacement or in-place edit of lastPIG below; the callbacks list
        /// uses its own lock, so the two never nest here.
        /// </summary>
        private object cacheLock = new object();
        /// <summary>
        /// The live cached record. GetRecentInfo returns new PIGSource(lastPIG) rather than this
        /// instance, and handlers replace it as a whole after comparing with Equals.
        /// </summary>
        private PIGSource lastPIG = new PIGSource();
        /// <summary>
        /// Key whose value UpdateCurrentAppData uses as the recent app id for the app database
        /// lookup.
        /// </summary>
        private readonly string VCONF_RECENT_APP_ID = "memory/eden/recent_app_id";
        /// <summary>
        /// At most one programme timer is kept; StartProgramUpdateTimer stops and drops the
        /// previous one before creating another.
        /// </summary>
        private CSTimer programUpdateTimer = null;
        /// <summary>
        /// Weak entries, so a dead delegate is skipped by InvokeCallback and pruned by
        /// UnregisterChangedCallback; both this list and callbackOwners are changed only under lock
        /// (callbacks).
        /// </summary>
        private List<WeakReference<LastWatchedPIGEvent>> callbacks = new List<WeakReference<LastWatchedPIGEvent>>();
        // Keeps each registered delegate alive for as long as its target object is alive.
        private ConditionalWeakTable<object, List<LastWatchedPIGEvent>> callbackOwners = new ConditionalWeakTable<object, List<LastWatchedPIGEvent>>();
        /// <summary>
        /// Makes RegisterEventForSource and UnregisterEventForSource idempotent, so repeated
        /// GetRecentInfo calls subscribe each signal only once.
        /// </summary>
        private bool isRegistered = false;
        /// <summary>
        /// True while a refresh was skipped for hotel mode and the POWER_HOTEL_MODE subscription is
        /// open; cleared when that signal arrives or in the finalizer.
        /// </summary>
        private bool updateSkipped = false;

        /// <summary>
        /// GetRecentInfo branches on lastPIG.HasAppInfo(), so app data is loaded before it runs;
        /// its returned copy is discarded here.
        /// </summary>
        private LastWatchedPIG()
        {
            BPIFactory.GetInstance().RegisterEvent(this);

            UpdateCurrentAppData();
            GetRecentInfo();
        }

        /// <summary>
        /// Undoes the BPI registration, the source subscriptions and, if still pending, the
        /// hotel-mode subscription.
        /// </summary>
        ~LastWatchedPIG()
        {
            BPIFactory.GetInstance().UnregisterEvent(this);
            UnregisterEventForSource();

            if (updateSkipped)
            {
                Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(SignalType.POWER_HOTEL_MODE, this);
                updateSkipped = false;
            }
        }

        /// <summary>
        /// Duplicates are found by delegate equality among live entries only. For example,
        /// registering the same method of the same object twice logs "Already Added" the second
        /// time and keeps one entry. The delegate is also stored in the owner table under its
        /// Target, or under this singleton for a static method, so it stays reachable as long as
        /// that target does.
        /// </summary>
        public void RegisterChangedCallback(LastWatchedPIGEvent cb)
        {
            lock (callbacks)
            {
                foreach (WeakReference<LastWatchedPIGEvent> item in callbacks)
                {
                    if (item.TryGetTarget(out LastWatchedPIGEvent e) && e == cb)
                    {
                        FSLogger.Debug("Already Added");
                        return;
                    }
                }
                callbacks.Add(new WeakReference<LastWatchedPIGEvent>(cb));
                callbackOwners.GetOrCreateValue(cb.Target ?? this).Add(cb);
                FSLogger.Debug(String.Format("RegisterChangedCallback {0} Total : {1}", cb, callbacks.Count));
            }
        }

        /// <summary>
        /// Removes every entry equal to cb and, in the same pass, every entry whose delegate has
        /// been collected. A null cb therefore only prunes dead entries and skips the owner table.
        /// </summary>
        public void UnregisterChangedCallback(LastWatchedPIGEvent cb)
        {
            lock (callbacks)
            {
                callbacks.RemoveAll((WeakReference<LastWatchedPIGEvent> item) => {
                    // TryGetTarget leaves e null for a collected delegate, which makes the
                    // predicate remove that entry.
                    item.TryGetTarget(out LastWatchedPIGEvent e);
                    if (e == null || e == cb)
                        return true;
                    return false;
                });
                if (cb != null && callbackOwners.TryGetValue(cb.Target ?? this, out List<LastWatchedPIGEvent> held))
                {
                    held.RemoveAll(d => d == cb);
                }
                FSLogger.Debug(String.Format("UnregisterChangedCallback {0} Total : {1}", cb, callbacks.Count));
            }
        }

        /// <summary>
        /// Timer handler called when the current programme is due to end. It returns false at once
        /// and runs the refresh on a separate task.
        /// </summary>
        public bool OnTimer()
        {
            FSParallelThread.Task((Object o) =>
            {
                // Checked again on the task because the record may have changed since the timer
                // was armed.
                if (NeedToUpdateProgramInfo())
                {
                    FSLogger.DebugC("Update program info for %s1", lastPIG.ChannelInfo.ActionData);
                    lock (cacheLock)
                    {
                        // UpdateTvProgram arms a new timer for the end of the next programme, so
                        // the refresh repeats each programme.
                        UpdateTvProgram(ref lastPIG.ChannelInfo);
                    }
                    InvokeCallback(RecentPIGChangedEvent.ProgramInfoChanged);
                }
                return null;
            });
            return false;
        }

        /// <summary>
        /// Fills local values from the app database entry and writes them to lastPIG in the finally
        /// block. The early returns still reach that block, so with policy NoRecentApp or an empty
        /// key every app field is reset. Only DownLoadableAppException is caught here; other
        /// exceptions, such as a JSON parse error, propagate after the finally block has run.
        /// </summary>
        public void UpdateCurrentAppData()
        {
            string appID = "";
            string appTitle = "";
            string appStoreID = "";
            bool appPlayable = false;
            bool appLock = false;

            try
            {
                RecentAppPolicy recentAppPolicy = PIGUtil.RecentAppPolicy;
                if (recentAppPolicy == RecentAppPolicy.NoRecentApp)
                {
                    return;
                }

                var recentAppId = Vconf.GetString(VCONF_RECENT_APP_ID);
                FSLogger.InfoC("memory/eden/recent_app_id: %s1", recentAppId);
                if (String.IsNullOrEmpty(recentAppId))
                {
                    return;
                }

                AppDB db = new AppDB();
                string jsonString = db.GetDownloadableAppJson(recentAppId);
                if (String.IsNullOrEmpty(jsonString))
                {
                    return;
                }

                // jsonString must be a JSON object and app_info must hold an array; only element 0
                // of that array is read below.
                var result = JObject.Parse(jsonString);
                FSLogger.Debug(result?.ToString());
                if (result is not null && result["app_info"] is not null)
                {
                    JArray app_info = JArray.Parse(result["app_info"].ToString());
                    string is_hidden = app_info[0]["is_hidden"]?.ToString();
                    // Only the exact string "0" counts as visible; a missing is_hidden gives null
                    // and the app is treated as hidden, leaving appID empty.
                    if (is_hidden == "0")
                    {
                        appID = recentAppId;
                        appTitle = app_info[0]["title"]?.ToString();
                        appStoreID = app_info[0]["app_id"]?.ToString() ?? "";
                        string home_recent_policy = app_info[0]["home_recent_policy"]?.ToString();
                        // Playable only under SystemPolicy with home_recent_policy "allow"; for
                        // example, any other policy with "allow" still gives false.
                        appPlayable = (recentAppPolicy == RecentAppPolicy.SystemPolicy) ? (home_recent_policy == "allow") : false;
                        FSLogger.InfoC("appPlayable: %s1, home_recent_policy: %s2, RecentAppPolicy: %s3", appPlayable ? "T" : "F", home_recent_policy, FSLogger.GetEnumName(recentAppPolicy));
                    }
                    else
                    {
                        FSLogger.InfoC("%s1 is hidden. (is_hidden: %s2)", recentAppId, is_hidden);
                    }

                    // Check lock
                    FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.AppMoveToHomeHideOnCoreaPolicy, out bool isAppLockSupport);
                    // Runs even for a hidden app, but the finally block discards appLock whenever
                    // appID is empty, so a lock only sticks for a visible app.
                    if (!isAppLockSupport)
                    {
                        appLock = false;
                    }
                    else
                    {
                        string is_lock = app_info[0]["is_lock"]?.ToString();
                        // Only the string "1" locks; any other value leaves appLock false.
                        if (!String.IsNullOrEmpty(is_lock) && is_lock == "1")
                        {
                            FSLogger.InfoC("%s1 is locked.", recentAppId);
                            appLock = true;
                        }
                    }
                }
            }
            catch (DownLoadableAppException e)
            {
                FSLogger.ErrorC(e.Message);
            }
            finally
            {
                // Both id and title are required, so a visible app whose entry lacks a title is
                // cleared like no app at all.
                if (!String.IsNullOrEmpty(appID) && !String.IsNullOrEmpty(appTitle))
                {
                    lastPIG.AppID = appID;
                    lastPIG.AppTitle = appTitle;
                    lastPIG.AppStoreID = appStoreID;
                    lastPIG.AppPlayable = appPlayable;
                    lastPIG.AppLock = appLock;
                }
                else
                {
                    lastPIG.AppID = "";
                    lastPIG.AppTitle = "";
                    lastPIG.AppStoreID = "";
                    lastPIG.AppPlayable = false;
                    lastPIG.AppLock = false;
                }

                FSLogger.InfoC("[Update] AppID: %s1, AppTitle:%s2, AppStoreID: %s3, AppPlayable: %s4, AppLock: %s5", 
                    lastPIG.AppID, lastPIG.AppTitle, lastPIG.AppStoreID, lastPIG.AppPlayable ? "T" : "F", lastPIG.AppLock ? "T" : "F");
            }
        }

        /// <summary>
        /// Does nothing but log and copy unless AppRecentRegistration reads 1. For example, with
        /// flag 0 the copy is returned and subscriptions stay as they were. With an app held it
        /// drops source subscriptions; otherwise it refreshes by SourceType and subscribes.
        /// </summary>
        public PIGSource GetRecentInfo(bool updateChannel = false)
        {
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.AppRecentRegistration, out int recentPigFlag);
            if (recentPigFlag == 1)
            {
                if (lastPIG.HasAppInfo())
                {
                    UnregisterEventForSource();
                }
                else
                {
                    // With no source yet, a full Update is run; its result is ignored and no
                    // callback is raised from this path.
                    if (lastPIG.SourceType == SourceType.NONE)
                    {
                        Update();
                    }
                    else if (lastPIG.SourceType == SourceType.TV)
                    {
                        // When asked to, the channel is rebuilt only if the tuned service id
                        // differs from the stored ActionData; if they match, nothing, not even the
                        // programme, is refreshed.
                        if (updateChannel)
                        {
                            using ServiceData curServiceData = GetCurrentServiceData();
                            if (curServiceData is not null && curServiceData.GetServiceId().ToString() != lastPIG.ChannelInfo?.ActionData)
                            {
                                FSLogger.ErrorC("Update Channel Info. %s1 -> %s2", lastPIG.ChannelInfo?.ActionData, curServiceData.GetServiceId().ToString());
                                PIGChannel curChannel = new PIGChannel();
                                // UpdateChannelInfo also fetches the present programme and may set
                                // IsTVPlus on lastPIG; curChannel replaces the stored channel only
                                // when it returns true.
                                if (UpdateChannelInfo(ref lastPIG, ref curChannel, curServiceData))
                                {
                                    lastPIG.SetChannelInfo(curChannel);
                                }
                            }
                        }
                        else
                        {
                            if (NeedToUpdateProgramInfo())
                            {
                                lock (cacheLock)
                                {
                                    UpdateTvProgram(ref lastPIG.ChannelInfo);
                                }
                            }
                        }
                    }
                    // Subscribes even when Update left the source NONE, so later signals and
                    // config changes can fill the record.
                    RegisterEventForSource();
                }
            }
            FSLogger.InfoC("[Recent: %s1] AppID: %s2/%s3/%s4, SourceType: %s5, FirstScreenState: %d1", recentPigFlag, lastPIG.HasAppInfo() ? "APP" : "SOURCE", lastPIG.AppID, lastPIG.AppTitle, lastPIG.AppStoreID, FSLogger.GetEnumName(lastPIG.SourceType));
            // Callers get a separate PIGSource built from the cached one.
            return new PIGSource(lastPIG);
        }

        #region callback
        /// <summary>
        /// Only PowerHotelModeDisabled is handled: it stops the programme timer; every other BPI
        /// event is ignored.
        /// </summary>
        public void OnBPIEvent(BPIEvent e)
        {
            switch (e)
            {
                case BPIEvent.PowerHotelModeDisabled:
                    {
                        StopProgramUpdateTimer();
                    }
                    break;
            }
        }

        public void OnTvsSignalReceived(SignalType type)
        {
            FSLogger.InfoC("[TVS Signal Received] type: %s1, AppInfo: %s2, Source: %s3", FSLogger.GetEnumName(type), lastPIG.HasAppInfo() ? "O" : "X", FSLogger.GetEnumName(lastPIG.SourceType));
            switch (type)
            {
                // Acts only when a refresh was deferred for hotel mode. The subscription is closed
                // and the flag cleared before the task starts, so a second signal does not queue
                // another refresh.
                case SignalType.POWER_HOTEL_MODE:
                    {
                        FSLogger.InfoC("updateSkipped: %s1", updateSkipped ? "T" : "F");
                        if (updateSkipped)
                        {
                            Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(SignalType.POWER_HOTEL_MODE, this);
                            updateSkipped = false;

                            // Start thread first to avoid ANR in onTvsSignalReceived
                            FSParallelThread.Task((Object o) =>
                            {
                                if (Update())
                                {
                                    InvokeCallback(RecentPIGChangedEvent.RecentInfoUpdated);
                                }
                                return null;
                            });
                        }
                    }
                    break;
                // Applies only to a TV record while home is not hidden. The task first checks that
                // the tuned service is the stored one, so a tune to another channel does not
                // change the record here.
                case SignalType.TVSERVICE_TUNE:
                case SignalType.TVSERVICE_PROGRAM_INFO:
                    {
                        if (lastPIG.SourceType != SourceType.TV || LiveTVUtil.IsHomeHideState())
                        {
                            break;
                        }

                        // Start thread first to avoid ANR in onTvsSignalReceived
                        FSParallelThread.Task((Object o) =>
                        {
                            using (ServiceData curServiceData = GetCurrentServiceData())
                            {
                                if (curServiceData is null)
                                {
                                    FSLogger.InfoC("Failed to get current service data");
                                    return null;
                                }

                                string curServiceId = curServiceData.GetServiceId().ToString();
                                if (curServiceId != lastPIG.ChannelInfo.ActionData)
                                {
                                    FSLogger.InfoC("%s1. cur service ID: %s2, RecentPIG service ID : %s3", FSLogger.GetEnumName(type), curServiceId, lastPIG.ChannelInfo.ActionData);
                                    return null;
                                }
                            }

                            bool isChanged = false;
                            lock (cacheLock)
                            {
                                // The copy is rebuilt from the stored service id and swapped in
                                // only when Equals reports a difference, so listeners hear
                                // ProgramInfoChanged only for a real change.
                                PIGSource tempPIG = new PIGSource(lastPIG);
                                ulong serviceID = UInt64.Parse(tempPIG.ChannelInfo.ActionData, NumberStyles.Any, CultureInfo.InvariantCulture);
                                // Passing a non-zero id makes SetChannelInfo skip the navigation
                                // lookup and look the service up by id.
                                SetChannelInfo(ref tempPIG, serviceID);
                                if (!lastPIG.Equals(tempPIG))
                                {
                                    lastPIG = tempPIG;
                                    lastPIG.Print();
                                    isChanged = true;
                                }
                            }
                            if (isChanged)
                            {
                                FSLogger.InfoC("Recent Program/Channel info has been updated");
                                InvokeCallback(RecentPIGChangedEvent.ProgramInfoChanged);
                            }
                            return null;
                        });
                    }
                    break;
                // A modified service list clears the record without notifying listeners.
                case SignalType.TVSERVICE_MODIFY_SERVICE:
                    {
                        ClearLastPIG();
                    }
                    break;
                // Handled only while home shows MediaCategoryShow. If recording prevents changing
                // to the stored channel, the source is re-read in full and listeners are notified
                // on change.
                case SignalType.TVSERVICE_HOMEPAGE_SHOW:
                    {
                        if (LiveTVUtil.GetCurrentHomeShowStatus() != LiveTVUtil.FirstScreenShowStatus.MediaCategoryShow)
                        {
                            FSLogger.InfoC("Home is not MediaCategoryShow. no need to update");
                            break;
                        }

                        // Recording related
                        if (lastPIG.SourceType == SourceType.TV && !LiveTVUtil.IsChChangeAvailableOnRecording(lastPIG.ChannelInfo.ActionData))
                        {
                            FSLogger.ErrorC("Current service id is changed due to recording");
                            FSParallelThread.Task((Object o) =>
                            {
                                if (Update())
                                {
                                    InvokeCallback(RecentPIGChangedEvent.RecentInfoUpdated);
                                }
                                return null;
                            });
                        }
                    }
                    break;
                // When signalling-channel support becomes positive and the record is a TV Plus
                // entry without channel data, the record is cleared and listeners get
                // RecentInfoUpdatedByTVPlus.
                case SignalType.TVSERVICE_UPDATE_STATUS:
                    {
                        if (LiveTVUtil.GetCurrentHomeShowStatus() != LiveTVUtil.FirstScreenShowStatus.MediaCategoryShow)
                        {
                            FSLogger.InfoC("Home is not MediaCategoryShow. no need to update");
                            break;
                        }

                        FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.SignalingChannelSupportStatus, out int supportStatus);
                        if (supportStatus > 0)
                        {
                            if (lastPIG.IsTVPlus && !lastPIG.HasChannelInfo())
                            {
                                FSLogger.InfoC("Recent is no signal tvplus. TVPlus is enabled. Update Recent");
                                ClearLastPIG();
                                InvokeCallback(RecentPIGChangedEvent.RecentInfoUpdatedByTVPlus);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Counterpart of the UPDATE_STATUS case. When support drops to 0 and the record is a TV
        /// Plus channel with a service id, it is cleared and listeners are notified.
        /// </summary>
        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            FSLogger.InfoC("[%s1/%s2] %s3: %d1", changedValue, FSLogger.GetEnumName(lastPIG.SourceType), lastPIG.IsTVPlus ? "TVPlus" : "No TVPlus", FSLogger.GetEnumName(key));
            if (key == FSConfigAdapter.IntKey.SignalingChannelSupportStatus)
            {
                if (changedValue == 0)
                {
                    if (lastPIG.IsTVPlus && lastPIG.HasChannelInfo() && !String.IsNullOrEmpty(lastPIG.ChannelInfo.ActionData) )
                    {
                        ClearLastPIG();
                        InvokeCallback(RecentPIGChangedEvent.RecentInfoUpdatedByTVPlus);
                    }
                }
            }
        }

        /// <summary>
        /// Reacts to a non-empty multiview value only when no source is recorded yet and home shows
        /// MediaCategoryShow.
        /// </summary>
        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            if (key == FSConfigAdapter.StrKey.MultiviewSource && !String.IsNullOrEmpty(changedValue))
            {
                if (lastPIG.SourceType != SourceType.NONE)
                {
                    FSLogger.Debug("no need to update current source");
                    return;
                }
                if (LiveTVUtil.GetCurrentHomeShowStatus() == LiveTVUtil.FirstScreenShowStatus.MediaCategoryShow)
                {
                    FSLogger.Debug("Home full show");

                    UpdateSourceByMultiviewSource(changedValue);
                }
            }
        }

        /// <summary>
        /// When the stored service still exists, only its name is refreshed in place. An empty
        /// service id, as during installation, or a service no longer found clears the record. No
        /// callback is raised either way.
        /// </summary>
        public void OnServiceListChanged(ServiceListChangedEventArgs args)
        {
            if (!lastPIG.HasChannelInfo())
            {
                return;
            }

            try
            {
                // If empty, just clear. ex) installation
                if (!String.IsNullOrEmpty(lastPIG.ChannelInfo.ActionData))
                {
                    ServiceData curServiceData = Singleton<TVServiceManager>.GetInstance().GetServiceData(lastPIG.ChannelInfo.ActionData);
                    if (curServiceData != null)
                    {
                        string currentName = curServiceData.GetServiceName();
                        lock (cacheLock)
                        {
                            if (lastPIG.ChannelInfo.ChannelName != currentName)
                            {
                                FSLogger.DebugC("Update ServiceName %s1 -> $s2", lastPIG.ChannelInfo.ChannelName, currentName);
                                lastPIG.ChannelInfo.ChannelName = currentName;
                            }
                        }
                        return;
                    }
                }

                FSLogger.InfoC("Clear [%s1]", lastPIG.ChannelInfo.ActionData);
                ClearLastPIG();
            }
            catch (ArgumentException e)
            {
                FSLogger.ErrorC("ArgumentException: %s1", e.Message);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }
        #endregion //callback

        /// <summary>
        /// Resets the cached record under the lock; callers decide whether to notify listeners.
        /// </summary>
        public void ClearLastPIG()
        {
            FSLogger.Info("ClearLastPIG");

            lock (cacheLock)
            {
                lastPIG.Clear();
            }
        }

        #region Internal
        /// <summary>
        /// Live delegates are copied under the lock and called after it is released, so a callback
        /// can register or unregister without holding the list lock. An exception thrown by one
        /// callback stops the rest of that round.
        /// </summary>
        private void InvokeCallback(RecentPIGChangedEvent type)
        {
            var invokeCallbacks = new List<LastWatchedPIGEvent>();
            lock (callbacks)
            {
                if (callbacks.Count == 0)
                {
                    FSLogger.Debug("registered callback is 0");
                    return;
                }

                foreach (var cb in callbacks)
                {
                    cb.TryGetTarget(out LastWatchedPIGEvent e);
                    if (e != null)
                    {
                        invokeCallbacks.Add(e);
                    }
                }
            }
            FSLogger.DebugC("Invoke. RecentPIGChangedEvent: %s1", FSLogger.GetEnumName(type));

            foreach (var cb in invokeCallbacks)
            {
                cb(type);
            }
        }

        /// <summary>
        /// Builds a fresh record from the current source and swaps it in only when it differs,
        /// returning true in that case. App fields from UpdateCurrentAppData are not carried into
        /// tempInfo. Any exception is logged and gives false.
        /// </summary>
        private bool Update(ushort subid = 0)
        {
            try
            {
                PIGSource tempInfo = new PIGSource();
                // GetLastSource returns NONE while multiview is on or while hotel mode defers the
                // update; such a record has no channel data.
                tempInfo.SourceType = GetLastSource(subid);
                switch (tempInfo.SourceType)
                {
                    case SourceType.TV:
                    case SourceType.MIRACAST:
                        SetChannelInfo(ref tempInfo);
                        break;
                    default:
                        break;
                }

                lock (cacheLock)
                {
                    if (!lastPIG.Equals(tempInfo))
                    {
                        lastPIG = tempInfo;
                        lastPIG.Print();
                        return true;
                    }
                }
            }
            catch (global::System.Exception e)
            {
                FSLogger.Error(e);
            }
            return false;
        }

        /// <summary>
        /// Acts only when mode is "off" and a focused app is named. The main viewer or any
        /// non-viewer app re-reads source 0. A sub viewer id has its prefix removed and the rest
        /// parsed as the sub id; for example, "org.tizen.tv-viewer-sub2" gives 2. RecentInfoUpdated
        /// is raised even when Update reports no change.
        /// </summary>
        private void UpdateSourceByMultiviewSource(string multiviewInfo)
        {
            var result = JObject.Parse(multiviewInfo);
            FSLogger.InfoC("Multiview Info: %s1", multiviewInfo);
            if (result["mode"]?.ToString() == "off" && result["focused_appid"] != null)
            {
                string curAppId = result["focused_appid"].ToString();
                if (!curAppId.Contains("org.tizen.tv-viewer") || curAppId.Equals("org.tizen.tv-viewer"))
                {
                    Update();
                }
                else
                {
                    ushort subid = UInt16.Parse(curAppId.Replace("org.tizen.tv-viewer-sub", ""), NumberStyles.Any, CultureInfo.InvariantCulture);
                    Update(subid);
                }
                InvokeCallback(RecentPIGChangedEvent.RecentInfoUpdated);
            }
        }

        /// <summary>
        /// Multiview "on" gives NONE before any power check. During active power in hotel mode it
        /// also gives NONE and opens the POWER_HOTEL_MODE subscription once, guarded by
        /// updateSkipped. Otherwise it returns the current source for subid, cast to SourceType.
        /// </summary>
        private SourceType GetLastSource(ushort subid = 0)
        {
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.MultiviewSource, out string multiviewInfo);
            if (!String.IsNullOrEmpty(multiviewInfo))
            {
                var multiviewResult = JObject.Parse(multiviewInfo);
                FSLogger.ErrorC("Multiview Info: %s1", multiviewInfo);
                if (multiviewResult["mode"]?.ToString() == "on")
                {
                    return SourceType.NONE;
                }
            }

            FSPowerManager sysPower = new FSPowerManager();
            if (sysPower.PowerState() == FSPowerManager.State.Active && PIGUtil.IsHotelMode())
            {
                FSLogger.ErrorC("Hotel Mode. Skip to update recent info");
                if (!updateSkipped)
                {
                    updateSkipped = true;
                    Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(SignalType.POWER_HOTEL_MODE, this);
                }
                return SourceType.NONE;
            }
            else
            {
                return (SourceType)LiveTVUtil.GetCurrentSource(subid);
            }
        }

        /// <summary>
        /// No programme refresh is done for an app record, on models with PIG autoplay, or without
        /// a stored service id.
        /// </summary>
        private bool NeedToUpdateProgramInfo()
        {
            if (lastPIG.HasAppInfo())
            {
                return false;
            }

            if (LiveTVUtil.IsPIGAutoPlaySupport)
            {
                return false;
            }

            if (!lastPIG.HasChannelInfo() || String.IsNullOrEmpty(lastPIG.ChannelInfo.ActionData))
            {
                return false;
            }

            ulong currentTime = (ulong)LiveTVUtil.GetCurrentTimeStamp();
            // A refresh is due when there is no programme name yet, or when the current time has
            // reached the stored end time. EndTime must hold a numeric string; "0" after a
            // failed lookup makes every later check due.
            if (String.IsNullOrEmpty(lastPIG.ChannelInfo.ProgramName) || (currentTime >= UInt64.Parse(lastPIG.ChannelInfo.EndTime, NumberStyles.Any, CultureInfo.InvariantCulture)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Chooses the service to describe in this order: an explicit id, the navigation start
        /// service for Miracast, or 0, which GetCurrentServiceData treats as the current service.
        /// With no service data found, a tunerless model is marked TV Plus and the channel is left
        /// unchanged.
        /// </summary>
        private void SetChannelInfo(ref PIGSource sourceInfo, ulong serviceID = 0)
        {
            try
            {
                ulong curServiceID = 0;
                if (serviceID != 0)
                {
                    curServiceID = serviceID;
                }
                else
                {
                    if (sourceInfo.SourceType == SourceType.MIRACAST)
                    {
                        using (Tizen.TV.Broadcast.TVService.API.Interface.IServiceNavigation nav = Tizen.TV.Broadcast.TVService.TVServiceAPI.Instance().CreateServiceNavigation())
                        {
                            Source type = Source.NONE;
                            int retCode = nav.GetStartService(ref curServiceID, ref type);
                            // Only return code 1 is treated as success; then the source type
                            // reported by navigation replaces MIRACAST in the record.
                            if (retCode == 1)
                            {
                                FSLogger.DebugC("livetv service id [%s1] source [%s2]", curServiceID.ToString(), FSLogger.GetEnumName(type));
                                sourceInfo.SourceType = (SourceType)type;
                            }
                            else
                            {
                                FSLogger.ErrorC("Failed to get StartService ret: %d1", retCode);
                            }
                        }
                    }
                }

                using (Tizen.TV.Broadcast.TVService.Types.ServiceData serviceData = GetCurrentServiceData(curServiceID))
                {
                    if (serviceData is null)
                    {
                        FSLogger.ErrorC("Fail to get service data [%s1]", curServiceID.ToString());
                        if (!LiveTVUtil.IsTunerSupport)
                        {
                            FSLogger.ErrorC("Tunerless model. Set TVPlus");
                            sourceInfo.IsTVPlus = true;
                        }
                        return;
                    }

                    PIGChannel curChannel = new PIGChannel();
                    if (UpdateChannelInfo(ref sourceInfo, ref curChannel, serviceData))
                    {
                        sourceInfo.SetChannelInfo(curChannel);
                    }
                }
            }
            catch (ArgumentException e)
            {
                FSLogger.ErrorC("ArgumentException: %s1", e.Message);
            }
        }

        /// <summary>
        /// Fills channelInfo with the ATSC 3.0 flag, number, service id, name and present
        /// programme. Callers apply channelInfo only on true. On a tunerless model a non-TV Plus
        /// channel is refused: the record is marked TV Plus and false is returned. Any exception
        /// also gives false.
        /// </summary>
        private bool UpdateChannelInfo(ref PIGSource sourceInfo, ref PIGChannel channelInfo, ServiceData serviceData)
        {
            try
            {
                if (serviceData is null)
                {
                    FSLogger.Error("service data is null");
                    return false;
                }

                // True only when the tag's string form is exactly "1"; a missing tag gives false.
                channelInfo.ATSC30 = (serviceData.Get(ServiceDataTag.TAG_PROGRAM_NUMBER)?.ToString() == "1") ? true : false;//TAG_PROGRAM_NUMBER - 1/0

                ChannelType type = serviceData.GetChannelType();
                if (!LiveTVUtil.IsTunerSupport && type != ChannelType.TVPLUS)
                {
                    FSLogger.ErrorC("Current channel is not tvplus. but it is Tunerless model. Set TVPlus");
                    sourceInfo.IsTVPlus = true;
                    return false;
                }

                SetChannelNumber(serviceData, type, ref sourceInfo, ref channelInfo);
                SetChannelName(serviceData, ref channelInfo);
                UpdateTvProgram(ref channelInfo);

            }
            catch (ArgumentException e)
            {
                FSLogger.ErrorC("ArgumentException: %s1", e.Message);
                return false;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("%s1", e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A zero id means the currently tuned service; any other id is looked up by its decimal
        /// string.
        /// </summary>
        private ServiceData GetCurrentServiceData(ulong livetvServiceId = 0)
        {
            if (livetvServiceId != 0)
            {
                return Singleton<TVServiceManager>.GetInstance().FindService(livetvServiceId.ToString());
            }
            return LiveTVUtil.GetCurrentServiceData();
        }

        /// <summary>
        /// TV Plus channels get only the major number as their number and mark the record TV Plus.
        /// Others get major and minor, formatted for the current service mode and channel type.
        /// ActionData always receives the service id, the key every other method compares and
        /// parses.
        /// </summary>
        private void SetChannelNumber(ServiceData serviceData, ChannelType channelType, ref PIGSource sourceInfo, ref PIGChannel channelInfo)
        {
            if (channelType == ChannelType.TVPLUS)
            {
                sourceInfo.IsTVPlus = true;
                channelInfo.ChannelNumber = channelInfo.ChMajor = serviceData.GetMajor().ToString();
            }
            else
            {
                ServiceMode mode = Singleton<TVServiceManager>.GetInstance().GetServiceMode();
                channelInfo.ChMajor = serviceData.GetMajor().ToString();
                channelInfo.ChMinor = serviceData.GetMinor().ToString();
                channelInfo.ChannelNumber = Singleton<ChannelInfo>.GetInstance().ChannelNumberString(mode, serviceData.GetChannelType(), serviceData.GetMajor(), serviceData.GetMinor());
            }

            channelInfo.ActionData = serviceData.GetServiceId().ToString();
        }

        /// <summary>
        /// Skipped on PIG autoplay models, so ChannelName is not set there. The language-specific
        /// name, when found, is written back into serviceData so the single read below picks it up.
        /// </summary>
        private void SetChannelName(ServiceData serviceData, ref PIGChannel channelInfo)
        {
            if (LiveTVUtil.IsPIGAutoPlaySupport)
            {
                return;
            }

            using (IServiceDataUtility serviceDataUtility = TVServiceAPI.Instance().CreateServiceDataUtility())
            {
                LiveTVUtil.GetLanguageCode(out var languageCode);

                string serviceName = "";
                if (serviceDataUtility.GetMultilanguageServiceName(serviceData, ref serviceName, languageCode))
                {
                    serviceData.SetServiceName(serviceName);
                }
                else
                {
                    FSLogger.ErrorC("serviceDataUtility.GetMultilanguageServiceName return false. Use ServiceData.GetServiceName()");
                }
            }

            // Remove special characters for safe, because the last data will be provided to external
            channelInfo.ChannelName = serviceData.GetServiceName().Trim('\0').Trim().ToString();
        }

        /// <summary>
        /// Reads the present programme for the stored service id. On success EndTime is start plus
        /// duration and the timer is armed for the time left. For example, start 1000 with duration
        /// 1800 gives end 2800; at time 2000 the timer is set for 800. On failure the name is
        /// cleared and both times become "0", so NeedToUpdateProgramInfo reports due on every later
        /// check.
        /// </summary>
        private void UpdateTvProgram(ref PIGChannel channelData)
        {
            if(LiveTVUtil.IsPIGAutoPlaySupport)
            {
                return;
            }
            if (String.IsNullOrEmpty(channelData.ActionData))
            {
                FSLogger.Info("serviceid is null or empty");
                return;
            }

            using (new CheckTime("UpdateTvProgram"))
            {
                HCProgramAPI programApi = new HCProgramAPI();
                ulong serviceId = UInt64.Parse(channelData.ActionData, NumberStyles.Any, CultureInfo.InvariantCulture);
                (bool retCode, IHCProgram currentProgram) = programApi.GetPresentProgram(serviceId);
                if (retCode)
                {
                    channelData.ProgramName = currentProgram.Title();
                    channelData.StartTime = currentProgram.StartTime().ToString();
                    ulong endTime = currentProgram.StartTime() + (ulong)currentProgram.Duration();
                    channelData.EndTime = endTime.ToString();
                    channelData.Program = currentProgram;
                    ulong curTime = (ulong)LiveTVUtil.GetCurrentTimeStamp();
                    FSLogger.InfoC("[%s1] DisplayTime: %s2~%s3, curTime: %s4", channelData.ProgramName, channelData.StartTime, channelData.EndTime, curTime.ToString());
                    StartProgramUpdateTimer(endTime - curTime);
                }
                else
                {
                    channelData.ProgramName = "";
                    channelData.StartTime = "0";
                    channelData.EndTime = "0";
                    channelData.Program = null;
                    FSLogger.Error("GetPresentProgram fail");
                }
            }
        }

        /// <summary>
        /// The duration is taken in the same units as the timestamps and multiplied by 1000 before
        /// the cast to uint. SetHandler(this) routes expiry to OnTimer. A failure to create or
        /// start the timer is only logged.
        /// </summary>
        private void StartProgramUpdateTimer(ulong duration)
        {
            try
            {
                if (programUpdateTimer is not null)
                {
                    programUpdateTimer.Stop(true);
                    programUpdateTimer = null;
                }
                FSLogger.DebugC("Start timer %s1 -> %s2", duration.ToString(), (duration * 1000).ToString());
                programUpdateTimer = BPIFactory.GetInstance().GetLibrary().GetTimer((uint)(duration * 1000));
                programUpdateTimer.SetHandler(this);
                programUpdateTimer.Start();
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("fail to start program update timer: %s1", e.Message);
            }
        }

        /// <summary>
        /// Stops the current programme timer, if any, and forgets it so a later start creates a new
        /// one.
        /// </summary>
        private void StopProgramUpdateTimer()
        {
            programUpdateTimer?.Stop(true);
            programUpdateTimer = null;
        }

        /// <summary>
        /// Subscribes five TVS signals, the signalling-support and multiview config keys, and
        /// service-list changes in one go; UnregisterEventForSource removes exactly the same set.
        /// </summary>
        private void RegisterEventForSource()
        {
            if (!isRegistered)
            {
                Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(SignalType.TVSERVICE_MODIFY_SERVICE, this);
                Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(SignalType.TVSERVICE_HOMEPAGE_SHOW, this);
                Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(SignalType.TVSERVICE_UPDATE_STATUS, this);
                Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(SignalType.TVSERVICE_TUNE, this);
                Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(SignalType.TVSERVICE_PROGRAM_INFO, this);

                FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.SignalingChannelSupportStatus, this);
                FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.MultiviewSource, this);

                Singleton<TVServiceManager>.GetInstance().RegisterServiceListChangedHandler(this);
                isRegistered = true;
            }
        }

        private void UnregisterEventForSource()
        {
            if (isRegistered)
            {
                Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(SignalType.TVSERVICE_MODIFY_SERVICE, this);
                Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(SignalType.TVSERVICE_HOMEPAGE_SHOW, this);
                Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(SignalType.TVSERVICE_UPDATE_STATUS, this);
                Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(SignalType.TVSERVICE_TUNE, this);
                Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(SignalType.TVSERVICE_PROGRAM_INFO, this);

                FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.SignalingChannelSupportStatus, this);
                FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.MultiviewSource, this);

                Singleton<TVServiceManager>.GetInstance().UnregisterServiceListChangedHandler(this);
                isRegistered = false;
            }
        }
        #endregion //Internal
    }
}
