/*
 * Runs a NUI application that hands each lifecycle callback to a WizardManager after the base
 * handler has run. It also listens for a service command that closes the app. Main wraps the run
 * in a trace span. The constructor registers the command, and the finalizer unregisters it through
 * the stored handle. OnCommand picks its action by the command string: it exits on the registered
 * command and logs any other.
 */
using System;
using Tizen;
using Tizen.Applications;
using Tizen.NUI;

using Tizen.TV.FLUX;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.Wizard;

namespace Tizen.TV.App.Wizard
{
    public class Program
    {
        static void Main(string[] args)
        {
            // Tracer.End runs only after Run returns, so the span covers the app's whole main
            // loop.
            Tracer.Begin("com.quavilor.tv.wizard start");
            Log.Info("Wizard", $"========== Hello, Wizard ==========");
            var app = new Wizard();
         	app.Run(args);
            Tracer.End();
        }
    }
    public class Resource
    {
        /// <summary>
        /// This static slot is shared by the whole process and stays null until a caller assigns
        /// it; the property does no checks.
        /// </summary>
        private static Tizen.NUI.BaseComponents.VisualView visualView;
        public static Tizen.NUI.BaseComponents.VisualView VisualVisualInstance
        {
            get
            {
                return visualView;
            }
            set
            {
                visualView = value;
            }
        }
    }
    class Wizard : FluxApplication, IHandleService
    {
        /// <summary>
        /// Holds the handle from RegisterCommand so the finalizer can pass the same object back to
        /// UnregisterCommand.
        /// </summary>
        private object commandObject = null;
        private WizardManager wizardMng;
        public Wizard() : base(NUIApplication.WindowMode.Opaque)
        {
            wizardMng = new WizardManager("com.quavilor.tv.wizard");

            // Passing this object as the handler routes each "terminate_wizard" request to
            // OnCommand below.
            commandObject = ServiceManager.GetInstance().RegisterCommand("terminate_wizard", "", this);
            Log.Info("Wizard", $"create manager");
        }
        ~Wizard()
        {
            // The finalizer runs at a time the garbage collector chooses, so unregistering may
            // come well after the app has exited.
            ServiceManager.GetInstance().UnregisterCommand(commandObject);
        }
        protected override void OnCreate()
        {
            base.OnCreate();
            wizardMng.OnCreate();
        }
        protected override void OnPreCreate()
        {
            base.OnPreCreate();
            wizardMng.OnPreCreate();
        }
        protected override void OnResume()
        {
            base.OnResume();
            wizardMng.OnResume();
        }

        protected override void OnPause()
        {
            base.OnPause();
            wizardMng.OnPause();
        }
        protected override void OnAppControlReceived(AppControlReceivedEventArgs appControlArg)
        {
            FSLogger.Info($"OnAppControlReceived");
            base.OnAppControlReceived(appControlArg);
            string launchParam = null;
            // The null-conditional chain skips the lookup when the arguments, the app control or
            // its extra data are null, and launchParam then stays null. The value is only logged;
            // the manager receives the full arguments.
            appControlArg?.ReceivedAppControl?.ExtraData?.TryGet("mode", out launchParam);
            FSLogger.Info($"OnAppControlReceived] launchParam: {launchParam}");
            wizardMng.OnAppControlReceived(appControlArg);
        }
        protected override void OnTerminate()
        {
            base.OnTerminate();
            wizardMng.OnTerminate();
        }
        public void OnCommand(string command, global::System.Collections.Generic.Dictionary<string, string> values, ServiceManager.ReplyCallback callback)
        {
            FSLogger.Info($"Command : {command}");
            try
            {
                switch (command)
                {
                    case "terminate_wizard":
                        FSLogger.Error("Exit App");
                        Exit();
                        break;
                    default:
                        FSLogger.Error($"Unknown Command:{command}");
                        break;
                }
            }
            catch (Exception e)
            {
                // Catching here keeps a failure in Exit or in dispatch from escaping to the
                // service caller; the callback is never invoked on any path.
                FSLogger.Error(e);
            }
        }
	}
}
