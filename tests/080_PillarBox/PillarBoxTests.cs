/*
 * Runs the pillar box program inside the test process with launch keys, scripted input and an
 * optional action queued on its loop, and returns what it printed. The pillar's layout depends on
 * the ratio key set before each run, on launch keys for colour and position, and on the pillar
 * metadata of the current full-screen app. That metadata is read from a temporary registry of four
 * apps. Full-screen changes are injected by setting the event args' application id and calling the
 * program's private handler through reflection.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using PillarBox;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.TV.Application;
using Tizen.TV.FLUX;
using Xunit;

namespace Tests.P080
{
    /// <summary>
    /// Runs PillarBox's Program on the host stand-in: launch keys, a scripted input and the
    /// "screen" output.
    /// </summary>
    [Collection("Host")]
    public class PillarBoxTests : IDisposable
    {
        /// <summary>
        /// Written as KEY=value into the system info variable. Each SetRatio overwrites the whole
        /// variable, so only this key is set.
        /// </summary>
        private const string RatioKey = "com.quavilor/featureconf/appfw.aul_extension.pillarbox_resolution";
        private readonly string registry = Path.Combine(Path.GetTempPath(), "p080-applications-" + Guid.NewGuid() + ".json");

        public PillarBoxTests()
        {
            // The apps cover the metadata cases: no display, a named background type, and an image
            // path relative to the app's shared resources.
            File.WriteAllText(registry, @"[
  { ""id"": ""com.quavilor.tv.pillarbox"", ""exec"": ""PillarBox"" },
  { ""id"": ""com.test.nodisplay"", ""metadata"": { ""http://quavilor.com/tv/metadata/pillarbox/type"": ""nodisplay"" } },
  { ""id"": ""com.test.game"", ""metadata"": { ""http://quavilor.com/tv/metadata/pillarbox/type"": ""home-game"" } },
  { ""id"": ""com.test.own"", ""metadata"": { ""http://quavilor.com/tv/metadata/pillarbox/type"": ""bg/own.png"" } }
]");
            Environment.SetEnvironmentVariable("TV_APPLICATIONS", registry);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TV_APPLICATIONS", null);
            File.Delete(registry);
        }

        /// <summary>
        /// Sets the TV's pillarbox ratio key (0 16:9, 1 21:9, 2 32:9) where the native stand-in reads it.
        /// </summary>
        private static void SetRatio(int value)
        {
            SystemConfigUtil.Instance.SetEnvironmentVariable("TV_SYSTEM_INFO", RatioKey + "=" + value, 1);
        }

        /// <summary>
        /// A fullscreen change as the platform reports it to the program's handler.
        /// </summary>
        private static void FullscreenChanged(string appId)
        {
            var args = new FullscreenApplicationChangedEventArgs();
            // ApplicationId is set by reflection. The static handler receives a null sender.
            typeof(FullscreenApplicationChangedEventArgs).GetProperty("ApplicationId").SetValue(args, appId);
            typeof(Program).GetMethod("OnFullscreenApplicationChanged", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { null, args });
        }

        /// <summary>
        /// Runs the program with these launch keys and input lines; beforeInput runs on the loop
        /// before the first line. Returns what it printed.
        /// </summary>
        private static string Run(string input, Action beforeInput, params string[] args)
        {
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            var output = new StringWriter();
            try
            {
                Console.SetIn(new StringReader(input));
                Console.SetOut(output);
                if (beforeInput != null)
                {
                    // Posted before Run starts, so the action waits in the queue and runs on the
                    // program's own loop rather than on the test thread.
                    new TizenSynchronizationContext().Post(_ => beforeInput(), null);
                }
                var app = new Program("", NUIApplication.WindowMode.Transparent);
                app.Run(args);
                // Disposing lets the next Run build a new program in the same process.
                app.Dispose();
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }
            return output.ToString();
        }

        [Fact]
        public void LaunchKeysLayOutAndColourThePillar()
        {
            SetRatio(1);
            // At ratio 1, UnitX=30 comes out as x 240, while PixelY=12 and PixelH=900 appear
            // unchanged and #FF0000 becomes colour (1,0,0,1).
            string screen = Run("screen\nquit\n", null, "BGColor=#FF0000", "UnitX=30", "PixelY=12", "PixelH=900");

            Assert.Contains("    PillarView name=\"\" pos=(240,12) size=(1920,900) color=(1,0,0,1)", screen);
        }

        [Fact]
        public void BGTypeShowsTheRatiosImage()
        {
            SetRatio(2);
            string screen = Run("screen\n", null, "BGType=home-media");

            // Ratio value 2 appears as -329 in the image name (value 1 as -219 below), followed by
            // the BGType. The file must also ship with the build.
            Assert.Matches("PillarView .* image=\\S*/res/images/pillarbox-image_-329-home-media\\.png", screen);
            Assert.True(File.Exists(Path.Combine(AppContext.BaseDirectory, "res/images/pillarbox-image_-329-home-media.png")));
        }

        [Fact]
        public void FullscreenAppsMetadataChoosesThePillar()
        {
            SetRatio(1);
            // Makes native code report the game app as full screen at launch. The value is cleared
            // in finally.
            SystemConfigUtil.Instance.SetEnvironmentVariable("TV_FULLSCREEN_APP", "com.test.game", 1);
            try
            {
                string game = Run("screen\n", null);
                // The own app's image comes from its shared resources, nodisplay falls back to a
                // plain pillar, and a bare fullscreen line reports no app.
                string changed = Run("fullscreen com.test.own\nscreen\nfullscreen com.test.nodisplay\nscreen\nfullscreen\n", null);

                Assert.Matches("PillarView .* image=\\S*/res/images/pillarbox-image_-219-home-game\\.png", game);
                Assert.Matches("PillarView .* image=\\S*/apps/com\\.test\\.own/shared/res/bg/own\\.png", changed);
                // nodisplay gives a black full-size pillar of 1920x1080 rather than no pillar.
                Assert.Contains("PillarView name=\"\" pos=(0,0) size=(1920,1080) color=(0,0,0,1)", changed);
            }
            finally
            {
                SystemConfigUtil.Instance.SetEnvironmentVariable("TV_FULLSCREEN_APP", "", 1);
            }
        }

        [Fact]
        public void OwnFullscreenAndSkippedMetadataLeaveTheBackdrop()
        {
            SetRatio(1);
            // With the program's own id as the full-screen app, the green launch colour stays.
            string own = Run("screen\n", () => FullscreenChanged(Pillar.MyAppId), "BGColor=#00FF00");
            // With metadata_skip=on, the nodisplay metadata is ignored and the launch colour
            // stays.
            string skipped = Run("screen\n", () => FullscreenChanged("com.test.nodisplay"), "metadata_skip=on", "BGColor=#00FF00");
            // A separate run switches the skip off again, since later runs do not pass that key.
            Run("quit\n", null, "metadata_skip=off");

            Assert.Contains("color=(0,1,0,1)", own);
            Assert.Contains("color=(0,1,0,1)", skipped);
        }

        [Fact]
        public void SixteenByNineShowsNoPillar()
        {
            SetRatio(0);
            // At ratio 0 no pillar is drawn, even with a colour, a unit and a full-screen game.
            string screen = Run("screen\n", () => FullscreenChanged("com.test.game"), "BGColor=#FF0000", "UnitX=30");

            Assert.Contains("Window", screen);
            Assert.DoesNotContain("PillarView", screen);
        }

        [Fact]
        public void BackExitsBeforeLaterInput()
        {
            SetRatio(1);
            // XF86Back ends the program, so the following screen line is never handled.
            string screen = Run("XF86Back\nscreen\n", null, "BGColor=#FF0000");

            Assert.DoesNotContain("PillarView", screen);
        }
    }
}
