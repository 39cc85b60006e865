/*
 * Runs a TV panel-key application whose lifecycle callbacks share three static objects: a logger,
 * a system-info manager and a navigation object. OnCreate subscribes to device power-state changes
 * and creates the navigation. Each incoming app control is first checked against standby, the flip
 * model and the five-way panel, then passed to one of two parsers that turn the "cmd" extra into a
 * page switch. When a request is refused or not recognised, the app exits. A power change from
 * Normal into a suspend state quits the app, and any unhandled exception is logged and ends the
 * process with code 1.
 */
using System;
using System.Linq;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.System.Manager;

using PanelKeyApp.TizenTV.Infrastructures;

namespace PanelKeyApp.TizenTV
{
    class Program : FluxApplication
    {
        /// <summary>
        /// Static initializers run in textual order, and each later field takes the earlier ones as
        /// arguments, so putting _navigation or _sysMgr above _logger would hand a null logger to
        /// their constructors.
        /// </summary>
        private static readonly TizenTVLogger _logger = new TizenTVLogger("PANEL_KEY_APP");
        private static readonly TizenTVSystemInfoManager _sysMgr = new TizenTVSystemInfoManager(_logger);
        private static readonly TizenTVNavigation _navigation = new TizenTVNavigation(_logger, _sysMgr);


        /// <summary>
        /// The handler is attached in the constructor, before Run starts, so exceptions thrown from
        /// OnCreate or any later callback reach CurrentDomainUnhandledException.
        /// </summary>
        public Program() : base(NUIApplication.WindowMode.Opaque)
        {
            AppDomain.CurrentDomain.UnhandledException +=
                CurrentDomainUnhandledException;
        }

        /// <summary>
        /// The power subscription made here is the one removed in OnTerminate; the navigation is
        /// created only after base.OnCreate has returned.
        /// </summary>
        protected override void OnCreate()
        {
            _logger.TraceBegin();

            // Register Event Handling for standby check
            Deviced.StateChanged += OnPowerStateChanged;

            // Attach base handler
            base.OnCreate();

            _navigation.Create();

            _logger.TraceEnd();
        }

        /// <summary>
        /// The checks run in a fixed priority: standby, then flip, then five-way versus one-way.
        /// The first branch that matches decides the result. For example, a "start" command on a
        /// one-way panel in Normal power switches to OneWayGuidanceContentPage and keeps the app
        /// running.
        /// </summary>
        protected override void OnAppControlReceived(AppControlReceivedEventArgs e)
        {
            _logger.TraceBegin();

            // Attach base handler
            base.OnAppControlReceived(e);
            ReceivedAppControl receivedControl = e.ReceivedAppControl;

            // App Launch occur from AppInit regardly of standby
            // Should check current PowerState and ignore if standby state
            bool result;
            // The state is read fresh on each request rather than tracked through
            // OnPowerStateChanged, because a launch can arrive while the set is already in
            // standby.
            if (IsTVStandBy())
            {
                _logger.Info("TV standby, exit!");
                result = false;
            }
            else if (_sysMgr.IsFlip())
            {
                _logger.Info("IWB not support panel key!");
                result = false;
            }
            else if (_sysMgr.IsFiveWay())
            {
                // A five-way panel accepts the Exit key and the four direction and plus/minus keys
                // in addition to "start", "default" and Enter.
                result = FiveWayAppControlRequest(receivedControl);
            }
            else
            {
                // The one-way parser accepts only "start", "default" and "XF86PanelEnter". A key
                // such as "XF86PanelUp" falls to its default case and returns false.
                result = OneWayAppControlRequest(receivedControl);
            }

            // Every refusal path, standby, flip, an unknown command or a missing "cmd" extra, ends
            // here and closes the app instead of leaving a window open with no page chosen.
            if (!result)
            {
                Exit();
            }

            _logger.TraceEnd();
        }

        protected override void OnResume()
        {
            _logger.TraceBegin();

            // Attach base handler
            base.OnResume();

            // Resume and pause only forward the window visibility to the navigation, after the
            // base handler has run.
            _navigation.OnWindowShow();

            _logger.TraceEnd();
        }

        protected override void OnPause()
        {
            _logger.TraceBegin();

            // Attach base handler
            base.OnPause();

            _navigation.OnWindowHide();

            _logger.TraceEnd();
        }

        protected override void OnTerminate()
        {
            _logger.TraceBegin();

            // Teardown runs in the reverse of OnCreate: the navigation is destroyed first, then
            // the base handler runs, then the power handler is detached.
            _navigation.Destroy();

            // Attach base handler
            base.OnTerminate();

            // DeRegister Event Handling for standby check
            Deviced.StateChanged -= OnPowerStateChanged;

            _logger.TraceEnd();
        }

        /// <summary>
        /// Run blocks until the main loop ends, and the app is disposed only after that.
        /// </summary>
        static void Main(string[] args)
        {
            _logger.TraceBegin();

            var app = new Program();
            app.Run(args);
            app.Dispose();

            _logger.TraceEnd();
        }

        /// <summary>
        /// Environment.Exit ends the process with code 1 straight away, so no later lifecycle
        /// callback such as OnTerminate runs after an unhandled exception.
        /// </summary>
        void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            _logger.Error(e.ExceptionObject.ToString());
            Environment.Exit(1);
        }

        #region PowerState change event handling

        /// <summary>
        /// Only Normal→Suspend and Normal→DeepSuspend count. SaveSuspendPower is excluded here,
        /// unlike in IsTVStandBy, and changes that start from a non-Normal state, such as
        /// Suspend→DeepSuspend, return false.
        /// </summary>
        private bool IsPowerOffFromNormal(PowerStateChangedEventArgs e)
        {
            return e.PrevState == PowerState.Normal &&
                (e.CurState == PowerState.Suspend || e.CurState == PowerState.DeepSuspend);
        }

        /// <summary>
        /// Three states count as standby: Suspend, DeepSuspend and SaveSuspendPower. Every other
        /// state reports normal power.
        /// </summary>
        private bool IsTVStandBy()
        {
            PowerState state = Deviced.DevicePowerGetState();
            _logger.Error(string.Format("power state {0}", state));

            if (state == PowerState.Suspend || state == PowerState.DeepSuspend || state == PowerState.SaveSuspendPower)
            {
                _logger.Info("standby!");
                return true;
            }

            _logger.Info("normal power!");
            return false;
        }

        /// <summary>
        /// This handler quits through _sysMgr.QuitApp, while refused app controls use Exit.
        /// </summary>
        private void OnPowerStateChanged(object s, PowerStateChangedEventArgs e)
        {
            _logger.Info($"Power state change: {e.PrevState} -> {e.CurState}");

            if (IsPowerOffFromNormal(e))
            {
                _logger.Info("power off, exit app");
                _sysMgr.QuitApp();
            }
        }

        #endregion

        #region AppControl Parsing

        /// <summary>
        /// The method returns true only when the app control, its extra data and a "cmd" value are
        /// all present and the value is one of three known commands. Each null or missing step
        /// leaves result false. For example, "XF86PanelEnter" with the panel keys locked switches
        /// to OneWayLockContentPage.
        /// </summary>
        private bool OneWayAppControlRequest(ReceivedAppControl appControl)
        {
            bool result = false;
            if (appControl != null)
            {
                AppControl.ExtraDataCollection bundle = appControl.ExtraData;
                if (bundle != null && bundle.TryGet("cmd", out string cmd))
                {
                    switch (cmd)
                    {
                        // Auto play mode
                        case "start":
                            _navigation.SwitchTo("OneWayGuidanceContentPage");
                            result = true;
                            break;
                        // Key locked
                        case "default":
                            _navigation.SwitchTo("OneWayLockContentPage");
                            result = true;
                            break;
                        case "XF86PanelEnter":
                            if (_sysMgr.IsPanelKeyLocked())
                            {
                                _navigation.SwitchTo("OneWayLockContentPage");
                            }
                            else
                            {
                                _navigation.SwitchTo("OneWayMenuContentPage");
                            }
                            result = true;
                            break;
                        default:
                            result = false;
                            break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// For the key commands, the page is switched before the key name is passed to
        /// HandleKeyOnContentPage, so the key goes to the page that was just chosen.
        /// </summary>
        private bool FiveWayAppControlRequest(ReceivedAppControl appControl)
        {
            bool result = false;
            if (appControl != null)
            {
                AppControl.ExtraDataCollection bundle = appControl.ExtraData;
                if (bundle != null && bundle.TryGet("cmd", out string cmd))
                {
                    switch (cmd)
                    {
                        // Auto play mode
                        case "start":
                            _navigation.SwitchTo("FiveWayGuidanceContentPage");
                            result = true;
                            break;
                        // Key locked
                        case "default":
                            _navigation.SwitchTo("FiveWayLockContentPage");
                            result = true;
                            break;
                        // show guidance popup or panelkey UI
                        case "XF86PanelExit":
                            _navigation.SwitchTo("FiveWayUIGuidanceInvisibleContentPage");
                            _navigation.HandleKeyOnContentPage(cmd);
                            result = true;
                            break;
                        case "XF86PanelEnter":
                        case "XF86PanelUp":
                        case "XF86PanelDown":
                        case "XF86PanelMinus":
                        case "XF86PanelPlus":
                            // While the OSD is displaying, the five directional keys go to the
                            // same invisible UI-guidance page as XF86PanelExit. Otherwise they go
                            // to FiveWayGuidanceInvisibleContentPage.
                            if (_sysMgr.IsOsdDisplaying())
                            {
                                _navigation.SwitchTo("FiveWayUIGuidanceInvisibleContentPage");
                            }
                            else
                            {
                                _navigation.SwitchTo("FiveWayGuidanceInvisibleContentPage");
                            }
                            _navigation.HandleKeyOnContentPage(cmd);
                            result = true;
                            break;
                        default:
                            result = false;
                            break;
                    }
                }
            }

            return result;
        }

        #endregion
    }
}
