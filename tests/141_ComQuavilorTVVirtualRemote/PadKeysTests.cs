using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Tests.P141
{
    /// <summary>
    /// The overlay program's option, control and flip pads (141's AppMain in a process of its own, pads from its shipped
    /// layouts.xml): the keys they send through the virtual key device (TV_VIRTUAL_KEY_LOG) or to the set-top box
    /// through MBR (TV_MBR_KEY_LOG).
    /// </summary>
    public class PadKeysTests
    {
        private const string Program = "Com.Quavilor.TV.VirtualRemote.Overlay";

        private const string Wait = "hold Shift_L 1000";

        private static string Log() => Path.Combine(Path.GetTempPath(), "p141-pads-" + Guid.NewGuid().ToString("N"));

        private static string[] Lines(string log) => File.Exists(log) ? File.ReadAllLines(log) : new string[0];

        private static Dictionary<string, string> Settings(string keyLog, string info = "") => new Dictionary<string, string>
        {
            ["TV_SYSTEM_INFO"] = "com.quavilor/featureconf/simple_ir_rc_supported=1;com.quavilor/featureconf/ddr_memory_size=2" + info,
            ["TV_VIRTUAL_KEY_LOG"] = keyLog,
        };

        [Fact]
        public void Pads_SendTheirKeys()
        {
            string keyLog = Log(), mbrLog = Log();
            try
            {
                // A set-top box (MBR device 0) on HDMI1, the TV's source: the option pad is the MBR one. Its Home goes to the
                // box (MBR key index 63), its Red to the TV; the CEC option pad sends Tools; the colour, secure and playback
                // circles send the key in the arrow's direction once per tap (Up: Red, 1; Left: rewind).
                Dictionary<string, string> settings = Settings(keyLog);
                settings["TV_SOURCES"] = "13=HDMI1";
                settings["TV_MBR_ACTIVITIES"] = "13=0";
                settings["TV_MBR_KEY_LOG"] = mbrLog;
                TestInput.RunProgram(Program, new[] { "type=OPT_DEFAULT" }, settings, Wait, "Return", "Right", "Right", "Return",
                    "launch type=HDMI_CEC", Wait, "Return", "launch type=color", Wait, "Up", "launch type=secret", Wait, "Up",
                    "launch type=playback", Wait, "Left");
                Assert.Equal(new[] { "63 0" }, Lines(mbrLog));
                Assert.Equal(new[] { "406 0", "406 1", "601 0", "601 1", "406 0", "406 1", "10 0", "10 1", "176 0", "176 1" }, Lines(keyLog));
            }
            finally
            {
                File.Delete(keyLog);
                File.Delete(mbrLog);
            }
        }

        [Theory]
        [InlineData("1", true)]
        [InlineData("0", false)]
        public void PlaybackPad_WithNoAppOrBox_OnlyForAnActiveCecSource(string cecActiveSource, bool shown)
        {
            string keyLog = Log();
            try
            {
                Dictionary<string, string> settings = Settings(keyLog);
                settings["TV_CEC_ACTIVE_SOURCE"] = cecActiveSource;
                TestInput.RunProgram(Program, new[] { "type=playback" }, settings, Wait, "Right");
                Assert.Equal(shown ? new[] { "171 0", "171 1" } : new string[0], Lines(keyLog));
            }
            finally
            {
                File.Delete(keyLog);
            }
        }

        [Fact]
        public void FlipPad_OpensAtXY_AndSendsTheTappedDigit()
        {
            string keyLog = Log();
            try
            {
                // An interactive whiteboard (system-info 40060) opens the PIN pad as the flip pad where x/y put it.
                string output = TestInput.RunProgram(Program, new[] { "type=NUM_PIN", "x=100.5", "y=200" }, Settings(keyLog, ";40060=1"), "screen", "tap NUM5_BTN");
                Assert.Contains(" pos=(100,200)", output.Split('\n')[0]);
                Assert.Equal(new[] { "14 0", "14 1" }, Lines(keyLog));
            }
            finally
            {
                File.Delete(keyLog);
            }
        }
    }
}
