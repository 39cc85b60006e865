/*
 * Holds the app-wide display state and the idle-exit timer. Setting CurrentStatus updates window
 * type, notification level, UI type, a vconf state key and, when SystemConfig.TheWallSupport is
 * set, the virtual screen hint; leaving Background or Exit for a view state also shows the window
 * again and stops the wait. TryExitAfter moves to Background and starts a timer whose tick exits
 * through TryExit only when still in Background with no views, and PreExit handlers can cancel by
 * changing the status.
 */
using System;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.TV.Application;
using Tizen.TV.Application.Window;
using Tizen.TV.System;

namespace Com.Quavilor.TV.NotificationApp
{
    public static class AppStatus
    {
        /// <summary>
        /// Values 1..99 are view states, which IsViewShowing and the setter test by range; Exit and
        /// None count as not showing, and Background means hidden but still running.
        /// </summary>
        public static class StatusValue
        {
            public const int Exit = -1;
            public const int None = 0;
            public const int Banner = 1;
            public const int Center = 2;
            public const int Setting = 3;
            public const int Background = 100;
        }

        /// <summary>
        /// Holds the status in place just before the latest change; repeated sets of the same value
        /// do not update it.
        /// </summary>
        public static int PrevStatus { get; private set; } = StatusValue.None;

        static int status = StatusValue.None;
        public static int CurrentStatus
        {
            get
            {
                return status;
            }
            set
            {
                // Repeated sets return here, so window changes and vconf writes happen only on
                // real transitions.
                if (status == value)
                {
                    return;
                }
                NotiLogger.Info("status : " + value);

                PrevStatus = status;

                // Going from Background or Exit to a view state, e.g. Background to Center, shows
                // and activates the window and stops any pending exit wait.
                if (PrevStatus == StatusValue.Background || PrevStatus == StatusValue.Exit)
                {
                    if (value > StatusValue.None && value < StatusValue.Background)
                    {
                        NotiLogger.Error("Show Window");
                        Window.Instance.Show();
                        Window.Instance.Activate();
                        StopWaitingTimer();
                    }
                }

                status = value;
                switch (value)
                {
                    case StatusValue.Banner:
                        Window.Instance.Type = WindowType.Notification;
                        Window.Instance.SetNotificationLevel(NotificationLevel.High);
                        AppContextExtension.SetUIType(UIType.Watch);
                        Vconf.SetInt("memory/notification/current_state", value);
                        SetOrChangeVirtualScreenId(value);
                        break;
                    case StatusValue.Center:
                    case StatusValue.Setting:
                        Window.Instance.Type = WindowType.Normal;
                        Window.Instance.SetNotificationLevel(NotificationLevel.Base);
                        AppContextExtension.SetUIType(UIType.Notification);
                        Vconf.SetInt("memory/notification/current_state", value);
                        SetOrChangeVirtualScreenId(value);
                        break;
                    case StatusValue.Background:
                        Window.Instance.Hide();
                        break;
                    default:
                        // Exit and None both publish None to vconf, while Background leaves the
                        // last view state there.
                        if (value <= StatusValue.None)
                        {
                            Vconf.SetInt("memory/notification/current_state", StatusValue.None);
                        }
                        break;
                }
            }
        }

        public static bool FlagKeyGrab { get; set; } = false;
        public static bool IsNewNotification { get; set; } = false;
        /// <summary>
        /// One-shot flag: SetOrChangeVirtualScreenId sets it before hiding a visible window, and
        /// AppMain.OnPause clears it after showing the window again.
        /// </summary>
        public static bool WantToPreventAppTerminatingOnPauseOnce { get; set; } = false;
        public static bool IsFirstEnterIntoNotificationCenter { get; internal set; } = true;
        public static long firstShownNotificationTime = -1;
        /// <summary>
        /// Id of the virtual screen auxiliary hint; uint.MaxValue until AddAuxiliaryHint has
        /// returned one.
        /// </summary>
        public static uint virtualWindowId = uint.MaxValue;

        /// <summary>
        /// True for None, Exit and Background; false whenever a view state is current.
        /// </summary>
        public static bool CanExit {
            get
            {
                if (CurrentStatus <= StatusValue.None || CurrentStatus == StatusValue.Background)
                {
                    return true;
                }
                return false;
            }
        }

        public static bool IsViewShowing => CurrentStatus > StatusValue.None && CurrentStatus < StatusValue.Background;

        internal static bool IsWaiting => exitTimer?.IsRunning() == true;

        public static event Action PreExit;

        /// <summary>
        /// Refuses while a view is showing. The wait is clamped to 3..10 seconds, e.g. 1 becomes 3
        /// and 20 becomes 10; the timer is created on first use, started on each accepted call, and
        /// the status then moves to Background.
        /// </summary>
        internal static void TryExitAfter(uint second = 3)
        {
            if (IsViewShowing)
            {
                NotiLogger.Error("Failed to change the state to Waiting.");
                return;
            }

            if (second < 3)
            {
                second = 3;
            }
            else if (second > 10)
            {
                second = 10;
            }
            NotiLogger.Info(second.ToString());
            if (exitTimer == null)
            {
                NotiLogger.Info(second + "s timer start");
                CreateExitTimer(second);
            }
            else if (exitTimer.Interval != second)
            {
                exitTimer.Stop();
                exitTimer.Interval = second * 1000;
            }

            exitTimer.Start();
            CurrentStatus = StatusValue.Background;
        }

        /// <summary>
        /// CanExit is checked again after PreExit, so a handler that switches to a view state
        /// cancels the exit.
        /// </summary>
        static async void TryExit()
        {
            try
            {
                if (!CanExit)
                {
                    NotiLogger.Error("Failed to exit : Current AppStatus is " + CurrentStatus);
                    return;
                }

                if (CanExit)
                {
                    NotiLogger.Info("Try Exit");
                    AppMain.isTerminating = true;

                    PreExit?.Invoke();

                    if (!CanExit)
                    {
                        NotiLogger.Error("Termination Cancelled!!");
                        return;
                    }

                    NotiLogger.Error("Exit");
                    Application.Current.Exit();
                }
            }
            catch (Exception e)
            {
                NotiLogger.Error(e.Message + " " + e.StackTrace);
            }
        }

        static Timer exitTimer = null;
        static void CreateExitTimer(uint second)
        {
            if (exitTimer == null)
            {
                exitTimer = new Timer(second * 1000);
                exitTimer.Tick += OnTimedEvent;
            }
        }

        internal static void StopWaitingTimer()
        {
            exitTimer?.Stop();
        }

        internal static void Finish()
        {
            if (exitTimer != null)
            {
                exitTimer.Stop();
                exitTimer.Dispose();
                exitTimer = null;
            }
        }

        /// <summary>
        /// Acts only when SystemConfig.TheWallSupport is set and the status is a view state: Banner
        /// maps to Top_RightEdge_80, Center and Setting to Center_RightEdge_80. If the hint already
        /// holds that value nothing changes; otherwise a visible window is hidden around the
        /// change, with the flag telling OnPause to show it again.
        /// </summary>
        internal static void SetOrChangeVirtualScreenId(int value)
        {
            if (!SystemConfig.TheWallSupport)
            {
                return;
            }
            string virtualScreenType = null;
            switch (value)
            {
                case StatusValue.Banner:
                    virtualScreenType = "Top_RightEdge_80";
                    break;
                case StatusValue.Center:
                case StatusValue.Setting:
                    virtualScreenType = "Center_RightEdge_80";
                    break;
                default:
                    return;
            }

            if (Window.Instance.GetAuxiliaryHintValue(virtualWindowId) == virtualScreenType)
            {
                NotiLogger.Info("no need to change");
                return;
            }

            if (!AppMain.isHidden)
            {
                NotiLogger.Info("Need to Hide window!");
                WantToPreventAppTerminatingOnPauseOnce = true;
            }

            NotiLogger.Info($"virtualScreenType is ({virtualScreenType})");

            // When updating the stored hint id does not succeed, a new wm.virtualscreen.id hint is
            // added and its id kept for later updates.
            if (!Window.Instance.SetAuxiliaryHintValue(virtualWindowId, virtualScreenType))
            {
                virtualWindowId = Window.Instance.AddAuxiliaryHint("wm.virtualscreen.id", virtualScreenType);
            }

            if (WantToPreventAppTerminatingOnPauseOnce)
            {
                NotiLogger.Error("Hide Window");
                Window.Instance.Hide();
            }
        }

        /// <summary>
        /// Any status other than Background stops the wait without exiting; in Background the exit
        /// goes ahead only when no views remain. Returning false ends the timer after this tick, so
        /// a new wait needs another TryExitAfter.
        /// </summary>
        private static bool OnTimedEvent(object sender, Timer.TickEventArgs e)
        {
            if (CurrentStatus != StatusValue.Background)
            {
                NotiLogger.Info("Stop waiting Status :" + CurrentStatus);
                StopWaitingTimer();
                return false;
            }
            NotiLogger.Info("time's up");
            if (ViewManager.Instance.ViewCount == 0)
            {
                // Exit is set before TryExit; CanExit accepts it and the setter publishes None to
                // vconf.
                CurrentStatus = StatusValue.Exit;
                TryExit();
            }
            return false;
        }
    }
}
