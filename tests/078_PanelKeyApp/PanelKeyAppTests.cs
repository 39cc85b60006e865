using System;
using System.IO;
using PanelKeyApp.Core.Shared;
using PanelKeyApp.TizenTV;
using PanelKeyApp.TizenTV.Infrastructures;
using PanelKeyApp.TizenTV.Utils;
using Tizen.Applications;
using Tizen.TV.FLUX;
using Tizen.TV.System;
using Tizen.TV.System.DisplayRotator;
using Tizen.TV.System.Manager;
using Xunit;

namespace Tests.P078
{
    /// <summary>
    /// Runs PanelKeyApp's Program (a five-way panel: its system manager reads the model once per
    /// process) with launch keys and input lines; one-way and monitor models through the program's
    /// own manager, navigation and key converter.
    /// </summary>
    [Collection("Host")]
    public class PanelKeyAppTests : IDisposable
    {
        private const string Five = "com.quavilor/featureconf/panel_key_type=5";
        private readonly string registry = Path.Combine(Path.GetTempPath(), "p078-" + Guid.NewGuid() + ".json");

        public PanelKeyAppTests()
        {
            File.WriteAllText(registry, "[{\"id\":\"org.tizen.menu\"},{\"id\":\"org.tizen.tv-viewer\"}]");
            Environment.SetEnvironmentVariable("TV_APPLICATIONS", registry);
            Model(Five);
            Deviced.DevicePowerSetState(PowerState.Normal, 0);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TV_APPLICATIONS", null);
            File.Delete(registry);
        }

        private static void Model(string systemInfo) => SystemConfigUtil.Instance.SetEnvironmentVariable("TV_SYSTEM_INFO", systemInfo, 1);

        /// <summary>
        /// Runs the program; returns what it printed and logged.
        /// </summary>
        private static string Run(string input, params string[] args) => Run(input, null, args);

        private static string Run(string input, Action beforeInput, params string[] args)
        {
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out, oldError = Console.Error;
            var output = new StringWriter();
            try
            {
                Console.SetIn(new StringReader(input));
                Console.SetOut(output);
                Console.SetError(output);
                if (beforeInput != null)
                {
                    new TizenSynchronizationContext().Post(_ => beforeInput(), null);
                }
                var app = new Program();
                app.Run(args);
                app.Dispose();
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
                Console.SetError(oldError);
            }
            return output.ToString();
        }

        [Fact]
        public void StartShowsTheGuidanceOfThePanelType()
        {
            string five = Run("screen\n", "cmd=start");
            Model("com.quavilor/featureconf/panel_key_type=4");
            var logger = new TizenTVLogger("T");
            var navigation = new TizenTVNavigation(logger, new TizenTVSystemInfoManager(logger));
            navigation.Create();
            navigation.SwitchTo("OneWayGuidanceContentPage");
            var one = new StringWriter();
            Tizen.NUI.Window.Instance.PrintTree(one);
            navigation.Destroy();

            Assert.Contains("TextBox name=\"_componentsTextBoxC_TextBoxSingleLine_01_40AB8CFF\" text=\"TV_UP_DOWN_CHANNEL\"", five);
            Assert.Contains("GuidanceToControlMenuEx", one.ToString());
        }

        [Fact]
        public void DefaultShowsTheLockPage()
        {
            string screen = Run("screen\n", "cmd=default");

            Assert.Contains("text=\"TV_SID_PANELKEY_CBOCT_PANEL_BUTTONS_BLOCKED\"", screen);
        }

        [Fact]
        public void PanelKeysOpenAndMoveTheMenu()
        {
            string screen = Run("XF86PanelUp\nscreen\n", "cmd=XF86PanelEnter");

            Assert.Contains("PanelButtonMenuEx", screen);
            Assert.Contains("ImageTileBottom name=\"_componentC_ImageTileBottom_06_A2E161A2\" pos=(0,0) size=(0,0) focused", screen);
        }

        [Fact]
        public void StandbyRefusesAndLeavingNormalPowerQuits()
        {
            Deviced.DevicePowerSetState(PowerState.Standby, 0);
            string standby = Run("screen\n", "cmd=start");
            Deviced.DevicePowerSetState(PowerState.Normal, 0);
            string off = Run("screen\n", () => Deviced.DevicePowerSetState(PowerState.Suspend, 0), "cmd=start");

            Assert.Contains("TV standby, exit!", standby);
            Assert.DoesNotContain("Window title", standby);
            Assert.Contains("power off, exit app", off);
            Assert.DoesNotContain("Window title", off);
        }

        [Fact]
        public void MenuItemsLaunchAndKeysFollowTheRotation()
        {
            string home = Run("XF86PanelUp\nXF86PanelEnter\nscreen\n", "cmd=XF86PanelEnter");
            Model(Five + ";com.quavilor/featureconf/product.smart_monitor_feature_support=1");
            var converter = new PanelKeyIdConverter(new TizenTVSystemInfoManager(new TizenTVLogger("T")));
            new DisplayRotator().Orientation = DisplayRotatorOrientation.Portrait;
            converter.TryConvert("XF86PanelDown", out PanelKeyId down);
            new DisplayRotator().Orientation = DisplayRotatorOrientation.Landscape;

            Assert.Contains("Home clicked", home);
            Assert.Contains("GuidanceForPanelButtonsUIEx", home);
            Assert.Equal(PanelKeyId.Left, down);
        }
    }
}
