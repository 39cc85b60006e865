// Stand-in for the Tizen platform's core application (Tizen.Applications.CoreApplication) and the
// host of every program: Run(args) calls OnCreate, then OnAppControlReceived with an app control
// whose extra data are the key=value arguments ("operation=" sets its operation, "appid=" the
// caller), then runs the main loop (MainLoop) until "quit", the end of input or Exit() (an Exit() before
// the loop ends the program without entering it); then
// OnTerminate. HostPreCreate/HostResume/HostLine/HostPause are where the UI application
// (NUIApplication) adds its steps.
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Tizen.Applications
{
    public class CoreApplication : Application
    {
        public event EventHandler Created;
        public event EventHandler Terminated;
        public event EventHandler<AppControlReceivedEventArgs> AppControlReceived;
        public event EventHandler<LowMemoryEventArgs> LowMemory;
        public event EventHandler<LocaleChangedEventArgs> LocaleChanged;

        /// <summary>
        /// The launch request made from the key=value arguments.
        /// </summary>
        public static ReceivedAppControl LaunchAppControl(string[] args)
        {
            var appControl = new ReceivedAppControl(ApplicationRegistry.CurrentApplicationId);
            foreach (string arg in args)
            {
                int eq = arg.IndexOf('=');
                string key = eq < 0 ? arg : arg.Substring(0, eq);
                string value = eq < 0 ? "" : arg.Substring(eq + 1);
                if (key == "operation")
                {
                    appControl.Operation = value;
                }
                else if (key == "appid")
                {
                    appControl.CallerApplicationId = value;
                }
                else if (key.Length > 0)
                {
                    appControl.ExtraData.Add(key, value);
                }
            }
            return appControl;
        }

        public override void Run(string[] args)
        {
            base.Run(args);
            TizenSynchronizationContext.Initialize();
            MainLoop.Reset();
            MainLoop.AddCommand("fullscreen", words => SetCurrentFullscreenApplicationId(words.Length > 0 ? words[0] : ""));
            // "launch key=value ...": the platform launches the running app again (a new app control).
            MainLoop.AddCommand("launch", words => OnAppControlReceived(new AppControlReceivedEventArgs(LaunchAppControl(words))));
            // "vconf key=i:3 ...": the platform changes vconf keys (TV_VCONF's form); their listeners are told.
            MainLoop.AddCommand("vconf", words => Array.ForEach(words, word => SetVconf(word)));
            // "bixby ACTIONID key=value ...": the voice assistant asks the app to run an action with these parameters.
            MainLoop.AddCommand("bixby", BixbyCommand);
            HostPreCreate();
            OnCreate();
            OnAppControlReceived(new AppControlReceivedEventArgs(LaunchAppControl(args)));
            HostResume();
            MainLoop.Run(HostLine);
            HostPause();
            OnTerminate();
        }

        // The TV's app-context library (stubs/native/aul-extension.c): the input line "fullscreen <appid>"
        // brings that app to full screen.
        [DllImport("libaul-extension.so", EntryPoint = "aulx_set_current_fullscreen_appid")]
        private static extern void SetCurrentFullscreenApplicationId(string applicationId);

        // The TV's vconf library (stubs/native/vconf.c).
        [DllImport("libvconf.so.0", EntryPoint = "vconf_set_from_text")]
        private static extern int SetVconf(string text);

        // The assistant's side of the voice assistant library (stubs/native/bixby.c); the app's answer, if any, is printed.
        [DllImport("libbixby.so", EntryPoint = "bixby_standin_request_action_with")]
        private static extern int RequestBixbyAction(string actionId, IntPtr parameters, out string answer);

        private static void BixbyCommand(string[] words)
        {
            var parameters = new Bundle();
            foreach (string word in words.Length > 0 ? words[1..] : words)
            {
                int eq = word.IndexOf('=');
                parameters.AddItem(eq < 0 ? word : word.Substring(0, eq), eq < 0 ? "" : word.Substring(eq + 1));
            }
            if (words.Length == 0 || RequestBixbyAction(words[0], parameters.SafeBundleHandle.DangerousGetHandle(), out string answer) != 0)
            {
                Console.Error.WriteLine("bixby: no handler for " + (words.Length > 0 ? words[0] : "(no action)"));
                return;
            }
            if (answer != null)
            {
                Console.WriteLine(answer);
            }
        }

        public override void Exit()
        {
            MainLoop.Quit();
        }

        /// <summary>
        /// Before OnCreate (the UI application's OnPreCreate).
        /// </summary>
        protected virtual void HostPreCreate()
        {
        }

        /// <summary>
        /// After the launch request, before the main loop (the UI application's OnResume).
        /// </summary>
        protected virtual void HostResume()
        {
        }

        /// <summary>
        /// After the main loop, before OnTerminate (the UI application's OnPause).
        /// </summary>
        protected virtual void HostPause()
        {
        }

        /// <summary>
        /// An input line of the main loop other than "quit"; a service has no keys or screen, only
        /// the commands the stand-ins add (MainLoop.AddCommand).
        /// </summary>
        protected virtual void HostLine(string line)
        {
            if (MainLoop.RunCommand(line))
            {
                return;
            }
            Console.Error.WriteLine("(no window: '{0}' ignored)", line);
        }

        protected virtual void OnCreate()
        {
            Created?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnTerminate()
        {
            Terminated?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnAppControlReceived(AppControlReceivedEventArgs e)
        {
            AppControlReceived?.Invoke(this, e);
        }

        protected virtual void OnLowMemory(LowMemoryEventArgs e)
        {
            LowMemory?.Invoke(this, e);
        }

        protected virtual void OnLocaleChanged(LocaleChangedEventArgs e)
        {
            LocaleChanged?.Invoke(this, e);
        }

        /// <summary>
        /// The system's locale language changed (the system settings stand-in): the running application is told.
        /// </summary>
        internal static void SystemLocaleChanged(string locale) => (Current as CoreApplication)?.OnLocaleChanged(new LocaleChangedEventArgs(locale));
    }
}
