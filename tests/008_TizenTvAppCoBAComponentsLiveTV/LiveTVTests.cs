using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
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

        [Fact]
        public void ATVKeyTileWithNoIDAfterThePrefixIsStillMade()
        {
            BPIFactory.SetInstance(new TreePresentation());
            ComponentManager manager = ComponentManager.GetInstance();
            for (int i = 0; i < 500 && !manager.AvailableClassID("s/livetv"); i++)
            {
                Thread.Sleep(20);
            }
            // "TVKEY" alone is a TV key source (the prefix check needs five characters); its key ID is empty.
            Component tile = manager.Instance("s/livetv@TVKEY");
            Assert.NotNull(tile);
            Assert.Equal("s/livetv@TVKEY", tile.ID);
        }

        [Fact]
        public void TheRecommendedPIGLayerHasATileForEachProgrammeItsPreviewSectionHolds()
        {
            BPIFactory.SetInstance(new TreePresentation());
            ComponentManager manager = ComponentManager.GetInstance();
            for (int i = 0; i < 500 && !manager.AvailableClassID("s/livetv.pig_layer"); i++)
            {
                Thread.Sleep(20);
            }
            // The TV Plus preview section holds a programme on now and one that ended; the TV is in use.
            PreviewManager.GetInstance().Set("p008.news", "{\"title\": \"News\", \"action_type\": \"TUNER_REQUEST\", " +
                "\"action_play_url\": \"{\\\"serviceId\\\": \\\"102\\\"}\", \"extension\": {\"display_from\": \"0\", \"display_until\": \"0\"}}", false);
            PreviewManager.GetInstance().Set("p008.old", "{\"title\": \"Old\", \"action_type\": \"TUNER_REQUEST\", " +
                "\"action_play_url\": \"{\\\"serviceId\\\": \\\"103\\\"}\", \"extension\": {\"display_from\": \"1\", \"display_until\": \"2\"}}", false);
            PreviewManager.GetInstance().SetChilds("p008section", new List<string> { "p008.news", "p008.old" }, false);
            int state = Singleton<Vdb>.GetInstance().Data(Vdb.IntegerKey.SystemState);
            Singleton<Vdb>.GetInstance().Set(Vdb.IntegerKey.SystemState, 1);
            try
            {
                // The On Now row lists the layer (as its cache does once the terms are agreed and TV Plus has channels).
                Component row = manager.Instance("s/livetv.row@OnNow");
                Component layer = manager.Instance("s/livetv.pig_layer@Recommended.p008section", row);
                row.m_control.listComponent.Add(layer);
                layer.Run(2);

                Component tile = Assert.Single(layer.ChildAll());
                Assert.Equal("s/livetv.recommended_pig@p008.news", tile.ID);
                // The tile reads its programme off the main thread, then updates its element.
                for (int i = 0; i < 250 && !tile.CurrentElement.UIJson.Contains("News"); i++)
                {
                    Thread.Sleep(20);
                }
                JObject json = JObject.Parse(tile.CurrentElement.UIJson);
                Assert.Equal("News", (string)json["title"]);
                Assert.Equal("TunnerRequest", (string)json["extension"]["action_type"]);
                Assert.Equal("102", (string)json["extension"]["action_play_url"]);
                row.OnExit();
            }
            finally
            {
                Singleton<Vdb>.GetInstance().Set(Vdb.IntegerKey.SystemState, state);
                PreviewManager.GetInstance().Remove("p008section", false);
            }
        }
    }
}
