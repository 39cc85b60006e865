using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Tizen.NUI;
using Tizen.TV.App.ChannelList.ChannelManager;
using Tizen.TV.App.ChannelList.Common;
using Tizen.TV.FLUX;
using Tizen.TV.System;
using Xunit;
using static Tests.P002.ChannelListTests;

namespace Tests.P003
{
    /// <summary>
    /// Runs the channel manager program on the host stand-in over a channel table (TV_CHANNELS) and
    /// the tuner's supported features (TV_CHANNEL_FEATURES), input typed as in the channel list's tests.
    /// </summary>
    [Collection("Host")]
    public class ChannelManagerTests
    {
        private static string Run(string table, string features, string input, Action step = null)
        {
            SystemConfigUtil.Instance.SetEnvironmentVariable("TV_CHANNELS", table, 1);
            SystemConfigUtil.Instance.SetEnvironmentVariable("TV_CHANNEL_FEATURES", features, 1);
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out, oldError = Console.Error;
            var output = new StringWriter();
            var program = new Program();
            try
            {
                Console.SetIn(new TypedInput(input, step));
                Console.SetOut(output);
                Console.SetError(output);
                program.Run(new string[0]);
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
                Console.SetError(oldError);
                Window.Instance.GetDefaultLayer().Children.Clear();
                TestInput.Ended(typeof(Program).Assembly);
                // Its handlers of the static events, and a number typed before it ended (Back drops it), leave with it too:
                // else a number sent later on the number timer's thread tunes and exits through every earlier run's handlers,
                // and an Exit() of theirs that comes after this run has ended ends the next run at once.
                TestInput.DropHandlers(typeof(NumberInput), null, typeof(Program).Assembly, "NumberEntered");
                TestInput.DropHandlers(typeof(ChannelManagerApp), null, typeof(Program).Assembly, "ExitApp");
                object app = typeof(Program).GetField("channelManagerApp", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(program);
                (typeof(ChannelManagerApp).GetField("numberInput", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app) as NumberInput)?.ProcessKey("XF86Back");
            }
            return output.ToString();
        }

        private static int Screens(string output) => output.Split("Window title=").Length - 1;

        [Fact]
        public void TheScreenShowsTheListsAndTheSupportedFeaturesAndTurnsToPortrait()
        {
            string output = Run("601=7-1;602=9,fav", "0,3", "screen\n*\nresize 1080 1920\nscreen\n", () => Vconf.SetInt("db/sysman/rotation_state", 2));
            Vconf.SetInt("db/sysman/rotation_state", 0);
            Window.Instance.WindowSize = new Size2D(1920, 1080);
            string[] screens = output.Split("Window title=");

            Assert.Contains("text=\"COM_SID_ALL_CHANNELS_ABBRVIATION\"", screens[1]);
            Assert.Contains("text=\"Favorites 1\"", screens[1]);
            Assert.Contains("text=\"7-1\"", screens[1]);
            Assert.Contains("text=\"COM_CHANGE_NUMBER_ABBR_13\"", screens[1]);
            Assert.Contains("text=\"SID_SEARCH\"", screens[1]);
            Assert.Contains("text=\"TV_SID_CH_SAVE_AND_EXIT\"", screens[1]);
            Assert.DoesNotContain("text=\"SID_LOCK\"", screens[1]);
            Assert.Contains("VerticalChannelManagerLayout", screens[1]);
            // The portrait screen (MainPortraitCHManager) is the one the Horizontal layout holds.
            Assert.Contains("HorizontalChannelManagerLayout", screens[2]);
            Assert.DoesNotContain("VerticalChannelManagerLayout", screens[2]);
        }

        [Fact]
        public void ANumberIsSentAfterThreeSecondsTunesAndExits()
        {
            string output = Run("701=7-1;702=25", "", "2\n5\n" + new string('\n', 12) + "screen\n");

            Assert.Equal(0, Screens(output));
            Assert.Equal(702ul, TVSUtil.GetCurrentServiceId());
        }

        // The channel number on the focused tile of a screen.
        private static string Focused(string screen) => Regex.Match(screen, "focused.*?TextBox name=\"\" text=\"([^\"]*)\"", RegexOptions.Singleline).Groups[1].Value;

        [Fact]
        public void ChannelDownPagesTheChannelListAndChannelUpPagesBack()
        {
            string table = string.Join(";", Enumerable.Range(1, 30).Select(n => $"{800 + n}={n}"));
            string[] screens = Run(table, "", "XF86LowerChannel\n\n\nscreen\nXF86RaiseChannel\n\n\nscreen\n").Split("Window title=");

            // Ten tiles and part of the eleventh are shown: the next page starts at the eleventh.
            Assert.Equal("11", Focused(screens[1]));
            Assert.Equal("10", Focused(screens[2]));
        }

        [Fact]
        public void ExitEndsTheProgramEvenWithANumberTyped()
        {
            Assert.Equal(0, Screens(Run("951=7-1;952=2", "", "2\nXF86Exit\nscreen\n")));
            Assert.Equal(951ul, TVSUtil.GetCurrentServiceId());
        }

        [Fact]
        public void BackFirstDropsATypedNumberThenExits()
        {
            string output = Run("901=7-1;902=2", "", "2\nXF86Back\nscreen\nXF86Back\nscreen\n");

            Assert.Equal(1, Screens(output));
            Assert.Equal(901ul, TVSUtil.GetCurrentServiceId());
        }
    }
}
