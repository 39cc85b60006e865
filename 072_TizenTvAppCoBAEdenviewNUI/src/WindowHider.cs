using Tizen.NUI;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.Service.ViewPlugin.Page;
using Page = Tizen.TV.Service.ViewPlugin.Page;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    /// <summary>
    /// This class hides the window after a while
    /// Also, it sets the auxiliary hints related to window hide/show on/off on demand
    /// </summary>
    internal class WindowHider
    {
        private Window window;
        private NUIApp parent;
        private Timer timer = null;
        private Timer preloadingTimer = null;
        private bool autoHideEnabled = true;
        private readonly int autoHideTime = 60000;

        // Set/unset these hints as necessarily to control Webservice preloading
        private uint hintIdBufferFlush = 0;
        /// <summary>
        /// The IDs returned by AddAuxiliaryHint are kept so later changes can go through
        /// SetAuxiliaryHintValue.
        /// </summary>
        private uint hintIdDeiconifyUpdate = 0;
        private string lastValueBufferFlush = "1";
        private string lastValueDeiconifyUpdate = "1";

        /// <summary>
        /// A constructor of WindowHider
        /// </summary>
        /// <param name="window"></param>
        /// <param name="_parent"></param>
        public WindowHider(Window window, NUIApp _parent)
        {
            this.window = window;
            this.parent = _parent;

            window.KeyEvent += (source, e) =>
            {
                if (e?.Key?.State == Key.StateType.Down)
                {
                    FSLogger.Debug(string.Format("Key={0}, CurrentState.WindowFocused= {1} {2} {3}",
                        e.Key.KeyPressedName, Page.CurrentState.WindowFocused, Page.CurrentState.CurrentShowState, Page.CurrentState.FocusedViewType()));

                    if (e.Key.KeyPressedName == "XF86Back")
                    {
                        // In full mode, we let it hide
                        if (Page.CurrentState.CurrentMode == Page.ShowMode.Full || Page.CurrentState.CurrentMode == Page.ShowMode.Portal)
                        {
                            // Full and Portal modes hide on Back and skip the auto-hide restart
                            // and the preload check.
                            Hide(true);
                            return;
                        }
                        // If in mini mode (and UI focused), SA can handle this key
                        else if (Page.CurrentState.IsFocused(Page.FocusType.UI))
                        {
                            // In other modes Back only hands focus over when the UI is focused.
                            // Processing then continues to the preload check, which always runs.
                            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FocusChange, true);
                        }
                    }
                    else if (e.Key.KeyPressedName == "XF86MultiView")
                    {
                        // In portal mode, we let it be hidden
                        if (Page.CurrentState.CurrentMode == Page.ShowMode.Portal)
                        {
                            // MultiView hides without bySelf set, so the parent gets false here.
                            Hide(false);
                            return;
                        }
                    }
                    else if (e.Key.KeyPressedName == "XF86Home")
                    {
                        // Only Ui launch, UiSa lose their focus
                        if (!Page.CurrentState.WindowFocused)
                        {
                            // This should open Smarthub
                            AppLauncher.LaunchApp("com.quavilor.tv.csfs", new System.Collections.Generic.Dictionary<string, string>
                            {
                                { "entry_point", "smarthub_key" }
                            }, false);
                            // When the window is not focused, Home launches the other app and
                            // returns at once.
                            return;
                        }
                        // Both Ui/UiSa are focused. SA should be killed
                        else if (Page.CurrentState.IsFocused(Page.FocusType.UI))
                        {
                            ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.FocusChange, true);
                        }
                    }
                    else if (e.Key.KeyPressedName == "XF86Exit" || e.Key.KeyPressedName == "XF86AndroidMenu")
                    {
                        // Exit and AndroidMenu share the Back behaviour in Full and Portal modes.
                        // In other modes they fall through and restart the auto-hide countdown.
                        if (Page.CurrentState.CurrentMode == Page.ShowMode.Full || Page.CurrentState.CurrentMode == Page.ShowMode.Portal)
                        {
                            Hide(true);
                            return;
                        }
                    }
                }
                // Home, Back and MultiView do not restart the hide countdown. Every other event
                // does, including key-up events, events with a null key and a null event itself,
                // so a countdown that was stopped starts again.
                if (!IsKeyToStopTimer(e?.Key?.KeyPressedName))
                {
                    // In unknown situations, the window hider will equivalent to grab key/touch
                    // Check to start counting only for key up
                    // Check for any other keys not only up and down because touch events are followed by up or down events
                    // Check also the case of e == null
                    StartAutoHideIfEnabled();
                }

                // This runs for every window key event, whatever its state or key, including the
                // early returns above that skip the auto-hide restart.
                CheckPreloading();
            };

            // Prepare window and hide it
            Window.Instance.BackgroundColor = Color.Transparent;
            // The window starts hidden and transparent; showing it is left to the parent app.
            Window.Instance.Hide();

            // Set default hints as using for smart selector
            hintIdDeiconifyUpdate = Window.Instance.AddAuxiliaryHint("wm.policy.win.deiconify.update", "1");
            Window.Instance.AddAuxiliaryHint("wm.policy.win.iconify", "enable");
            // The returned ID is stored and later used by SetBufferFlushHint.
            hintIdBufferFlush = Window.Instance.AddAuxiliaryHint("wm.policy.win.iconify.buffer.flush", "1");
            // CHN US, SEA, Japan, Korea public model couldn't support xiconify video policy
            if (!GUIDef.SERO_TV_FLAG && FSSystemProperty.IsEdenProfile)
            {
                Window.Instance.AddAuxiliaryHint("wm.ambient.app.type", "notsupport");
            }

            // Prepare window xicon effect as quick as possible
            Window.Instance.AddAuxiliaryHint("wm.comp.win.effect.enable", "1");
            Window.Instance.AddAuxiliaryHint("wm.comp.win.effect.style", "fade_slow");
        }

        /// <summary>
        /// Set auxiliary hint for off deiconify update
        /// </summary>
        /// <param name="value">Value of wm.policy.win.deiconify.update</param>
        public void SetDeiconifyUpdateHint(string value)
        {
            FSLogger.Info("Set wm.policy.win.deiconify.update = " + value + ", current = " + lastValueDeiconifyUpdate);
            // The hint value is pushed only when it changes. This field starts at "1" to match the
            // value given to AddAuxiliaryHint in the constructor.
            if (lastValueDeiconifyUpdate != value)
            {
                Window.Instance.SetAuxiliaryHintValue(hintIdDeiconifyUpdate, value);
                lastValueDeiconifyUpdate = value;
            }
        }

        /// <summary>
        /// Set auxiliary hint for off buffer flush
        /// </summary>
        /// <param name="value">Value of wm.policy.win.iconify.buffer.flush</param>
        public void SetBufferFlushHint(string value)
        {
            FSLogger.Info("Set wm.policy.win.iconify.buffer.flush = " + value + ", current = " + lastValueBufferFlush);
            // Same rule as the deiconify hint. The cached value starts at "1" to match the initial
            // AddAuxiliaryHint call.
            if (lastValueBufferFlush != value)
            {
                Window.Instance.SetAuxiliaryHintValue(hintIdBufferFlush, value);
                lastValueBufferFlush = value;
            }
        }

        /// <summary>
        /// Set auxiliary hint (wm.hwc.window)
        /// </summary>
        public void SetAuxHint()
        {
            // If the custom key is missing, no wm.hwc.window hint is added. A non-string value
            // would make this cast throw.
            string auxHintValue = (string)Singleton<Vdb>.GetInstance().DataCustomKey("aux_hint");
            FSLogger.Debug("AuxHint = " + auxHintValue);
            if (auxHintValue != null)
            {
                // This adds a new hint on each call rather than updating one by ID.
                Window.Instance.AddAuxiliaryHint("wm.hwc.window", auxHintValue);
            }
        }

        /// <summary>
        /// Hide
        /// </summary>
        public void Hide(bool bySelf = false)
        {
            // Ignore if hiding
            if (parent.Hidden)
            {
                FSLogger.Debug("WindowHider.Hide ignore, already hiding");
            }
            else
            {
                FSLogger.Debug("WindowHider.Hide");
                // Stop any pending preload so it does not fire once the window is hidden.
                preloadingTimer?.Stop();
                parent.Hide(bySelf);
            }
        }

        /// <summary>
        /// Perform action after hide process is finished
        /// </summary>
        public void OnHideFinished()
        {
            // Stop timer
            StopAutoHide();

            // Lower window
            if (!Page.CurrentState.PausedWithShow)
            {
                window.Lower();
            }

            // Checking effect only for Hide() case not SetOnOff(), SetUwaVisibility()
            FSLogger.CheckTime("OnHideFinished");

            // Sent last, after the timer has stopped and the window has been lowered.
            GUIDef.SendBpiEvent(BPIEvent.Hide);
        }

        /// <summary>
        /// Start auto hide if it is enabled
        /// </summary>
        public void StartAutoHideIfEnabled()
        {
            FSLogger.Debug(string.Format("enabled = {0}", autoHideEnabled));
            if (autoHideEnabled)
            {
                // Measure the effect of this method for CTX Project
                using (new CheckTime("StartAutoHide"))
                {
                    // Prepare the timer once
                    if (timer == null)
                    {
                        timer = new Timer((uint)autoHideTime);
                        timer.Tick += (object source, Timer.TickEventArgs e) =>
                        {
                            GUIDef.SendBpiEvent(BPIEvent.HideTimeOut);
                            Hide(true);
                            // Returning false makes the timer one-shot; a new input event or
                            // SetAutoHideEnabled must start it again.
                            return false;
                        };
                    }

                    timer.Start();
                }
            }
        }

        /// <summary>
        /// Stop auto hide
        /// </summary>
        public void StopAutoHide()
        {
            FSLogger.Debug("StopAutoHide");
            if (timer != null)
            {
                timer.Stop();
                // The timer is disposed and set to null here, so the next StartAutoHideIfEnabled
                // builds a new one with its own Tick handler.
                timer.Dispose();
                timer = null;
            }
        }

        /// <summary>
        /// Set/unset auto hide
        /// </summary>
        /// <param name="autoHideEnabled">True in order to hide automatically</param>
        public void SetAutoHideEnabled(bool autoHideEnabled)
        {
            // In Full and Portal modes the stored flag is forced to false. The start/stop branch
            // below tests the stored flag, and StartAutoHideIfEnabled
            // checks the stored flag again.
            if (Page.CurrentState.CurrentMode == Page.ShowMode.Full ||
                Page.CurrentState.CurrentMode == Page.ShowMode.Portal)
            {
                // No auto-hide feature for large(full) mode and coba screen (portal)
                this.autoHideEnabled = false;
            }
            else
            {
                this.autoHideEnabled = autoHideEnabled;
            }

            // Start/stop timer
            if (this.autoHideEnabled)
            {
                StartAutoHideIfEnabled();
            }
            else
            {
                StopAutoHide();
            }
        }

        private bool IsKeyToStopTimer(string key)
        {
            // In following cases, the timer will be stopped.
            // HOME
            // BACK
            // MULTIVIEW
            return key == "XF86Home" || key == "XF86Back" || key == "XF86MultiView";
        }

        // Used for preloading test
        private void CheckPreloading()
        {
            if (preloadingTimer == null)
            {
                preloadingTimer = new Timer(60000);
                // The tick returns false, so preloading fires once per idle period; the next input
                // event restarts the countdown.
                preloadingTimer.Tick += (object source, Timer.TickEventArgs e) =>
                {
                    FSLogger.Debug("Preloading Start");
                    ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.Preloading, new ViewEventArgs(true, true));

                    return false;
                };
            }

            // Any input cancels a pending preload and restarts the minute. Input that arrives when
            // no countdown is running also sends a Preloading stop event before the countdown
            // restarts.
            if (preloadingTimer.IsRunning())
            {
                preloadingTimer.Stop();
            }
            else
            {
                FSLogger.Debug("Preloading Stop");
                ViewEventHandler.GetInstance().SendViewEvent(ViewEvent.Preloading, new ViewEventArgs(false, false));
            }

            preloadingTimer.Start();
        }
    }
}
