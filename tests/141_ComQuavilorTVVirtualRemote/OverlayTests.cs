using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Tests.P141
{
    /// <summary>
    /// Runs the older overlay program (141's AppMain) in a process of its own, as the TV starts it: app-control extras
    /// as arguments, key input lines, the pads from its shipped layouts.xml; reads the screen it shows and the keys it
    /// sends through the virtual key device (TV_VIRTUAL_KEY_LOG).
    /// </summary>
    public class OverlayTests
    {
        private const string Program = "Com.Quavilor.TV.VirtualRemote.Overlay";

        // The pad builds its keys on the loop's timers: a key nothing handles is held a second first.
        private const string Wait = "hold Shift_L 1000";

        // A model with the simple remote and the given DDR size (2: resident; 1: no preload).
        private static Dictionary<string, string> Settings(string ddr, string keyLog = "") => new Dictionary<string, string>
        {
            ["TV_SYSTEM_INFO"] = "com.quavilor/featureconf/simple_ir_rc_supported=1;com.quavilor/featureconf/ddr_memory_size=" + ddr,
            ["TV_VIRTUAL_KEY_LOG"] = keyLog,
        };

        [Fact]
        public void TypeExtra_ChoosesThePad_AnUnknownTypeShowsNone()
        {
            string pin = TestInput.RunProgram(Program, new[] { "type=NUM_PIN" }, Settings("2"), Wait, "screen");
            Assert.Contains("CustomButton name=\"NUM0_BTN\"", pin);
            Assert.DoesNotContain("name=\"MINUS_BTN\"", pin);

            // With no app running on the TV the default number pad is the channel pad (TV_ZAPPING), which has the minus key.
            string zapping = TestInput.RunProgram(Program, new[] { "type=NUM_DEFAULT" }, Settings("2"), Wait, "screen");
            Assert.Contains("CustomButton name=\"MINUS_BTN\"", zapping);

            string unknown = TestInput.RunProgram(Program, new[] { "type=NOT_A_PAD" }, Settings("2"), Wait, "screen");
            Assert.Contains("RootLayout", unknown);
            Assert.DoesNotContain("CustomButton", unknown);
        }

        [Fact]
        public void NumberPad_SendsTheFocusedDigits()
        {
            string keyLog = Path.Combine(Path.GetTempPath(), "p141-keys-" + Guid.NewGuid().ToString("N"));
            try
            {
                // The PIN pad's strip starts on 1: Right, Return sends 2; Right, Return sends 3 (X key codes 11, 12).
                TestInput.RunProgram(Program, new[] { "type=NUM_PIN" }, Settings("2", keyLog), Wait, "Right", "Return", "Right", "Return");
                Assert.Equal(new[] { "11 0", "11 1", "12 0", "12 1" }, File.ReadAllLines(keyLog));
                // Up from 1 reaches Done (attr "check"): the PIN pad's Done sends Enter (36).
                TestInput.RunProgram(Program, new[] { "type=NUM_PIN" }, Settings("2", keyLog), Wait, "Up", "Return");
                Assert.Equal(new[] { "36 0", "36 1" }, File.ReadAllLines(keyLog)[4..]);
            }
            finally
            {
                File.Delete(keyLog);
            }
        }

        [Fact]
        public void OptionPad_SendsTheTVColourKeys()
        {
            string keyLog = Path.Combine(Path.GetTempPath(), "p141-keys-" + Guid.NewGuid().ToString("N"));
            try
            {
                // The option pad starts on Red: Return sends Red (406); Right, Return sends Green (407).
                TestInput.RunProgram(Program, new[] { "type=OPT_DEFAULT" }, Settings("2", keyLog), Wait, "Return", "Right", "Return");
                Assert.Equal(new[] { "406 0", "406 1", "407 0", "407 1" }, File.ReadAllLines(keyLog));
            }
            finally
            {
                File.Delete(keyLog);
            }
        }

        [Fact]
        public void ChannelStrip_TunesTheFocusedChannel()
        {
            string registry = Path.Combine(Path.GetTempPath(), "p141-apps-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(registry, "[{\"id\":\"org.tizen.tv-viewer\"}]");
            try
            {
                // On the TV source (RF) the channel pad's strip lists the tuner's channels: Up moves to its first tile and
                // Return asks the viewer to tune it by its service id.
                Dictionary<string, string> settings = Settings("2");
                settings["TV_SOURCES"] = "0=TV";
                settings["TV_CHANNELS"] = "101=7-1;102=9";
                settings["TV_APPLICATIONS"] = registry;
                var start = new System.Diagnostics.ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, Program), "type=TV_ZAPPING") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
                foreach (KeyValuePair<string, string> setting in settings)
                    start.Environment[setting.Key] = setting.Value;
                using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(start))
                {
                    var output = process.StandardOutput.ReadToEndAsync();
                    process.StandardInput.Write(Wait + "\nUp\nReturn\n");
                    process.StandardInput.Close();
                    string log = process.StandardError.ReadToEnd();
                    Assert.True(process.WaitForExit(60000));
                    Assert.Contains("launch request to org.tizen.tv-viewer (http://tizen.org/appcontrol/operation/default) mbrIndex=-2 change_source=Antenna change_source_with_svcid=101 show_by_service_id=1", log);
                }
            }
            finally
            {
                File.Delete(registry);
            }
        }

        [Theory]
        [InlineData("2", true)]
        [InlineData("1", false)]
        public void Preload_ExitsOnSmallMemory(string ddr, bool stays)
        {
            string output = TestInput.RunProgram(Program, new[] { "type=NUM_PIN", "launch_mode=init" }, Settings(ddr), Wait, "screen");
            Assert.Equal(stays, output.Contains("Window title"));
        }
    }
}
