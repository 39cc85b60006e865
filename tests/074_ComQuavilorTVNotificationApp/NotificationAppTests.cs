using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Com.Quavilor.TV.NotificationApp;
using Tizen.Applications;
using Tizen.Applications.NotificationEventListener;
using Tizen.Applications.Notifications;
using Tizen.TV.System;
using Tizen.TV.System.Information;
using Xunit;
using static Tests.TestInput;
using PlatformSettings = Tizen.System.SystemSettings;

namespace Tests.P074
{
    /// <summary>
    /// Runs the notification app's Main on the host stand-in with launch keys and input lines; notifications come
    /// from the notification stand-in (posted by the app's own banner launch or by the test on the main loop).
    /// </summary>
    [Collection("Host")]
    public class NotificationAppTests
    {
        // The voice assistant's side of the libbixby stand-in.
        [DllImport("libbixby.so")]
        private static extern int bixby_standin_request_action(string actionId, out string answer);

        [DllImport("libbixby.so")]
        private static extern int bixby_standin_request_action_with(string actionId, IntPtr parameters, out string answer);

        [DllImport("libbixby.so")]
        private static extern int bixby_standin_request_app_state(out string answer);

        public NotificationAppTests()
        {
            // The TV shows notifications (visualize on); nothing is posted yet.
            Vconf.SetInt("memory/global-notification/visualize", 1);
            NotificationListenerManager.DeleteAll();
            NotificationListenerManager.SentEvents.Clear();
            // A new process's state: the app drops its rotation manager when it terminates, and a reset may have
            // deleted the service DB under the open connection.
            RotateManager.Current = new RotateManager();
            typeof(ServiceDB).GetField("dataManager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>
        /// Main with these launch arguments; each input line 1 s after the app's loop came to the one before (the app's
        /// timers run between), beforeInput on the main loop first. Returns what it printed and logged.
        /// </summary>
        private static string Run(string[] args, Action beforeInput, params string[] lines)
        {
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out, oldError = Console.Error;
            var output = new StringWriter();
            try
            {
                Console.SetIn(new SlowInput(lines));
                Console.SetOut(TextWriter.Synchronized(output));
                Console.SetError(Console.Out);
                if (beforeInput != null)
                {
                    new TizenSynchronizationContext().Post(_ => beforeInput(), null);
                }
                typeof(AppMain).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
                Console.SetError(oldError);
                // The app's window and listener handlers stay with this process's one window and listener:
                // drop them, as the end of its process would.
                TestInput.Ended(typeof(AppMain).Assembly);
                TestInput.DropHandlers(typeof(NotificationListenerManager), null, typeof(AppMain).Assembly, "Added", "Updated", "Deleted");
                Type provider = typeof(AppMain).Assembly.GetType("Com.Quavilor.TV.NotificationApp.NotificationDataProvider");
                provider.GetProperty("IsInitialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
                // The next run loads the stored notifications again, as a new process does.
                PropertyInfo listState = provider.GetProperty("ListState", BindingFlags.NonPublic | BindingFlags.Static);
                listState.SetValue(null, Enum.ToObject(listState.PropertyType, 0));
                typeof(AppMain).Assembly.GetType("Com.Quavilor.TV.NotificationApp.ViewManager")
                    .GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
            return output.ToString();
        }

        private class SlowInput : TextReader
        {
            private readonly string[] lines;
            private int next;

            public SlowInput(string[] lines)
            {
                this.lines = lines;
            }

            public override string ReadLine()
            {
                LoopReached();
                Thread.Sleep(1000);
                LoopReached();
                return next < lines.Length ? lines[next++] : null;
            }
        }

        // The window trees printed by "screen", in order.
        private static string[] Screens(string output) => output.Split("Window title=")[1..];

        // A notification with one button whose action launches a registered app.
        private static Notification WithOpenButton(string title)
        {
            var notification = new Notification { Title = title, Content = "Body", IsVisible = true };
            var style = new Notification.ActiveStyle();
            style.AddButtonAction(new Notification.ButtonAction { Text = "Open", Action = new AppControl { ApplicationId = "com.quavilor.tv.appinfoviewer" }, Index = ButtonIndex.First });
            notification.AddStyle(style);
            return notification;
        }

        [Fact]
        public void CenterListsTheStoredNotificationsDownAndReturnOpenTheNextRowTheFocusMovesOnAndBackClosesIt()
        {
            NotificationManager.Post(WithOpenButton("First"));
            NotificationManager.Post(WithOpenButton("Second"));
            NotificationManager.Post(WithOpenButton("Third"));

            string output = Run(new[] { "view=center" }, null, "screen", "Down", "Return", "screen", "Return", "screen", "XF86Back", "screen");

            string[] screens = Screens(output);
            Assert.Contains("text=\"First\"", screens[0]);
            Assert.Contains("text=\"Second\"", screens[0]);
            // The top row has the focus; Down moves to the next row and Return opens it (its app is
            // launched and the notification deleted); the focus moves on to the row before it, which
            // the next Return opens too.
            Assert.Contains("launch request to com.quavilor.tv.appinfoviewer", output);
            Assert.Equal("Third", Assert.Single(NotificationListenerManager.GetList()).Title);
            Assert.DoesNotContain("text=\"Second\"", screens[1]);
            Assert.DoesNotContain("text=\"First\"", screens[2]);
            Assert.DoesNotContain("NotificationCenterView", screens[3]);
        }

        [Fact]
        public void AnExpiredNotificationIsDeletedAndDeleteAllGoesThroughItsConfirmPopup()
        {
            NotificationManager.Post(WithOpenButton("Expired"));
            NotificationManager.Post(WithOpenButton("First"));
            NotificationManager.Post(WithOpenButton("Second"));
            NotificationEventArgs expired = NotificationListenerManager.GetList()[0];

            // Right from the list reaches the delete-all icon; its popup asks first, Delete focused.
            string output = Run(new string[0], null, $"launch expired_notification={expired.UniqueNumber},{expired.AppID}",
                "launch view=center", "", "Right", "Return", "screen", "Return", "screen");

            string[] screens = Screens(output);
            Assert.DoesNotContain("text=\"Expired\"", screens[0]);
            Assert.Contains("text=\"First\"", screens[0]);
            Assert.Contains("text=\"TV_SID_NOTIFI_DO_U_WANT_DEL_ALL_NOTI\"", screens[0]);
            Assert.Empty(NotificationListenerManager.GetList());
            Assert.Contains("text=\"TV_SID_THERE_NO_NOTIFICATIONS\"", screens[1]);
            Assert.Contains(NotificationListenerManager.SentEvents, sent => sent.Type == UserEventType.Deleted);
        }

        [Fact]
        public void SettingListsARegisteredServiceStoresTheSoundSwitchAndFocusesTheService()
        {
            Vconf.GetBool("db/notification_service/allow_sound", out bool soundBefore);
            // The sound switch has the focus first: one Return flips it once and stores it.
            string output = Run(new[] { "service_register={\"service_id\":\"org.example.svc\",\"service_name\":\"Example service\",\"service_icon\":\"/tmp/svc.png\"}" }, null,
                "launch view=setting", "screen", "Return", "launch view=setting focus_to=org.example.svc", "Return");

            Assert.Contains("SettingPopup", Screens(output)[0]);
            Assert.Contains("text=\"Example service\"", Screens(output)[0]);
            Vconf.GetBool("db/notification_service/allow_sound", out bool soundAfter);
            Assert.Equal(!soundBefore, soundAfter);
            Assert.Contains("serviceid : org.example.svc", output);
        }

        [Fact]
        public void SettingOpenedByTheLaunchThatStartsTheAppFocusesTheNamedService()
        {
            // Return flips the focused tile: the service, not the sound switch.
            string output = Run(new[] { "service_register={\"service_id\":\"org.example.first\",\"service_name\":\"First service\",\"service_icon\":\"/tmp/first.png\"}",
                "view=setting", "focus_to=org.example.first" }, null, "Return");

            Assert.Contains("serviceid : org.example.first", output);
        }

        [Fact]
        public void ABannerShowsAPostedNotificationAndItsButtonSendsTheEventAndLaunches()
        {
            var notification = new Notification { Title = "Meeting", Content = "At ten", IsVisible = true };
            var style = new Notification.ActiveStyle();
            var open = new AppControl { ApplicationId = "com.quavilor.tv.appinfoviewer" };
            style.AddButtonAction(new Notification.ButtonAction { Text = "Open", Action = open, Index = ButtonIndex.First });
            notification.AddStyle(style);

            string output = Run(new string[0], () => NotificationManager.Post(notification), "screen", "Return");

            Assert.Contains("TextBox name=\"Title\" text=\"Meeting\"", Screens(output)[0]);
            Assert.Contains("text=\"Open\"", Screens(output)[0]);
            Assert.Contains(NotificationListenerManager.SentEvents, sent => sent.Type == UserEventType.ButtonClicked01);
            Assert.Contains("launch request to com.quavilor.tv.appinfoviewer", output);
        }

        [Fact]
        public void ServiceRegisterAndUnregisterUpdateTheServiceDb()
        {
            Run(new[] { "service_register={\"service_id\":\"org.example.reg\",\"service_name\":\"Reg\",\"service_icon\":\"/tmp/reg.png\"}" }, null);
            bool registered = ServiceManager.IsExistService("org.example.reg");
            Run(new[] { "service_unregister=org.example.reg" }, null);

            Assert.True(registered);
            Assert.False(ServiceManager.IsExistService("org.example.reg"));
        }
    
        [Fact]
        public void SmarthubResetDeletesTheNotificationsAndPreloadExitsAfterTheClampedWait()
        {
            var clock = Stopwatch.StartNew();
            // A user data reset while the app runs (the platform marks it with 0).
            string output = Run(new[] { "view=banner", "titleText=Old" }, () => SystemSettings.SetValueInt(SystemSettingsKey.ResetNotiAnyUserDataReset, 0),
                "launch smarthub_reset=1", "launch preload=1", "screen", "screen", "screen", "screen", "screen", "screen", "screen", "screen");

            Assert.Empty(NotificationListenerManager.GetList());
            Assert.Contains("DeleteNotification", output);
            SystemSettings.GetValueInt(SystemSettingsKey.ResetNotiAnyUserDataReset, out int reset);
            Assert.Equal(1, reset);
            // preload=1 waits 3 s at least, so the app exits long before its 10 s of input end.
            Assert.Contains("time's up", output);
            Assert.True(clock.ElapsedMilliseconds < 8000);
        }
    
        [Fact]
        public void ListenerUpdatesAndDeletesRedrawAndCloseTheBanner()
        {
            var notification = new Notification { Title = "Meeting", Content = "At ten", Tag = "meeting", IsVisible = true };
            string output = Run(new string[0], () =>
            {
                NotificationManager.Post(notification);
                // 1.5 s and more between a change and the screens before and after it (a busy machine's loop comes late).
                MainLoop.AddTimer(2500, () => { notification.Content = "At eleven"; NotificationManager.Update(notification); return false; });
                MainLoop.AddTimer(6500, () => { NotificationManager.Delete(notification); return false; });
            }, "screen", "", "", "screen", "", "", "", "screen");

            string[] screens = Screens(output);
            Assert.Contains("text=\"At ten\"", screens[0]);
            Assert.Contains("text=\"At eleven\"", screens[1]);
            Assert.DoesNotContain("NotificationBannerView", screens[2]);
        }

        [Fact]
        public void AProgressUpdateWithANewButtonLabelRelabelsTheShownBanner()
        {
            var notification = new Notification { Title = "Copying", Content = "Files", Tag = "copy", IsVisible = true, Progress = new Notification.ProgressType(ProgressCategory.Percent, 30, 100) };
            var style = new Notification.ActiveStyle();
            style.AddButtonAction(new Notification.ButtonAction { Text = "Pause", Action = new AppControl(), Index = ButtonIndex.First });
            notification.AddStyle(style);
            string output = Run(new string[0], () =>
            {
                NotificationManager.Post(notification);
                // The same one button, relabelled: the banner is updated in place, not redrawn.
                MainLoop.AddTimer(2500, () =>
                {
                    style.AddButtonAction(new Notification.ButtonAction { Text = "Resume", Action = new AppControl(), Index = ButtonIndex.First });
                    notification.Progress = new Notification.ProgressType(ProgressCategory.Percent, 40, 100);
                    NotificationManager.Update(notification);
                    return false;
                });
            }, "screen", "", "", "screen");

            string[] screens = Screens(output);
            Assert.Contains("text=\"Pause\"", screens[0]);
            Assert.Contains("updateInfo", output);
            Assert.Contains("text=\"Resume\"", screens[1]);
            Assert.DoesNotContain("text=\"Pause\"", screens[1]);
        }
    
        [Fact]
        public void VoiceOpenShowsTheCenterCloseRemovesItAndALocaleChangeSetsTheTextCulture()
        {
            string language = PlatformSettings.LocaleLanguage;
            string opened = null, state = null, closed = null;
            var parameters = new Bundle();
            parameters.AddItem("item", "noticenter");
            try
            {
                string output = Run(new string[0], () =>
                {
                    MainLoop.AddTimer(500, () =>
                    {
                        bixby_standin_request_action_with("tvLauncher.Open", parameters.SafeBundleHandle.DangerousGetHandle(), out opened);
                        PlatformSettings.LocaleLanguage = "ko_KR";
                        return false;
                    });
                    MainLoop.AddTimer(1800, () =>
                    {
                        bixby_standin_request_app_state(out state);
                        bixby_standin_request_action("tvLauncher.Close", out closed);
                        return false;
                    });
                }, "screen", "", "screen");

                string[] screens = Screens(output);
                Assert.Contains("SUCCESS", opened);
                Assert.Contains("NotificationCenterView", screens[0]);
                Assert.Equal("noticenter", state);
                Assert.Contains("SUCCESS", closed);
                Assert.DoesNotContain("NotificationCenterView", screens[1]);
                Assert.Equal("ko-KR", NotificationAppTextResources.Resources.Culture.Name);
            }
            finally
            {
                PlatformSettings.LocaleLanguage = language;
            }
        }
    }
}
