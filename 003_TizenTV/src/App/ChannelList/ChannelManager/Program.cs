/*
 * Main runs a transparent-window FLUX application whose OnCreate initializes the component
 * library, registers custom colors, allows all four orientations and builds the ChannelManagerApp.
 * The app's static ExitApp event is wired to Exit, so a successful tune or an exit key ends the
 * application. OnTerminate releases the component library.
 */
using System;
using Tizen.NUI;
using Tizen.TV.App.ChannelList.Common;
using Tizen.TV.FLUX;

namespace Tizen.TV.App.ChannelList.ChannelManager
{
    class Program : FluxApplication
    {
        public Program() : base(NUIApplication.WindowMode.Transparent)
        {

        }

        private ChannelManagerApp channelManagerApp;
        protected override void OnCreate()
        {
            Logger.Performance("[BEGIN]Program.OnCreate()");
            Logger.Fatal("");
            // Components must be initialized before ChannelManagerApp creates any layout.
            Tizen.TV.FLUX.Component.ComponentEntry.Initialize();
            Logger.Fatal("after ComponentEntry.Initialize");

            //Registering colorchips and customcolors.
            CLResourceUtility.RegisterCustomColorChip();

            Window.Instance.Title = "ChannelManager";

            // Allowing both landscape and portrait lets rotation resize the window, which
            // ChannelManagerApp answers by switching layouts.
            Window.Instance.AddAvailableOrientation(Window.WindowOrientation.Landscape);
            Window.Instance.AddAvailableOrientation(Window.WindowOrientation.Portrait);
            Window.Instance.AddAvailableOrientation(Window.WindowOrientation.LandscapeInverse);
            Window.Instance.AddAvailableOrientation(Window.WindowOrientation.PortraitInverse);

            Window.Instance.FocusChanged += Instance_FocusChanged;
            Logger.Debug("");
            channelManagerApp = new ChannelManagerApp();
            // CreateView must come before LoadData, which uses the category view model that
            // CreateView creates.
            channelManagerApp.CreateView();
            channelManagerApp.LoadData();
            // ExitApp is static, so the handler is attached on the class. It is attached only
            // after loading finishes.
            ChannelManagerApp.ExitApp += ChannelManagerApp_ExitApp;

            Logger.Debug("");
            Logger.Fatal("before base.OnCreate");
            base.OnCreate();
            Logger.Fatal("after base.OnCreate");
            Logger.Performance("[END]Program.OnCreate()");
        }

        private void Instance_FocusChanged(object sender, Window.FocusChangedEventArgs e)
        {
            Logger.Debug($"Focus changed e={e}");
            if (e.FocusGained == true)
            {
                Logger.Debug("Focus gained");
                Logger.Performance("WindowFocusGained");
            }
            else
            {
                Logger.Debug("Focus lost");
            }
        }

        private void ChannelManagerApp_ExitApp(object sender, EventArgs e)
        {
            Logger.Debug("Exit");
            Exit();
        }

        /// <summary>
        /// Logs the window's current orientation between performance markers.
        /// </summary>
        private void windowResized(object sender, Window.ResizedEventArgs e)
        {
            Logger.Performance("[BEGIN]Program.windowResized()");
            Logger.Fatal($"e={e}");

            Window.WindowOrientation orientation = Window.Instance.GetCurrentOrientation();
            Logger.Fatal($"Window.WindowOrientation={orientation}");

            Logger.Performance("[END]Program.windowResized()");
        }

        protected override void OnTerminate()
        {
            Logger.Performance("[BEGIN]Program.OnTerminate()");
            // Releases what ComponentEntry.Initialize set up, before the base class finishes
            // termination.
            Tizen.TV.FLUX.Component.ComponentEntry.CleanUp();
            base.OnTerminate();
            Logger.Performance("[END]Program.OnTerminate()");
        }

        static void Main(string[] args)
        {
            Logger.Performance("[BEGIN]Main()");
            var program = new Program();
            program.Run(args);
            Logger.Performance("[END]Main()");
        }
    }
}
