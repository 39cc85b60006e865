/*
 * Runs one shared countdown that ends the app's session, either as a plain exit or by sending MBR
 * input keys. A caller gets the singleton through Instance and calls OnStartTimer, which replaces
 * any pending timer and records the chosen exit type and duration. When the timer fires,
 * OnExitTimedEvent picks the exit path from that type and the MBR or channel-input flags, and
 * passes a reason like "timeout_30s". OnEndTimer cancels without firing.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.Components;
using Tizen.TV.System.Mbr;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class ExitTimer
    {
        static private ExitTimer instance;
        /// <summary>
        /// Static and shared by every caller; null means no countdown is pending.
        /// </summary>
        static private Timer exitTimer = null;
        public enum TimerExitType
        {
            NORMAL_EXIT,
            MBR_INPUT_EXIT
        }

        /// <summary>
        /// Set when the timer fires; while it stays true, OnStartTimer ignores new requests.
        /// </summary>
        public bool IsExitTimerCome = false;
        private TimerExitType timerExitType = TimerExitType.NORMAL_EXIT;
        /// <summary>
        /// Kept only to build the timeout reason string.
        /// </summary>
        private uint lastTimerSeconds = 0;

        /// <summary>
        /// Detaches the handler before Stop and Dispose so a disposed timer never reaches
        /// OnExitTimedEvent; does nothing when no timer is pending.
        /// </summary>
        public void OnEndTimer()
        {
            if (exitTimer != null)
            {
                CommLogger.Error("Dispose Last Exit Timer!!");
                exitTimer.Tick -= OnExitTimedEvent;
                exitTimer.Stop();
                exitTimer.Dispose();
                exitTimer = null;
            }
        }
        bool OnExitTimedEvent(object sender, Timer.TickEventArgs e)
        {
            CommLogger.Error("---------<< OnExitTimedEvent >>------------");
            CommLogger.Error("Exit timer come in !");
            if (exitTimer != null)
            {
                IsExitTimerCome = true;
                // Takes the plain exit only when neither MBR testing nor channel input is active
                // and the type is not MBR_INPUT_EXIT; otherwise the keys go to ChannelInput.
                if (!(ResourceDef.TestMbr || CheckApi.IsChannelInput) && timerExitType != TimerExitType.MBR_INPUT_EXIT)
                {
                    if (EntryParameters.launch_mode != "init")
                        CheckApi.SetPadShowVconf(2);
                    EventMgr.Instance.OnPlayExitEvent("timeout_" + lastTimerSeconds + "s");
                }
                else
                {
                    ChannelInput.Instance.OnSendMbrInputKeys("timeout_" + lastTimerSeconds + "s");
                }
                if (PreferenceLoc.Contains("hide.setting.by_item"))
                {
                    PreferenceLoc.Remove("hide.setting.by_item");
                }
                exitTimer.Tick -= OnExitTimedEvent;
                exitTimer.Stop();
                exitTimer.Dispose();
                exitTimer = null;
            }
            // Returning false tells the NUI timer not to tick again, so it fires once.
            return false;
        }
        /// <summary>
        /// Restarts rather than stacks: any pending timer is ended first.
        /// </summary>
        public void OnStartTimer(uint second, TimerExitType type = TimerExitType.NORMAL_EXIT)
        {
            if (IsExitTimerCome == true)
            {
                CommLogger.Error("Exit timer already comes, ignore new timer!");
                return;
            }
            if (exitTimer != null)
            {
                OnEndTimer();
            }
            CommLogger.Error("pretype: " + EntryParameters.pretype);
            // Numeric pad layouts, and the secret view with a NUM_PIN pretype, never get a timer.
            if (ViewTypes.realPadType == ResourceDef.LayoutNumPin
                || ViewTypes.realPadType == ResourceDef.LayoutNumZip
                || ViewTypes.realPadType == ResourceDef.LayoutNumIp
                || ViewTypes.realPadType == ResourceDef.LayoutNumSpin
                || (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SECRET
                && EntryParameters.pretype == "NUM_PIN"))
            {
                CommLogger.Error("Key Pad Name is: " + ViewTypes.realPadType + ", Ignoral timer!");
                return;
            }
            else if ((ViewTypes.realPadType == ResourceDef.LayoutNumPin
                || ViewTypes.realPadType == ResourceDef.LayoutNumSpin)
                && second == ResourceDef.ExitSeconds)
            {
                CommLogger.Error("Key Pad Name is: " + ViewTypes.realPadType + ", Ignoral Exit timer!");
                return;
            }
            timerExitType = type;
            if (type == TimerExitType.MBR_INPUT_EXIT && second == ResourceDef.InputSeconds)
            {
                if (MbrCheck.IsMbrMode() == true && MbrCheck.GetMbrActiveMode() == MbrActivityMode.Background)
                {
                    // && binds tighter than ||, so this holds outside multi-view, or in multi-view
                    // when the sub1 viewer has focus.
                    if (MutiView.IsMutiView && MutiView.FocusId == "org.tizen.tv-viewer-sub1" || !MutiView.IsMutiView)
                    {
                        second = ResourceDef.StbInputSeconds;
                    }
                }
            }
            CommLogger.Error($"Start Timer {second} s!");
            // Interval is in milliseconds, so 30 seconds becomes 30000.
            exitTimer = new Timer(second * 1000);
            exitTimer.Tick += OnExitTimedEvent;
            exitTimer.Start();
            lastTimerSeconds = second;
        }
        /// <summary>
        /// Created lazily on first access.
        /// </summary>
        public static ExitTimer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ExitTimer();
                }
                return instance;
            }
        }
    }
}
