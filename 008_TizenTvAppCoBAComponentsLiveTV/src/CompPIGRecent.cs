/*
 * Keeps a home-screen tile showing the most recent channel or source in step with the recent info
 * held by the LastWatchedPIG singleton. Config changes, service-list changes, source-list changes,
 * PVR recording results and LastWatchedPIG callbacks all feed the same path: optionally clear the
 * stored last PIG, reload tileData through UpdateTileData, then redraw with
 * UpdateViewWithMainThread. Most reloads run on FSParallelThread tasks, and only the redraw goes
 * to the main thread. Run registers every handler, and UnregisterEvent must get the same delegate
 * instances back. The lastHomeShowState field, written by the mini-home handler, changes how a
 * later LIVETV_STATUS "full" reload behaves.
 */
using System;
using System.Threading.Tasks;
using Tizen.TV.Broadcast.Pvr;
using Tizen.TV.Broadcast.Pvr.Types;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using static Tizen.TV.Service.CoBA.Core.KPIManager;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class CompPIGRecent : CompPIGBase, IServiceListChangedListener, IConfigStrListener, IConfigIntListener, IConfigBoolListener
    {
        public new const string CLASS_ID = "s/livetv.recent_pig";

        /// <summary>
        /// Kept so UnregisterEvent can pass back the exact delegate instance given at registration;
        /// a new delegate would not match the registered one.
        /// </summary>
        private SourceManager.SourceListChangedEvent delegateSourceListChangedEvent = null;

        private PvrManager.PvrRecordingEvent delegatePvrRecordingEvent = null;

        private LastWatchedPIG.LastWatchedPIGEvent delegateLastWatchedEvent = null;

        /// <summary>
        /// Set to true when SUPPORT_MINI_HOME changes to 1 and to false when it changes to 0. On
        /// LIVETV_STATUS "full" it selects whether app data is refreshed and whether run-time focus
        /// is checked.
        /// </summary>
        private bool lastHomeShowState = false;

        #region alloc
        public CompPIGRecent(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            FSLogger.DebugC("CompPIGRecent: %s1", instanceId);

            // tileData is filled synchronously before the elements are built, so the first element
            // starts with current recent info.
            tileData = new RecentPIGData();
            UpdateTileData();

            // The first element shares tileData with the component, so every later update shows
            // through it. The second element gets its own empty RecentPIGData that nothing in this
            // class updates.
            Elements = new Element[]
            {
                new RecentPIGElement(this, tileData, false),
                new RecentPIGElement(this, new RecentPIGData(), true)
            };
            CurrentElement = Elements[0];
        }

        public static new Component Alloc(Component parent, string instanceId)
        {
            return new CompPIGRecent(parent, instanceId);
        }
        #endregion

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);
            // Handlers are registered only after base.Run, so no callback reaches the component
            // before it runs.
            RegisterEvent();
        }

        #region listener
        public void OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            FSLogger.DebugC("key %s1, changedValue %d1", key.GetEnumName(), changedValue);

            // Only SUPPORT_MINI_HOME is handled. Any other key, or any value other than 0 or 1,
            // does nothing.
            if (key == FSConfigAdapter.IntKey.SUPPORT_MINI_HOME)
            {
                if (changedValue == 1)
                {
                    lastHomeShowState = true;
                    // With media category shown, the cache is dropped and recent data is rebuilt;
                    // with another category shown, cached data is reused. Any other state, such as
                    // Hide, triggers no reload.
                    var state = LiveTVUtil.GetCurrentHomeShowStatus();
                    if (state == LiveTVUtil.FirstScreenShowStatus.MediaCategoryShow)
                    {
                        UpdateRecent(false);
                    }
                    else if (state == LiveTVUtil.FirstScreenShowStatus.OtherCategoryShow)
                    {
                        UpdateRecent(true);
                    }
                }
                else if (changedValue == 0)
                {
                    lastHomeShowState = false;

                    // Clearing uses IMMEDIATE priority here, rather than the default HIGH used for
                    // LIVETV_STATUS "partial".
                    ClearTileData(FSEventManager.Priority.IMMEDIATE);
                }
            }
        }

        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            FSLogger.DebugC("key %s1, changedValue %s2", key.GetEnumName(), changedValue);

            if (key == FSConfigAdapter.StrKey.LIVETV_STATUS)
            {
                // Any status other than "partial" or "full" is ignored.
                if (changedValue == "partial")
                {
                    ClearTileData();
                }
                else if (changedValue == "full")
                {
                    if (LiveTVUtil.IsHomeShowState() == false)
                    {
                        return;
                    }

                    // useCache is false only when media category is shown. For example, after mini
                    // home was switched on and runtime focus reports OtherCategoryShow, useCache
                    // is true and the cached recent info is used.
                    bool useCache = false;
                    if (lastHomeShowState == true)
                    {
                        Singleton<LastWatchedPIG>.GetInstance().UpdateCurrentAppData();
                        useCache = (LiveTVUtil.GetCurrentHomeShowStatus(checkRunTimeFocus: true) == LiveTVUtil.FirstScreenShowStatus.MediaCategoryShow) ? false : true;
                    }
                    else
                    {
                        useCache = (LiveTVUtil.GetCurrentHomeShowStatus() == LiveTVUtil.FirstScreenShowStatus.MediaCategoryShow) ? false : true;
                    }

                    UpdateRecent(useCache);
                }
            }
        }

        public void OnChange(FSConfigAdapter.BoolKey key, bool changedValue)
        {
            if (key != FSConfigAdapter.BoolKey.MULTI_AUDIO_LANG_EXISTED)
            {
                return;
            }

            // App data is refreshed even when home is not shown; only the tile reload is skipped
            // in that case.
            Singleton<LastWatchedPIG>.GetInstance().UpdateCurrentAppData();
            if (LiveTVUtil.IsHomeShowState() == false)
            {
                return;
            }
            
            UpdateRecent(true);
        }

        public void OnServiceListChanged(ServiceListChangedEventArgs args)
        {
            var state = LiveTVUtil.GetCurrentHomeShowStatus();
            if (state == LiveTVUtil.FirstScreenShowStatus.Hide)
            {
                return;
            }

            // The reload runs off the caller's thread, and the view is redrawn only when
            // UpdateTileData reports a change. No channel update is requested here.
            FSParallelThread.Task((o) =>
            {
                if (UpdateTileData())
                {
                    UpdateViewWithMainThread();
                }

                return null;
            }, null, false);
        }
        #endregion

        #region register/unregister
        /// <summary>
        /// Each registration below has a matching call in UnregisterEvent. The three config keys
        /// are the ones the three OnChange overloads check.
        /// </summary>
        protected override void RegisterEvent()
        {
            base.RegisterEvent();

            Singleton<TVServiceManager>.GetInstance().RegisterServiceListChangedHandler(this);

            delegateSourceListChangedEvent = new SourceManager.SourceListChangedEvent(OnSourceListChangedEvent);
            SourceManager.GetInstance().RegisterEventHandler(delegateSourceListChangedEvent);

            delegatePvrRecordingEvent = new PvrManager.PvrRecordingEvent(OnPvrRecordingEvent);
            Singleton<PvrManager>.GetInstance().RegisterRecordingEvent(delegatePvrRecordingEvent);

            delegateLastWatchedEvent = new LastWatchedPIG.LastWatchedPIGEvent(OnLastWatchedPIGChangedEvent);
            Singleton<LastWatchedPIG>.GetInstance().RegisterChangedCallback(delegateLastWatchedEvent);

            FSConfigAdapter adapter = FSConfigAdapter.GetInstance();
            adapter.RegisterConfigStrChanged(FSConfigAdapter.StrKey.LIVETV_STATUS, this);
            adapter.RegisterConfigIntChanged(FSConfigAdapter.IntKey.SUPPORT_MINI_HOME, this);
            adapter.RegisterConfigBoolChanged(FSConfigAdapter.BoolKey.MULTI_AUDIO_LANG_EXISTED, this);
        }

        protected override void UnregisterEvent()
        {
            base.UnregisterEvent();

            Singleton<TVServiceManager>.GetInstance().UnregisterServiceListChangedHandler(this);

            SourceManager.GetInstance().UnregisterEventHandler(delegateSourceListChangedEvent);
            delegateSourceListChangedEvent = null;

            Singleton<PvrManager>.GetInstance().UnregisterRecordingEvent(delegatePvrRecordingEvent);
            delegatePvrRecordingEvent = null;

            Singleton<LastWatchedPIG>.GetInstance().UnregisterChangedCallback(delegateLastWatchedEvent);
            delegateLastWatchedEvent = null;

            FSConfigAdapter adapter = FSConfigAdapter.GetInstance();
            adapter.UnregisterConfigStrChanged(FSConfigAdapter.StrKey.LIVETV_STATUS, this);
            adapter.UnregisterConfigIntChanged(FSConfigAdapter.IntKey.SUPPORT_MINI_HOME, this);
            adapter.UnregisterConfigBoolChanged(FSConfigAdapter.BoolKey.MULTI_AUDIO_LANG_EXISTED, this);
        }
        #endregion

        /// <summary>
        /// Writes TVPLUS_CALLER only when the tile holds TV Plus content, choosing the auto or
        /// click value from autoTune.
        /// </summary>
        protected override void SetTVPlusCaller(bool autoTune)
        {
            if (tileData.IsTVPlus)
            {
                FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.TVPLUS_CALLER, autoTune ? "eden_recent_auto" : "eden_recent_click");
            }
        }

        #region update
        /// <summary>
        /// With useCache false, the stored last PIG is cleared and app data refreshed before the
        /// background reload, so the reload reads fresh info. useCache is also passed on as
        /// updateChannel.
        /// </summary>
        private void UpdateRecent(bool useCache)
        {
            if (useCache == false)
            {
                Singleton<LastWatchedPIG>.GetInstance().ClearLastPIG();
                Singleton<LastWatchedPIG>.GetInstance().UpdateCurrentAppData();
            }

            FSParallelThread.Task((o) =>
            {
                // Because || short-circuits, UpdateManualLock runs only when the tile data did not
                // change. A true result from either call triggers a redraw.
                if (UpdateTileData(useCache) || tileData.UpdateManualLock())
                {
                    UpdateViewWithMainThread();
                }

                return null;
            }, null, false);
        }

        /// <summary>
        /// The view is redrawn even when tileData is not a RecentPIGData and nothing was cleared.
        /// </summary>
        private void ClearTileData(FSEventManager.Priority priority = FSEventManager.Priority.HIGH)
        {
            (tileData as RecentPIGData)?.Clear();

            UpdateViewWithMainThread(priority);
        }

        /// <summary>
        /// Returns true only when UpdateByRecentInfo reports a change. It returns false when
        /// tileData is not a RecentPIGData. CheckTime wraps only the fetch and compare.
        /// </summary>
        private bool UpdateTileData(bool updateChannel = false)
        {
            bool needUpdate = false;
            using (new CheckTime("UpdateTileData"))
            {
                needUpdate = (tileData as RecentPIGData)?.UpdateByRecentInfo(Singleton<LastWatchedPIG>.GetInstance().GetRecentInfo(updateChannel)) ?? false;
            }

            // Source info is written to the VDB only after a real change and only for source-type
            // tiles.
            if (needUpdate && tileData.GetPIGDataType() == PIGDataType.Source)
            {
                SetRecentSourceInfoToVDB();
            }

            return needUpdate;
        }
        #endregion

        #region callback
        private void OnPvrRecordingEvent(PvrResultThirdPart result)
        {
            // Recording events matter only while the tile shows TV.
            if (tileData.SourceType != SourceType.TV)
            {
                return;
            }

            FSParallelThread.Task((o) =>
            {
                // When the channel can still change during recording, the tile is left as it is.
                if (LiveTVUtil.IsChChangeAvailableOnRecording(tileData.ActionData))
                {
                    return null;
                }

                FSLogger.DebugC("%s1 Update current channel info", ID);

                Singleton<LastWatchedPIG>.GetInstance().ClearLastPIG();

                // Unlike the other reload paths, this one redraws whether or not UpdateTileData
                // reported a change.
                UpdateTileData();
                UpdateViewWithMainThread();

                return null;
            }, null, false);
        }

        private void OnSourceListChangedEvent(object sender, SourceListChangedEventArgs e)
        {
            // Only source-type tiles with a real source type can be affected by a source-list
            // change.
            if (tileData.GetPIGDataType() != PIGDataType.Source || tileData.SourceType == SourceType.NONE)
            {
                return;
            }

            FSParallelThread.Task((o) =>
            {
                // Builds the SourceManager id from the tile's source type and MbrIndex. The tile
                // reloads only if that id is in the added, modified or removed lists, or is a key
                // in mbrChangedList.
                var id = LiveTVUtil.GetSourceIDForSourceManager(tileData.SourceType, (int)tileData.MbrIndex);
                if ((e.addedList.Contains(id) || e.modifiedList.Contains(id) || e.removedList.Contains(id)) == false && e.mbrChangedList.ContainsKey(id) == false)
                {
                    return null;
                }

                FSLogger.DebugC("[%s1] modified", ID);

                Singleton<LastWatchedPIG>.GetInstance().ClearLastPIG();

                UpdateTileData();
                UpdateViewWithMainThread(FSEventManager.Priority.HIGH);

                return null;
            }, null, false);
        }

        /// <summary>
        /// Does nothing while the component is hidden. When visible, it stores the tile's source
        /// type and action data under "RecentSourceInfo" in the VDB.
        /// </summary>
        private void SetRecentSourceInfoToVDB()
        {
            if (Visible == false)
            {
                return;
            }

            //set changed current content info to coba vdb
            var recentInfo = Singleton<Vdb>.GetInstance().DataCustomKey("RecentSourceInfo") as global::System.Collections.Generic.Dictionary<string, string>;
            if (recentInfo != null)
            {
                string sourceType, action;
                recentInfo.TryGetValue("SourceType", out sourceType);
                recentInfo.TryGetValue("ActionData", out action);
                // If the stored entry already has the same SourceType string and ActionData, the
                // write is skipped. For example, a stored TV plus the same action leads to no
                // write; a stored TV with a new action leads to a new dictionary replacing the old
                // one.
                if (sourceType == tileData.SourceType.ToString() && action == tileData.ActionData)
                {
                    return;
                }
            }

            recentInfo = new global::System.Collections.Generic.Dictionary<string, string>();
            recentInfo.Add("SourceType", tileData.SourceType.ToString());
            recentInfo.Add("ActionData", tileData.ActionData);

            FSLogger.InfoC("[%s1] %s2, %s3", ID, tileData.SourceType.GetEnumName(), tileData.ActionData);
            Singleton<Vdb>.GetInstance().SetCustomKey("RecentSourceInfo", recentInfo);
        }

        private void OnLastWatchedPIGChangedEvent(LastWatchedPIG.RecentPIGChangedEvent type)
        {
            FSLogger.InfoC("type: %s1", type.GetEnumName());

            // While home is hidden, no change event reloads the tile.
            if (LiveTVUtil.IsHomeHideState())
            {
                FSLogger.InfoC("Home is in hide state. no need to update");
                return;
            }

            switch (type)
            {
                // APP_ERROR reloads on the callback's own thread, while channel and source changes
                // reload on a background task. Other event types are ignored.
                case LastWatchedPIG.RecentPIGChangedEvent.APP_ERROR:
                    UpdateTileData();
                    UpdateViewWithMainThread();
                break;
                case LastWatchedPIG.RecentPIGChangedEvent.APP_CHANNEL:
                case LastWatchedPIG.RecentPIGChangedEvent.APP_SOURCE:
                    FSParallelThread.Task((o) =>
                    {
                        UpdateTileData();
                        UpdateViewWithMainThread();
                        return null;
                    }, null, false);
                break;
            }

        }
        #endregion

        #region KPI
        protected override void SendSelectKPI(PIGInfo info)
        {
            // KPI sending runs on a background task. Any exception is logged and not rethrown, so
            // if SendClickContent throws, SendSelectPIG is skipped.
            FSParallelThread.Task((o) =>
            {
                try
                {
                    Singleton<ContentKPIManager>.GetInstance().SendClickContent(this, info);
                    KPIManager.SendSelectPIG(info);
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }

                return null;
            }, null, false);
        }

        /// <summary>
        /// Fills the KPI info in a fixed order: recent type, source, title, channel, then action.
        /// Each helper writes into the same info passed by reference.
        /// </summary>
        protected override void MakePIGInfoForKPI(ref PIGInfo info)
        {
            SetRecentType(ref info);
            SetSourceInfo(ref info);
            SetTitle(ref info);
            SetChannelInfo(ref info);
            SetActionInfo(ref info);
        }
        #endregion
    }
}
