// Stand-in for NUI's application (Tizen.NUI.NUIApplication): CoreApplication's host loop with a
// window. Run(args) calls OnPreCreate, OnCreate, OnAppControlReceived, OnResume, then the main loop,
// where a key name is pressed and released on the window (Window.FeedKey) and "screen" prints the
// window's shown views (a line that is a stand-in's command, MainLoop.AddCommand, runs it), and the
// window's Raise after a Lower resumes the app (OnResume) again; then OnPause and OnTerminate.
using System;
using Tizen.Applications;

namespace Tizen.NUI
{
    public class NUIApplication : CoreApplication
    {
        public enum WindowMode
        {
            Opaque = 0,
            Transparent = 1,
        }

        public NUIApplication() : this("", WindowMode.Opaque)
        {
        }

        public NUIApplication(string styleSheet) : this(styleSheet, WindowMode.Opaque)
        {
        }

        public NUIApplication(string styleSheet, WindowMode windowMode)
        {
            StyleSheet = styleSheet;
            Mode = windowMode;
        }

        public string StyleSheet { get; }

        public WindowMode Mode { get; }

        public Window Window => Window.Instance;

        public static Window GetDefaultWindow() => Window.Instance;

        /// <summary>The application's table of texts by language, set by the application.</summary>
        public static System.Resources.ResourceManager MultilingualResourceManager { get; set; }

        /// <summary>
        /// Runs func on the main loop once the current event is done; a func that returns bool
        /// runs again while it returns true.
        /// </summary>
        public bool AddIdle(Delegate func)
        {
            if (func == null)
            {
                return false;
            }
            MainLoop.AddTimer(0, () => func.DynamicInvoke() is bool again && again);
            return true;
        }

        private static readonly System.Collections.Generic.List<System.Reflection.Assembly> registeredAssemblies = new System.Collections.Generic.List<System.Reflection.Assembly>();

        /// <summary>
        /// Registers an assembly whose view types markup may name; each is registered once.
        /// </summary>
        public static void RegisterAssembly(System.Reflection.Assembly assembly)
        {
            if (assembly != null && !registeredAssemblies.Contains(assembly))
            {
                registeredAssemblies.Add(assembly);
            }
        }

        protected virtual void OnPreCreate()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected override void HostPreCreate()
        {
            Window.Instance.SetTransparency(Mode == WindowMode.Transparent);
            // A raise after a lower brings the app to the foreground again: it is resumed once the caller is done.
            Window.Instance.RaisedAfterLower = () => MainLoop.AddTimer(0, () => { HostResume(); return false; });
            OnPreCreate();
        }

        /// <summary>Raised when the application is resumed, after OnResume.</summary>
        public event EventHandler Resumed;

        /// <summary>Raised when the application is paused, after OnPause.</summary>
        public event EventHandler Paused;

        protected override void HostResume()
        {
            OnResume();
            Resumed?.Invoke(this, EventArgs.Empty);
        }

        protected override void HostPause()
        {
            OnPause();
            Paused?.Invoke(this, EventArgs.Empty);
        }

        protected override void HostLine(string line)
        {
            if (line == "screen")
            {
                Window.Instance.PrintTree(Console.Out);
                WidgetService.PrintTree(Console.Out);
                Console.Out.Flush();
                return;
            }
            if (MainLoop.RunCommand(line))
            {
                return;
            }
            Window.Instance.FeedKey(new Key(line, Key.StateType.Down));
            MainLoop.RunPending();
            Window.Instance.FeedKey(new Key(line, Key.StateType.Up));
        }
    }
}
