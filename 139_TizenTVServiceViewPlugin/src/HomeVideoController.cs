/*
 * Drives one home-screen video tile: plays its content while the tile has focus, watches the TV's
 * signal state, and tunes to the content when the tile is selected or the auto-tune timer fires.
 * Focus starts auto play, either at once or after a timer delay. Auto play subscribes to TV
 * service signals and starts playback through TuneManager. Incoming signals and config changes run
 * CheckSourceState, which maps the live source state onto a HomeVideoSourceState. Each state
 * change is reported to the registered callbacks along with a set or clear media request. The
 * flags isFocused and isTuned gate every state update, and leaving focus undoes the subscriptions
 * and resets the state to None.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Tizen.NUI;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Page;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.Tv.App.CoBA.Edenview.ResourceGUI;
using Tizen.TV.System.Config;
using Tizen.TV.Service.ViewPlugin;

namespace Tizen.TV.Service.ViewPlugin
{
    /// <summary>
    /// Listens to TV service signals and boolean config changes on its own behalf, so an instance
    /// keeps receiving them until it is unsubscribed or disposed.
    /// </summary>
    internal class HomeVideoController : IDisposable, ITvsSignalEventListener, ITvsSignalListener, IAdditionalConfigBoolListener
    {
        /// <summary>
        /// Built from the current homeVideoData on every read, so log lines always name the latest
        /// source data; it is used only for logging.
        /// </summary>
        private string tileName { get { return homeVideoData.sourceName + "(" + homeVideoData.action_play_url + ")"; } }
        /// <summary>
        /// Stored by SetSourceData even when the data itself is unchanged, and passed to the select
        /// KPI together with bpID.
        /// </summary>
        private string id = "";
        private string bpID = "";
        private VideoControlCallback videoControlCallback = null;
        private HomeVideoSourceStateChanged sourceStateChangedCallback = null;
        /// <summary>
        /// Last state reported for the tile. UpdatePIGSourceState changes it only when the value
        /// differs and the tile is focused and not tuned; ProcessNoneState resets it without those
        /// checks.
        /// </summary>
        private HomeVideoSourceState sourceState = HomeVideoSourceState.None;


        /// <summary>
        /// Fires AutoPlay once after focus when the default auto-tune time is in use; AutoPlay
        /// returns false, so the tick does not repeat.
        /// </summary>
        private Timer autoPlayTimer = null;
        /// <summary>
        /// Rechecks a no-signal state every NO_SIGNAL_DISPLAY_DELAY_TIME so that a no-signal screen
        /// appears only if the state lasts; see NoSignalUpdateTimer.
        /// </summary>
        private Timer noSignalCheckTimer = null;
        private AutoTuneTimer autoTuneTimer = null;

        /// <summary>
        /// Interval in milliseconds between no-signal rechecks; three ticks are counted before
        /// NoSignal is reported.
        /// </summary>
        private static readonly uint NO_SIGNAL_DISPLAY_DELAY_TIME = 1000;
        /// <summary>
        /// Static, so it is shared by every controller. OnSelected switches the source only while
        /// this is true, and OnSelected and AutoPlay both clear it.
        /// </summary>
        internal static bool deactivateATSC3_0 = false;

        private HomeVideoSourceData homeVideoData = new HomeVideoSourceData();
        private bool isFocused = false;
        /// <summary>
        /// True after a select or auto tune; together with isFocused it makes IsPIGFocusOut true
        /// and blocks further state updates until the next focus.
        /// </summary>
        private bool isTuned = false;
        /// <summary>
        /// Set once playback has been requested, and passed to SelectContent so tuning knows
        /// whether the content is already playing.
        /// </summary>
        private bool isPlayed = false;
        /// <summary>
        /// True when AutoPlay took the immediate path. It selects the no-delayed unsubscribe calls
        /// in OnUnfocused, and it makes CheckSourceState skip the source mismatch check.
        /// </summary>
        private bool nodelayed = false;
        /// <summary>
        /// Counts no-signal ticks; 0 means no count is running, and ProcessNoSignal starts it at 1.
        /// </summary>
        private int noSignalCount = 0;

        /// <summary>
        /// Creates the three timers and registers the config listeners; Dispose must be called to
        /// unregister them and release the timers.
        /// </summary>
        public HomeVideoController()
        {
            // Initial interval only; DoFocusedActionForSource sets the interval again before each
            // start.
            autoPlayTimer = new Timer(HomeVideoUtil.GetAutoPlayTimerForTV());
            autoPlayTimer.Tick += AutoPlay;

            autoTuneTimer = new AutoTuneTimer();
            // The auto-tune timer calls AutoTune when it fires; OnFocused starts it and unfocus or
            // selection stops it.
            autoTuneTimer.CreateTimer(AutoTune);

            noSignalCheckTimer = new Timer(NO_SIGNAL_DISPLAY_DELAY_TIME);
            noSignalCheckTimer.Tick += NoSignalUpdateTimer;

            // RegisterEvent is virtual and runs here, so an override runs before any derived
            // constructor body.
            RegisterEvent();
        }

        public void RegisterVideoControlCallback(VideoControlCallback callback)
        {
            videoControlCallback = callback;
        }

        public void UnregisterVideoControlCallback()
        {
            videoControlCallback = null;
        }

        public void RegisterHomeVideoSourceStateChanged(HomeVideoSourceStateChanged callback)
        {
            sourceStateChangedCallback = callback;
        }

        public void UnregisterHomeVideoSourceStateChanged()
        {
            sourceStateChangedCallback = null;
        }

        /// <summary>
        /// Callbacks are cleared before the timers are disposed, so nothing that still runs
        /// afterwards can reach the owner; the config listeners are removed with the same CI
        /// condition used when they were added.
        /// </summary>
        public void Dispose()
        {
            FSLogger.DebugC("%s1", s1: tileName);
            videoControlCallback = null;

            sourceStateChangedCallback = null;

            EraseUtil.DisposeAndEraseTimer(ref autoPlayTimer);
            EraseUtil.DisposeAndEraseTimer(ref noSignalCheckTimer);
            autoTuneTimer?.Dispose();
            autoTuneTimer = null;

            UnregisterEvent();
        }

        /// <summary>
        /// id and bpID are kept even if Compare reports NotUpdated; only a changed payload is
        /// copied into a new HomeVideoSourceData, so later edits to the caller's object do not leak
        /// in.
        /// </summary>
        public void SetSourceData(string id, string bpID, HomeVideoSourceData data)
        {
            this.id = id;
            this.bpID = bpID;
            var res = homeVideoData.Compare(data);
            if (res == HomeVideoSourceData.HomeVideoDataUpdateType.NotUpdated)
            {
                return;
            }

            homeVideoData = new HomeVideoSourceData(data);
            homeVideoData.Print(id);

            // A full update of the focused tile restarts the focus flow, so playback follows the
            // new content. A partial update only swaps the data.
            if (isFocused && res == HomeVideoSourceData.HomeVideoDataUpdateType.FullUpdated)
            {
                FSLogger.ErrorC("Focused tile has been updated. (%s1)", s1: tileName);
                OnFocused();
            }
        }

        public bool GetLockState()
        {
            return homeVideoData.LockState;
        }

        /// <summary>
        /// Tunes to the tile's content on selection. A second select after a successful tune, or
        /// after AutoTune, only clears deactivateATSC3_0 and returns.
        /// </summary>
        public void OnSelected()
        {
            if (isTuned)
            {
                FSLogger.ErrorC("Already Tuned. %s1", s1: tileName);
                deactivateATSC3_0 = false;
                return;
            }

            autoTuneTimer?.StopTimer();

            // The source is switched first only while auto play is still pending and the shared
            // flag is set; a failure is logged and swallowed, and selection goes on.
            if (autoPlayTimer != null && autoPlayTimer.IsRunning() && deactivateATSC3_0)
            {
                try
                {
                    // The using block disposes the source control right after SetSource.
                    using (var sourceControl = Tizen.TV.Broadcast.TVService.TVServiceAPI.Instance().CreateSourceControl(Profile.CurrentService))
                    {
                        int ret = sourceControl.SetSource(homeVideoData.source, "com.quavilor.tv.csfs");
                        FSLogger.InfoC("SetSource[%s1], ret[%d1]", s1: FSLogger.GetEnumName(homeVideoData.source), d1: ret);
                    }
                }
                catch (Exception ex)
                {
                    FSLogger.Error(ex);
                }
            }
            deactivateATSC3_0 = false;
            autoPlayTimer?.Stop();
            // Stops any no-signal count so a pending NoSignal report cannot clear media after the
            // tune.
            StopSourceStateUpdateTimer();

            // The lock check applies only to items that are not recent; recent content is selected
            // even when locked.
            if (homeVideoData.isRecent == false)
            {
                if (IsLocked())
                {
                    FSLogger.ErrorC("locked content. %s1", s1: tileName);
                    return;
                }
            }

            // Media is cleared before SelectContent, so the tile's preview stops before the tune.
            SetMediaControl(MediaControlType.clearMedia);

            if (Singleton<TuneManager>.GetInstance().SelectContent(homeVideoData, isPlayed) == true)
            {
                // On success isTuned makes IsPIGFocusOut true, so later signals no longer update
                // this tile; the TV Plus caller is written as a click, and the KPI carries the
                // last focus time.
                isTuned = true;
                SetTVPlusCaller(false);
                HomeVideoUtil.SendSelectKPI(bpID, id, "click", autoTuneTimer?.GetLastFocusTime().ToString());
            }
        }

        /// <summary>
        /// Clearing isTuned here re-enables state updates, which a previous select or auto tune had
        /// blocked.
        /// </summary>
        public void OnFocused()
        {
            isFocused = true;
            isTuned = false;
            autoTuneTimer?.SetFocus(true);

            // While the default auto-tune time is in use and no source has arrived yet, focus does
            // nothing more and the auto-tune timer is not started; a later full update through
            // SetSourceData calls OnFocused again.
            if (Singleton<AutoTuneTimeManager>.GetInstance().IsDefaultAutoTuneTime() && homeVideoData.source == Source.None)
            {
                FSLogger.ErrorC("home video data is not updated yet");
                return;
            }

            DoFocusedActionForSource();
            autoTuneTimer?.StartTimer();
        }

        /// <summary>
        /// Timers and play flags are reset on every call. The subscription cleanup runs only if the
        /// tile was actually focused, so repeated unfocus calls are harmless.
        /// </summary>
        public void OnUnfocused()
        {
            FSLogger.DebugC("%s1", s1: tileName);

            isTuned = false;
            isPlayed = false;
            autoPlayTimer?.Stop();
            autoTuneTimer?.SetFocus(false);
            autoTuneTimer?.StopTimer();
            // Clears the lock state on the item data.
            homeVideoData.UpdateRatingLockState(false);

            if (isFocused)
            {
                isFocused = false;

                // When auto play is unsupported, AutoPlay never subscribed, so there is nothing to
                // undo and sourceState is left as is.
                if (IsPIGAutoPlaySupport == false)
                {
                    FSLogger.DebugC("%s1 is unfocused. Do nothing (IsPIGAutoPlaySupport false)", s1: tileName);
                    return;
                }
                // The state is reset directly because UpdatePIGSourceState would refuse now that
                // isFocused is false.
                ProcessNoneState();

                StopSourceStateUpdateTimer();
                // ST_RecentUpdated is subscribed with plain Subscribe on both play paths, so it is
                // always removed with Unsubscribe.
                if (homeVideoData.isRecent)
                {
                    Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(SignalType.ST_RecentUpdated, this);
                    if (CurrentState.ShownWithRecentApp == RecentAppSupportType.Partial)
                    {
                        CurrentState.CurrentShowState = "full";
                    }
                }
                // Must mirror the subscribe call that was used: AutoPlay's immediate path uses the
                // no-delayed API and sets nodelayed, while AutoPlayInThread uses plain Subscribe.
                if (nodelayed)
                {
                    nodelayed = false;
                    Singleton<TVSSignalSubscriber>.GetInstance().UnsubscribeForNoDelayedNotification(SignalType.RefreshUI, this);
                    Singleton<TVSSignalSubscriber>.GetInstance().UnsubscribeForNoDelayedNotification(SignalType.SignalInformationUpdated, this);
                    Singleton<TVSSignalSubscriber>.GetInstance().UnsubscribeForNoDelayedNotification(SignalType.SourceConnected, this);
                }
                else
                {
                    Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(SignalType.RefreshUI, this);
                    Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(SignalType.SignalInformationUpdated, this);
                    Singleton<TVSSignalSubscriber>.GetInstance().Unsubscribe(SignalType.SourceConnected, this);
                }

                // Tells the owner the tile now shows no source state.
                sourceStateChangedCallback?.Invoke(HomeVideoSourceState.None);
            }
        }

        /// <summary>
        /// Intentionally empty; all handling happens in the overload that carries signal data.
        /// </summary>
        public void OnTvsSignalReceived(SignalType signal)
        {
        }

        /// <summary>
        /// A signal of the focused tile's source: the data carries the source type (SourceConnected)
        /// or the source state (SignalInformationUpdated); any other signal queries the state again.
        /// </summary>
        public void OnTvsSignalReceivedWithSignalData(SignalType signal, Profile profile, ushort screenid, SignalData signaldata)
        {
            // If parsing fails, the signal falls to the last branch and everything is queried
            // again. For example, SignalInformationUpdated carrying -1 parses and passes the range
            // check, and CheckSourceState then reports None without querying the state.
            if (signal == SignalType.SourceConnected && GetSourceTypeFromSignalData(signal, signaldata.ll.ToString(), out Source source))
            {
                CheckSourceState(source);
            }
            else if (signal == SignalType.SignalInformationUpdated && GetSourceStateFromSignalData(signal, signaldata.ll.ToString(), out SourceState state))
            {
                CheckSourceState(Source.None, state, true);
            }
            else
            {
                CheckSourceState();
            }
        }

        /// <summary>
        /// Parses the signal payload as a Source and returns false when it is not a valid value.
        /// Only FormatException is caught; a number outside int range throws OverflowException,
        /// which leaves the method after the finally block.
        /// </summary>
        private bool GetSourceTypeFromSignalData(SignalType signal, string signalData, out Source source)
        {
            bool ret = true;
            source = Source.None;
            try
            {
                FSLogger.DebugC("%s1: %s2 (source type)", s1: FSLogger.GetEnumName(signal), s2: signalData);
                source = (Source)int.Parse(signalData, NumberStyles.Any, CultureInfo.InvariantCulture);
            }
            catch (FormatException e)
            {
                FSLogger.ErrorC("[%s1] %s2: %s3", s1: FSLogger.GetEnumName(signal), s2: e.Message, s3: signalData);
                source = Source.None;
                ret = false;
            }
            finally
            {
                // Runs after both the parse and a format error, so any out-of-range value also
                // ends as Source.None with false; for example, a payload equal to Source.Max gives
                // None and false.
                if (source < Source.None || source >= Source.Max)
                {
                    FSLogger.ErrorC("[%s1] Invalid Source Type: %s2", s1: FSLogger.GetEnumName(signal), s2: signalData);
                    source = Source.None;
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Parses the signal payload as a SourceState, using -1 as the unknown value that
        /// CheckSourceState maps to HomeVideoSourceState.None.
        /// </summary>
        private bool GetSourceStateFromSignalData(SignalType signal, string signalData, out SourceState state)
        {
            bool ret = true;
            state = (SourceState)(-1);

            try
            {
                FSLogger.DebugC("%s1: %s2 (source state)", s1: FSLogger.GetEnumName(signal), s2: signalData);
                state = (SourceState)int.Parse(signalData, NumberStyles.Any, CultureInfo.InvariantCulture);
            }
            catch (FormatException e)
            {
                FSLogger.ErrorC("[%s1] %s2: %s3", s1: FSLogger.GetEnumName(signal), s2: e.Message, s3: signalData);
                state = (SourceState)(-1);
                ret = false;
            }
            finally
            {
                // Accepts -1 through SourceStopped, so a payload of -1 returns true with the
                // unknown state rather than failing.
                if (state < (SourceState)(-1) || state > SourceState.SourceStopped)
                {
                    FSLogger.ErrorC("[%s1] Invalid Source State: %s2", s1: FSLogger.GetEnumName(signal), s2: signalData);
                    state = (SourceState)(-1);
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Config change handler. It acts only for the focused tile and always re-queries the
        /// source and its state.
        /// </summary>
        public void OnChange(string key, bool changedValue)
        {
            FSLogger.DebugC("[%s1/%s2] key: %s3, value: %s4", s1: tileName, s2: isFocused ? "T" : "F", s3: key, s4: changedValue ? "T" : "F");
            if (!isFocused)
                return;

            if (key == HomeVideoUtil.VCONF_CI_STATUS_VALID || key == HomeVideoUtil.VCONF_NAGSAM_STATUS_VALID)
            {
                CheckSourceState(
                    curSource: Source.None,
                    curSourceState: (SourceState)(-1),
                    stateValid: false
                );
            }
            else if (key == HomeVideoUtil.VCONF_NOSIGNAL_WITH_LOADING)
            {
                // The loading flag changes the outcome only for non-TV Plus Atv content, because
                // IsNoSignalReplacedWithLoading applies only to Atv.
                if (homeVideoData.source == Source.Atv && !homeVideoData.isTVPlus)
                {
                    CheckSourceState(
                        curSource: Source.None,
                        curSourceState: (SourceState)(-1),
                        stateValid: false
                    );
                }
            }
        }

        /// <summary>
        /// The CI keys are registered only when GetNumberOfCI is positive; UnregisterEvent checks
        /// the same condition, so the count must not change between the two calls.
        /// </summary>
        protected virtual void RegisterEvent()
        {
            if (HomeVideoUtil.GetNumberOfCI > 0)
            {
                FSConfigAdapter.GetInstance().RegisterConfigBoolChanged(HomeVideoUtil.VCONF_CI_STATUS_VALID, this);
                FSConfigAdapter.GetInstance().RegisterConfigBoolChanged(HomeVideoUtil.VCONF_NAGSAM_STATUS_VALID, this);
            }
            FSConfigAdapter.GetInstance().RegisterConfigBoolChanged(HomeVideoUtil.VCONF_NOSIGNAL_WITH_LOADING, this);
        }

        protected virtual void UnregisterEvent()
        {
            if (HomeVideoUtil.GetNumberOfCI > 0)
            {
                FSConfigAdapter.GetInstance().UnregisterConfigBoolChanged(HomeVideoUtil.VCONF_CI_STATUS_VALID, this);
                FSConfigAdapter.GetInstance().UnregisterConfigBoolChanged(HomeVideoUtil.VCONF_NAGSAM_STATUS_VALID, this);
            }
            FSConfigAdapter.GetInstance().UnregisterConfigBoolChanged(HomeVideoUtil.VCONF_NOSIGNAL_WITH_LOADING, this);
        }

        /// <summary>
        /// Starts playback for a newly focused tile, either delayed through autoPlayTimer or at
        /// once. In the excluded cases no timer starts and nothing plays.
        /// </summary>
        protected void DoFocusedActionForSource()
        {
            if (IsExceptCaseOfAutoPlay())
            {
                return;
            }

            if (Singleton<AutoTuneTimeManager>.GetInstance().IsDefaultAutoTuneTime())
            {
                // default auto-tune time has not been set yet.
                autoPlayTimer.Stop();
                // Stopping first makes the new interval take effect on restart. Recent items and
                // Atv content use the TV delay, and all other sources use the STB delay.
                autoPlayTimer.Interval = (homeVideoData.isRecent || homeVideoData.source == Source.Atv) ? HomeVideoUtil.GetAutoPlayTimerForTV() : HomeVideoUtil.STB_AUTO_PLAY_DELAY_TIME;
                FSLogger.InfoC("AutoPlay time = %d1", d1: autoPlayTimer.Interval);
                autoPlayTimer.Start();
                CurrentState.AutoPlayTimeForTV = CurrentState.AutoPlayType.TwoSecondsForTV;
            }
            else
            {
                // Without the default auto-tune time, playback starts synchronously on the
                // caller's thread.
                AutoPlay(null, null);
            }
        }

        /// <summary>
        /// Forwards a set or clear request to the registered video callback. It is skipped on the
        /// emulator and for locked content.
        /// </summary>
        protected void SetMediaControl(MediaControlType control, bool audioOnly = false)
        {
            if (FSSystemProperty.IsSdkEmulator)
            {
                FSLogger.ErrorC("Skip SetMediaControl. [%s1: %s2]", s1: tileName, s2: FSLogger.GetEnumName(control));
                return;
            }

            if (IsLocked())
            {
                FSLogger.InfoC("Skip SetMediaControl. => compId[%s1] is locked]", s1: tileName);
                return;
            }

            FSLogger.InfoC("SetMediaControl => compId[%s1] control[%s2] audioOnly[%s3] sourceState[%s4]", s1: tileName, s2: FSLogger.GetEnumName(control), s3: audioOnly ? "T" : "F", s4: FSLogger.GetEnumName(sourceState));

            // While the default auto-tune time is in use, setMedia waits until a source state has
            // been determined; clearMedia is still forwarded.
            if (Singleton<AutoTuneTimeManager>.GetInstance().IsDefaultAutoTuneTime() && control == MediaControlType.setMedia && sourceState == HomeVideoSourceState.None)
            {
                FSLogger.ErrorC("Skip SetMediaControl.");
                return;
            }

            if (HomeVideoUtil.IsMainThread())
            {
                videoControlCallback?.Invoke(control, audioOnly);
            }
            else
            {
                // Off the main thread the callback is posted at low priority and the field is read
                // when the post runs, so a callback unregistered in between is not called.
                FSEventManager.Send(new FSEventManager.FunctionCallback<FSEventManager.Object>((obj) =>
                {
                    videoControlCallback?.Invoke(control, audioOnly);
                }), new FSEventManager.Object(), FSEventManager.Priority.Low);
            }
        }

        private bool IsLocked()
        {
            return homeVideoData.LockState;
        }

        /// <summary>
        /// With the default arguments it queries both the current source and its state. Callers
        /// that already hold a parsed value pass it in, and stateValid true skips the state query.
        /// </summary>
        private void CheckSourceState(Source curSource = Source.None, SourceState curSourceState = (SourceState)(-1), bool stateValid = false)
        {
            // Stays at its default unless the SignalLocked Atv path reads the resolution; the
            // finally log shows that default otherwise.
            Resolution curResolution = default(Resolution);
            // Updates are pointless when the tile is unfocused or already tuned, so the check
            // stops here.
            if (IsPIGFocusOut())
            {
                // no need to update io state, not focus out state.
                FSLogger.InfoC("skip. %s1 (focus:%s2. tune:%s3)", s1: tileName, s2: isFocused ? "T" : "F", s3: isTuned ? "T" : "F");
                return;
            }

            // Check source type.
            if (curSource == Source.None)
            {
                // Only queried when the caller did not provide a source; a queried None also
                // passes the mismatch check below.
                curSource = HomeVideoUtil.GetCurrentSource(0);
            }
            if (nodelayed)
            {
                FSLogger.ErrorC("Do not check source type. (cur: %s2, homevideo: %s3)", s1: tileName, s2: FSLogger.GetEnumName(curSource), s3: FSLogger.GetEnumName(homeVideoData.source));
            }
            else if (curSource != Source.None && curSource != homeVideoData.source)
            {
                FSLogger.ErrorC("[%s1] current source is %s2. Not home video source %s3", s1: tileName, s2: FSLogger.GetEnumName(curSource), s3: FSLogger.GetEnumName(homeVideoData.source));
                return;
            }

            try
            {
                using (new CheckTime($"[{tileName}] Check source state"))
                {
                    // An explicit state is used only when stateValid is true; otherwise the live
                    // state is fetched even if a value was passed.
                    if (stateValid == false)
                    {
                        curSourceState = HomeVideoUtil.GetSourceState();
                    }
                    FSLogger.InfoC("GetSourceState:%s1, (%s2)", s1: FSLogger.GetEnumName(curSourceState), s2: id);
                    // Scanning and the unknown -1 only change the stored state and send no
                    // notification. States without a case leave everything unchanged.
                    switch (curSourceState)
                    {
                        case SourceState.CheckSignal:
                            ProcessNoSignal();
                            break;
                        case SourceState.NotSupport:
                            ProcessNotSupport();
                            break;
                        case SourceState.Scanning:
                            UpdatePIGSourceState(HomeVideoSourceState.Setting);
                            break;
                        case (SourceState)(-1):
                            UpdatePIGSourceState(HomeVideoSourceState.None);
                            break;
                        case SourceState.SignalLocked:
                            // Only Atv content goes on to the security and resolution checks; any
                            // other locked signal counts as OK.
                            if ((homeVideoData.source != Source.Atv))
                            {
                                ProcessSignalOk();
                                return;
                            }
                            // An insecure ATSC 3.0 channel is treated as unsupported unless
                            // certificate watching is allowed.
                            if (HomeVideoUtil.CheckIsATSC3InsecureChannel() && !HomeVideoUtil.CheckATSC3ServiceCertWatchStatus())
                            {
                                FSLogger.InfoC("ATSC 3.0 Channel. Insecrue Channel");
                                ProcessNotSupport();
                                return;
                            }

                            curResolution = HomeVideoUtil.GetResolutionState();
                            FSLogger.InfoC("GetResolutionState:%s1 (%s2)", s1: FSLogger.GetEnumName(curResolution), s2: tileName);
                            if (curResolution == Resolution.Audio)  // audio only
                            {
                                // An audio-only channel is shown only when the CI status is valid;
                                // otherwise the state is left unchanged and only logged.
                                if (HomeVideoUtil.CheckCIValid() == true)
                                {
                                    ProcessAudioChannel();
                                }
                                else
                                {
                                    FSLogger.ErrorC("ci status is false");
                                }
                            }
                            else if (curResolution == Resolution.UnsupportedAudio)
                            {
                                ProcessNotSupport();
                            }
                            else
                            {
                                ProcessSignalOk();
                            }
                            break;
                    }
                }
            }
            finally
            {
                FSLogger.InfoC("[%s1] Source: %s2, source state:%s3, GetSourceState:%s4, GetResolutionState:%s5",
                        s1: tileName, s2: FSLogger.GetEnumName(homeVideoData.source),
                        s3: FSLogger.GetEnumName(sourceState),
                        s4: FSLogger.GetEnumName(curSourceState),
                        s5: FSLogger.GetEnumName(curResolution)
                );
            }
        }

        /// <summary>
        /// Returns true only when the state really changes and the tile is focused and not tuned,
        /// so callers notify at most once for each change. For example, going from NoSignal to
        /// SignalOk stops the no-signal count, restarts the auto-tune timer that the third
        /// no-signal tick stopped, and returns true.
        /// </summary>
        private bool UpdatePIGSourceState(HomeVideoSourceState curState)
        {
            if (sourceState == curState)
            {
                return false;
            }

            if (IsPIGFocusOut())
            {
                FSLogger.ErrorC("[%s1] Don't update source state. isFocused:%s2, isTuned:%s3", s1: tileName, s2: isFocused ? "T" : "F", s3: isTuned ? "T" : "F");
                return false;
            }

            if (curState != HomeVideoSourceState.NoSignal)
            {
                FSLogger.DebugC("Stop NoSignal Updater. (cur: %s1)", s1: FSLogger.GetEnumName(curState));
                StopSourceStateUpdateTimer();
                if (sourceState == HomeVideoSourceState.NoSignal)
                {
                    autoTuneTimer?.StartTimer();
                }
            }
            FSLogger.ErrorC("[%s1] %s2 -> %s3", s1: tileName, s2: FSLogger.GetEnumName(sourceState), s3: FSLogger.GetEnumName(curState));
            sourceState = curState;
            return true;
        }

        /// <summary>
        /// Only Atv with NoSignal consults the loading flag; every other pair returns false.
        /// </summary>
        private bool IsNoSignalReplacedWithLoading(Source sourceType, HomeVideoSourceState sourceState)
        {
            if (sourceType == Source.Atv && sourceState == HomeVideoSourceState.NoSignal)
            {
                return HomeVideoUtil.GetNoSignalWithLoadingFlag();
            }
            return false;
        }

        /// <summary>
        /// The loading variant is reported at once with clearMedia. A plain NoSignal is only stored
        /// here, and reporting it is left to the timer so that short signal drops do not flash a
        /// no-signal screen.
        /// </summary>
        private void ProcessNoSignal()
        {
            if (IsNoSignalReplacedWithLoading(homeVideoData.source, HomeVideoSourceState.NoSignal))
            {
                FSLogger.ErrorC("[%s1] No signal with loading case.", s1: tileName);
                if (UpdatePIGSourceState(HomeVideoSourceState.NoSignalWithLoading))
                {
                    NotifyPIGStateChanged(HomeVideoSourceState.NoSignalWithLoading, MediaControlType.clearMedia);
                }
            }
            else if (UpdatePIGSourceState(HomeVideoSourceState.NoSignal))
            {

                // A count above zero means a check cycle is already running for this state, so it
                // is not restarted.
                if (noSignalCount > 0)
                {
                    FSLogger.ErrorC("[%s1] No Signal Timer is running", s1: tileName);
                }
                else if (noSignalCheckTimer == null)
                {
                    FSLogger.ErrorC("[%s1] noSignalCheckTimer is null", s1: tileName);
                }
                else if (HomeVideoUtil.IsMainThread())
                {
                    // The NUI timer is started only on the main thread, and the start is posted
                    // there otherwise. Stopping first also resets the count, so it is set to 1
                    // after the stop.
                    if (noSignalCheckTimer.IsRunning())
                    {
                        StopSourceStateUpdateTimer();
                    }
                    FSLogger.ErrorC("[%s1] Start No Signal Timer", s1: tileName);
                    noSignalCount = 1;
                    noSignalCheckTimer.Start();
                }
                else
                {
                    FSEventManager.Send(new FSEventManager.FunctionCallback<FSEventManager.Object>((obj) =>
                        {
                            if (noSignalCheckTimer.IsRunning())
                            {
                                StopSourceStateUpdateTimer();
                            }
                            FSLogger.ErrorC("[%s1] Start No Signal Timer", s1: tileName);
                            noSignalCount = 1;
                            noSignalCheckTimer.Start();
                        }), new FSEventManager.Object(), FSEventManager.Priority.UIRedraw);
                }
            }
        }

        /// <summary>
        /// Audio-only channels request setMedia with audioOnly true; the focus check repeats here
        /// for callers that reach this point without CheckSourceState.
        /// </summary>
        private void ProcessAudioChannel()
        {
            if (UpdatePIGSourceState(HomeVideoSourceState.AudioChannel) == false)
            {
                FSLogger.InfoC("[%s1] No need to update view", s1: tileName);
            }
            else if (IsPIGFocusOut())
            {
                FSLogger.InfoC("[%s1] No need to set media. isFocused:%s2, isTuned:%s3", s1: tileName, s2: isFocused ? "T" : "F", s3: isTuned ? "T" : "F");
            }
            else
                NotifyPIGStateChanged(HomeVideoSourceState.AudioChannel, MediaControlType.setMedia, true);
        }

        /// <summary>
        /// An unsupported state clears media, and it is notified only on an actual change.
        /// </summary>
        private void ProcessNotSupport()
        {
            if (UpdatePIGSourceState(HomeVideoSourceState.NotSupport))
            {
                NotifyPIGStateChanged(HomeVideoSourceState.NotSupport, MediaControlType.clearMedia);
            }
        }

        /// <summary>
        /// A signal that is OK requests setMedia. An unchanged SignalOk state sends nothing, so
        /// repeated signals do not reset the media.
        /// </summary>
        private void ProcessSignalOk()
        {
            if (UpdatePIGSourceState(HomeVideoSourceState.SignalOk) == false)
            {
                FSLogger.InfoC("[%s1] No need to update view", s1: tileName);
            }

            else if (IsPIGFocusOut())
            {
                FSLogger.InfoC("[%s1] No need to set media. isFocused:%s2, isTuned:%s3", s1: tileName, s2: isFocused ? "T" : "F", s3: isTuned ? "T" : "F");
            }
            else
                NotifyPIGStateChanged(HomeVideoSourceState.SignalOk, MediaControlType.setMedia);
        }

        /// <summary>
        /// Resets the state without the focus and change checks of UpdatePIGSourceState and sends
        /// no notification; OnUnfocused uses it after isFocused is already false.
        /// </summary>
        private void ProcessNoneState()
        {
            var previousSate = sourceState;
            sourceState = HomeVideoSourceState.None;
            FSLogger.DebugC("[%s1] %s2 -> %s3", s1: tileName, s2: FSLogger.GetEnumName(previousSate), s3: FSLogger.GetEnumName(sourceState));
        }

        /// <summary>
        /// Serves both as the autoPlayTimer tick and as a direct call; it always returns false, so
        /// the timer fires only once for each start.
        /// </summary>
        private bool AutoPlay(object source, Timer.TickEventArgs args)
        {
            deactivateATSC3_0 = false;
            if (IsPIGAutoPlaySupport == false)
            {
                FSLogger.DebugC("[%s1] Skip AutoPlay !!!!!", s1: tileName);
                return false;
            }
            if (IsLocked())
            {
                FSLogger.InfoC("[%s1] is locked. Do not auto play.", s1: tileName);
                return false;
            }

            CurrentState.WindowHintTvsState = "1";
            CurrentState.SetWindowHintLimitFPS(true);
            // With the default auto-tune time, subscribing and playing run on a worker thread;
            // otherwise playback is requested right here through the no-delayed subscriptions.
            if (Singleton<AutoTuneTimeManager>.GetInstance().IsDefaultAutoTuneTime())
            {
                AutoPlayInThread();
            }
            else
            {
                nodelayed = true;
                if (homeVideoData.isRecent)
                {
                    Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(SignalType.ST_RecentUpdated, this);

                }
                Singleton<TVSSignalSubscriber>.GetInstance().SubscribeForNoDelayedNotification(SignalType.RefreshUI, this);
                Singleton<TVSSignalSubscriber>.GetInstance().SubscribeForNoDelayedNotification(SignalType.SourceConnected, this);
                Singleton<TVSSignalSubscriber>.GetInstance().SubscribeForNoDelayedNotification(SignalType.SignalInformationUpdated, this);

                isPlayed = true;
                Singleton<TuneManager>.GetInstance().PlayContent(homeVideoData.action_type, homeVideoData.source, homeVideoData.action_play_url);

                // AutoPlay of listed channel
                // To support when AutoPlay event not incoming
                if (homeVideoData.isTVPlus == false)
                {
                    SourceState state = HomeVideoUtil.GetSourceState();
                    if (state == SourceState.SignalLocked)
                    {
                        FSLogger.InfoC("TVS SignalOK, SetMedia");
                        SetMediaControl(MediaControlType.setMedia);
                    }
                    else if (state == SourceState.CheckSignal)
                    {
                        FSLogger.InfoC("TVS NoSignal, Call ProcessNoSignal");
                        ProcessNoSignal();
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Called by the auto-tune timer; it tunes to the content only while the tile has a signal,
        /// is unlocked and is focused and not tuned.
        /// </summary>
        private bool AutoTune()
        {
            // Don't do AutoTune at NoSignal state.
            if (sourceState == HomeVideoSourceState.NoSignal)
            {
                FSLogger.InfoC("%s1 is NoSignal. Do not support autoTune", s1: tileName);
                return false;
            }
            if (IsLocked())
            {
                FSLogger.InfoC("[%s1]  is locked. Do not support autoTune.", s1: tileName);
                return false;
            }

            if (IsPIGFocusOut())
            {
                FSLogger.InfoC("[%s1] is focus out", s1: tileName);
                return false;
            }

            // isTuned is set before SelectContent, so even a failed select blocks further state
            // updates until the next focus.
            isTuned = true;
            if (Singleton<TuneManager>.GetInstance().SelectContent(homeVideoData, isPlayed, true) == true)
            {
                // After a successful auto tune the preview is cleared, the TV Plus caller is
                // written as automatic, and an "autotune" KPI is sent.
                SetMediaControl(MediaControlType.clearMedia);
                SetTVPlusCaller(true);
                HomeVideoUtil.SendSelectKPI(bpID, id, "autotune", autoTuneTimer?.GetLastFocusTime().ToString());
            }

            return false;
        }

        /// <summary>
        /// Subscribes and plays on a worker thread. Focus is checked again there because the tile
        /// may have lost focus or been tuned after the timer fired.
        /// </summary>
        private void AutoPlayInThread()
        {
            FSParallelThread.Task((o) =>
            {
                if (IsPIGFocusOut())
                {
                    FSLogger.ErrorC("[%s1] is unfocused. Don't play PIG (%s2/%s3)", s1: tileName, s2: FSLogger.GetEnumName(homeVideoData.source), s3: homeVideoData.action_play_url);
                    return null;
                }

                if (homeVideoData.isRecent)
                {
                    Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(SignalType.ST_RecentUpdated, this);
                }
                // Subscribing before PlayContent lets signals that follow the play request reach
                // this listener.
                Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(SignalType.RefreshUI, this);
                Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(SignalType.SourceConnected, this);
                Singleton<TVSSignalSubscriber>.GetInstance().Subscribe(SignalType.SignalInformationUpdated, this);

                using (new CheckTime($"Auto Play: {tileName}"))
                {
                    isPlayed = true;
                    Singleton<TuneManager>.GetInstance().PlayContent(homeVideoData.action_type, homeVideoData.source, homeVideoData.action_play_url);
                }

                return null;
            }, null, false, 5000);
        }

        /// <summary>
        /// Tick handler for noSignalCheckTimer, where returning false stops the NUI timer. Starting
        /// from a count of 1, the first two ticks raise the count to 2 and then 3; on the third
        /// tick, if the state is still NoSignal, media is cleared and NoSignal is reported, about
        /// three seconds after the signal was lost.
        /// </summary>
        private bool NoSignalUpdateTimer(object source, Timer.TickEventArgs args)
        {
            // The state already moved on, so the count is dropped and the timer stops.
            if (sourceState != HomeVideoSourceState.NoSignal)
            {
                noSignalCount = 0;
                return false;
            }

            // NO_SIGNAL_DISPLAY_DELAY_TIME ms Event
            CheckSourceState(
                curSource: Source.None,
                curSourceState: (SourceState)(-1),
                stateValid: false
            );
            FSLogger.DebugC("[%s1] count:%d1, sourceState: %s2", s1: tileName, d1: noSignalCount, s2: FSLogger.GetEnumName(sourceState));
            if (noSignalCount >= 3 && sourceState == HomeVideoSourceState.NoSignal)
            {
                noSignalCount = 0;
                // Auto tune stays off while the no-signal screen shows; UpdatePIGSourceState
                // restarts it when the state leaves NoSignal.
                autoTuneTimer?.StopTimer();
                NotifyPIGStateChanged(HomeVideoSourceState.NoSignal, MediaControlType.clearMedia);
                return false;
            }

            return (++noSignalCount <= 3);
        }

        /// <summary>
        /// Resets the count together with the stop so the next ProcessNoSignal can start a fresh
        /// cycle; off the main thread the stop is posted there.
        /// </summary>
        private void StopSourceStateUpdateTimer()
        {
            FSLogger.DebugC("[%s1] current source state %s2", s1: tileName, s2: FSLogger.GetEnumName(sourceState));
            if (HomeVideoUtil.IsMainThread())
            {
                noSignalCount = 0;
                noSignalCheckTimer?.Stop();
            }
            else
            {
                FSEventManager.Send(new FSEventManager.FunctionCallback<FSEventManager.Object>((obj) =>
                {
                    noSignalCount = 0;
                    noSignalCheckTimer?.Stop();
                }), new FSEventManager.Object(), FSEventManager.Priority.UIRedraw);
            }
        }

        /// <summary>
        /// The sourceState parameter hides the field; the field has already been updated by
        /// UpdatePIGSourceState.
        /// </summary>
        private void NotifyPIGStateChanged(HomeVideoSourceState sourceState, MediaControlType control, bool audioOnly = false, bool updateLock = true)  // Update activate status
        {
            FSLogger.DebugC("sourceState: %s1, control: %s2", s1: FSLogger.GetEnumName(sourceState), s2: FSLogger.GetEnumName(control));
            // Lock states are refreshed before SetMediaControl, so its IsLocked check sees the
            // current rating and temporary unlock state.
            if (updateLock)
            {
                homeVideoData.UpdateRatingLockState();
                homeVideoData.UpdateTempUnlockState();
            }
            sourceStateChangedCallback?.Invoke(sourceState);
            SetMediaControl(control, audioOnly);
        }

        private bool IsPIGFocusOut()
        {
            // True when the tile is not focused or has already been tuned; in both cases source
            // state updates and media requests are skipped.
            return (!isFocused || isTuned);
        }

        /// <summary>
        /// Writes the TV Plus caller config only for TV Plus content, choosing one of four values
        /// by recent or on-now and by automatic or click.
        /// </summary>
        private void SetTVPlusCaller(bool autoTune)
        {
            if (homeVideoData.isTVPlus)
            {
                if (homeVideoData.isRecent)
                {
                    FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.TvPlusCaller, autoTune ? "eden_recent_auto" : "eden_recent_click");
                }
                else
                {
                    FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.TvPlusCaller, autoTune ? "eden_on_now_auto" : "eden_on_now_click");
                }
            }
        }

        /// <summary>
        /// Returns true when auto play must not start. Non-TV Plus Atv content whose channel cannot
        /// change during a recording also shows a toast; an unsupported feature returns true
        /// silently.
        /// </summary>
        private bool IsExceptCaseOfAutoPlay()
        {
            if ((homeVideoData.source == Source.Atv) && (!homeVideoData.isTVPlus) && !PvrManager.IsChChangeAvailableOnRecording(homeVideoData.action_play_url))
            {
                ShowToastPIGAutoPlayNotAvailable();
                return true;
            }
            if (IsPIGAutoPlaySupport == false)
            {
                return true;
            }
            return false;
        }

        private static void ShowToastPIGAutoPlayNotAvailable()
        {
            new ToastPopup(ResourceTts.Text(ResourceTts.TextType.Unavailable_Viewing_On_Recording)).Show();
        }

        /// <summary>
        /// Shared by every instance; null means the feature value has not been read yet.
        /// </summary>
        private static bool? isPIGAutoPlaySupport = null;
        private static bool IsPIGAutoPlaySupport
        {
            // Reads the feature flag once and caches it. If the read throws, true is returned
            // without caching, so the next access tries again.
            get
            {
                if (isPIGAutoPlaySupport == null)
                {
                    try
                    {
                        var config = system_info.GetCustomBoolean("com.quavilor/featureconf/eden.pig_autoplay_support");
                        FSLogger.DebugC("[pig_autoplay_support|%s1]", s1: config == true ? "T" : "F");
                        isPIGAutoPlaySupport = config;

                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("Exception:[IsPIGAutoPlaySupport] - %s1", s1: e.Message);
                        return true;
                    }
                }
                return (bool)isPIGAutoPlaySupport;

            }
        }
    }
}
