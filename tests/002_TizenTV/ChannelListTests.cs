/*
 * Drives the channel list Program end to end through the console. Run puts the channel table in
 * the environment and swaps standard input for a TypedInput that hands over one line per read. It
 * sends output and errors to one buffer, runs the program, then restores the console and clears
 * the window's layer and the event handlers the run left, so each run starts fresh. Tests count
 * the "Window title=" dumps printed for "screen" lines, look at each dump's text and check the
 * tuned service id afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.TV.App.ChannelList.ChannelList;
using Tizen.TV.App.ChannelList.Common;
using Tizen.TV.FLUX;
using Tizen.TV.System;
using Xunit;

namespace Tests.P002
{
    /// <summary>
    /// Runs the channel list program on the host stand-in over a channel table (TV_CHANNELS, read by
    /// the tuner stand-in); each input line comes a little after the program's loop has come to the one
    /// before (a busy machine's loop falls behind the typing), as typed, and a line "*" runs the test's
    /// step on the program's loop.
    /// </summary>
    [Collection("Host")]
    public class ChannelListTests
    {
        /// <summary>
        /// Reader whose ReadLine paces the program; a "*" line is swallowed, the test's step is
        /// posted, and an empty line is returned in its place.
        /// </summary>
        internal sealed class TypedInput : StringReader
        {
            /// <summary>
            /// The test's action for "*" lines; it is null when Run is called without one, so only
            /// inputs with no "*" may omit it.
            /// </summary>
            private readonly Action step;

            public TypedInput(string text, Action step) : base(text) => this.step = step;

            public override string ReadLine()
            {
                // Every read pays the 300 ms pause between the two LoopReached calls, including
                // the final read at end of text, so a run lasts at least 0.3 s per input line.
                TestInput.LoopReached();
                Thread.Sleep(300);
                TestInput.LoopReached();
                string line = base.ReadLine();
                // Lines other than "*" pass through unchanged, including null at the end of the
                // text, which ends the program's input.
                if (line != "*")
                    return line;
                // Posting through a TizenSynchronizationContext runs step on the program's loop,
                // not on the reading thread; "" is returned so the program still reads a line.
                new TizenSynchronizationContext().Post(_ => step(), null);
                return "";
            }
        }

        /// <summary>
        /// Runs Program with the table and input; returns what it printed and logged.
        /// </summary>
        internal static string Run(string table, string input, Action step = null)
        {
            // Overwrite is 1, so each run replaces the previous table; nothing here clears it
            // after the run.
            SystemConfigUtil.Instance.SetEnvironmentVariable("TV_CHANNELS", table, 1);
            // The old reader and writers are saved so the finally block can put them back even if
            // Program.Run throws.
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out, oldError = Console.Error;
            var output = new StringWriter();
            try
            {
                Console.SetIn(new TypedInput(input, step));
                Console.SetOut(output);
                // Errors share the output buffer, so prints and logs come back in the order they
                // were written.
                Console.SetError(output);
                new Program().Run(new string[0]);
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
                Console.SetError(oldError);
                // The views the run added to the default layer are removed, then the handlers on
                // the named events are dropped, so nothing from one run reacts during the next.
                Window.Instance.GetDefaultLayer().Children.Clear();
                TestInput.Ended(typeof(Program).Assembly);
                TestInput.DropHandlers(typeof(CategoryViewModel), null, typeof(CategoryViewModel).Assembly, "CategoryFocused", "CategorySelected");
                TestInput.DropHandlers(typeof(NumberInput), null, typeof(Program).Assembly, "NumberEntered");
                TestInput.DropHandlers(typeof(ChannelListApp), null, typeof(Program).Assembly, "ExitApp");
            }
            return output.ToString();
        }

        /// <summary>
        /// Splitting gives one more piece than there are markers: two dumps give three pieces, so
        /// 2; piece 0 is the text before the first dump.
        /// </summary>
        private static int Screens(string output) => output.Split("Window title=").Length - 1;

        [Fact]
        public void WithoutChannelListsItExits()
        {
            // With an empty table no dump is printed for the "screen" line.
            Assert.Equal(0, Screens(Run("", "screen\n")));
        }

        [Fact]
        public void ListsComeFromTheTableDownFromAllShowsTheFavouritesAndChoosingAChannelTunesAndExits()
        {
            // Each table entry is serviceId=number with an optional ",fav"; only 202 is a
            // favourite here.
            string output = Run("201=7-1;202=9,fav;203=11-2", "focus\nscreen\nLeft\nDown\nscreen\nUp\nRight\nDown\nReturn\nscreen\n");
            // screens[1] is the first dump, of all channels; screens[2] is the dump after moving
            // down to the favourites.
            string[] screens = output.Split("Window title=");

            Assert.Equal(2, Screens(output));
            Assert.Contains("text=\"COM_SID_ALL_CHANNELS_ABBRVIATION\"", screens[1]);
            Assert.Contains("text=\"Favorites 1\"", screens[1]);
            Assert.Contains("text=\"11-2\"", screens[1]);
            // The second dump lists only 9, the favourite, and none of the other channels.
            Assert.Contains("text=\"9\"", screens[2]);
            Assert.DoesNotContain("text=\"7-1\"", screens[2]);
            Assert.DoesNotContain("text=\"11-2\"", screens[2]);
            // Return on the favourite tunes 202; the final "screen" prints nothing, so the count
            // stays at 2.
            Assert.Equal(202ul, TVSUtil.GetCurrentServiceId());
        }

        [Fact]
        public void NumberKeysTuneAndANumberWithoutAChannelIsRefused()
        {
            // 5 matches no channel, so the program keeps running and the final "screen" prints one
            // dump.
            string refused = Run("301=7-1;302=9", "5\nReturn\nscreen\n");
            // 7, minus, 1 types 7-1; the 100 empty lines add about 30 s of pauses before "screen",
            // and no dump is expected, because by then 301 is tuned and the program has exited.
            string tuned = Run("301=7-1;302=9", "7\nminus\n1\n" + new string('\n', 100) + "screen\n");

            Assert.Equal(1, Screens(refused));
            Assert.Equal(0, Screens(tuned));
            // Checked after both runs: the refused run tunes nothing, so 301 comes from the typed
            // 7-1.
            Assert.Equal(301ul, TVSUtil.GetCurrentServiceId());
        }

        [Fact]
        public void AfterATurnToPortraitAndBackReturnOnEditLaunchesTheManagerOnce()
        {
            // Rotation state 2 with a portrait resize, then state 0 with a landscape resize,
            // before moving to the edit button and pressing Return; XF86Exit ends the run.
            string output = Run("501=7-1;502=9,fav", "focus\nvconf db/sysman/rotation_state=i:2\nresize 1080 1920\nvconf db/sysman/rotation_state=i:0\nresize 1920 1080\nfocus\nLeft\nUp\nLeft\nRight\nReturn\nXF86Exit\n");

            // The launch request must appear exactly once, although layouts were built for both
            // orientations.
            Assert.Equal(1, output.Split("launch request to org.tizen.channel-manager").Length - 1);
        }

        [Fact]
        public void BackExitsTheAntennaReloadsEditLaunchesTheManagerFocusReturnsAndRotationTurns()
        {
            // Two antennas are set for both runs; they are cleared below, together with rotation
            // and window size, since all three outlive Run.
            SystemConfigUtil.Instance.SetEnvironmentVariable("TV_ANTENNAS", "0:0;1:0", 1);
            // XF86Back as the first key ends the program, so the "screen" after it prints nothing.
            string back = Run("401=5;402=6", "XF86Back\nscreen\n");
            // Found by the first step on the window's default layer and reused by the later steps.
            IChannelListLayout layout = null;
            // One action per "*" in the input, run in order; the fifth runs after the turn to
            // portrait, so it looks up the VerticalChannelListLayout instead of using layout.
            var steps = new System.Collections.Generic.Queue<Action>(new Action[]
            {
                () => FocusManager.Instance.SetCurrentFocusView(layout.AntennaButton),
                () => FocusManager.Instance.SetCurrentFocusView(layout.EditButton),
                () => Assert.Same(layout.ChannelList.GetLoadedItemView(0, 0), FocusManager.Instance.GetCurrentFocusView()),
                () => Vconf.SetInt("db/sysman/rotation_state", 2),
                () => FocusManager.Instance.SetCurrentFocusView(Window.Instance.GetDefaultLayer().Children.OfType<VerticalChannelListLayout>().Single().EditButton),
            });
            // Return on the antenna button, Return on edit, focus out and back (step 3 checks
            // focus is on the list's first item), a turn to portrait, then Return on the portrait
            // edit button.
            string edit = Run("401=5;402=6", "focus\n*\nReturn\nDown\nReturn\nscreen\n*\nReturn\nfocus out\nDown\nfocus\n*\n*\nresize 1080 1920\nscreen\n*\nReturn\nXF86Exit\n", () =>
            {
                // ??= keeps the first layout found; Single throws if the layer holds none or more
                // than one.
                layout ??= Window.Instance.GetDefaultLayer().Children.OfType<IChannelListLayout>().Single();
                steps.Dequeue()();
            });
            SystemConfigUtil.Instance.SetEnvironmentVariable("TV_ANTENNAS", "", 1);
            Vconf.SetInt("db/sysman/rotation_state", 0);
            Window.Instance.WindowSize = new Size2D(1920, 1080);

            Assert.Equal(0, Screens(back));
            // Only the text from the first mention of the portrait layout onward, so the checks
            // below read the portrait screen.
            string portrait = edit.Substring(edit.IndexOf("VerticalChannelListLayout"));
            Assert.Equal(2, edit.Split("launch request to org.tizen.channel-manager").Length - 1);
            Assert.Contains("text=\"SID_CABLE_KR_DTV\"", portrait);
            Assert.Contains("text=\"TV_SID_EDIT_CHANNELS\"", portrait);
            // Two category loads: one at start and one after Return on the antenna button.
            Assert.Equal(2, edit.Split("[BEGIN] LoadCategories").Length - 1);
        }
    }
}
