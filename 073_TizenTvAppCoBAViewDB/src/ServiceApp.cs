/*
 * Forwards each platform life-cycle callback of this service application to every BPIMain added
 * through RegisterApp, in registration order. A received app control is first turned into one
 * AppControlEventArgs carrying its caller id and a string copy of its extra data, and every
 * registered app receives that same object. An app registered after a callback has already fired
 * never receives that earlier call.
 */
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.ViewDB
{
    /// <summary>
    /// The headless application the presentation runs: each life-cycle call of the platform reaches every
    /// registered BPIMain, the launch request with its extra data as a string dictionary.
    /// </summary>
    internal class ServiceApp : ServiceApplication
    {
        private ServiceApp serviceApp = null;
        /// <summary>
        /// Registration order is call order; nothing removes entries, and an app added twice
        /// receives every call twice.
        /// </summary>
        private readonly List<BPIMain> apps = new List<BPIMain>();

        internal void SetServiceAppHander(ref ServiceApp app)
        {
            serviceApp = app;
        }

        internal void RegisterApp(BPIMain app)
        {
            apps.Add(app);
        }

        protected override void OnCreate()
        {
            FSLogger.DebugC("[PERFORMANCE_TEST] OnCreate");
            base.OnCreate();
            // The base class handles OnCreate before any registered app sees it, while OnTerminate
            // runs the apps first and the base last.
            apps.ForEach(s => s.OnCreate());
        }

        protected override void OnAppControlReceived(AppControlReceivedEventArgs e)
        {
            base.OnAppControlReceived(e);

            var appControl = e.ReceivedAppControl;
            // The control dictionary is always created, so apps get an empty dictionary rather
            // than null when there is no extra data; CallerAppId is null when no app control
            // arrived.
            var arg = new AppControlEventArgs
            {
                receivedApp = appControl,
                CallerAppId = appControl?.CallerApplicationId,
                control = new Dictionary<string, string>()
            };
            var extraData = appControl?.ExtraData;
            if (extraData != null)
            {
                foreach (var key in extraData.GetKeys())
                {
                    string value = null;
                    // The result of TryGet is not checked, so every key GetKeys lists is added
                    // with whatever value TryGet leaves in value.
                    extraData.TryGet(key, out value);
                    arg.control.Add(key, value);
                }
            }

            apps.ForEach(s => s.OnAppControlReceived(arg));
        }

        protected override void HostResume()
        {
            apps.ForEach(s => s.OnResume());
        }

        protected override void HostPause()
        {
            apps.ForEach(s => s.OnPause());
        }

        protected override void OnLowMemory(LowMemoryEventArgs e)
        {
            base.OnLowMemory(e);
            apps.ForEach(s => s.OnLowMemory());
        }

        protected override void OnLocaleChanged(LocaleChangedEventArgs e)
        {
            base.OnLocaleChanged(e);
            // A null Locale reaches the apps as a null string.
            apps.ForEach(s => s.OnLocaleChanged(e.Locale?.ToString()));
        }

        protected override void OnTerminate()
        {
            apps.ForEach(s => s.OnTerminate());
            base.OnTerminate();
        }
    }
}
