/*
 * Runs the notification app as a transparent overlay process: Main raises a CPU boost, runs the
 * application and disposes it on return. OnCreate first clears stored notifications when a
 * user-data reset is pending, then sets up configuration, settings, the data provider, the app
 * and, except on LFD products, Bixby. App controls are dispatched by their extra-data keys to open
 * views, replay a posted notification, delete expired ones, register services or run test paths,
 * and most paths end by asking AppStatus to exit after an idle wait. OnPause pauses and removes
 * views and moves AppStatus to Background, while OnTerminate releases timers and subsystems.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Com.Quavilor.TV.NotificationApp.Tests;
using Com.Quavilor.TV.NotificationApp.Voice;
using Tizen.Applications;
using Tizen.Applications.NotificationEventListener;
using Tizen.NUI;
using Tizen.System;
using SystemSettings = Tizen.TV.System.Information.SystemSettings;
using Tizen.TV.Application;
using Tizen.TV.Application.Utility;
using Tizen.TV.Application.Window;
using Tizen.TV.FLUX;
using Tizen.TV.NUI;
using Tizen.TV.System;
using Tizen.TV.System.Boost;
using Tizen.TV.System.Information;

namespace Com.Quavilor.TV.NotificationApp
{
    class AppMain : FluxApplication
    {
        /// <summary>
        /// Set by AppStatus.TryExit before PreExit runs; while true, OnPause skips pausing and
        /// removing views.
        /// </summary>
        public static bool isTerminating = false;
        /// <summary>
        /// Starts true and follows OnPause and OnResume; AppStatus.SetOrChangeVirtualScreenId reads
        /// it to decide whether its window hide needs the one-time pause guard.
        /// </summary>
        public static bool isHidden = true;
        /// <summary>
        /// Captured in Initialize, which runs from OnCreate, so it holds the context current during
        /// application creation; it stays null before that.
        /// </summary>
        public static SynchronizationContext UISynchronizationContext { get; private set; } = null;

        public AppMain() : base(WindowMode.Transparent)
        {
        }

        /// <summary>
        /// Configures the shared window before creation: notification type at high level, the
        /// compositor effect hint off, the overlay ambient type, a transparent background, and
        /// focus not accepted.
        /// </summary>
        protected override void OnPreCreate()
        {
            base.OnPreCreate();

            Window.Instance.Type = WindowType.Notification;
            Window.Instance.SetNotificationLevel(NotificationLevel.High);
            Window.Instance.AddAuxiliaryHint("wm.comp.win.effect.enable", "0");
            Window.Instance.AddAuxiliaryHint("wm.ambient.app.type", "overlay");
            Window.Instance.BackgroundColor = Color.Transparent;
            Window.Instance.SetAcceptFocus(false);
        }

        protected override void OnCreate()
        {
            base.OnCreate();
            NotiLogger.Info("OnCreate!! ");
            // The pending-reset check runs before Initialize, so stored notifications are cleared
            // before the data provider and app are set up.
            CheckNeedToResetNoti();
            Initialize();
        }

        static void Initialize()
        {
            SystemConfig.Init();
            Common.NotificationSetting.Init();
            NotificationDataProvider.Init();
            NotificationApp.Instance.Init();
            // LFD products skip Bixby here, and OnTerminate skips its DeInit under the same check,
            // so Init and DeInit stay paired.
            if (SystemConfig.CurrentProductType == SystemConfig.ProductType.LFD)
            {
                NotiLogger.Info("LFD product has no bixby");
            }
            else
            {
                BixbyManager.Init();
            }
            UISynchronizationContext = SynchronizationContext.Current;
            AudioFeedback.Instance.StateAudioFeedbackEnable = true;
        }

        protected override void OnAppControlReceived(AppControlReceivedEventArgs e)
        {
            var ac = e.ReceivedAppControl;
            if (ac == null || ac.ExtraData == null)
            {
                NotiLogger.Info("Invalid appcontrol param!");
                return;
            }
            // Each extra-data key is handled in turn, so one app control can carry several
            // requests; keys not listed below are only logged. A value that is not a string
            // arrives as null.
            foreach (var key in ac.ExtraData.GetKeys())
            {
                NotiLogger.Info("Appcontrol received key " + key);
                var value = ac?.ExtraData?.Get(key) as string;
                switch (key)
                {
                    case "view":
                        OnDrawViewRequested(value, ac);
                        break;

                    case "NOTIFICATION_PRIVATE_ID":
                        OnNotificationEventReceived(value);
                        break;
                    case "preload":
                        // A preload value is a wait in seconds that TryExitAfter clamps to 3..10,
                        // so "20" gives 10; an unparsable value schedules nothing here.
                        if (uint.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out uint preload_extend))
                        {
                            AppStatus.TryExitAfter(preload_extend);
                        }
                        break;
                    case "smarthub_reset":
                    // Both reset triggers rerun the same check as OnCreate, which does nothing
                    // unless a reset is still pending.
                    case "firstboot":
                        NotiLogger.Info(key);
                        CheckNeedToResetNoti();
                        break;
                    case "service_register":
                        Common.NotificationSetting.RegisterService(value);
                        break;
                    case "service_unregister":
                        Common.NotificationSetting.UnregisterService(value);
                        break;
                    case "memory":
                        if (value == "clear")
                        {
                            GC.Collect();
                        }
                        break;
                    case "tomato":
                        Test.Instance.TomatoTest();
                        break;
                    case "expired_notification":
                        NotiLogger.Error("[Alarm] Expired");
                        OnExpiredNotiAlarmReceived(value);
                        break;
                    case "testtest":
                        if (value == "send")
                        {
                            Test.Instance.SendDummyNotification();
                        }
                        else if (value == "send2")
                        {
                            Test.Instance.TestVideoNotification();
                        }
                        break;
                }
            }

            // Any app control that leaves no view open starts the 5 second idle exit unless its wait
            // is already running; TryExitAfter itself refuses while a view is showing.
            if (AppStatus.CurrentStatus != AppStatus.StatusValue.Background || !AppStatus.IsWaiting)
            {
                AppStatus.TryExitAfter(5);
            }
            base.OnAppControlReceived(e);
        }

        /// <summary>
        /// Handles the notification named by an app control only while initialUniqueNumber still
        /// holds -99. The id is stored only after its lookup succeeds, so a missing or failing
        /// lookup leaves later requests free to try again, while the first success blocks every
        /// later one.
        /// </summary>
        static void OnNotificationEventReceived(string uniqueId)
        {
            NotiLogger.Info(uniqueId ?? "");
            // A value that does not parse leaves id at 0, which goes on to the lookup; -1 marks a
            // deleted notification.
            int.TryParse(uniqueId, NumberStyles.Any, CultureInfo.InvariantCulture, out int id);
            if (NotificationDataProvider.initialUniqueNumber != -99)
            {
                NotiLogger.Error("ignored");
                return;
            }
            else if (id == -1)
            {
                NotiLogger.Info("notification has been deleted");
                return;
            }

            try
            {
                var e = NotificationListenerManager.GetNotificationEventArgs(id);
                if (e == null)
                {
                    NotiLogger.Error("notification " + id + " not found.");
                    return;
                }
                NotificationDataProvider.initialUniqueNumber = id;
                NotiLogger.Info("call ProcessNotificationAddEvent");
                NotificationDataProvider.ProcessNotificationAddEvent(e);
            }
            catch (Exception e)
            {
                NotiLogger.Error("Failed to GetNotificationEventArgs :" + e.Message);
            }
        }

        /// <summary>
        /// Expects info as "privateId,uniqueId", e.g. "12,abc" gives private id 12 and unique id
        /// "abc"; the delete event is sent before the local entry is removed. Nothing happens while
        /// the notification center is showing or when info is null.
        /// </summary>
        static void OnExpiredNotiAlarmReceived(string info)
        {
            if (AppStatus.CurrentStatus == AppStatus.StatusValue.Center || info == null)
            {
                return;
            }
            try
            {
                // A value without a comma throws on expiredInfo[1] and is only logged; the finally
                // block still schedules the 3 second exit wait, while the early return above does
                // not.
                try
                {
                    var expiredInfo = info.Split(",");
                    int.TryParse(expiredInfo[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out int privateId);
                    var uniqueId = expiredInfo[1];
                    NotificationDataController.Instance.SendDeleteEventToUid(privateId);
                    NotificationDataController.Instance.Delete(uniqueId, privateId);
                }
                catch
                {
                    NotiLogger.Error("Failed to parse expiredInfo");
                }
            }
            finally
            {
                AppStatus.TryExitAfter(3);
            }
        }

        /// <summary>
        /// Only "setting" reads extra data, passing focus_to as TryGet leaves it, null when the key
        /// is absent; "banner" builds a test notification from the app control, and unknown names
        /// are ignored.
        /// </summary>
        static void OnDrawViewRequested(string viewName, ReceivedAppControl appControl)
        {
            switch (viewName)
            {
                case "center":
                    NotificationApp.Instance.ShowNotificationCenter();
                    break;
                case "setting":
                    var extra = appControl.ExtraData;
                    if (extra != null)
                    {
                        extra.TryGet("focus_to", out string focusTo);
                        NotificationApp.Instance.ShowSettingPopup(focusTo);
                    }
                    break;
                case "banner":
                    NotiLogger.Info("[BannerView Type Check] Start");
                    Test.Instance.SendBannerViewTestNotification(appControl);
                    break;
                default:
                    break;
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            // SetOrChangeVirtualScreenId sets this flag when it hides a visible window to change
            // its virtual screen. The next pause is then handled by showing and activating the
            // window again and clearing the flag, leaving views and status alone.
            if (AppStatus.WantToPreventAppTerminatingOnPauseOnce)
            {
                NotiLogger.Info("Show Window");
                Window.Instance.Show();
                Window.Instance.Activate();
                AppStatus.WantToPreventAppTerminatingOnPauseOnce = false;
                return;
            }

            isHidden = true;

            NotiLogger.Info("OnPause");
            // Background means views were already removed, so a further pause does nothing.
            if (AppStatus.CurrentStatus == AppStatus.StatusValue.Background)
            {
                return;
            }
            if (!isTerminating)
            {
                // Views are copied to a list, paused from last to first, and only afterwards
                // removed together; status then moves to Background and a 5 second exit wait
                // starts.
                List<NotificationView> viewList = ViewManager.Instance.GetViews().ToList();
                for (int i = viewList.Count - 1; i >= 0; i--)
                {
                    NotificationView view = viewList[i];
                    view.Pause();
                }
                ViewManager.Instance.RemoveAll();
                AppStatus.CurrentStatus = AppStatus.StatusValue.Background;
                AppStatus.TryExitAfter(5);
            }
        }

        protected override void OnResume()
        {
            isHidden = false;
            NotiLogger.Info("OnResume");
            base.OnResume();
            // Restarts the view manager's hide timer and moves the boost raised in Main back to
            // the default foreground group.
            ViewManager.Instance.HideTimer.StartTimer();
            BoostRequest(false);
        }

        /// <summary>
        /// Stops the provider's retry timer and disposes the exit timer first, then releases Bixby
        /// (not on LFD) and system configuration before the base call.
        /// </summary>
        protected override void OnTerminate()
        {
            NotiLogger.Info("OnTerminate");
            NotificationDataProvider.RemoveRetryTimer();
            AppStatus.Finish();
            if (SystemConfig.CurrentProductType == SystemConfig.ProductType.LFD)
            {
                NotiLogger.Info("LFD product has no bixby");
            }
            else
            {
                BixbyManager.DeInit();
            }
            SystemConfig.DeInit();
            base.OnTerminate();
        }

        protected override void OnLocaleChanged(LocaleChangedEventArgs e)
        {
            base.OnLocaleChanged(e);
            NotiLogger.Info($"Local has been changed to : {e.Locale} . CurrentCulture is {CultureInfo.CurrentCulture}");
            // The Tizen locale is converted to a .NET culture name for the text resources; if
            // conversion or culture creation throws, the resources fall back to en-US.
            try
            {
                if (e.Locale != null)
                {
                    NotificationAppTextResources.Resources.Culture
                        = new CultureInfo(Tizen.TV.Service.CoBA.Common.LanguageUtil.ConvertTizenLocaleToDotnetLocale(e.Locale));
                }
            }
            catch
            {
                NotiLogger.Error("Failed to change culture info. restart required.");
                NotificationAppTextResources.Resources.Culture = new CultureInfo("en-US");
            }
        }

        protected override void OnLowMemory(LowMemoryEventArgs e)
        {
            NotiLogger.Error($"{e.LowMemoryStatus} LowMemory !!!{GC.CollectionCount(0)}");

            base.OnLowMemory(e);
        }

        /// <summary>
        /// The boost is raised before the app is built and lowered again in OnResume; Run returns
        /// only when the application exits, after which the app is disposed.
        /// </summary>
        static void Main(string[] args)
        {
            NotiLogger.Error("Start Main");
            BoostRequest(true);
            AppMain app = new AppMain();
            app.Run(args);

            NotiLogger.Info("Dispose appMain");
            app.Dispose();
        }

        /// <summary>
        /// A reset is pending when the read succeeds (return code 0) and ResetNotiAnyUserDataReset
        /// holds 0. All notifications are deleted, the old-notification flag cleared and files
        /// directly inside the shared resource directory (not in subdirectories) removed. The
        /// setting is written as 1 only at the end, so a throw midway leaves it 0 and the reset
        /// runs again on a later call.
        /// </summary>
        static void CheckNeedToResetNoti()
        {
            try
            {
                if (SystemSettings.GetValueInt(SystemSettingsKey.ResetNotiAnyUserDataReset, out int ret) == 0 && ret == 0)
                {
                    NotiLogger.Info("reset notification");
                    NotificationDataController.Instance.SendDeleteEventToAll();
                    NotificationListenerManager.DeleteAll();
                    SystemSettings.SetValueInt(SystemSettingsKey.ResetNotiOldNotiExist, 0);
                    if (System.IO.Directory.Exists(Resource.SharedResPath))
                    {
                        var files = System.IO.Directory.EnumerateFiles(Resource.SharedResPath);
                        foreach (var item in files)
                        {
                            System.IO.File.Delete(item);
                            NotiLogger.Info("delete:" + item);
                        }
                        NotiLogger.Info("reset shared resource dir:" + Resource.SharedResPath);
                    }

                    SystemSettings.SetValueInt(SystemSettingsKey.ResetNotiAnyUserDataReset, 1);
                }
            }
            catch (Exception e)
            {
                NotiLogger.Error("Failed to get reset value:" + e.Message);
            }
        }

        /// <summary>
        /// start=true asks for the BOOST event in the FOREGROUND_MIDDLE group, false sends
        /// GENERIC_1 with FOREGROUND_DEFAULT. Both use normal scheduling with boostingTimeMs 0, and
        /// a failing request is only logged.
        /// </summary>
        static void BoostRequest(bool start)
        {
            NotiLogger.Error($"boost {start}");

            int pid = System.Diagnostics.Process.GetCurrentProcess().Id;
            BoostGenericInfo info = new BoostGenericInfo();
            info.parent.frameworkType = BoostTypeFramework.FRAMEWORK_APP_LAUNCH;
            if (start)
            {
                info.genericEvent = BoostGenericEvent.BOOST;
                info.group = BoostCgorup.FOREGROUND_MIDDLE;
            }
            else
            {
                info.genericEvent = BoostGenericEvent.GENERIC_1;
                info.group = BoostCgorup.FOREGROUND_DEFAULT;
            }
            info.sched = BoostSchedLevel.NORMAL;
            info.boostingTimeMs = 0;

            var resourceBoost = new Boost();
            try
            {
                resourceBoost.BoostRequestByPid(pid, out info);
            }
            catch (Exception e)
            {
                NotiLogger.Error(e.Message ?? "");
            }
        }
    }
}
