/*
 * Checks the Hybridcast JSON conversions and event delivery. The JSON tests read the service's
 * text into attribute objects, write them back and read them again, comparing selected fields. The
 * event test registers one handler and subscribes one event. It then raises events through the
 * native provider library, whose return value shows whether a subscriber got them.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Tizen.TV.Broadcast.Hybridcast;
using Tizen.TV.Broadcast.Hybridcast.Types;
using Tizen.TV.Broadcast.Hybridcast.Utility;
using Xunit;

namespace Tests.P094
{
    public class JsonTests
    {
        /// <summary>
        /// One channel as the service sends it: every value except activityID and embed arrives as
        /// a string, and several fields are empty.
        /// </summary>
        private const string ChannelJson = "{\"activityID\":3,\"str_major\":\"12\",\"str_minor\":\"\",\"embed\":1," +
            "\"str_program_source_id\":\"p1\",\"str_channel_name\":\"News\",\"str_channel_number\":\"12\",\"str_alias\":\"\"," +
            "\"str_onid\":\"1\",\"str_tsid\":\"2\",\"str_sid\":\"3\",\"str_frequency\":\"\",\"str_ptc\":\"\",\"str_icon_url\":\"u\"," +
            "\"str_url_index\":\"\",\"str_dtv\":\"\",\"str_digital_flag\":\"1\",\"str_qam_flag\":\"0\",\"genre id\":\"7\",\"gere name\":\"Info\"}";

        /// <summary>
        /// The service's channel array is read into channels (an empty minor stays unset), and a
        /// channel written back to JSON reads back the same.
        /// </summary>
        [Fact]
        public void ChannelListReadsAndChannelRoundTrips()
        {
            FCMarshal.JsonToChannelList("{\"channel_array\":[" + ChannelJson + "]}", out List<LiveChannelAttribute> channels);
            LiveChannelAttribute channel = Assert.Single(channels);
            // The numeric activityID is taken as enum value 3.
            Assert.Equal((LiveContentActivity)3, channel.ActivityID);
            // The major string "12" is parsed to the number 12, while the empty minor string
            // becomes -1.
            Assert.Equal(12, channel.Major);
            Assert.Equal(-1, channel.Minor);
            Assert.Equal("News", channel.ChannelName);
            Assert.Equal("Info", channel.GenreName);

            string json = "";
            // The JSON text comes back through the ref parameter.
            FCMarshal.FCRemoteChannelToJson(channel, ref json);
            FCMarshal.JsonToFCRemoteChannel(json, out LiveChannelAttribute again);
            // Only these four fields are compared, the -1 minor among them, so an unset minor must
            // survive both writing and reading.
            Assert.Equal((channel.Major, channel.Minor, channel.Sid, channel.GenreId), (again.Major, again.Minor, again.Sid, again.GenreId));
        }

        [Fact]
        public void OperatorConfigRoundTripsAndBadListIsEmpty()
        {
            var config = new LiveMSOConfigAttribute
            {
                Headend = "h1",
                DeviceType = "CE4K",
                ZipCode = "100",
                SourceType = Tizen.TV.Broadcast.TVService.Types.Source.HDMI1,
                AntennaMode = AntennaMode.Cable,
                ServiceMode = Tizen.TV.Broadcast.TVService.Types.ServiceMode.ISDB,
                AdditionalInfoWithJsonFormat = "{}",
            };
            string json = "";
            FCMarshal.FCRemoteMSOConfigToJson(config, ref json);
            FCMarshal.JsonToFCRemoteMSOConfig(json, out LiveMSOConfigAttribute again);
            // DeviceType and the extra JSON info are written but not compared here.
            Assert.Equal((config.Headend, config.ZipCode, config.SourceType, config.AntennaMode, config.ServiceMode),
                (again.Headend, again.ZipCode, again.SourceType, again.AntennaMode, again.ServiceMode));

            // A channel_array holding a number rather than an array gives an empty list instead of
            // throwing.
            FCMarshal.JsonToChannelList("{\"channel_array\":5}", out List<LiveChannelAttribute> none);
            Assert.Empty(none);
        }
    }

    public class EventTests
    {
        [DllImport("libslive-provider.so.0.1", EntryPoint = "tvnative_slive_emit_event")]
        private static extern int EmitEvent(int eventName, int param1, int param2, int param3);

        /// <summary>
        /// A subscribed event reaches the handler with its parameters; after unsubscribing it does not.
        /// </summary>
        [Fact]
        public void SubscribedEventReachesHandler()
        {
            var received = new List<(HybridcastEvent, int, int, int)>();
            IEventSubscriber subscriber = HybridcastAPIFactory.GetEventSubscriber();
            subscriber.SetEventHandler((e, p1, p2, p3) => received.Add((e, p1, p2, p3)));
            subscriber.SubscribeEvent(HybridcastEvent.TvPlusServiceUpdateComplete);

            // The provider returns 1 when the event went to a subscriber. An event with no
            // subscription returns 0 and adds nothing to received.
            Assert.Equal(1, EmitEvent((int)HybridcastEvent.TvPlusServiceUpdateComplete, 1, 2, 3));
            Assert.Equal(0, EmitEvent((int)HybridcastEvent.LiveUpdateComplete, 0, 0, 0));
            Assert.Equal((HybridcastEvent.TvPlusServiceUpdateComplete, 1, 2, 3), Assert.Single(received));

            subscriber.UnsubscribeEvent(HybridcastEvent.TvPlusServiceUpdateComplete);
            Assert.Equal(0, EmitEvent((int)HybridcastEvent.TvPlusServiceUpdateComplete, 1, 2, 3));
        }
    }
}
