/*
 * Drives the notification service through a host that launches it with app-control keys and feeds
 * it later requests. The tests then check the effects in the notification store, the service
 * database, alarms, the resource database and files. Each instance writes a private application
 * registry that appends a sender app to the build's registry, puts the sender's service
 * description under its shared resources, and publishes the path to both the managed and the
 * native environment. Dispose stops the exit timer, cancels reminds and restores the registry, so
 * no test leaves scheduled work for the next.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Com.Quavilor.TV.NotificationServiceApp;
using Tizen.Applications;
using Tizen.Applications.DataControl;
using Tizen.Applications.NotificationEventListener;
using Tizen.Applications.Notifications;
using Tizen.TV.System.Information;
using Xunit;

namespace Tests.P075
{
    /// <summary>
    /// The notification service's jobs, each from its app-control key (or its provider request),
    /// over the service database under the stand-in's user share folder.
    /// </summary>
    [Collection("Host")]
    public class NotificationServiceTests : IDisposable
    {
        /// <summary>
        /// This prefix is used both as the start of IoT notification tags and as the service id
        /// they are filed under, as the whitelisted case asserts.
        /// </summary>
        private const string IotTagPrefix = "com.quavilor.notification.iot";
        // An app that registers its notification service (under its own id) through its metadata.
        private readonly string senderAppId = "tests.p075.sender-" + Guid.NewGuid();
        /// <summary>
        /// A unique registry file per test instance keeps one test from reading another test's
        /// apps.
        /// </summary>
        private readonly string registry = Path.Combine(Path.GetTempPath(), "p075-applications-" + Guid.NewGuid() + ".json");

        public NotificationServiceTests()
        {
            // The build's registry plus the sender, whose service file lies under its shared resources.
            string apps = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "applications.json")).TrimEnd().TrimEnd(']');
            // The trailing ']' was stripped so one more object can be appended before the array is
            // closed again. This relies on the build's file ending in a bare array close.
            File.WriteAllText(registry, apps + @",
  { ""id"": """ + senderAppId + @""", ""metadata"": { ""http://quavilor.com/tv/metadata/register_noti_service"": ""noti_service.json"" } }
]");
            string sharedRes = ApplicationRegistry.AppRoot(senderAppId) + "shared/res/";
            Directory.CreateDirectory(sharedRes);
            // service_default_option is the string "true". The name "Sender" is what the appid
            // test reads back.
            File.WriteAllText(sharedRes + "noti_service.json", @"{ ""service_id"": """ + senderAppId + @""", ""service_name"": ""Sender"", ""service_default_option"": ""true"" }");
            SetRegistry(registry);
            // Any exit timer left by an earlier launch is destroyed so it cannot end this test's
            // service early.
            ExitManager.DestroyTimer();
        }

        public void Dispose()
        {
            ExitManager.DestroyTimer();
            NotificationRemindController.CancelAllReminds();
            // null points back at the build's registry before the file is deleted, so no reader is
            // left on a removed path.
            SetRegistry(null);
            File.Delete(registry);
        }

        [DllImport("libc", EntryPoint = "setenv")]
        private static extern int NativeSetEnv(string name, string value, int overwrite);

        [DllImport("libc", EntryPoint = "unsetenv")]
        private static extern int NativeUnsetEnv(string name);

        /// <summary>
        /// Points the registry at this file (null: the build's), for the managed registry and the
        /// native stand-ins alike.
        /// </summary>
        private static void SetRegistry(string path)
        {
            // Native code does not see the managed variable, so both are updated; on null the
            // native copy is unset rather than left pointing at a deleted file.
            Environment.SetEnvironmentVariable("TV_APPLICATIONS", path);
            if (path == null)
            {
                NativeUnsetEnv("TV_APPLICATIONS");
            }
            else
            {
                NativeSetEnv("TV_APPLICATIONS", path, 1);
            }
        }

        /// <summary>
        /// The code and the device name are inserted without escaping, so they must not contain
        /// quotes.
        /// </summary>
        private static string IotMessage(string code, string device) =>
            @"{""x.com.quavilor.code"":""" + code + @""",""x.com.quavilor.data"":{""dname"":""" + device + @""",""dt"":""oic.d.washer""},""x.org.iotivity.ns.contenttext"":""Washing is done""}";

        [Fact]
        public void OcfNotiPostsAWhitelistedIoTMessageAndDropsOthers()
        {
            string device = "Washer " + Guid.NewGuid();
            // The first message comes as a launch key and the second as a later request, which
            // covers both entry points.
            ServiceHost app = ServiceHost.Launch("ocf_noti=" + IotMessage("DA_WM_T_0001", device));
            app.Receive("ocf_noti", IotMessage("TESTS_P075_NOT_LISTED", device));

            // The tag is the prefix followed directly by the code, with no separator.
            Notification posted = NotificationManager.Load(IotTagPrefix + "DA_WM_T_0001");
            Assert.Equal(device, posted.Title);
            Assert.Equal("Washing is done", posted.Content);
            Assert.Equal(IotTagPrefix, posted.GetExtraData("vd_details").GetItem("service_id"));
            // A code outside the whitelist is dropped, so loading its tag throws.
            Assert.Throws<ArgumentException>(() => NotificationManager.Load(IotTagPrefix + "TESTS_P075_NOT_LISTED"));
        }

        [Fact]
        public void FirstBootDropsServicesOfUninstalledAppsAndCancelsReminds()
        {
            string gone = "tests.p075.gone-" + Guid.NewGuid();
            ServiceHost app = ServiceHost.Launch();
            // A service that matches no app in the registry, plus one pending alarm; first boot
            // must remove both while keeping the sender's service.
            ServiceManager.AddService(new ServiceInfo { service_id = gone });
            AlarmManager.CreateAlarm(1800, new Notification { Tag = "tests.p075.alarm" });

            app.Receive("firstboot", "1");

            Assert.True(NotificationServiceApp.FirstBoot);
            Assert.False(ServiceManager.IsExistService(gone));
            Assert.True(ServiceManager.IsExistService(senderAppId));
            Assert.Empty(AlarmManager.GetAllScheduledAlarms());
            // The marker file under /tmp must not be left behind after first boot.
            Assert.False(File.Exists("/tmp/noti_service_registered"));
        }

        [Fact]
        public void SmarthubResetDeletesNotificationsAndImagesOnce()
        {
            ServiceHost app = ServiceHost.Launch();
            // A share folder of its own: the reset empties it, the service database included.
            Resource.Path.SharedRes = Path.Combine(Path.GetTempPath(), "p075-share-" + Guid.NewGuid());
            // The folder is replaced after launch and given a unique path, so only this test's
            // files fall under the reset.
            Directory.CreateDirectory(Resource.Path.SharedRes);
            string tag = "tests.p075.reset-" + Guid.NewGuid();
            NotificationManager.Post(new Notification { Tag = tag, Title = "reset" });
            string image = Path.Combine(Resource.Path.SharedRes, "tests-p075-image.png");
            File.WriteAllText(image, "");
            // Starting from 0 shows that the reset itself sets the lock-screen reset flag to 1.
            SystemSettings.SetValueInt(SystemSettingsKey.NeedResetLockScreen, 0);

            app.Receive("smarthub_reset", "1");

            Assert.Throws<ArgumentException>(() => NotificationManager.Load(tag));
            Assert.False(File.Exists(image));
            SystemSettings.GetValueInt(SystemSettingsKey.NeedResetLockScreen, out int reset);
            Assert.Equal(1, reset);
        }

        [Fact]
        public void AppIdRegistersTheServiceItsMetadataNames()
        {
            ServiceHost app = ServiceHost.Launch();

            app.Receive("appid", senderAppId);

            // ?. turns a missing service into null, so the assert reports a value mismatch instead
            // of throwing a null reference.
            Assert.Equal("Sender", ServiceManager.GetService(senderAppId)?.service_name);
        }

        [Fact]
        public void ScanPackageInfoRegistersTheServicesOfInstalledApps()
        {
            // A launch with only the scan command registers services named by the registry's
            // metadata.
            ServiceHost.Launch("cmd=scan_package_info");

            Assert.True(ServiceManager.IsExistService(senderAppId));
        }

        [Fact]
        public void ScanPackageInfoGoesOnPastAnAppWhoseServiceFileIsNoJson()
        {
            // An app listed before the sender, whose service file is cut short.
            string broken = "tests.p075.broken-" + Guid.NewGuid();
            string sender = @"{ ""id"": """ + senderAppId + @"""";
            // The broken app's object is spliced in just before the sender's, so the scan reaches
            // the bad file first and must still go on to the sender.
            File.WriteAllText(registry, File.ReadAllText(registry).Replace(sender,
                @"{ ""id"": """ + broken + @""", ""metadata"": { ""http://quavilor.com/tv/metadata/register_noti_service"": ""noti_service.json"" } },
  " + sender));
            Directory.CreateDirectory(ApplicationRegistry.AppRoot(broken) + "shared/res/");
            // The JSON is cut off after the key with no value, so it cannot be parsed.
            File.WriteAllText(ApplicationRegistry.AppRoot(broken) + "shared/res/noti_service.json", @"{ ""service_id"": ");

            ServiceHost.Launch("cmd=scan_package_info");

            Assert.True(ServiceManager.IsExistService(senderAppId));
        }

        [Fact]
        public void UpdateOnOffOptionTellsTheServiceProvidersConsumers()
        {
            ServiceHost app = ServiceHost.Launch();
            string id = "tests.p075.onoff-" + Guid.NewGuid();
            // The service is stored with its option false. The update must report that value to
            // data-control listeners.
            ServiceManager.AddService(new ServiceInfo { service_id = id, service_default_option = false });
            var changes = new List<(ChangeType, object)>();
            // Filters on this service's id so changes for other data ids are ignored.
            Action<string, ChangeType, Bundle> listener = (dataId, type, data) =>
            {
                if (dataId == id)
                {
                    changes.Add((type, data.GetItem(ServiceManager.SERVICE_ONOFF_OPTION)));
                }
            };
            ProviderHost.DataChanged += listener;
            try
            {
                app.Receive("update_onoff_option", "1", "changed_service0", id);
            }
            finally
            {
                // The static event is unsubscribed in finally so it neither keeps this list alive
                // nor feeds later tests.
                ProviderHost.DataChanged -= listener;
            }

            // Exactly one change is expected: a map removal carrying "false" under the on/off key.
            Assert.Equal(new[] { (ChangeType.MapRemove, (object)"false") }, changes);
        }

        [Fact]
        public void DataControlProvidersAnswerFromTheDatabase()
        {
            // Launches as a data-control provider so the map calls below are answered by the
            // service's providers.
            ServiceHost.Launch("__OSP_LAUNCH_TYPE__=datacontrol");
            string id = "tests.p075.dc-" + Guid.NewGuid();

            // Adding an id to the _SERVICE_ID_ map creates that service.
            Assert.True(ProviderHost.MapAdd("_SERVICE_ID_", ServiceManager.SERVICE_ID, id).Result);
            var bulk = new BulkData();
            var item = new Bundle();
            item.AddItem(ServiceManager.SERVICE_ID, id);
            item.AddItem(ServiceManager.SERVICE_NAME, "Provided");
            bulk.Add(item);
            Assert.True(ProviderHost.MapBulkAdd(id, bulk).Result);
            // MapSet replaces the old value "true" with "false". The service database then returns
            // "false", which shows the write reached it.
            Assert.True(ProviderHost.MapSet(id, ServiceManager.SERVICE_ONOFF_OPTION, "true", "false").Result);

            Assert.Equal(new[] { ServiceManager.SERVICE_NAME, "Provided" }, ProviderHost.MapGet(id, ServiceManager.SERVICE_NAME).ValueList);
            Assert.Equal("false", ServiceManager.GetItem(id, ServiceManager.SERVICE_ONOFF_OPTION));
            Assert.Contains(id, ProviderHost.MapGet("_SERVICE_ID_", ServiceManager.SERVICE_ID).ValueList);
            // That map answers only for the id key, so asking it for a name fails.
            Assert.False(ProviderHost.MapGet("_SERVICE_ID_", ServiceManager.SERVICE_NAME).Result);

            // Removing the id both drops the running data id and deletes the service.
            Assert.True(ProviderHost.MapRemove("_SERVICE_ID_", ServiceManager.SERVICE_ID, id).Result);
            Assert.DoesNotContain(id, ProviderHost.RunningDataIds);
            Assert.False(ServiceManager.IsExistService(id));
        }

        [Fact]
        public void RemindRequestSnoozesTheNotificationForThirtyMinutes()
        {
            const string tag = IotTagPrefix + "DA_WM_T_0001";
            // A post and a remind request arrive in one launch. The notification must be withdrawn
            // and an alarm set about thirty minutes later.
            ServiceHost.Launch("ocf_noti=" + IotMessage("DA_WM_T_0001", "Washer"), "KEY_NOTIFICATION_REMIND_REQUESTED=" + tag);

            Assert.Throws<ArgumentException>(() => NotificationManager.Load(tag));
            // A 60 s tolerance absorbs the time between scheduling and this check.
            Assert.Contains(AlarmManager.GetAllScheduledAlarms(), a => Math.Abs((a.ScheduledDate - DateTime.Now.AddMinutes(30)).TotalSeconds) < 60);
            // The alarm's info file is named after the notification tag.
            Assert.True(File.Exists("/tmp/notiservice_scheduled_alarmInfo@" + tag));
        }

        [Fact]
        public void TerminateDeletesTheImagesOfExpiredNotificationsOnly()
        {
            ServiceHost.Launch();
            string expired = "tests.p075.expired-" + Guid.NewGuid();
            string kept = "tests.p075.kept-" + Guid.NewGuid();
            string expiredIcon = Path.Combine(Resource.Path.SharedRes, expired + ".png");
            string keptIcon = Path.Combine(Resource.Path.SharedRes, kept + ".png");
            File.WriteAllText(expiredIcon, "");
            File.WriteAllText(keptIcon, "");
            // Both icons are recorded in the resource database, but only the kept one gets a live
            // notification, which leaves the other expired.
            ResourceDB.Instance.InsertResource(expired, expiredIcon, null);
            ResourceDB.Instance.InsertResource(kept, keptIcon, null);
            NotificationManager.Post(new Notification { Tag = kept, Title = "kept" });

            // This launch must remove the icon and the record of the resource that has no
            // notification, and keep the other.
            ServiceHost.Launch();

            Assert.False(File.Exists(expiredIcon));
            Assert.False(ResourceDB.Instance.IsExistResource(expired));
            Assert.True(File.Exists(keptIcon));
            Assert.True(ResourceDB.Instance.IsExistResource(kept));
        }

        [Fact]
        public void ServiceExitsByItselfOnceItsWorkIsDone()
        {
            // Held input keeps the host's input open, so the service can stop only through its own
            // exit timer.
            var input = new ServiceHost.HeldInput();
            var clock = Stopwatch.StartNew();
            Task run = Task.Run(() => ServiceHost.Launch(input));
            bool exited = run.Wait(TimeSpan.FromSeconds(20));
            // Released after the wait so the host thread is freed even if the service did not exit
            // in time.
            input.Release();

            Assert.True(exited);
            // At least 4 s shows that the exit waits on a timer rather than happening at once. 20
            // s is the wait limit.
            Assert.InRange(clock.Elapsed.TotalSeconds, 4, 20);
        }
    }
}
