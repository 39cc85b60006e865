/*
 * Hosts the channel list app in a transparent window. OnPreCreate starts a background support
 * check and builds the ChannelListApp. OnCreate then initializes components, configures the window
 * and awaits that check. After the check it either exits or creates the view, loads data and hooks
 * the app's exit event before calling base.OnCreate. Focus gains are forwarded to the app, and
 * OnTerminate cleans up components.
 */
using System;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.App.ChannelList.Common;
using System.Threading.Tasks;

namespace Tizen.TV.App.ChannelList.ChannelList
{
    class Program : FluxApplication
    {
        private ChannelListApp channelListApp;
        /// <summary>
        /// Started in OnPreCreate and awaited in OnCreate, so the support check overlaps component
        /// initialization and window setup.
        /// </summary>
        private Task<bool> channelListSupportTask;

        public Program() : base(NUIApplication.WindowMode.Transparent)
        {
        }

        /// <summary>
        /// Runs the device check on a thread-pool thread and returns its result; if the check
        /// throws, the task faults and the await in OnCreate rethrows.
        /// </summary>
        private async Task<bool> IsChannelListSupportedAsync()
        {
            Logger.Debug("");

            bool isSupported = false;
            await Task.Run(() =>
            {
                isSupported = Common.TVSUtil.IsChannelListSupported();
                Logger.Debug("");
            });

            Logger.Fatal("ChannelList is supported on this device");
            Logger.Debug("");
            return isSupported;
        }

        /// <summary>
        /// Being async void, the part after the await can finish after this method has returned to
        /// the framework, and its exceptions cannot be caught by the caller. Both fields used here
        /// are set in OnPreCreate; awaiting an unset task would throw NullReferenceException.
        /// </summary>
        protected override async void OnCreate()
        {
            Logger.Performance("[BEGIN]Program.OnCreate()");

            Logger.Fatal("-------");

            Logger.Performance("[BEGIN] OnCreate::ComponentEntry.Initialize");
            ComponentEntry.Initialize();
            Logger.Performance("[END] OnCreate::ComponentEntry.Initialize");

            CLResourceUtility.RegisterCustomColorChip();
            Logger.Fatal("after CLResourceUtility.RegisterCustomColorChip");

            Window.Instance.Title = "ChannelList";
            Window.Instance.AddAvailableOrientation(Window.WindowOrientation.Landscape);
            Window.Instance.AddAvailableOrientation(Window.WindowOrientation.Portrait);
            Window.Instance.AddAvailableOrientation(Window.WindowOrientation.LandscapeInverse);
            Window.Instance.AddAvailableOrientation(Window.WindowOrientation.PortraitInverse);
            Window.Instance.BackgroundColor = Color.Transparent;
            Window.Instance.SetTransparency(true);
            Window.Instance.FocusChanged += Instance_FocusChanged;

            bool isSupported = await channelListSupportTask;
            // On the unsupported path the view is never created and base.OnCreate is never called
            // before Exit.
            if (!isSupported)
            {
                Logger.Fatal("ChannelList is not supported on this TV");
                Exit();
            }
            else
            {
                Logger.Debug("ChannelList is supported.");

                this.channelListApp.CreateView();
                this.channelListApp.LoadData();
                // ExitApp is reached through the type, so this is a static event whose handler
                // keeps this Program reachable until removed.
                ChannelListApp.ExitApp += ChannelListApp_ExitApp;
                Logger.Debug("");

                Logger.Fatal("before base.OnCreate");

                base.OnCreate();
                Logger.Fatal("after base.OnCreate");

                Logger.Performance("[END]Program.OnCreate()");
            }
        }

        private void Instance_FocusChanged(object sender, Window.FocusChangedEventArgs e)
        {
            Logger.Debug($"Focus changed e={e}");
            // Only a gained focus is forwarded to the app; a lost focus is just logged.
            if (e.FocusGained)
            {
                Logger.Debug("Focus gained");
                Logger.Performance("WindowFocusGained");
                channelListApp.FocusGained();
            }
            else
            {
                Logger.Debug("Focus lost");
            }
        }

        private void ChannelListApp_ExitApp(object sender, EventArgs e)
        {
            Logger.Debug("Exit");
            Exit();
        }

        /// <summary>
        /// Logs the event arguments and the current orientation; it changes no state.
        /// </summary>
        void windowResized(object sender, Window.ResizedEventArgs e)
        {
            Logger.Performance("[BEGIN]Program.windowResized()");

            Logger.Fatal($"e={e}");

            Window.WindowOrientation orientation = Window.Instance.GetCurrentOrientation();
            Logger.Fatal($"Window.WindowOrientation={orientation}");

            Logger.Performance("[END]Program.windowResized()");
        }

        protected override void OnPreCreate()
        {
            Logger.Performance("[BEGIN]OnPreCreate");

            Logger.Fatal("before IsChannelListSupported");
            // Stored rather than awaited so the check keeps running while the framework moves on
            // to OnCreate.
            this.channelListSupportTask = IsChannelListSupportedAsync();
            Logger.Fatal("after IsChannelListSupported");

            this.channelListApp = new ChannelListApp();

            Logger.Performance("[END]OnPreCreate");
        }

        protected override void OnResume()
        {
            Logger.Performance("[BEGIN]OnResume");

            Logger.Fatal("-------");

            Logger.Performance("[END]OnResume");
        }

        protected override void OnServiceCreate()
        {
            Logger.Performance("[BEGIN]OnServiceCreate");

            // Do nothing.

            Logger.Performance("[END]OnServiceCreate");
        }

        protected override void OnServiceTerminate()
        {
            Logger.Performance("[BEGIN]OnServiceCreate");

            Logger.Fatal("-------");

            Logger.Performance("[END]OnServiceCreate");
        }

        protected override void OnTerminate()
        {
            Logger.Performance("[BEGIN]Program.OnTerminate()");

            // Undoes ComponentEntry.Initialize from OnCreate before the base termination runs.
            ComponentEntry.CleanUp();
            base.OnTerminate();

            Logger.Performance("[END]Program.OnTerminate()");
        }

        static void Main(string[] args)
        {
            Logger.Performance("[BEGIN]Main()");

            var app = new Program();
            // Run blocks in the application's main loop, so the END log below is written only
            // after the app stops.
            app.Run(args);

            Logger.Performance("[END]Main()");
        }
    }
}
