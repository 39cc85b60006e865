/*
 * Keeps the sidebar's runtime focus in step with system state. Changes to vconf keys (input
 * source, fullscreen or top app, activity index), power and ambient-mode events, the Vdb RVU flag
 * and newly added child components all lead to StartCheckRuntimeFocus. That method runs one
 * background pass of CheckRuntimeFocus at a time and folds any requests made during a pass into a
 * single repeat. A pass picks either the default category or the child with the highest positive
 * focus priority, and hands it to the owning SidebarFirstscreen stamped with the current Unix time
 * in milliseconds. Listeners are registered asynchronously from the constructor and removed in
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Tizen;
using Tizen.Applications;
using Tizen.TV.Service.CoBA;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Network.Curl;
using System.Runtime.InteropServices;
using Tizen.TV.System;
using Tizen.TV.System.Manager;
using Tizen.System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA2.Core;

namespace Com.Quavilor.TV.Home.Sidebar
{
    public class SidebarComponentControl : ComponentControl,IDisposable , IChangeValue
    {  
        /// <summary>
        /// Focus target when a power or art-mode rule applies, or when no child asks for focus with
        /// a positive priority.
        /// </summary>
        private string defaultFocusID = "d/media.category";
        /// <summary>
        /// Guards only the clock read in GetCurrentTime.
        /// </summary>
        private object timelock = new object();
        /// <summary>
        /// Guards focusUpdateThread and checkAgain together, so the start and the end of a pass
        /// cannot interleave.
        /// </summary>
        private object focusUpdateThreadLock = new object();
        private const string VCONF_VS_TOP_APP_ID = "memory/visualcontroller/vs_top_app_id";
        private const string VCONF_VS_RUNNING_STATE = "memory/visualcontroller/running_state";
        private const string VCONF_FULLSCREEN_APPID = "memory/appfw/current_fullscreen_appid";
        private const string VCONF_CURRENT_SOURCE = "memory/eden/source/current_source";
        private const string VCONF_CURRENT_MBR_ACTIVITY_INDEX = "db/mbr/activityindex";

        /// <summary>
        /// Non-null while a check pass is running; EndCheckRuntimeFocus clears it under
        /// focusUpdateThreadLock.
        /// </summary>
        private Thread focusUpdateThread = null;

        /// <summary>
        /// Set when a request arrives during a pass; several such requests collapse into one extra
        /// pass.
        /// </summary>
        private bool checkAgain = false;

        /// <summary>
        /// Null when the cache passed in is not a SidebarCompFirstScreenCache; child additions are
        /// then not reported to it.
        /// </summary>
        private SidebarCompFirstScreenCache compCache = null;

        public SidebarComponentControl(Component comp, ComponentCache list) : base(comp, list)
        {
            compCache = list as SidebarCompFirstScreenCache;

            // Registration runs as a task through FSParallelThread, so changes that happen before
            // it runs are not seen. The VS top-app key is watched only with visual controller
            // support, and Dispose checks the same condition when removing it.
            FSParallelThread.Task((o) =>
            {
                Vconf.NotifyKeyChanged(VCONF_CURRENT_SOURCE, OnVconfCallback, IntPtr.Zero);
                Vconf.NotifyKeyChanged(VCONF_FULLSCREEN_APPID, OnVconfCallback, IntPtr.Zero);
                if (FSSystemProperty.IsVisualControllerSupport)
                {
                    Vconf.NotifyKeyChanged(VCONF_VS_TOP_APP_ID, OnVconfCallback, IntPtr.Zero);
                }
                Vconf.NotifyKeyChanged(VCONF_CURRENT_MBR_ACTIVITY_INDEX, OnVconfCallback, IntPtr.Zero);

                // This listener is what delivers RVU changes to OnChangeValue(Vdb.IntegerKey,
                // int).
                Singleton<Vdb>.GetInstance().RegisterListener(Vdb.IntegerKey.RVU, this);

                Deviced.StateChanged += OnDevicedStateChanged;
                return null;
            }, null, false, 5000);


        }

        /// <summary>
        /// Undoes the constructor's registrations, passing the same callback for each vconf key.
        /// </summary>
        public void Dispose()
        {
            FSLogger.DebugC();

            Deviced.StateChanged -= OnDevicedStateChanged;

            Vconf.IgnoreKeyChanged(VCONF_CURRENT_MBR_ACTIVITY_INDEX, OnVconfCallback);

            Vconf.IgnoreKeyChanged(VCONF_CURRENT_SOURCE, OnVconfCallback);
            Vconf.IgnoreKeyChanged(VCONF_FULLSCREEN_APPID, OnVconfCallback);
            if (FSSystemProperty.IsVisualControllerSupport)
            {
                Vconf.IgnoreKeyChanged(VCONF_VS_TOP_APP_ID, OnVconfCallback);
            }
            Singleton<Vdb>.GetInstance().UnregisterListener(Vdb.IntegerKey.RVU, this);
        }

        public override void OnAddComponent(Component comp)
        {
            base.OnAddComponent(comp);

            FSLogger.DebugC($"Add Component {comp.ID}");
            int priority = 0;
            // Neither the return value nor the priority is used here; CheckRuntimeFocus asks each
            // child again.
            comp.WantToFocus(ref priority);

            compCache?.OnAddChildComponent(comp.ID);

            // A new child may want focus, so the focus choice is re-evaluated.
            StartCheckRuntimeFocus();
        }

        public void OnVconfCallback(IntPtr node, IntPtr userData)
        {
            try
            {
                // The native pointer is read as a VconfKeyNode, and its key name as an ANSI
                // string.
                VconfKeyNode vconfKeyNode = Marshal.PtrToStructure<VconfKeyNode>(node);
                string key = Marshal.PtrToStringAnsi(vconfKeyNode.keyname);
                // The activity index is an integer key, so its int field is used; every other key
                // is read from the string field.
                string value = (key == VCONF_CURRENT_MBR_ACTIVITY_INDEX) ? vconfKeyNode.intValue.ToString() : Marshal.PtrToStringAnsi(vconfKeyNode.strValue);
                FSLogger.DebugC($"{key}|{value}");

                switch (key)
                {
                    // This key carries no app ID, so the fullscreen app is read from whichever key
                    // GetFullScreenVconf selects; no check is made while the home sidebar itself
                    // is fullscreen.
                    case VCONF_CURRENT_MBR_ACTIVITY_INDEX:
                        FSConfigAdapter.GetInstance().GetConfigStr(GetFullScreenVconf(), out string fullAppID);
                        if (!IsHomeID(fullAppID))
                        {
                            StartCheckRuntimeFocus();
                        }
                        break;
                    case VCONF_CURRENT_SOURCE:
                        OnCurrentSourceChanged(value);
                        break;
                    case VCONF_VS_TOP_APP_ID:
                    case VCONF_FULLSCREEN_APPID:
                        OnFullScreenChanged(key, value);
                        break;
                }

            }
            catch (Exception ex)
            {
                // Any failure in marshalling or handling is logged and swallowed, so nothing
                // propagates back into the native callback.
                FSLogger.Error(ex);
            }
        }

        /// <summary>
        /// The new source is only logged; the decision depends on the current fullscreen app alone.
        /// </summary>
        public void OnCurrentSourceChanged(string changedValue)
        {
            string vconfKey = GetFullScreenVconf();

            FSConfigAdapter.GetInstance().GetConfigStr(vconfKey, out string fullID);

            FSLogger.InfoC("changedValue: " + changedValue);
            FSLogger.InfoC("fullID: " + fullID + $" (key: {vconfKey})");

            if (!IsHomeID(fullID))
            {
                StartCheckRuntimeFocus();
            }
        }

        public void OnFullScreenChanged(string key, string changedValue)
        {
            FSLogger.DebugC($"{key}: {changedValue}");

            if (key == VCONF_VS_TOP_APP_ID || key == VCONF_FULLSCREEN_APPID)
            {
                string curKey = GetFullScreenVconf();
                // Both app keys are watched, but only the one GetFullScreenVconf selects counts.
                // For example, with visual controller support and no conflict, a change to the
                // appfw fullscreen key returns here.
                if (key != GetFullScreenVconf())
                {
                    FSLogger.DebugC($"{key} is not cur fullscreen key (cur key: {curKey})");
                    return;
                }

                if (!IsHomeID(changedValue))
                {
                    StartCheckRuntimeFocus();
                }
            }
        }

        /// <summary>
        /// The visual controller's top-app key is used only when it is supported and its running
        /// state is not "conflict"; otherwise the appfw fullscreen key is used.
        /// </summary>
        private string GetFullScreenVconf()
        {
            if (FSSystemProperty.IsVisualControllerSupport && !IsVirtualControllerConfict())
            {
                return VCONF_VS_TOP_APP_ID;
            }
            else
                return VCONF_FULLSCREEN_APPID;
        }

        /// <summary>
        /// Plain string equality against the configured HOMESIDEBAR_PACKAGEID value.
        /// </summary>
        private bool IsHomeID(string packageID)
        {
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.HOMESIDEBAR_PACKAGEID, out string homeID);
            return homeID == packageID;
        }

        private bool IsVirtualControllerConfict()
        {
            FSConfigAdapter.GetInstance().GetConfigStr(VCONF_VS_RUNNING_STATE, out string state);
            FSLogger.InfoC($"{VCONF_VS_RUNNING_STATE} : {state}");

            // Only the exact value "conflict" counts; any other state, including an empty one,
            // does not.
            return (state == "conflict");
        }

        private void OnDevicedStateChanged(object sender, Tizen.TV.System.Manager.PowerStateChangedEventArgs e)
        {
            FSLogger.DebugC($"PowerState {FSLogger.GetEnumName(e.PrevState)} -> {FSLogger.GetEnumName(e.CurState)}");
            FSLogger.DebugC($"AmbientMode {FSLogger.GetEnumName(e.PrevMode)} -> {FSLogger.GetEnumName(e.CurMode)}");

            // A nonzero POWERINFO value together with an Active power state forces the default
            // focus.
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.POWERINFO, out int runtimeFocusOverride);

            long curTime = GetCurrentTime();

            // Unlike the other triggers, this path ignores RVU and the focus thread: it calls
            // UpdateRuntimeFocus directly, and only when one of the two rules holds.
            if ((e.CurState == PowerState.Active && runtimeFocusOverride != 0) ||
                (e.CurMode == AmbientMode.On && IsFrameArtMode()))
            {

                FSLogger.InfoC($"    Set runtime focus to {defaultFocusID}. [PS|{FSLogger.GetEnumName(e.CurState)}][AM|{FSLogger.GetEnumName(e.CurMode)}]");
                (m_component as SidebarFirstscreen)?.UpdateRuntimeFocus(defaultFocusID, curTime);
            }
        }

        /// <summary>
        /// Returns the UTC time in Unix milliseconds, used as the timestamp passed to
        /// UpdateRuntimeFocus.
        /// </summary>
        private long GetCurrentTime()
        {
            long curMills = 0;
            lock (timelock)
            {
                curMills = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            }

            return curMills;
        }

        /// <summary>
        /// Art mode needs ambient mode On and the Artmode flag set in the ambient-mode type
        /// bitmask.
        /// </summary>
        private bool IsFrameArtMode()
        {
            AmbientMode ambientMode = Deviced.GetAmbientMode();
            AmbientModeType ambientModeType = Deviced.GetAmbientModeType();

            bool ret = (ambientMode == AmbientMode.On)
                    && ((ambientModeType & AmbientModeType.Artmode) != AmbientModeType.None);

            FSLogger.InfoC($"    AmbientMode: {FSLogger.GetEnumName(ambientMode)}, AmbientModeType: {FSLogger.GetEnumName(ambientModeType)} => Art Mode: {(ret ? "T" : "F")}");

            return ret;
        }

        private void StartCheckRuntimeFocus()
        {
            FSLogger.DebugC("StartCheckRuntimeFocus");

            // An RVU value of 0 disables checks; OnChangeValue starts a check again when RVU
            // becomes 1.
            if (Singleton<Vdb>.GetInstance().Data(Vdb.IntegerKey.RVU) == 0)
            {
                FSLogger.DebugC("skip to check runtime focus");
                return;
            }

            lock (focusUpdateThreadLock)
            {
                if (focusUpdateThread != null)
                {
                    FSLogger.InfoC("focusUpdateThread is running.");
                    checkAgain = true;
                    return;
                }

                // The pass runs on a background thread, so it does not keep the process alive.
                focusUpdateThread = new Thread(() =>
                {
                    CheckRuntimeFocus();
                });

                focusUpdateThread.IsBackground = true;
                focusUpdateThread.Start();
            }
        }

        private void CheckRuntimeFocus()
        {
            // Without components there is nothing to focus. This early return ends the pass as
            // a full pass does: it releases focusUpdateThread and retries a request that arrived
            // meanwhile.
            if (listComponent == null || listComponent.Count == 0)
            {
                FSLogger.ErrorC("Can not set run time focus!!! listComponent.Count: " + (listComponent == null ? 0 : listComponent.Count));
                EndCheckRuntimeFocus();
                return;
            }

            // A snapshot copy, so the selection loop does not iterate listComponent directly.
            List<Component> tmpListComponent = new List<Component>();

            foreach (var comp in listComponent)
            {
                tmpListComponent.Add(comp);
            }
            // The timestamp is taken before the evaluation and passed along with its result.
            long curTime = GetCurrentTime();

            string runIDFocus = defaultFocusID;

            FSPowerManager powerMgr = new FSPowerManager();
            FSPowerManager.State curState = powerMgr.PowerState();

            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.POWERINFO, out int runtimeFocusPowerState);

            // Same rule as in OnDevicedStateChanged, except that the power state is read from
            // FSPowerManager rather than from an event.
            if (IsFrameArtMode() || (curState == FSPowerManager.State.ACTIVE && runtimeFocusPowerState != 0))
            {
                FSLogger.InfoC($"    Set to {runIDFocus} (power state: {FSLogger.GetEnumName(curState)})");
            }
            else
            {
                int tmpFocus = -1;
                foreach (Component comp in tmpListComponent)
                {
                    int nFocus = 0;
                    if (comp.WantToFocus(ref nFocus))
                    {
                        // The comparison is strict, so the first child among equals wins. For
                        // example, priorities 0, 3, 5, 5 pick the third child. If no child reports
                        // a positive priority, defaultFocusID stays selected.
                        if (nFocus > 0 && tmpFocus < nFocus)
                        {
                            tmpFocus = nFocus;
                            runIDFocus = comp.ID;
                            FSLogger.InfoC($"[candidateID] ... {runIDFocus} (priority: {tmpFocus})");
                        }
                    }
                    FSLogger.DebugC($"... {comp.ID} (priority: {nFocus})");
                }
            }
            (m_component as SidebarFirstscreen)?.UpdateRuntimeFocus(runIDFocus, curTime);
            // Runs on every completed pass, freeing the slot and honouring a request that arrived
            // meanwhile.
            EndCheckRuntimeFocus();
        }

        private void EndCheckRuntimeFocus()
        {
            bool retryFocus = false;
            lock (focusUpdateThreadLock)
            {
                // The flag is read and reset in the same locked block that clears the thread, so a
                // request arriving now either sets checkAgain before the read or finds the slot
                // free.
                retryFocus = checkAgain;
                focusUpdateThread = null;
                checkAgain = false;
            }

            // The restart happens outside the lock because StartCheckRuntimeFocus takes the lock
            // itself; with focusUpdateThread now null, it starts a fresh thread.
            if (retryFocus)
            { 
                FSLogger.InfoC("Update Runtime Focus again.");
                StartCheckRuntimeFocus();
            }
        }

        /// <summary>
        /// String-key changes are ignored.
        /// </summary>
        public void OnChangeValue(Vdb.StringKey key, string value)
        {

        }

        public void OnChangeValue(Vdb.IntegerKey key, int value)
        {
            if (key == Vdb.IntegerKey.RVU)
            {
                // Only a change to 1 starts a check; other values take effect when
                // StartCheckRuntimeFocus next reads RVU.
                if (value == 1)
                {
                    StartCheckRuntimeFocus();
                }
            }
        }
        /// <summary>
        /// Generic key changes are ignored.
        /// </summary>
        public void OnChangeValue(string key, object value)
        {

        }
    }
}
