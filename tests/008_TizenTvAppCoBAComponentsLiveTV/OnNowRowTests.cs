using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using Tizen.TV.System.Config;
using Tests.P069;
using Tests.P071;
using Xunit;

namespace Tests.P008
{
    // The On Now row of the Live TV package as the home Media service (069) runs it in its own process (its TV
    // service list cache and the context-aware service are once per process), read from the rows it writes. The
    // service's sqlite.db is the platform's fixed path: another Media service started meanwhile (011 and 069 tests
    // run elsewhere on the machine) deletes and rewrites it.
    public class OnNowRowTests
    {
        private const string Db = "/home/owner/apps_rw/com.quavilor.tv.home.media/shared/trusted/sqlite.db";

        [Fact]
        public void TheDefaultPIGLayerHasATunerTileForEachChannelOfTheTVService()
        {
            // The TV has a tuner, three channels and its context-aware service; the TV service is ready (the literal
            // path the service list cache waits for, once its first minute has passed).
            var env = new Dictionary<string, string>
            {
                ["TV_VCONF"] = "db/dotnet-tv/tizen_api_path=s:" + AppContext.BaseDirectory.TrimEnd('/'),
                ["TV_CHANNELS"] = "101=7-1;102=9;103=11",
                ["TV_SYSTEM_INFO"] = (uint)SystemInfoKeye.signal_tuner + "=1;com.quavilor/featureconf/contextaware.service_enable=1;" +
                    "com.quavilor/featureconf/product.manufacturer=Quavilor",
            };
            List<(string id, string json, long parent, long uid)> rows = null;
            File.WriteAllText("/run/tvs_ready", "");
            try
            {
                HomeWorkTests.RunService("Com.Quavilor.TV.Home.Media.dll", Db, 1000, env, input =>
                    rows = HomeWorkTests.WaitForRows(Db, r => r.Count(row => row.id.StartsWith("s/livetv.default_pig@")) == 3, 120000));
            }
            finally
            {
                File.Delete("/run/tvs_ready");
            }

            // No terms are agreed on this TV: beside the recent tile the row holds the default channels of the tuner.
            Assert.Contains(rows, r => r.id == "s/livetv.pig_layer@Recent");
            Assert.Contains(rows, r => r.id == "s/livetv.pig_layer@Default.TV.10");
            var tiles = rows.Where(r => r.id.StartsWith("s/livetv.default_pig@")).ToList();
            Assert.Equal(new[] { "101", "102", "103" }, tiles.Select(t => t.id.Substring(t.id.LastIndexOf('.') + 1)));
            JObject tile = JObject.Parse(tiles[1].json);
            Assert.Equal("HomeVideoPreview", (string)tile["type"]);
            Assert.Equal("9", (string)tile["subtitle"]);
            Assert.Equal("TunnerRequest", (string)tile["extension"]["action_type"]);
            Assert.Equal("102", (string)tile["extension"]["action_play_url"]);
        }

        [Fact]
        public void TheRecentPIGLayerShowsTheSourceTheTVIsOn()
        {
            // The TV is on HDMI1; it registers the recent source (the setting 119 maps for the recent tile).
            var env = new Dictionary<string, string>
            {
                ["TV_VCONF"] = "db/dotnet-tv/tizen_api_path=s:" + AppContext.BaseDirectory.TrimEnd('/') + ";db/eden/livetv/app_recent_registration=i:1",
                ["TV_SOURCES"] = "13=HDMI1",
            };
            List<(string id, string json, long parent, long uid)> rows = null;
            var output = new ConcurrentQueue<string>();
            HomeWorkTests.RunService("Com.Quavilor.TV.Home.Media.dll", Db, 1000, env, input =>
            {
                rows = HomeWorkTests.WaitForRows(Db, r => r.Exists(row => row.id == "s/livetv.recent_pig@Recent" && row.json.Contains("HDMI1")));
                // The view reports the tile's select with a focus time that is no number.
                HomeMediaTests.ViewSends("com.quavilor.tv.home.media", "CommonEvent",
                    ("type", "SelectKPI"), ("compID", "s/livetv.recent_pig@Recent"), ("clickType", "click"), ("focusTime", "abc"));
                SpinWait.SpinUntil(() => output.Any(line => line?.Contains("CompPIGRecent.SendSelectKPI(PIGInfo") == true), 10000);
            }, output);

            // The tile is written at once and updated with the source the TV reports.
            var layer = Assert.Single(rows, r => r.id == "s/livetv.pig_layer@Recent");
            JObject tile = JObject.Parse(Assert.Single(rows, r => r.id == "s/livetv.recent_pig@Recent" && r.parent == layer.uid).json);
            Assert.Equal("HDMI1", (string)tile["title"]);
            Assert.Equal(13, (int)tile["extension"]["source_type"]);
            Assert.True((bool)tile["extension"]["is_recent"]);
            // The tile still sends its select KPI (with a focus time of 0).
            Assert.Contains(output, line => line?.Contains("CompPIGRecent.SendSelectKPI(PIGInfo") == true);
            Assert.DoesNotContain(output, line => line?.Contains("FormatException") == true);
        }
    }
}
