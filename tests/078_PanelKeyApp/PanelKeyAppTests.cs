using System;
using System.Collections.Generic;
using System.IO;
using PanelKeyApp.Core.Shared;
using PanelKeyApp.TizenTV;
using PanelKeyApp.TizenTV.Infrastructures;
using PanelKeyApp.TizenTV.Utils;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.FLUX;
using Tizen.TV.Service.SourceList;
using Tizen.TV.System;
using Tizen.TV.System.DisplayRotator;
using Tizen.TV.System.Information;
using Tizen.TV.System.Manager;
using Xunit;

namespace Tests.P078
{
    /// <summary>
    /// Runs PanelKeyApp's Program (a five-way panel: its system manager reads the model once per
    /// process) with launch keys and input lines; other models on a fresh copy of the program.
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

        private static string Run(string input, Action beforeInput, params string[] args) => Run(() => new Program(), input, beforeInput, args);

        /// <summary>
        /// Runs a fresh copy of the program, whose system manager reads this model; the page it
        /// leaves in the window (its process would end) is taken out.
        /// </summary>
        private static string RunModel(string systemInfo, string input, params string[] args) => RunModel(systemInfo, input, null, args);

        private static string RunModel(string systemInfo, string input, Action beforeInput, params string[] args)
        {
            Model(systemInfo);
            Type program = FreshLoad.Part("PanelKeyApp.TizenTV").GetType("PanelKeyApp.TizenTV.Program");
            Layer layer = Window.Instance.GetDefaultLayer();
            var before = new List<View>(layer.Children);
            string output = Run(() => (CoreApplication)Activator.CreateInstance(program), input, beforeInput, args);
            layer.Children.FindAll(view => !before.Contains(view)).ForEach(layer.Remove);
            return output;
        }

        private static string Run(Func<CoreApplication> program, string input, Action beforeInput, string[] args)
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
                CoreApplication app = program();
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
            // The one-way guidance quits 3 s after it shows, which a busy machine's start can outlast: its screen is printed on
            // the loop before the loop's first timers run.
            string one = RunModel("com.quavilor/featureconf/panel_key_type=4", "", () => Window.Instance.PrintTree(Console.Out), "cmd=start");

            Assert.Contains("TextBox name=\"_componentsTextBoxC_TextBoxSingleLine_01_40AB8CFF\" text=\"TV_UP_DOWN_CHANNEL\"", five);
            Assert.Contains("GuidanceToControlMenuEx", one);
        }

        [Fact]
        public void GuidanceOnAnInputWithoutChannelsSpeaksTheVolumeHintAndNoChannelHint()
        {
            // DisplayPort has no channels: the guide shows only the volume hint, and the screen reader says the same.
            SystemSettings.SetValueBool(SystemSettingsKey.AccessibilityTtsEnabled, true);
            int before = CurrentSource();
            SourceList.SetSourceDetectedNameAndDeviceType((int)Source.DP, "DisplayPort", 0, -1);
            SourceList.ChangeSource((int)Source.DP);
            string output = RunModel(Five, "screen\n", "cmd=start");
            SystemSettings.SetValueBool(SystemSettingsKey.AccessibilityTtsEnabled, false);
            if (before >= 0) SourceList.ChangeSource(before);

            Assert.Contains("GuidanceForPanelButtonsSourcePCEx", output);
            Assert.Contains("TV_SID_PANELKEY_CBOCT_PANEL_BUTTONS_GUIDE, TV_SID_MOVE_LEFT_RIGHT_ADJUST_VOLUME TV_SID_PANELKEY_CBOCT_PRESS_PANEL_BUTTONS_ACCESS_CONTROL_MENU", output);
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
            Assert.Matches("ImageTileBottom name=\"_componentC_ImageTileBottom_06_A2E161A2\" .* focused", screen);
        }

        [Fact]
        public void StandbyAndIwbRefuseAndLeavingNormalPowerQuits()
        {
            Deviced.DevicePowerSetState(PowerState.Standby, 0);
            string standby = Run("screen\n", "cmd=start");
            Deviced.DevicePowerSetState(PowerState.Normal, 0);
            string iwb = RunModel(Five + ";com.quavilor/featureconf/iwb_support=1", "screen\n", "cmd=start");
            string off = Run("screen\n", () => Deviced.DevicePowerSetState(PowerState.Suspend, 0), "cmd=start");

            Assert.Contains("TV standby, exit!", standby);
            Assert.DoesNotContain("Window title", standby);
            Assert.Contains("power off, exit app", off);
            Assert.DoesNotContain("Window title", off);
            Assert.Contains("IWB not support panel key!", iwb);
            Assert.DoesNotContain("Window title", iwb);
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

        // The source the source stand-in shows now (the programs after these tests find it as it was).
        [System.Runtime.InteropServices.DllImport("/usr/lib/libsource-api.so", EntryPoint = "tvnative_source_current")]
        private static extern int CurrentSource();

        [Fact]
        public void HeldExitOpensTheGameSettingsAndEyeSaverOpensItsSetting()
        {
            // A non-smart game monitor: its menu has Settings (held: game settings) and Eye saver.
            // The game settings open over the TV viewer showing an external input in a game mode.
            const string Monitor = Five + ";com.quavilor/featureconf/product.non_smart_feature_support=1;com.quavilor/featureconf/product.is_game_screen_monitor=1";
            const string Keys = "XF86PanelUp\nhold XF86PanelExit 700\nXF86PanelDown\nXF86PanelPlus\nXF86PanelEnter\nscreen\n";
            Vconf.SetString("memory/tv-viewer/viewer_state", "resume");
            int before = CurrentSource();
            SourceList.SetSourceDetectedNameAndDeviceType((int)Source.DVI1, "DVI", 0, -1);
            SourceList.ChangeSource((int)Source.DVI1);

            // Up to Settings and hold Exit; Down, Plus to Eye saver and Enter. Game mode is off, as the avoc stand-in starts.
            string output = RunModel(Monitor, Keys, "cmd=XF86PanelEnter");
            Vconf.SetString("memory/tv-viewer/viewer_state", "");
            if (before >= 0) SourceList.ChangeSource(before);
            // Game mode on from the start (TV_AVOC), in a process of its own: the game key goes to the virtual key device.
            string keyLog = Path.Combine(Path.GetTempPath(), "p078-keys-" + Guid.NewGuid());
            TestInput.RunProgram("PanelKeyApp.TizenTV", new[] { "cmd=XF86PanelEnter" }, new Dictionary<string, string>
            {
                ["TV_SYSTEM_INFO"] = Monitor, ["TV_VCONF"] = "memory/tv-viewer/viewer_state=s:resume", ["TV_SOURCES"] = "20=DVI",
                ["TV_AVOC"] = "game_mode=1", ["TV_VIRTUAL_KEY_LOG"] = keyLog,
            }, Keys);
            string[] sent = File.ReadAllLines(keyLog);
            File.Delete(keyLog);

            Assert.Contains("not game item enabled, can not launch game setting app", output);
            Assert.Equal(new[] { "571 0", "571 1" }, sent);
            Assert.Contains("EyeSaverMode clicked", output);
            Assert.Contains("launch request to org.tizen.menu (http://tizen.org/appcontrol/operation/default) type=sm-eyesaver-mode", output);
            Assert.DoesNotContain("Window title", output);
        }

        [Fact]
        public void OneWaySourceItemCyclesToTvPlusOrToastsWithoutANextSource()
        {
            // A one-way smart monitor with TV Plus: DisplayPort, the last input, goes on to TV Plus, the first.
            const string OneWay = "com.quavilor/featureconf/panel_key_type=4;com.quavilor/featureconf/product.smart_monitor_feature_support=1";
            const string ToSource = "XF86PanelExit\nXF86PanelExit\nXF86PanelExit\nXF86PanelExit\nXF86PanelExit\nXF86PanelEnter\nscreen\n";
            Vconf.SetInt("db/mw/number_of_virtualservices", 1);
            int before = CurrentSource();
            SourceList.SetSourceDetectedNameAndDeviceType((int)Source.DP, "DisplayPort", 0, -1);
            SourceList.ChangeSource((int)Source.DP);
            string tvPlus = RunModel(OneWay, ToSource, "cmd=XF86PanelEnter");
            // An input outside the cycled ones has no next source.
            SourceList.SetSourceDetectedNameAndDeviceType((int)Source.USB_C, "USB-C", 0, -1);
            SourceList.ChangeSource((int)Source.USB_C);
            string none = RunModel(OneWay, ToSource, "cmd=XF86PanelEnter");
            Vconf.SetInt("db/mw/number_of_virtualservices", 0);
            if (before >= 0) SourceList.ChangeSource(before);

            Assert.Contains("launch request to org.tizen.tv-viewer (http://tizen.org/appcontrol/operation/default) change_source=0 sourceName=COM_TV_SID_QUAVILOR_TV_PLUS", tvPlus);
            Assert.DoesNotContain("[Source Changed]", none);
            Assert.Contains("text=\"SID_NOT_AVAILABLE\"", none);
        }
    }
}
