using System;
using System.IO;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tests.P120;
using Xunit;

namespace Tests.P007
{
    // The one launch path of the home's tiles that does not ask for the Smart Hub setup first: a web app's preview
    // tile whose data asks to be launched whatever the terms (force_launch).
    [Collection("P120 engine")]
    public class WebAppTileLaunchTests
    {
        public WebAppTileLaunchTests(Engine engine)
        {
        }

        private static string Select(string tileData)
        {
            BPIFactory.SetInstance(new TreePresentation());
            // The store has installed the web app; its service has published its tile in the preview data.
            new AppManager().Install(new InstallControl("p007.one"), (id, type, progress, error, userData) => { });
            PreviewManager.GetInstance().Set("p007.tile", tileData, false);
            Component tile = ComponentManager.GetInstance().Instance("d/webapp.layer.tile@p007.tile");
            TextWriter console = Console.Error;
            StringWriter log = new StringWriter();
            Console.SetError(TextWriter.Synchronized(log));
            try
            {
                tile.OnSelected(tile.CurrentElement);
            }
            finally
            {
                Console.SetError(console);
                PreviewManager.GetInstance().Remove("p007.tile", false);
            }
            return log.ToString();
        }

        [Fact]
        public void AForceLaunchTileLaunchesItsAppWithoutTheSmartHubSetupOthersAskForItFirst()
        {
            // Terms are not agreed on this TV: the setup wizard is asked for (the platform stand-in has no such app).
            string asked = Select("{\"action_type\":\"APP_LAUNCH\",\"stored_id\":\"p007.one\",\"action_play_url\":\"{}\"}");
            Assert.Contains("Application not found: org.tizen.wizard", asked);

            string forced = Select("{\"action_type\":\"APP_LAUNCH\",\"stored_id\":\"p007.one\",\"action_play_url\":\"{\\\"force_launch\\\":\\\"1\\\"}\"}");
            // The forced one goes straight to the app's launch (the web app service stand-in refuses it).
            Assert.DoesNotContain("org.tizen.wizard", forced);
            Assert.Contains("LaunchPreview p007.one", forced);
        }
    }
}
