/*
 * Runs the notification service, turning incoming messages into posted notifications and handling
 * maintenance requests. OnCreate captures the main context, sets the text culture, prepares the
 * shared resource directory (possibly wiping old notifications) and waits for a readiness marker
 * file. App control requests are sent by extra-data key in AppControlHandler. Push messages arrive
 * through OnReceiveNotification. Both kinds of notification pass through HandleNotification, which
 * parses the message and posts it under a shared lock. Every handler holds an ExitManager while it
 * works, so the process exits only after a quiet period.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Resources;
using System.Globalization;
using System.IO;
using Tizen.Applications;
using Tizen.Applications.DataControl;
using Tizen.Applications.NotificationEventListener;
using Tizen.TV.System.Information;

namespace Com.Quavilor.TV.NotificationServiceApp
{
    class NotificationServiceApp : ServiceApplication
    {
        public static SynchronizationContext currentContext = null;

        private PushManager pushManager = null;

        /// <summary>
        /// Makes HandleNotification's posting step run one call at a time when push callbacks and
        /// app control requests overlap.
        /// </summary>
        private static readonly object lockPostNotification = new object();

        /// <summary>
        /// Marker file: the "firstboot" request creates it and RegisterService deletes it after
        /// registering. Its presence means a registration is still pending.
        /// </summary>
        private readonly string ServiceRegisteredDB = "/tmp/noti_service_registered";
        /// <summary>
        /// OnCreate polls for this file before continuing.
        /// </summary>
        private readonly string SmackEarlyReady = "/tmp/smack_early_ready";

        /// <summary>
        /// Set by the "firstboot" request; while true, notifications that arrive by push are posted
        /// with VisibleState false.
        /// </summary>
        static public bool FirstBoot { get; internal set; } = false;

        /// <summary>
        /// Destroys the exit timer before exiting so no further ticks run. Reached from the timer's
        /// posted callback and directly on a push error.
        /// </summary>
        public static void ExitApp()
        {
            ComUtil.LOGI("exit app");
            ExitManager.DestroyTimer();
            Application.Current.Exit();
        }

        /// <summary>
        /// A message that fails to parse is dropped before the lock is taken. Only MessageType.None
        /// is posted. Action is logged and ignored, and any other type matches no case, so nothing
        /// is posted.
        /// </summary>
        private void HandleNotification(string message, bool isPushMessage = false)
        {
            NotificationInfo notiInfo = NotificationPayloadParser.ParseMessage(message);
            if (notiInfo == null)
            {
                ComUtil.LOGI("notiInfo is null");
                return;
            }

            lock(lockPostNotification)
            {
                if (isPushMessage && FirstBoot)
                {
                    notiInfo.VisibleState = false;
                    ComUtil.LOGE("isPushMessage & FirstBoot");
                }
                ComUtil.LOGE($"notiInfo.VisibleState : {notiInfo.VisibleState}");

                // Removes any pending reminder with the same tag before the new notification is
                // handled.
                if (notiInfo.IsRemindable)
                {
                    NotificationRemindController.CancelRemind(notiInfo.Tag);
                }

                switch (notiInfo.MessageType)
                {
                    case NotificationPayloadData.MessageType.None:
                        NotificationController.PostNotifcation(notiInfo);
                        break;
                    case NotificationPayloadData.MessageType.Action:
                        ComUtil.LOGE("ignore Action Request!");
                        break;
                }
            }

            // Released after the lock; the null-parse path returns before reaching it.
            notiInfo.Dispose();
        }

        /// <summary>
        /// Handler for PushManager.NotiReceivedEvent, subscribed in InitPushManager. The
        /// ExitManager keeps the live count above zero while the message is handled and restarts
        /// the exit timer with a 5-second first delay.
        /// </summary>
        public void OnReceiveNotification(string message)
        {
            ComUtil.LOGE("OnReceiveNotification update timer");
            using (new ExitManager(5))
            {
                HandleNotification(message, true);
            }
        }

        /// <summary>
        /// A push error exits at once instead of waiting for the exit timer.
        /// </summary>
        public void OnReceiveNotificationError(string message)
        {
            ComUtil.LOGE("OnReceiveNotificationError : " + message);
            ExitApp();
        }

        protected override void OnCreate()
        {
            ComUtil.LOGI("OnCreate");
            // Stored so other code can post back to the main thread; MainContextHandler keeps its
            // own copy.
            currentContext = SynchronizationContext.Current;
            base.OnCreate();

            AppDomain.CurrentDomain.UnhandledException += OnCurrentDomainUnhandledException;
            MainContextHandler.Instance.SetMainContext();
            SetLocale();
            InitResourceDir();

            int try_count = 0;
            // Polls once a second, at most 60 times (about one minute), blocking OnCreate. After
            // the last try, startup continues whether or not the file exists.
            while (!File.Exists(SmackEarlyReady) && try_count < 60)
            {
                ComUtil.LOGE($"wait smack ready {try_count}...");
                Thread.Sleep(1000);
                ++try_count;
            }
        }

        protected override void OnAppControlReceived(AppControlReceivedEventArgs args)
        {
            ComUtil.LOGI("OnAppControlReceived");
            base.OnAppControlReceived(args);

            // Held for the whole request, including the early returns, so the timer cannot end the
            // process mid-request.
            using (new ExitManager(5))
            {
                try
                {
                    ReceivedAppControl receivedAppControl = args.ReceivedAppControl;
                    if (receivedAppControl == null)
                    {
                        ComUtil.LOGE("appControl null");
                        return;
                    }

                    // A request with no extra data is ignored.
                    if (receivedAppControl.ExtraData.Count() == 0)
                    {
                        ComUtil.LOGI("ExtraData is null");
                        return;
                    }

                    ComUtil.LOGI("CallerAppId:" + receivedAppControl.CallerApplicationId);
                    AppControlHandler(receivedAppControl);
                }
                catch (NullReferenceException e)
                {
                    ComUtil.LOGE(e.ToString());
                }
            }
        }

        protected override void OnTerminate()
        {
            ComUtil.LOGI("OnTerminate");
            base.OnTerminate();

            // pushManager stays null unless InitPushManager ran, so the unsubscribes are guarded.
            if (pushManager != null)
            {
                pushManager.NotiReceivedEvent -= this.OnReceiveNotification;
                pushManager.NotiReceivedError -= this.OnReceiveNotificationError;
            }

            NotificationController.CheckExpiredResource();
            AppDomain.CurrentDomain.UnhandledException -= OnCurrentDomainUnhandledException;

            ComUtil.LOGI("complete OnTerminate");
        }

        protected override void OnLowMemory(LowMemoryEventArgs e)
        {
            ComUtil.LOGI("OnLowMemory");
            base.OnLowMemory(e);
        }

        protected override void OnLocaleChanged(LocaleChangedEventArgs e)
        {
            ComUtil.LOGI("OnLocaleChanged");
            base.OnLocaleChanged(e);
            // Reapplies the new system culture to the text resources.
            SetLocale();
        }

        void OnCurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (e.ExceptionObject is Exception)
            {
                Exception ex = e.ExceptionObject as Exception;
                ComUtil.LOGE(ex.Message);
                ComUtil.LOGE(ex.StackTrace);
            }
            else
            {

                ComUtil.LOGE("failed to get exception object");
            }
        }

        void RegisterService()
        {
            // Runs only while the marker exists and deletes it afterwards, so a single marker
            // triggers one register-and-verify pass.
            if (File.Exists(ServiceRegisteredDB))
            {
                ServiceController.RegisterServiceByDisclaimerAgree();
                ServiceController.VerifyService();
                ComUtil.LOGE("RegisterService done");
                File.Delete(ServiceRegisteredDB);
            }
            else
            {
                ComUtil.LOGE("RegisterService skip");
            }
        }

        void AppControlHandler(ReceivedAppControl appControl)
        {
            // If GetKeys returns a type other than List<string>, the cast yields null and the
            // whole request is ignored.
            List<string> keyList = appControl.ExtraData.GetKeys() as List<string>;
            if (keyList == null)
            {
                ComUtil.LOGI("keyList is null");
                return;
            }

            foreach (string key in keyList)
            {
                // A value that is not a string becomes null and, like an empty string, the key is
                // skipped.
                string data = appControl.ExtraData.Get(key) as string;
                if (string.IsNullOrEmpty(data))
                {
                    continue;
                }
                ComUtil.LOGI($"key: {key}, data: {data}");

                switch (key)
                {
                    case "firstboot":
                        {
                            ComUtil.LOGI("FirstBoot start");
                            FirstBoot = true;
                            // Creates the marker immediately before RegisterService, so the
                            // first-boot path always registers and then removes the marker.
                            File.Create(ServiceRegisteredDB).Dispose();
                            RegisterService();
                            NotificationRemindController.CancelAllReminds();
                        }
                        break;
                    case "smarthub_reset":
                        {
                            // Repeats the startup reset check; it acts only if the reset flag was
                            // set back to 0.
                            CheckNeedToResetNoti();
                        }
                        break;
                    case "ocf_noti":
                        {
                            HandleNotification(data);
                        }
                        break;
                    case "test":
                        {
                            HandleNotification(MessageTester.GetTestMessage(data));
                        }
                        break;
                    case "NotiEvent":
                        {
                            ComUtil.LOGI("NotiEvent skipped!");
                        }
                        break;
                    case "__OSP_DATACONTROL_DATA__":
                        {
                            // Nested inside the outer ExitManager, so the live count rises to 2.
                            // The timer restarts with a 10-second first delay, giving the provider
                            // setup longer before the next exit check.
                            using (new ExitManager(10))
                            {
                                ServiceIdProvider.Instance.AddServiceInfoProvider(data);
                            }
                        }
                        break;
                    case "__OSP_LAUNCH_TYPE__":
                        {
                            if (data.Equals("datacontrol"))
                            {
                                ServiceIdProvider.Instance.LoadServiceInfoProvider();
                            }
                        }
                        break;
                    case "update_onoff_option":
                        {
                            // The value is a count N, and keys changed_service0 to
                            // changed_service(N-1) are read. For example, "2" reads
                            // changed_service0 and changed_service1, and missing or empty ones are
                            // skipped. A non-numeric value makes Convert.ToInt32 throw, and that
                            // exception is not caught in this method.
                            int updateCnt = Convert.ToInt32(data);
                            for (int i = 0; i < updateCnt; i++)
                            {
                                string serviceId = appControl.ExtraData.Get($"changed_service{i}") as string;
                                if (!string.IsNullOrEmpty(serviceId))
                                {
                                    ComUtil.LOGI("service id:" + serviceId);
                                    ServiceIdProvider.Instance.UpdateServiceInfoProvider(serviceId);
                                }
                            }
                        }
                        break;
                    case "cmd":
                        {
                            if (data.Equals("scan_package_info"))
                            {
                                ServiceController.RegisterServiceByDisclaimerAgree();
                            }
                        }
                        break;
                    case "appid":
                        ServiceController.RegisterServiceByWas(data);
                        break;
                    case "memory":
                        {
                            if (data.Equals("clear"))
                            {
                                // Forces a full garbage collection on request.
                                GC.Collect();
                            }
                        }
                        break;
                    case "KEY_NOTIFICATION_REMIND_REQUESTED":
                        NotificationRemindController.SetRemind(data);
                        break;
                    case "deviceCodeTest":
                        HandleNotification(NotificationServiceApp.GetDeviceCodeTestMessage(data), false);
                        break;
                    default:
                        ComUtil.LOGI("Do nothing");
                        break;
                }
            }
            keyList.Clear();
        }

        private void InitResourceDir()
        {
            // Must be set before CheckNeedToResetNoti, which deletes files under this path.
            Resource.Path.SharedRes = Tizen.System.PlatformConfig.GetEnv("TZ_USER_SHARE");
            ComUtil.LOGI("shared dir:" + Resource.Path.SharedRes);

            // Runs before the directory is created. When the directory does not exist yet, the
            // file deletion inside the check is skipped and the empty directory is created
            // afterwards.
            CheckNeedToResetNoti();
            if (!Directory.Exists(Resource.Path.SharedRes))
            {
                Directory.CreateDirectory(Resource.Path.SharedRes);
                ComUtil.LOGI("create shared resource dir");
            }
        }

        private void InitPushManager()
        {
            if (pushManager == null)
            {
                pushManager = new PushManager();
            }
            pushManager.NotiReceivedEvent += this.OnReceiveNotification;
            pushManager.NotiReceivedError += this.OnReceiveNotificationError;
            pushManager.PushConnect();
        }

        void SetLocale()
        {
            try
            {
                NotificationServiceAppTextResources.Resources.Culture = System.Globalization.CultureInfo.CurrentCulture;
                ComUtil.LOGI("locale changed:" + NotificationServiceAppTextResources.Resources.Culture);
            }
            catch (ArgumentException e)
            {
                ComUtil.LOGE("failed to get current locale:" + e.Message);
                NotificationServiceAppTextResources.Resources.Culture = new CultureInfo("en-US");
            }
        }

        /// <summary>
        /// Acts only when NeedResetLockScreen reads successfully (result 0) and its value is 0. It
        /// then deletes all notifications, sets NotificationStatus to 0, deletes the top-level
        /// files in the shared directory (subdirectories are left), sets the flag to 1 so later
        /// calls do nothing, and disconnects push if a PushManager exists. The listed exceptions
        /// are logged and swallowed. A failure before the flag is written leaves it at 0, so the
        /// next call tries the whole reset again.
        /// </summary>
        private void CheckNeedToResetNoti()
        {
            try
            {
                if (SystemSettings.GetValueInt(SystemSettingsKey.NeedResetLockScreen, out int value) == 0 && value == 0)
                {
                    ComUtil.LOGI("notification delete all");

                    NotificationListenerManager.DeleteAll();
                    SystemSettings.SetValueInt(SystemSettingsKey.NotificationStatus, 0);

                    if (Directory.Exists(Resource.Path.SharedRes))
                    {
                        IEnumerable<string> fileList = Directory.EnumerateFiles(Resource.Path.SharedRes);
                        foreach (string file in fileList)
                        {
                            File.Delete(file);
                            ComUtil.LOGI("delete:" + file);
                        }
                        ComUtil.LOGI("reset resource dir:" + Resource.Path.SharedRes);
                    }

                    SystemSettings.SetValueInt(SystemSettingsKey.NeedResetLockScreen, 1);
                    pushManager?.PushDisconnect();
                }
            }
            catch (IOException e)
            {
                ComUtil.LOGE("failed to get reset value:" + e.Message);
            }
            catch (ArgumentException e)
            {
                ComUtil.LOGE("failed to get reset value:" + e.Message);
            }
            catch (MethodAccessException e)
            {
                ComUtil.LOGE("failed to get reset value:" + e.Message);
            }
            catch (UnauthorizedAccessException e)
            {
                ComUtil.LOGE("failed to get reset value:" + e.Message);
            }
            catch (InvalidOperationException e)
            {
                ComUtil.LOGE("failed to get reset value:" + e.Message);
            }
        }

        /// <summary>
        /// Builds a test payload for the "deviceCodeTest" request. In string.Format, doubled braces
        /// produce literal JSON braces, and {0} and {1} are filled in.
        /// </summary>
        internal static string GetDeviceCodeTestMessage(string code)
        {
            string mesasge =
            @"{{
                ""x.com.quavilor.code"":""{0}"",
                ""x.com.quavilor.data"":{{
                    ""dname"":""[robot vacuum] Quavilor"",
                    ""dt"":""oic.d.refrigerator""
                }},
                ""x.org.iotivity.ns.messageid"":1,
                ""x.org.iotivity.ns.providerid"":""97785cac-854a-4fee-a314-6ce4dda60e55"",
                ""x.org.iotivity.ns.type"":1,
                ""x.org.iotivity.ns.contenttext"":""{1}?? ? ??, ??, ?? ? ?? ??. ???? ?? ?????? ? ? ?? ??? ????? ???? ???.""
            }}";

            // The same code fills both placeholders.
            return string.Format(mesasge, code, code);
        }
    }
}
