using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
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

        // The host's main returns once the loop ends; the engine's watchdog thread then keeps the process, which the TV
        // ends at that point: so does this run.
        private static string Run(string[] args, string keyLog, params string[] lines)
        {
            var start = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "Com.Quavilor.TV.VirtualRemote")) { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            Array.ForEach(args, start.ArgumentList.Add);
            start.Environment["TV_VIRTUAL_KEY_LOG"] = keyLog;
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

            string unknown = Run(new[] { "type=NOT_A_PAD" }, "", Wait, "screen");
            Assert.Contains("RootLayout", unknown);
            Assert.DoesNotContain("CustomButton", unknown);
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
