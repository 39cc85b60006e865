using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using System.Threading;
using Xunit;

namespace Tests.P068
{
    /// <summary>
    /// Starts the wizard program (068, built beside the tests) with a wizard type, its config file
    /// (shared/config beside the program) and scripted input lines. The wizard's manager sets up
    /// process-wide modules (logger, thread pool) once, so each launch is its own process (or, where the
    /// test makes an activity's calls, its own load context).
    /// </summary>
    [Collection("Host")]
    public class WizardTests
    {
        private const string Native = "message org.tizen.wizard WizardPort ";

        /// <summary>
        /// Runs the wizard with steps of input: the first is sent at once, each later one (after the log
        /// text before it) once the wizard has logged that text; the input ends after the last.
        /// env: NAME=value settings of the platform (DEVICE_DETECTOR lists the devices the detector finds).
        /// </summary>
        private static string Run(string type, string config, string[] env, params string[] steps)
        {
            var start = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "Tizen.TV.App.Wizard"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.ArgumentList.Add("type=" + type);
            start.ArgumentList.Add("uri=" + Path.Combine(AppContext.BaseDirectory, "shared", "config", config));
            foreach (string setting in env)
            {
                start.Environment[setting.Substring(0, setting.IndexOf('='))] = setting.Substring(setting.IndexOf('=') + 1);
            }
            var log = new StringBuilder();
            using (Process wizard = Process.Start(start))
            {
                DataReceivedEventHandler add = (sender, e) => { lock (log) log.AppendLine(e.Data); };
                wizard.OutputDataReceived += add;
                wizard.ErrorDataReceived += add;
                wizard.BeginOutputReadLine();
                wizard.BeginErrorReadLine();
                try
                {
                    for (int i = 0; i < steps.Length; i += 2)
                    {
                        var clock = Stopwatch.StartNew();
                        while (i > 0 && !Logged(log, steps[i - 1]) && !wizard.HasExited)
                        {
                            Assert.True(clock.ElapsedMilliseconds < 60000, "no \"" + steps[i - 1] + "\" logged");
                            Thread.Sleep(20);
                        }
                        wizard.StandardInput.Write(steps[i]);
                        wizard.StandardInput.Flush();
                    }
                    wizard.StandardInput.Close();
                    Assert.True(wizard.WaitForExit(60000));
                    wizard.WaitForExit();
                    return log.ToString();
                }
                finally
                {
                    if (!wizard.HasExited)
                    {
                        wizard.Kill();
                    }
                }
            }
        }

        private static string Run(string input, string type, string config) => Run(type, config, new string[0], input);

        private static bool Logged(StringBuilder log, string text)
        {
            lock (log)
            {
                return log.ToString().Contains(text);
            }
        }

        // The native wizard reports its loaded pages and then its moves; the wizard follows
        // them to the next page of the config and back; going back from the first page exits.
        [Fact]
        public void NativePageMovesGoNextAndBackAndExitBeforeTheFirstPage()
        {
            string log = Run(Native + "cmd=finishLoading data=[\"sample-first-page\",\"sample-second-page\",\"sample-last-page\"]\n"
                + Native + "cmd=notifyNextPage cur=sample-second-page prev=sample-first-page\n"
                + Native + "cmd=notifyPrevPage cur=sample-first-page prev=sample-second-page\n"
                + Native + "cmd=notifyPrevPage cur=sample-first-page prev=sample-first-page\nscreen\n",
                "SAMPLE_SETUP", "wizard-sample_page.json");

            int next = log.IndexOf("ProcessPage CurrentPageName: sample-second-page");
            Assert.Contains("ProcessPage BeforePageName: sample-first-page", log.Substring(next));
            int back = log.IndexOf("ProcessPage CurrentPageName: sample-first-page", next);
            Assert.Contains("ProcessPage BeforePageName: sample-second-page", log.Substring(back));
            Assert.Contains("frist page....ExitApp", log.Substring(back));
            Assert.Contains("> Command : terminate_wizard", log);
            Assert.DoesNotContain("Window title", log);
        }

        // The wizard and all it uses, loaded afresh (its manager sets up process-wide modules once):
        // an activity's calls to the wizard commands (WizardPageControl) are made in its process. The window's
        // virtual screen linker (091) stays the process's one: the native callbacks it sets are process-wide.
        private sealed class Fresh : AssemblyLoadContext
        {
            protected override Assembly Load(AssemblyName name)
            {
                string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
                return File.Exists(path) && !name.Name.StartsWith("xunit") && !name.Name.StartsWith("Microsoft.") && name.Name != "Tizen.TV.Application" ? LoadFromAssemblyPath(path) : null;
            }
        }

        // The input lines of a run; an Action is run on the main loop as an activity's call, then "screen" is read.
        private sealed class Script : TextReader
        {
            private readonly object[] items;
            private readonly SynchronizationContext loop;
            private int next;

            public Script(SynchronizationContext loop, object[] items)
            {
                this.loop = loop;
                this.items = items;
            }

            public override string ReadLine()
            {
                Thread.Sleep(500);
                object item = next < items.Length ? items[next++] : null;
                if (item is Action call)
                {
                    loop.Post(_ => call(), null);
                    return "screen";
                }
                return (string)item;
            }
        }

        // The commands an activity sends: a given page, the step indicator's text, a KPI
        // log (held until the default disclaimer is agreed), the others, and exit.
        [Fact]
        public void ActivityCommandsReachTheWizard()
        {
            var fresh = new Fresh();
            Assembly wizard = fresh.LoadFromAssemblyName(new AssemblyName("Tizen.TV.App.Wizard"));
            Assembly framework = fresh.LoadFromAssemblyName(new AssemblyName("Tizen.TV.Service.Wizard"));
            Type control = framework.GetType("Tizen.TV.Service.Wizard.WizardPageControl");
            Func<string, string, object> value = (type, name) => Enum.Parse(framework.GetType("Tizen.TV.Service.Wizard." + type), name);
            Func<string, object[], Action> call = (name, args) => () => control.GetMethods().First(m => m.Name == name).Invoke(null, args);
            var loop = (SynchronizationContext)Activator.CreateInstance(fresh.LoadFromAssemblyName(new AssemblyName("Tizen")).GetType("Tizen.Applications.TizenSynchronizationContext"));
            var script = new Script(loop, new object[]
            {
                Native + "cmd=finishLoading data=[\"sample-first-page\",\"sample-second-page\",\"sample-last-page\"]",
                call("ControlObject", new[] { value("Components", "NextButton"), value("ComponentControls", "CustomTextSet"), "Agree" }),
                call("SendKPILog", new object[] { "{\"event_name\":\"EV001\",\"category_name\":\"PAGE\",\"value_string\":\"v\"}" }),
                "vconf db/menu/smart_hub/homedatacontrol/defaultdisclaimeragree=i:1",
                call("GotoStartPage", new object[0]),
                call("RestructOrderedPage", new object[0]),
                call("ControlBGM", new[] { value("BGMControls", "Stop") }),
                call("SendMessageToMobile", new object[] { "hello" }),
                call("SetPauseExitStatus", new[] { value("PauseTerminationTypes", "Default") }),
                // a move once the native first page's 2 s hide wait is over
                call("GotoSpecificPage", new object[] { "sample-last-page" }),
                call("ExitApp", new object[0]),
                "screen",
            });
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out, oldError = Console.Error;
            var output = new StringWriter();
            try
            {
                Console.SetIn(script);
                Console.SetOut(TextWriter.Synchronized(output));
                Console.SetError(Console.Out);
                wizard.GetType("Tizen.TV.App.Wizard.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                    .Invoke(null, new object[] { new[] { "type=SAMPLE_SETUP", "uri=" + Path.Combine(AppContext.BaseDirectory, "shared", "config", "wizard-sample_page.json") } });
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
                Console.SetError(oldError);
                Tizen.TV.System.Vconf.SetInt("db/menu/smart_hub/homedatacontrol/defaultdisclaimeragree", 0);
            }
            string log = output.ToString();

            Assert.Contains("ProcessPage CurrentPageName: sample-last-page", log);
            Assert.Contains("text=\"Agree\"", log);
            int agreed = log.IndexOf("> DefaultDisclaimerAgreementChanged");
            Assert.DoesNotContain("Event:EV001", log.Substring(0, agreed));
            Assert.Contains("Event:EV001 Category:PAGE Value:v", log.Substring(agreed));
            foreach (string command in new[] { "go_to_start_page", "restruct_ordered_page", "control_bgm", "send_message_to_mobile", "set_pause_exit_status", "terminate_wizard" })
            {
                Assert.Contains("> Command : " + command, log);
            }
            // The background music, started with the pages, is stopped and its player torn down.
            Assert.Contains("BGM destroy success!", log);
        }

        // The hotplug activity is loaded from its package's built DLL (through the registry)
        // and shows its scanning page.
        [Fact]
        public void HotplugActivityShowsItsScanningPage()
        {
            string screen = Run("screen\n", "HOTPLUG_SETUP", "wizard-hotplug.json");

            Assert.Contains("HotplugPageEx name=\"ConnectedSourceNotificationScreen\"", screen);
            Assert.Contains("text=\"TV_SID_OOBE_CAJUL_REMOTE_SCANNING_DEVICE\"", screen);
        }

        // The detector's port-state keys change while the page shows ("vconf" input lines): a device on
        // each given HDMI port is plugged (state 2, signal on), then found (state 4).
        private static string Detect(params int[] ports)
        {
            string plug = "vconf", found = "";
            foreach (int port in ports)
            {
                plug += $" db/device-detector-service/port{port}_change_flag=i:2 memory/sysman/hdmi{port}=i:1";
                found += $"vconf db/device-detector-service/port{port}_change_flag=i:4\n";
            }
            return plug + "\n" + found;
        }

        // One set-top box with a codeset is set up through MBR; its tile and the Complete and
        // Cancel buttons show; Complete goes to the next page (past the last: exit), Cancel exits the
        // hotplug after its timer.
        [Theory]
        [InlineData("Return\n", "> Command : go_to_next_page")]
        [InlineData("Right\nReturn\n", "> Command : exit_app")]
        public void DetectedSetTopBoxOffersCompleteAndCancel(string keys, string command)
        {
            string log = Run("HOTPLUG_SETUP", "wizard-hotplug.json", new[] { "DEVICE_DETECTOR=0=1,Cable Box,Provider,ABC12" },
                "", "OnFadeInEnd", Detect(1) + "screen\n" + keys, "> Command : terminate_wizard", "");

            Assert.Contains("text=\"Cable Box\"", log);
            Assert.Contains("ButtonBasicText name=\"CompleteButton\" text=\"COM_SID_DONE\"", log);
            Assert.Contains("ButtonBasicText name=\"CancelButton\" text=\"COM_SID_CANCEL\"", log);
            Assert.Contains(command, log);
            Assert.Contains("> Command : terminate_wizard", log);
        }

        // A port with no device fails; Setup launches the MBR app (listed in the registry) and
        // the hotplug exits after its timer.
        [Fact]
        public void FailedDetectionSetupLaunchesTheMbrApp()
        {
            string registry = Path.Combine(Path.GetTempPath(), "wizard-apps.json");
            string apps = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "applications.json")).TrimStart();
            File.WriteAllText(registry, "[ { \"id\": \"org.tizen.mbr-app\", \"type\": \"dotnet\" }," + apps.Substring(1));
            string log = Run("HOTPLUG_SETUP", "wizard-hotplug.json", new[] { "TV_APPLICATIONS=" + registry },
                "", "OnFadeInEnd", Detect(1) + "screen\nReturn\n", "> Command : terminate_wizard", "");

            Assert.Contains("ButtonBasicText name=\"SetupButton\" text=\"TV_SID_SET_UP\"", log);
            Assert.Contains("launch request to org.tizen.mbr-app () called_app=mbr_hotplug_ug", log);
            Assert.Contains("> Command : exit_app", log);
        }

        // Two set-top boxes bring the choice popup with their detected names; choosing the first
        // tile stores its HDMI source and name as the MBR plug-and-play source (vconf db/mbr/pnpsource).
        [Fact]
        public void MultipleSetTopBoxesChoicePopupStoresTheChosenSource()
        {
            string log = Run("HOTPLUG_SETUP", "wizard-hotplug.json", new[] { "DEVICE_DETECTOR=0=1,Cable A,A,ABC12;1=1,Cable B,B,DEF34" },
                "", "OnFadeInEnd", Detect(1, 2) + "screen\nUp\nUp\nReturn\n");

            string popup = log.Substring(log.IndexOf("Create Popup"));
            Assert.Contains("text=\"TV_SID_OOBE_CHOOSE_A_TV_SOURCE\"", popup);
            Assert.Equal(2, popup.Split("ImageTileBottom name=").Length - 1);
            Assert.Contains("set mbrPnpSource:13", popup);
            Assert.Contains("set mbrPnpMsoName:Cable A", popup);
            Assert.DoesNotContain("text=\"Unknown\"", popup);
        }

        // XF86Exit exits any wizard but the OOBE (PNP_SETUP) one.
        [Theory]
        [InlineData("SAMPLE_SETUP", true)]
        [InlineData("PNP_SETUP", false)]
        public void ExitKeyExitsOutsideOobe(string type, bool exits)
        {
            string log = Run("XF86Exit\nscreen\n", type, "wizard-sample_page.json");

            Assert.Equal(exits, log.Contains("> Command : terminate_wizard"));
            Assert.Equal(!exits, log.Contains("Window title"));
        }

        // A type with no built-in config (network setup) starts on the config its launch gives.
        [Fact]
        public void TypeWithoutBuiltInConfigStartsOnTheGivenOne()
        {
            string screen = Run("screen\n", "NETWORK_SETUP", "wizard-sample_page.json");

            Assert.Contains("Window title", screen);
        }

        // "exitApp" on the WizardPort message port invokes "terminate_wizard", which ends
        // the program before it reads the next line.
        [Fact]
        public void ExitAppMessageTerminatesTheWizard()
        {
            string screen = Run(Native + "cmd=exitApp\nscreen\n", "SAMPLE_SETUP", "wizard-sample_page.json");

            Assert.Contains("> Command : terminate_wizard", screen);
            Assert.DoesNotContain("Window title", screen);
        }
    }
}
