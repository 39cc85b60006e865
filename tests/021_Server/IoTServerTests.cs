/*
 * Exercises the IoT server's data channels by playing the cloud side through exports of the native
 * channel library. The library reports how many handlers accepted the data. A test creates a named
 * channel, emits data or connection changes at it, and checks what the channel's events saw. A
 * further test loads the assembly with the platform privilege denied and expects creation to be
 * refused.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Tizen.TV.Service.IoT.Server;
using Xunit;

namespace Tests.P021
{
    [Collection("Cynara grants")]
    public class IoTServerTests
    {
        /// <summary>
        /// Both imports below bind to this library, which is the native side the channels are
        /// attached to.
        /// </summary>
        private const string Lib = "/usr/lib/libapp-data-channel.so";
        private const string Platform = "http://tizen.org/privilege/internal/default/platform";

        // The cloud's side of the data channel.
        [DllImport(Lib, EntryPoint = "tvnative_datachannel_emit_received")]
        private static extern int CloudSends(string appName, string data);

        [DllImport(Lib, EntryPoint = "tvnative_datachannel_emit_connection")]
        private static extern int CloudConnection(bool connected);

        [Fact]
        public void AChannelReceivesWhatTheCloudSendsAndAnswersFalseWithoutAWorkingHandler()
        {
            // Channels are looked up by name, and the cloud side addresses them with the same
            // string.
            IChannel channel = ServerFactory.Create().Channel("p021.receiver");
            // With no OnReceived subscriber, nothing accepts the data and the call returns 0.
            Assert.Equal(0, CloudSends("p021.receiver", "lost"));

            var received = new List<string>();
            EventHandler<ReceivedDataEventArgs> handler = (s, e) => received.Add(e.Data);
            channel.OnReceived += handler;
            Assert.Equal(1, CloudSends("p021.receiver", "{\"power\":\"on\"}"));
            channel.OnReceived -= handler;
            // A handler that throws counts as not handling the data, so the emit returns 0 rather
            // than propagating the exception.
            channel.OnReceived += (s, e) => throw new InvalidOperationException();
            Assert.Equal(0, CloudSends("p021.receiver", "bad"));

            // Only the payload sent while the recording handler was attached is present. The first
            // and last sends were dropped.
            Assert.Equal(new[] { "{\"power\":\"on\"}" }, received);
            // Keeps the channel reachable until here so the native callbacks still have a managed
            // target during the emits.
            GC.KeepAlive(channel);
        }

        [Fact]
        public void TheConnectionStateIsReadAndItsChangesReachTheChannelButNothingIsSentOffline()
        {
            IChannel channel = ServerFactory.Create().Channel("p021.connection");
            var changes = new List<bool>();
            channel.OnConnectionChanged += (s, e) => changes.Add(e.Data);

            // The initial state is read through the out parameter before any change is emitted.
            channel.GetCloudConnection(out bool connected);
            Assert.False(connected);
            // Emitting a connect reaches at least this channel's handler, which records exactly
            // one true.
            Assert.True(CloudConnection(true) >= 1);
            Assert.Equal(new[] { true }, changes);
            // Send still fails here. The exception is matched by type name because the test does
            // not reference its type.
            Exception e = Assert.ThrowsAny<Exception>(() => channel.Send("{\"volume\":3}"));
            Assert.Equal("ServerException", e.GetType().Name);
            GC.KeepAlive(channel);
        }

        [Fact]
        public void CreateRefusesWithoutThePlatformPrivilege()
        {
            // The call runs ServerFactory.Create with the platform privilege denied. The refusal
            // carries the missing privilege as its message.
            var e = Assert.Throws<MethodAccessException>(() => FreshLoad.CallDenied(Platform, "Tizen.TV.Service.IoT.Server", "Tizen.TV.Service.IoT.Server.ServerFactory", "Create"));
            Assert.Equal(Platform, e.Message);
        }
    }
}
