using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests.P068
{
    /// <summary>
    /// Starts the wizard program (068, built beside the tests) with a wizard type, its config file
    /// (shared/config beside the program) and scripted input lines. The wizard's manager sets up
    /// process-wide modules (logger, thread pool) once, so each launch is its own process.
    /// </summary>
    [Collection("Host")]
    public class WizardTests
    {
        private const string Native = "message org.tizen.wizard WizardPort ";

        public WizardTests()
        {
            // The step indicator's arrows load the platform's common frame folders.
            foreach (string name in new[] { "i_icon_arrow_m", "i_icon_arrow_s", "i_img_stepindicator_checked" })
            {
                TestInput.CommonFrames(name, 2);
            }
        }

        private static string Run(string input, string type, string config)
        {
            var start = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "Tizen.TV.App.Wizard"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.ArgumentList.Add("type=" + type);
            start.ArgumentList.Add("uri=" + Path.Combine(AppContext.BaseDirectory, "shared", "config", config));
            using (Process wizard = Process.Start(start))
            {
                var error = wizard.StandardError.ReadToEndAsync();
                wizard.StandardInput.Write(input);
                wizard.StandardInput.Close();
                string output = wizard.StandardOutput.ReadToEnd();
                Assert.True(wizard.WaitForExit(60000));
                return output + error.Result;
            }
        }

        // Job 1: the native wizard reports its loaded pages and then a move; the wizard follows it
        // to the next page of the config.
        [Fact]
        public void NativePageMoveGoesToTheNextPage()
        {
            string log = Run(Native + "cmd=finishLoading data=[\"sample-first-page\",\"sample-second-page\",\"sample-last-page\"]\n"
                + Native + "cmd=notifyNextPage cur=sample-second-page prev=sample-first-page\n",
                "SAMPLE_SETUP", "wizard-sample_page.json");

            Assert.Contains("ProcessPage CurrentPageName: sample-second-page", log);
            Assert.Contains("ProcessPage BeforePageName: sample-first-page", log);
        }

        // Job 2: the hotplug activity is loaded from its package's built DLL (through the registry)
        // and shows its scanning page.
        [Fact]
        public void HotplugActivityShowsItsScanningPage()
        {
            string screen = Run("screen\n", "HOTPLUG_SETUP", "wizard-hotplug.json");

            Assert.Contains("HotplugPageEx name=\"ConnectedSourceNotificationScreen\"", screen);
            Assert.Contains("text=\"TV_SID_OOBE_CAJUL_REMOTE_SCANNING_DEVICE\"", screen);
        }

        // Job 3: "exitApp" on the WizardPort message port invokes "terminate_wizard", which ends
        // the program before it reads the next line.
        [Fact]
        public void ExitAppMessageTerminatesTheWizard()
        {
            string screen = Run(Native + "cmd=exitApp\nscreen\n", "SAMPLE_SETUP", "wizard-sample_page.json");

            Assert.Contains("Command : terminate_wizard", screen);
            Assert.DoesNotContain("Window title", screen);
        }
    }
}
