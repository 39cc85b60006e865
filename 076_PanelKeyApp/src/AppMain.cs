using System;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using tvWindow = Tizen.TV.FLUX.TVWindow;

namespace PanelKeyApp
{
    /// <summary>
    /// @brief Defines a new class for views.
    /// </summary>
    internal class AppMain : FluxApplication
    {
        /// <summary>
        /// @brief Constructor.
        /// </summary>
        public AppMain() : base(NUIApplication.WindowMode.Transparent)
        {
        }

        /// <summary>
        /// @brief Called when the View is requested to be created.
        /// </summary>
        protected override void OnCreate()
        {
            Logger.Info("OnCreate!! ");
            // Initialize components
            ComponentEntry.Initialize();
            //Create the initial window
            Tizen.NUI.Window.Instance.Type = WindowType.Notification;
            // The window is a notification-type overlay, so it can sit above other apps without
            // being a normal app window.
            Tizen.NUI.Window.Instance.SetNotificationLevel(NotificationLevel.Base);
            uint id = Tizen.NUI.Window.Instance.AddAuxiliaryHint("wm.policy.win.zone.desk.layout.mode", "fullscreen");
            Tizen.NUI.Window.Instance.SetAuxiliaryHintValue(id, "id_startup_by");
            Tizen.NUI.Window.Instance.AddAuxiliaryHint("wm.ambient.app.type", "overlay");
            // The window does not take focus and its input region is a 1x1 area off screen, so
            // touches and focus stay with the app underneath; panel keys arrive only through the
            // grabs below.
            Tizen.NUI.Window.Instance.SetAcceptFocus(false);
            Tizen.NUI.Window.Instance.SetInputRegion(new Rectangle(-1, -1, 1, 1));
            Tizen.NUI.Window.Instance.Title = "PanelKeyUI";
            // Keys are grabbed before base.OnCreate so that panel presses are routed here from the
            // start.
            GrabKeys();
            base.OnCreate();
        }

        /// <summary>
        /// Called when launch requested (from CAPI of Applications)
        /// </summary>
        /// <param name="e">
        /// An AppControlReceivedEventArgs containing the arguments passed to the event handler. (ApplicationId, Callee, ExtraData)
        /// </param>
        protected override void OnAppControlReceived(AppControlReceivedEventArgs e)
        {
            var requestedType = e.ReceivedAppControl;
            bool valid = false;
            // If ExtraData is null, GetKeys yields null and foreach throws; the null-conditional
            // operators do not guard the loop itself.
            foreach (var key in requestedType?.ExtraData?.GetKeys())
            {
                Logger.Info("Appcontrol received key " + key);
                if (key.Equals("cmd"))
                {
                    // Only a string value for "cmd" counts as a valid request.
                    if (requestedType?.ExtraData?.Get(key) is string val)
                    {
                        OnCommandRequested(val);
                        valid = true;
                    }
                }
            }
            base.OnAppControlReceived(e);

            // A launch without a usable "cmd" ends the app, so it never stays alive without a
            // command.
            if (!valid)
            {
                Logger.Info("Appcontrol Invalid, app exit");
                AppMain.App.Exit();
            }
        }

        /// <summary>
        /// @brief Handles the command received by app control: shows a view or forwards a panel key.
        /// </summary>
        /// <param name="val">command which is requested by OnAppControlReceived </param>
        private void OnCommandRequested(string val)
        {
            Logger.Info("OnCommandRequest " + val);
            switch (val)
            {
                case "start":
                case "oneway":
                case "control":
                case "guide":
                case "default":
                    ViewManager.Instance.Add(val);
                    break;
                case "XF86PanelEnter":
                    // In one-way mode, Enter opens the one-way view, or shows the lock alert and
                    // exits when the panel keys are locked; otherwise it is passed to the current
                    // view like the other keys.
                    if (SystemConfig.IsOneWay)
                    {
                        if (SystemConfig.IsPanelKeyLock)
                        {
                            // The alert is raised before Exit, and it is not shown through this
                            // app's window.
                            SystemConfig.PopupSystemAlert("panel-lock", 10);
                            AppMain.App.Exit();
                        }
                        else
                        {
                            ViewManager.Instance.Add("oneway");
                        }
                    }
                    else
                    {
                        // XF86PanelExit is grabbed but has no case here, so it falls to the
                        // default branch and is ignored.
                        ViewManager.Instance.DefaultViewHandleKeys(val);
                    }
                    break;
                case "XF86PanelUp":
                case "XF86PanelDown":
                case "XF86PanelMinus":
                case "XF86PanelPlus":
                    ViewManager.Instance.DefaultViewHandleKeys(val);
                    break;
                default:
                    Logger.Info("Not valid input!");
                    break;
            }
        }

        /// <summary>
        /// @brief Called when application is resumed.
        /// </summary>
        protected override void OnResume()
        {
            Logger.Info("OnResume");
        }

        /// <summary>
        /// @brief Called when application is paused.
        /// </summary>
        protected override void OnPause()
        {
            Logger.Info("OnPause");
        }

        /// <summary>
        /// @brief Called when a termination request is received
        /// </summary>
        protected override void OnTerminate()
        {
            Logger.Info("OnTerminate");
            // Releases the same six keys GrabKeys took, with the same mode, so the panel keys go
            // back to other apps.
            UngrabKeys();
            Logger.Info("force stop tts");
            // An empty string is turned into a space, which stops any speech in progress, but only
            // while the voice guide option is on.
            TtsHelper.Instance.PlayVoiceGuide("");
            ComponentEntry.CleanUp();
            base.OnTerminate();
        }

        /// <summary>
        /// @brief Grab keys only this app can be used
        /// </summary>
        private static void GrabKeys()
        {
            Logger.Info("GrabKeys");
            // Shared-top grabs send these keys to this window while it is the topmost grabber.
            tvWindow.GrabKey(Tizen.NUI.Window.Instance, "XF86PanelEnter", TVKeyGrabModes.SharedTopPosition);
            tvWindow.GrabKey(Tizen.NUI.Window.Instance, "XF86PanelExit", TVKeyGrabModes.SharedTopPosition);
            tvWindow.GrabKey(Tizen.NUI.Window.Instance, "XF86PanelUp", TVKeyGrabModes.SharedTopPosition);
            tvWindow.GrabKey(Tizen.NUI.Window.Instance, "XF86PanelDown", TVKeyGrabModes.SharedTopPosition);
            tvWindow.GrabKey(Tizen.NUI.Window.Instance, "XF86PanelMinus", TVKeyGrabModes.SharedTopPosition);
            tvWindow.GrabKey(Tizen.NUI.Window.Instance, "XF86PanelPlus", TVKeyGrabModes.SharedTopPosition);
        }

        /// <summary>
        /// @brief Release the keys grabbed by GrabKeys
        /// </summary>
        private static void UngrabKeys()
        {
            Logger.Info("UngrabKeys");
            tvWindow.UnGrabKey(Tizen.NUI.Window.Instance, "XF86PanelEnter", TVKeyGrabModes.SharedTopPosition);
            tvWindow.UnGrabKey(Tizen.NUI.Window.Instance, "XF86PanelExit", TVKeyGrabModes.SharedTopPosition);
            tvWindow.UnGrabKey(Tizen.NUI.Window.Instance, "XF86PanelUp", TVKeyGrabModes.SharedTopPosition);
            tvWindow.UnGrabKey(Tizen.NUI.Window.Instance, "XF86PanelDown", TVKeyGrabModes.SharedTopPosition);
            tvWindow.UnGrabKey(Tizen.NUI.Window.Instance, "XF86PanelMinus", TVKeyGrabModes.SharedTopPosition);
            tvWindow.UnGrabKey(Tizen.NUI.Window.Instance, "XF86PanelPlus", TVKeyGrabModes.SharedTopPosition);
        }

        /// <summary>
        /// @brief The main entry point for the application.
        /// </summary>
        /// <param name="args">
        /// The args passed on the command line.
        /// </param>
        private static void Main(string[] args)
        {
            Logger.Error("Start AppMain");
            // The static App is set before Run so that handlers can call AppMain.App.Exit.
            App = new AppMain();
            App.Run(args);
            Logger.Info("Dispose AppMain");
            App.Dispose();
        }

        public static AppMain App = null; /*!< Main instance of application */
    }
}
