using System;
using System.IO;
using System.Threading;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tests.P120;
using Xunit;

namespace Tests.P008
{
    // The Live TV package (CompLiveTV.dll with 085's ResourceLiveTV.dll and 066's TextResourceLiveTV.dll), loaded by
    // the engine from its shared/res as the registry lists it.
    [Collection("P120 engine")]
    public class LiveTVTests
    {
        public LiveTVTests(Engine engine)
        {
        }

        [Fact]
        public void TheLiveTVTileShowsItsSourceAndChoosingItAsksTheTVViewerToSwitchToTheTuner()
        {
            BPIFactory.SetInstance(new TreePresentation());
            ComponentManager manager = ComponentManager.GetInstance();
            for (int i = 0; i < 500 && !manager.AvailableClassID("s/livetv"); i++)
            {
                Thread.Sleep(20);
            }
            Component tile = manager.Instance("s/livetv@RF");
            Assert.Equal("CompLiveTV", tile.GetType().Assembly.GetName().Name);
            tile.Run(2);
            Assert.Equal("TV_SID_EDEN_LIVE_TV", (string)JObject.Parse(tile.CurrentElement.UIJson)["title"]);

            // Choosing it hands the switch (source 0, the tuner) to the TV viewer; the platform stand-in has no such
            // app here and refuses the launch.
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
            }
            Assert.Contains("Changing Source >>>>> DTV/-1", log.ToString());
            Assert.Contains("Application not found: org.tizen.tv-viewer", log.ToString());
        }
    }
}
