/*
 * Runs the panel key app's Main in process with launch keys and scripted input lines, capturing
 * everything it writes to standard output and error. Tests set the system info, full-screen app
 * and panel-lock values the app reads. They then look for rendered views, sent key codes and
 * launch requests in the captured text. Dispose tears the shared view manager down completely and
 * resets those values and the temporary registry.
 */
using System;
using System.IO;
using System.Reflection;
using PanelKeyApp;
using Tizen.NUI;
using Tizen.TV.Application.Window;
using Tizen.TV.FLUX;
using Tizen.TV.Service.SourceList;
using Tizen.TV.System;
using Xunit;

namespace Tests.P076
{
    /// <summary>
    /// Runs the older PanelKeyApp's AppMain (Main, as the program starts) with launch keys and input
    /// lines. Its ViewManager is kept for the process, so each test leaves it as a new process finds it.
    /// </summary>
    [Collection("Host")]
    public class PanelKeyAppTests : IDisposable
    {
        private const string PanelLock = "db/menu/system/general/panel_lock";
        private readonly string registry = Path.Combine(Path.GetTempPath(), "p076-" + Guid.NewGuid() + ".json");

        public PanelKeyAppTests()
        {
            // The registry lists only the alert popup and the viewer, the two apps whose launch
            // requests the tests look for.
            File.WriteAllText(registry, "[{\"id\":\"org.tizen.alert-syspopup\"},{\"id\":\"org.tizen.tv-viewer\"}]");
            Environment.SetEnvironmentVariable("TV_APPLICATIONS", registry);
        }

        public void Dispose()
        {
            Env("TV_SYSTEM_INFO", "");
            Env("TV_FULLSCREEN_APP", "");
            Vconf.SetBool(PanelLock, false);
            ViewManager views = ViewManager.Instance;
            views.HideTimer.DestroyTimer();
            views.RemoveAll();
            Window.Instance.GetDefaultLayer().Remove(views.RootView);
            // Clearing the private static field makes the next Main build a new view manager. This
            // breaks if the field is renamed.
            typeof(ViewManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Environment.SetEnvironmentVariable("TV_APPLICATIONS", null);
            File.Delete(registry);
        }

        /// <summary>
        /// Sets the variable through the system config helper with overwrite 1. An empty value
        /// clears it for later runs.
        /// </summary>
        private static void Env(string name, string value) => SystemConfigUtil.Instance.SetEnvironmentVariable(name, value, 1);

        /// <summary>
        /// Runs the program; returns what it printed and logged.
        /// </summary>
        private static string Run(string input, params string[] args)
        {
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out, oldError = Console.Error;
            var output = new StringWriter();
            try
            {
                // Each input line is one command or key name for the program.
                Console.SetIn(new StringReader(input));
                Console.SetOut(output);
                // Errors go to the same writer, so logged lines and printed lines end up together
                // in one string.
                Console.SetError(output);
                // Main is non-public, so it is found by reflection. An exception thrown inside
                // arrives wrapped in TargetInvocationException.
                typeof(AppMain).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
            }
            finally
            {
                // The console streams are restored even when Main throws, so later tests' output
                // is not lost.
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
                Console.SetError(oldError);
            }
            return output.ToString();
        }

        [Fact]
        public void StartAndGuideShowTheirGuidance()
        {
            string screen = Run("screen\n", "cmd=start");
            string guide = Run("screen\n", "cmd=guide");

            Assert.Contains("TextBox name=\"\" text=\"TV_SID_PRESS_COLON_CONTROL_MENU\"", screen);
            Assert.Contains("text=\"TV_PRESS_N_HOLD_EXIT\"", guide);
            Assert.DoesNotContain("TV_SID_PRESS_COLON_CONTROL_MENU", guide);
        }

        [Fact]
        public void PanelKeysOverTheViewerChangeChannelAndEnterOpensTheControlMenu()
        {
            Env("TV_FULLSCREEN_APP", "org.tizen.tv-viewer");

            // The first key arrives as a launch command. The input then presses Enter and prints
            // the screen.
            string screen = Run("XF86PanelEnter\nscreen\n", "cmd=XF86PanelUp");

            // Over the viewer, panel up becomes a channel-up key press followed by its release.
            Assert.Contains($"send Key code {KeyCode.KeyChannelUp},pressed", screen);
            Assert.Contains($"send Key code {KeyCode.KeyChannelUp},released", screen);
            Assert.Contains("ViewButton name=\"power\"", screen);
        }

        [Fact]
        public void LockedOneWayPanelRaisesTheLockAlertAndQuits()
        {
            // Panel key type 4 with the lock set makes Enter raise the lock alert instead of
            // opening a window.
            Env("TV_SYSTEM_INFO", "com.quavilor/featureconf/panel_key_type=4");
            Vconf.SetBool(PanelLock, true);

            string output = Run("screen\n", "cmd=XF86PanelEnter");

            Assert.Contains("launch request to org.tizen.alert-syspopup", output);
            Assert.DoesNotContain("Window title", output);
        }

        [Fact]
        public void SourceOnTheOneWayMenuSwitchesToTheNextSource()
        {
            // Two detected sources, 13 and 14, with 13 current, so the next source is 14.
            SourceList.SetSourceDetectedNameAndDeviceType(13, "HDMI1", 0, -1);
            SourceList.SetSourceDetectedNameAndDeviceType(14, "HDMI2", 0, -1);
            SourceList.ChangeSource(13);

            // Enter moves the focus along power, channel up/down, volume up/down to source; Exit selects it.
            string output = Run("XF86PanelEnter\nXF86PanelEnter\nXF86PanelEnter\nXF86PanelEnter\nXF86PanelEnter\nXF86PanelExit\n", "cmd=oneway");

            Assert.Contains("launch request to org.tizen.tv-viewer", output);
            Assert.Contains("[Source Changed] Source Type 14", output);
        }
    }
}
