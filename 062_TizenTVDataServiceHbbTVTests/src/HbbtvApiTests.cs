using NUnit.Framework;
using System;
using System.Threading;
using Tizen.TV.System;
using static Tizen.TV.DataService.HbbTV.HbbtvApi;

namespace Tizen.TV.DataService.HbbTV.Tests
{
    [TestFixture, Description("Tizen.TV.DataService.HbbTV.HbbtvApi Class Tests")]
    public class HbbtvApiTests
    {
        private const string Tag = "DOTNET_HBBTV_UT";
        private const string Key = "memory/hbbtv/is_noti_allowed";

        /// <summary>
        /// This is set by the change callback and never reset, so one change to the key during the
        /// fixture affects every later check.
        /// </summary>
        public static bool callback_called = false;
        public static int callback_wait_time_ms = 500;

        public static void VconfCallback(IntPtr nodePtr, IntPtr userData)
        {
            Tizen.Log.Info(Tag, "Vconf key changed callback called...");
            callback_called = true;
        }

        /// <summary>
        /// Registering the change callback must succeed, otherwise the fixture cannot tell whether
        /// the key changed during a test.
        /// </summary>
        [OneTimeSetUp]
        public static void Init()
        {
            // This callback is mainly just for verifying if the test results are valid
            // , hence XML test case, leaving it to NUnit to fail would make the test fail as well 
            Assert.AreEqual(Vconf.NotifyKeyChanged(Key, new Vconf.VconfCallBack(VconfCallback), IntPtr.Zero), 0);
            Tizen.Log.Info(Tag, "Callback registered for " + Key);
        }

        [OneTimeTearDown]
        public static void Destroy()
        {
            // Unregisters with a new delegate for the same static method as the one that was
            // registered.
            Assert.AreEqual(Vconf.IgnoreKeyChanged(Key, new Vconf.VconfCallBack(VconfCallback)), 0);
            Tizen.Log.Info(Tag, "Callback unregistered for " + Key);
        }

        [Test, Description("Test HbbtvApi Ctor")]
        [Property("SPEC", "Tizen.TV.DataService.HbbTV.HbbtvApi.HbbtvApi C")]
        public static void HbbtvApi_ReturnPositive()
        {
            var inst_null = new HbbtvApi();
            Assert.NotNull(inst_null, "new HbbtvApi() returned null");
        }

        [Test, Category("P1"), Description("HbbtvApi.IsNotiAllowed Test")]
        [Property("SPEC", "Tizen.TV.DataService.HbbTV.HbbtvApi.IsNotiAllowed M")]
        public static void IsNotiAllowed_ReturnPositive()
        {
            bool originValue = true;
            // The stored value is read before and after the API call to detect a change that
            // happens while the API is running.
            Assert.AreEqual(Vconf.GetBool(Key, out originValue), 0, "Vconf.GetBool failed");
            
            var expectedValue = HbbtvApi.IsNotiAllowed();

            bool checkerValue = true;
            Assert.AreEqual(Vconf.GetBool(Key, out checkerValue), 0, "Vconf.GetBool failed");

            // HBBTV Api calls Vconf.Get internally,
            // the test might not be valid if vconf key changes during the API call. (extremely rare race condition) 
            if (originValue != checkerValue)
            {
                Tizen.Log.Info(Tag, "Vconf value changed, test not valid - return");
                return;
            }

            // Waits 500 ms so that a change notification arriving late can still set the flag
            // before it is checked.
            Thread.Sleep(callback_wait_time_ms);
            // callback might not always be called, because it can be very slow to set / not call even for vconf_set_bool
            // one more valid scenario - visible by custom tv app, and not HBBTV capable
            // hence Assert would be used only when callback was called
            if (!callback_called)
            {
                // The API result is compared with the stored value only when no change to the key
                // was seen.
                Assert.AreEqual(originValue, expectedValue);
            }
            else
            {
                Tizen.Log.Info(Tag, "Vconf value changed (callback), test not valid - return");
            }
        }

    }
}
