using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Tests.P142
{
    /// <summary>
    /// Runs 141's CoBA host program in a process of its own, as the TV starts it: the engine loads VRView (142) from its
    /// package through the registry and hands it the app-control extras; key input lines drive the pad. Reads the screen
    /// it shows and the keys it sends through the virtual key device (TV_VIRTUAL_KEY_LOG).
    /// </summary>
    public class VRViewTests
    {
        // The pad builds its keys on the loop's timers.
        private const string Wait = "hold Shift_L 1500";

        // The run ends when the host's main returns (the loop has ended and OnTerminate has finished the engine).
        private static string Run(string[] args, string keyLog, params string[] lines)
        {
            var start = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "Com.Quavilor.TV.VirtualRemote")) { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            Array.ForEach(args, start.ArgumentList.Add);
            start.Environment["TV_VIRTUAL_KEY_LOG"] = keyLog;
            start.Environment["TV_AVOC"] = "audio_format=3"; // the TV's audio format PCM, one the audio format tile lists
            using (Process process = Process.Start(start))
            using (var ended = new ManualResetEventSlim())
            {
                process.ErrorDataReceived += (sender, e) => { if (e.Data == null || e.Data.Contains("[PERFORMANCE_TEST]: Main END")) ended.Set(); };
                process.BeginErrorReadLine();
                var output = process.StandardOutput.ReadToEndAsync();
                process.StandardInput.Write(string.Join("\n", lines) + "\nquit\n");
                process.StandardInput.Close();
                Assert.True(ended.Wait(60000));
                process.Kill(true);
                process.WaitForExit();
                return output.Result;
            }
        }

        [Fact]
        public void TypeExtra_ChoosesThePad_AnUnknownTypeShowsNone()
        {
            string pin = Run(new[] { "type=NUM_PIN" }, "", Wait, "screen");
            Assert.Contains("CustomButton name=\"NUM0_BTN\"", pin);
            Assert.Contains("CustomButton name=\"DONE_BTN\"", pin);

            // With no set-top box (no MBR activity held) the default number pad is the TV's channel pad, with the minus key.
            string zapping = Run(new[] { "type=NUM_DEFAULT" }, "", "hold Shift_L 3000", "screen");
            Assert.Contains("CustomButton name=\"MINUS_BTN\"", zapping);

            string unknown = Run(new[] { "type=NOT_A_PAD" }, "", Wait, "screen");
            Assert.Contains("RootLayout", unknown);
            Assert.DoesNotContain("CustomButton", unknown);
        }

        // The settings tiles' titles ("SID_..." texts) from left to right, on each screen the output shows.
        private static List<List<string>> Tiles(string output)
        {
            return output.Split("Window title").Skip(1).Select(screen =>
            {
                var tiles = new List<(int X, string Title)>();
                int? x = null;
                foreach (string line in screen.Split('\n'))
                {
                    Match tile = Regex.Match(line, @"TileButton .* pos=\((-?\d+),\d+\) size=\(\d+,(\d+)\)");
                    if (tile.Success)
                    {
                        x = tile.Groups[2].Value == "0" ? null : int.Parse(tile.Groups[1].Value);
                    }
                    Match title = Regex.Match(line, @"TextBox .* text=""(SID_[^""]*)""");
                    if (x != null && title.Success)
                    {
                        tiles.Add((x.Value, title.Groups[1].Value));
                        x = null;
                    }
                }
                return tiles.OrderBy(t => t.X).Select(t => t.Title).ToList();
            }).ToList();
        }

        [Fact]
        public void SettingsPad_ShowsTheQuickSettingsLayers_AndMovesOneInEditMode()
        {
            // The engine loads s/firstscreen's child s/setting (006's package) and hands its layers to the pad. Right focuses
            // picture mode (after More); a long Return starts the move, Right moves it past the sleep timer, Return commits it:
            // 006 saves the order and reloads its row, and the pad shows the row as 006 now orders it.
            List<List<string>> screens = Tiles(Run(new[] { "type=SETTING" }, "", "hold Shift_L 5000", "screen", "Right", "hold Shift_L 500", "hold Return 1500", "Right", "hold Shift_L 1000", "screen", "Return", "hold Shift_L 2000", "screen"));
            Assert.Equal(new[] { "SID_PICTURE_MODE", "SID_SLEEP_TIMER", "SID_SOUND_MODE", "SID_CAPTION", "SID_PCM" }, screens[0]);
            Assert.Equal(new[] { "SID_SLEEP_TIMER", "SID_PICTURE_MODE", "SID_SOUND_MODE", "SID_CAPTION", "SID_PCM" }, screens[1]);
            Assert.Equal(screens[1], screens[2]);
        }

        [Fact]
        public void NumberPad_UpFromTheTopRowOpensTheSettingsPad_BackClosesIt()
        {
            // Up on the number pad's top row stores its state and has the platform relaunch VRView with the settings pad
            // (the "launch" line is that relaunch, whose row the engine builds over the next seconds, as for the settings pad above);
            // Back closes the settings pad (the window hides).
            string output = Run(new[] { "type=NUM_DEFAULT" }, "", Wait, "Up", "launch type=SETTING launch_mode=more_key", "hold Shift_L 5000", "screen", "XF86Back", Wait, "screen");
            string[] windows = output.Split('\n').Where(line => line.StartsWith("Window title")).ToArray();
            Assert.Contains("SID_PICTURE_MODE", Tiles(output)[0]);
            Assert.Equal(new[] { false, true }, windows.Select(window => window.EndsWith(" hidden")));
        }

        [Fact]
        public void NumberPad_SendsTheFocusedDigits()
        {
            string keyLog = Path.Combine(Path.GetTempPath(), "p142-keys-" + Guid.NewGuid().ToString("N"));
            try
            {
                // The PIN pad starts on 1: Right, Return sends 2; Right, Return sends 3 (X key codes 11, 12), each as a
                // press (down, up) and a release.
                Run(new[] { "type=NUM_PIN" }, keyLog, Wait, "Right", "Return", "Right", "Return");
                Assert.Equal(new[] { "11 0", "11 1", "11 1", "12 0", "12 1", "12 1" }, File.ReadAllLines(keyLog));
            }
            finally
            {
                File.Delete(keyLog);
            }
        }
    }
}
