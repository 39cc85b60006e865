using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Tests.P142
{
    /// <summary>
    /// Runs 141's CoBA host with VRView's settings pad (006's quick-settings layers) while the settings service reports
    /// menus disabled, and reads the toast and message box that 006 shows through the presentation. The tiles' order is
    /// the engine's saved one, so the keys are chosen from the screen the pad shows.
    /// </summary>
    public class VRViewMessageTests
    {
        [Fact]
        public void DisabledSettings_ShowTheirToastAndMessageBox()
        {
            var start = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "Com.Quavilor.TV.VirtualRemote"), "type=SETTING") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            start.Environment["TV_SETTINGS_DISABLED"] = "sleeptimer;sound-mode";
            var output = new StringBuilder();
            using (Process process = Process.Start(start))
            using (var ended = new ManualResetEventSlim())
            {
                process.OutputDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
                process.ErrorDataReceived += (sender, e) => { if (e.Data == null || e.Data.Contains("[PERFORMANCE_TEST]: Main END")) ended.Set(); };
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();

                // The screen printed after the input lines: its text once it has stopped growing.
                string Screen(params string[] lines)
                {
                    int shown;
                    lock (output) shown = Regex.Matches(output.ToString(), "Window title").Count;
                    Array.ForEach(lines.Append("screen").ToArray(), process.StandardInput.WriteLine);
                    string last = null;
                    for (int i = 0; i < 60; i++)
                    {
                        Thread.Sleep(1000);
                        string now;
                        lock (output) now = output.ToString();
                        if (now == last && Regex.Matches(now, "Window title").Count > shown)
                            return now.Substring(now.LastIndexOf("Window title"));
                        last = now;
                    }
                    throw new TimeoutException(last);
                }

                // The list's tiles by title (their item index) and the focused one.
                int focused = -1;
                var tiles = new Dictionary<string, int>();
                for (int i = 0; i < 10 && !(tiles.ContainsKey("SID_SLEEP_TIMER") && tiles.ContainsKey("SID_SOUND_MODE")); i++)
                {
                    int tile = -1;
                    foreach (string line in Screen("hold Shift_L 3000").Split('\n'))
                    {
                        Match item = Regex.Match(line, @"TileButton name=""ItemView0-(\d+)"".*?( focused)?\s*$");
                        Match title = Regex.Match(line, @"text=""(SID_[A-Z_]+)""");
                        if (item.Success)
                            tile = int.Parse(item.Groups[1].Value);
                        if (item.Success && item.Groups[2].Success)
                            focused = tile;
                        if (title.Success && tile >= 0)
                            tiles[title.Groups[1].Value] = tile;
                        tile = title.Success ? -1 : tile;
                    }
                }
                string[] Move(int from, int to) => Enumerable.Repeat(to > from ? "Right" : "Left", Math.Abs(to - from)).Append("hold Shift_L 500").ToArray();

                // The disabled sleep timer shows the toast; the disabled sound mode shows its message box, whose OK closes it.
                string toast = Screen(Move(focused, tiles["SID_SLEEP_TIMER"]).Append("Return").Append("hold Shift_L 1000").ToArray());
                Assert.Matches(@"PopupToast name=""EdenToast""[^\n]*\n(\s+[^\n]*\n)*?\s+TextBox name="""" text=""COM_TV_SID_THIS_FUNCTION_ISNT_AVAILABLE""", toast);
                Assert.DoesNotContain("EdenMessage", toast);

                string box = Screen(Move(tiles["SID_SLEEP_TIMER"], tiles["SID_SOUND_MODE"]).Append("Return").Append("hold Shift_L 1000").ToArray());
                Assert.Matches(@"PopupBottom name=""EdenMessage""[^\n]*\n(\s+[^\n]*\n)*?\s+TextBox name=""[^""]*"" text=""COM_TV_SID_THIS_FUNCTION_ISNT_AVAILABLE""", box);
                Assert.Matches(@"ButtonBasicText name=""[^""]*"" text=""COM_SID_OK"".* focused", box);

                Assert.DoesNotContain("EdenMessage", Screen("Return", "hold Shift_L 1000"));
                process.StandardInput.WriteLine("quit");
                process.StandardInput.Close();
                Assert.True(ended.Wait(60000));
                process.Kill(true);
                process.WaitForExit();
            }
        }
    }
}
