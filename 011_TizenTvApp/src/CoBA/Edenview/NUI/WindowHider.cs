/*
 * Hides, auto-hides and lowers a NUI window and turns remote-key presses into view events. The
 * constructor subscribes to focus changes and window key events and registers window-manager
 * auxiliary hints, keeping the ids of two hints whose values the setters change later. Key presses
 * and focus changes restart a one-shot 60-second idle timer whose tick asks the parent app to
 * hide. OnHideFinished stops both timers and turns auto-hide off until SetAutoHideEnabled turns it
 * back on. After Back moves focus to the panel, a 100 ms timer checks whether the same tile is
 * still focused and forces a tile refresh if so.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.Service.ViewPlugin;
using Tizen.TV.Service.ViewPlugin.Page;
using static Tizen.NUI.Window;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    public class WindowHider
    {
        private Window window;
        private NUIApp parent;

        /// <summary>
        /// Created lazily and reused by StartAutoHideIfEnabled, and disposed by StopAutoHide; null
        /// means no idle timer exists.
        /// </summary>
        private Timer autoHideTimer = null;
        /// <summary>
        /// Starts true so the first key or focus event arms the idle timer; once StopAutoHide
        /// clears it, only SetAutoHideEnabled can set it again.
        /// </summary>
        private bool autoHideEnabled = true;
        /// <summary>
        /// Idle period in milliseconds, that is 60 seconds.
        /// </summary>
        private readonly int autoHideTime = 60000;
        /// <summary>
        /// Tile that was focused when Back sent focus to the panel; cleared on every key-down.
        /// </summary>
        private Tile preFocusedTile = null;
        private Timer focusUpdateTimer = null;
        /// <summary>
        /// Ids returned by AddAuxiliaryHint, needed to change these two hint values later.
        /// </summary>
        private UInt32 hintIdBufferFlush = UInt32.MinValue;
        private UInt32 hintIdDeiconifyUpdate = UInt32.MinValue;
        /// <summary>
        /// Mirror the "1" values registered in the constructor, so the setters skip calls that
        /// would not change anything.
        /// </summary>
        private string lastValueBufferFlush = "1";
        private string lastValueDeiconifyUpdate = "1";

        public WindowHider(Window window, NUIApp _parent)
        {
            this.window = window;
            this.parent = _parent;

            CurrentState.FocusChanged += FocusChanged;
            window.KeyEvent += KeyEvent;
            Window.Instance.BackgroundColor = Color.Transparent;

            // Only the deiconify.update and buffer.flush ids are kept, because the two setters
            // below change only these hints.
            hintIdDeiconifyUpdate = Instance.AddAuxiliaryHint("wm.policy.win.deiconify.update", "1");
            Instance.AddAuxiliaryHint("wm.policy.win.iconify", "enable");
            hintIdBufferFlush = Instance.AddAuxiliaryHint("wm.policy.win.iconify.buffer.flush", "1");

            // The ambient app-type hint is registered only when the flag is false.
            if (!GUIDef.SERO_TV_FLAG)
            {
                Instance.AddAuxiliaryHint("wm.ambient.app.type", "notsupport");
            }
            Instance.AddAuxiliaryHint("wm.comp.win.effect.enable", "1");
            Instance.AddAuxiliaryHint("wm.comp.win.effect.style", "fade_slow");
            Instance.AddAuxiliaryHint("wm.hwc.window", "1");
            Instance.AddAuxiliaryHint("wm.hwc.dynamic_opaque_window", "1");
        }

        /// <summary>
        /// Sends the value only when it differs from the last one sent; e.g. with "1" stored, "0"
        /// is sent and stored, and a second "0" is only logged.
        /// </summary>
        public void SetDeiconifyUpdateHint(string value)
        {
            FSLogger.InfoC("Set wm.policy.win.deiconify.update = %s1, current = %s2", value, lastValueDeiconifyUpdate);
            if (lastValueDeiconifyUpdate != value)
            {
                Window.Instance.SetAuxiliaryHintValue(hintIdDeiconifyUpdate, value);
                lastValueDeiconifyUpdate = value;
            }
        }

        /// <summary>
        /// Same change-only logic as SetDeiconifyUpdateHint, applied to the buffer-flush hint.
        /// </summary>
        public void SetBufferFlushHint(string value)
        {
            FSLogger.InfoC("Set wm.policy.win.iconify.buffer.flush = %s1, current = %s2", value, lastValueBufferFlush);
            if (lastValueBufferFlush != value)
            {
                Window.Instance.SetAuxiliaryHintValue(hintIdBufferFlush, value);
                lastValueBufferFlush = value;
            }
        }

        /// <summary>
        /// Checking parent.Hidden first means a second request, such as an idle tick after Back
        /// already hid the app, does nothing; bySelf is passed through unchanged.
        /// </summary>
        public void Hide(bool bySelf = false)
        {
            if (parent.Hidden)
            {
                FSLogger.DebugC("WindowHider.Hide ignore, already hiding");
                return;
            }
            FSLogger.DebugC("WindowHider.Hide");
            parent.Hide(bySelf);
        }

        /// <summary>
        /// Lowering is skipped when paused with show. Otherwise the window is lowered if power is
        /// not in S0, the setting is not 1, or byRequest is set; e.g. S0, setting 1 and byRequest
        /// false keep the window where it is. The hide event is sent in every case.
        /// </summary>
        public void OnHideFinished(bool byRequest = false)
        {
            StopAutoHide();
            StopFocusUpdateTimer();

            if (!CurrentState.PausedWithShow)
            {
                FSPowerManager powerMgr = new FSPowerManager();
                int watchingMode;
                FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.EDEN_OFF_TO_DISPLAY_ON_SETTING, out watchingMode);

                if ((powerMgr.PowerState() != FSPowerManager.State.S0)
                    || (watchingMode != 1)
                    || byRequest)
                {
                    window.Lower();
                }
            }

            FSLogger.CheckTimeC("OnHideFinished");
            GUIDef.SendBpiEvent(BPIEvent.EVENT_CSFS_APP_HIDE);
        }

        /// <summary>
        /// Does nothing while auto-hide is disabled. The tick handler returns false, so the timer
        /// fires once per Start; it reports an idle hide and then calls Hide(true).
        /// </summary>
        public void StartAutoHideIfEnabled()
        {
            FSLogger.DebugC("enabled = %s1", autoHideEnabled ? "T" : "F");
            if (autoHideEnabled)
            {
                using (new CheckTime("StartAutoHide", "StartAutoHideIfEnabled"))
                {
                    if (autoHideTimer == null)
                    {
                        autoHideTimer = new Timer((uint)autoHideTime);
                        autoHideTimer.Tick += (object source, Timer.TickEventArgs e) =>
                        {
                            GUIDef.SendBpiEvent(BPIEvent.EVENT_CSFS_APP_HIDE4IDLE);
                            Hide(true);
                            return false;
                        };
                    }

                    // Called on every key and focus change, so each call begins the 60-second
                    // countdown again.
                    autoHideTimer.Start();
                }
            }
        }
        /// <summary>
        /// Clears autoHideEnabled even when no timer exists, so later StartAutoHideIfEnabled calls
        /// stay inert until re-enabled.
        /// </summary>
        public void StopAutoHide()
        {
            FSLogger.InfoC("Stop autoHideTimer");
            if (autoHideTimer != null)
            {
                autoHideTimer.Stop();
                autoHideTimer.Dispose();
                autoHideTimer = null;
            }

            autoHideEnabled = false;
        }

        public void SetAutoHideEnabled(bool enable)
        {
            // Auto-hide is allowed only when the current mode's show-mode state is STATES; in any
            // other mode a request to enable becomes false.
            bool effectiveEnable = CurrentState.GetShowModeState(CurrentState.CurrentMode) == ShowModeState.STATES ? enable : false;

            // An unchanged value does nothing, so repeated enables don't restart the countdown
            // here.
            if (autoHideEnabled != effectiveEnable)
            {
                FSLogger.InfoC("AutoHide : %s1 -> %s2", autoHideEnabled ? "T" : "F", effectiveEnable ? "T" : "F");
                autoHideEnabled = effectiveEnable;
                if (autoHideEnabled)
                {
                    StartAutoHideIfEnabled();
                }
                else
                {
                    StopAutoHide();
                }
            }
        }

        /// <summary>
        /// One-shot 100 ms check after Back moves focus to the panel; created once and reused until
        /// StopFocusUpdateTimer disposes it.
        /// </summary>
        private void StartFocusUpdateTimer()
        {
            FSLogger.InfoC("");
            if (focusUpdateTimer == null)
            {
                focusUpdateTimer = new Timer(100);
                focusUpdateTimer.Tick += (object source, Timer.TickEventArgs args) => {
                    FSLogger.InfoC("PreFocusedTile: %s1 -> CurrentFocusedTile: %s2", preFocusedTile?.ID, CurrentState.FocusedTile?.ID);
                    // If either tile is missing, the comparison is skipped; returning false stops
                    // the timer in every branch.
                    if (preFocusedTile == null || CurrentState.FocusedTile == null)
                    {
                        return false;
                    }
                    if (preFocusedTile == CurrentState.FocusedTile)
                    {
                        ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FORCE_UPDATE_TILES, null);
                    }
                    return false;
                };
            }
            focusUpdateTimer.Start();
        }

        private void StopFocusUpdateTimer()
        {
            FSLogger.DebugC("");
            if (focusUpdateTimer != null)
            {
                focusUpdateTimer.Stop();
                focusUpdateTimer.Dispose();
                focusUpdateTimer = null;
            }
        }

        /// <summary>
        /// Home and Back leave the idle countdown alone; every other key, on press or release,
        /// restarts it.
        /// </summary>
        private bool IsKeyToStopTimer(string key)
        {
            return key == "XF86Home" || key == "XF86Back";
        }

        /// <summary>
        /// Restarts the idle countdown on each focus change while auto-hide is on.
        /// </summary>
        private void FocusChanged()
        {
            if (autoHideEnabled)
            {
                FSLogger.DebugC("FocusChanged");
                StartAutoHideIfEnabled();
            }
        }

        private void KeyEvent(object source, KeyEventArgs e)
        {
            if (e?.Key?.State == Key.StateType.Down)
            {
                FSLogger.InfoC("Key=%s1, CurrentState.WindowFocused= %s2 %s3 %s4", e.Key.KeyPressedName, CurrentState.WindowFocused ? "T" : "F", CurrentState.CurrentShowState, FSLogger.GetEnumName(CurrentState.FocusedViewType()));
                // Any key-down cancels a pending focus check, so only the most recent Back press
                // is compared.
                preFocusedTile = null;
                StopFocusUpdateTimer();
                switch (e.Key.KeyPressedName)
                {
                    case "XF86Back":
                        // Back hides the app only in a STATES mode while showing partially.
                        // Otherwise, with the panel focused, it records the tile, moves focus to
                        // the panel and starts the 100 ms check.
                        if ((CurrentState.GetShowModeState(CurrentState.CurrentMode) == ShowModeState.STATES) && (CurrentState.CurrentShowState == "partial" || CurrentState.CurrentShowState == "partial_menu"))
                        {
                            Hide(true);
                        }
                        else if (CurrentState.IsFocused(FocusType.VIEW_PANEL))
                        {
                            preFocusedTile = CurrentState.FocusedTile;
                            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FOCUS_TO_PANEL, true);
                            StartFocusUpdateTimer();
                        }
                        break;
                    case "XF86Home":
                        // When the window lacks focus, the app is launched again with entry_point
                        // set, and focus_to_page is added only for FULL_PAGE or NORMAL_PAGE.
                        if (CurrentState.WindowFocused == false)//focus is inside widget, move to full page
                        {
                            Dictionary<string, string> dic = new Dictionary<string, string>();
                            dic.Add("entry_point", "smarthub_key");
                            if (CurrentState.CurrentMode == ShowMode.FULL_PAGE || CurrentState.CurrentMode == ShowMode.NORMAL_PAGE)
                            {
                                dic.Add("focus_to_page", "true");
                            }
                            AppLauncher.LaunchApp(GUIDef.APP_PACKEAGE, dic);
                        }
                        else if (CurrentState.IsFocused(FocusType.VIEW_PANEL))
                        {
                            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FOCUS_TO_PANEL, true);
                        }
                        else if (CurrentState.IsFocused(FocusType.VIEW_TILE))//focus is in the panel
                        {
                            //enter full page
                            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.LAUNCH_TILE, null);
                        }
                        break;
                    // Display key closes any image toast and reports the shortcut.
                    case "XF86Display":
                        Singleton.Resolve<WidgetManager>().HideImageToastPopup();
                        GUIDef.SendBpiEvent(BPIEvent.EVENT_CSFS_APP_SHORTKEY_P);
                        break;
                    // These three keys use Back's hide condition but have no panel fallback.
                    case "XF86Exit":
                    case "XF86AndroidMenu":
                    case "XF86KeyQuickSetting": // REMOTE_KEY_QUICKMENU
                        if ((CurrentState.GetShowModeState(CurrentState.CurrentMode) == ShowModeState.STATES) && (CurrentState.CurrentShowState == "partial" || CurrentState.CurrentShowState == "partial_menu"))
                        {
                            Hide(true);
                        }
                        break;
                    default:
                        break;
                }
            }
            // Also reached for key releases and for null events; a null name is not Home or Back,
            // so the countdown restarts.
            if (!IsKeyToStopTimer(e?.Key?.KeyPressedName))
            {
                StartAutoHideIfEnabled();
            }
        }
    }
}
