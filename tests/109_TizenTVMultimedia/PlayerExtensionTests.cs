/*
 * Checks two Player extensions. AdaptiveStreamInfo accepts only a player whose source is an
 * adaptive-streaming URI. PlayreadyManager.GetJsonFromProperties writes DRM properties as a single
 * JSON object.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Multimedia;
using Xunit;

namespace Tests.P109
{
    public class PlayerExtensionTests
    {
        [Fact]
        public void AdaptiveStreamingNeedsAnAdaptiveUriSource()
        {
            using var player = new Player();
            // A player with no source is refused.
            Assert.Throws<InvalidOperationException>(() => new AdaptiveStreamInfo(player));

            player.SetSource(new Tizen.Multimedia.MediaUriSource("http://127.0.0.1/clip.mp4"));
            // A plain mp4 URI is refused.
            Assert.Throws<InvalidOperationException>(() => new AdaptiveStreamInfo(player));

            using var dash = new Player();
            // An upper-case ".MPD" followed by a query string is still accepted, so the match
            // ignores case and tolerates the query.
            dash.SetSource(new Tizen.Multimedia.MediaUriSource("http://127.0.0.1/live/stream.MPD?token=1"));
            new AdaptiveStreamInfo(dash);
        }

        [Fact]
        public void DrmPropertiesAreSentAsOneJsonObject()
        {
            using var manager = new PlayreadyManager();
            var properties = new Dictionary<string, object>
            {
                // A string value keeps its case; only the other values are lowercased.
                { "license_server", "http://127.0.0.1/License?Token=AbC" },
                { "persistent", true },
                { "init_data_type", 2 },
            };

            // Keys keep insertion order, the bool is written as true and the number is written
            // unquoted.
            Assert.Equal("{\"license_server\":\"http://127.0.0.1/License?Token=AbC\",\"persistent\":true,\"init_data_type\":2}",
                manager.GetJsonFromProperties(properties));
            // An empty dictionary yields an empty string, not "{}".
            Assert.Equal(string.Empty, manager.GetJsonFromProperties(new Dictionary<string, object>()));
        }
    }
}
