using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Quavilor.Tizen.SmartThings.Client;
using Xunit;

namespace Tests.P087
{
    // The client and its agent connection are one per process: shared with the IoT client's tests.
    [Collection("Smart-home agent")]
    public class SmartThingsClientTests
    {
        /// <summary>
        /// With no account signed in, the connection still reports Connected while the client state
        /// is signed out and both lists are empty. Asking for a device id that isn't listed throws
        /// InvalidOperationException rather than returning null.
        /// </summary>
        [Fact]
        public async Task ConnectReachesTheAgentAndNoAccountMeansNoDevices()
        {
            Assert.Equal(ConnectionStatus.Connected, await SmartThingsClient.ConnectAsync());
            Assert.Equal(ClientState.QuavilorAccountSignOut, SmartThingsClient.ClientState);
            Assert.False(SmartThingsClient.IsSignedIn);
            Assert.Empty(SmartThingsClient.GetDevices());
            Assert.Empty(SmartThingsClient.GetGroups());
            Assert.Throws<System.InvalidOperationException>(() => SmartThingsClient.GetDevice("p087-device"));
        }

        [Fact]
        public async Task AccessoryListCompletesWhenTheAgentAnswers()
        {
            await SmartThingsClient.ConnectAsync();
            // WaitAsync bounds the wait at 5 s, so an agent that never answers fails the test with
            // a TimeoutException instead of hanging it. An answered request yields an empty string
            // here.
            Assert.Equal("", await SmartThingsClient.GetAccessoryListAsync().WaitAsync(System.TimeSpan.FromSeconds(5)));
        }

        [Fact]
        public void GroupUpdateDropsADeviceNoLongerListed()
        {
            // Worked example: the list {a, b} updated with {b, c} reports a as removed, keeps b
            // and adds c, giving b, c in that order. The count passed matches each array's length.
            var group = new Group();
            group.AddDeviceList(new[] { "a", "b" }, 2);
            group.AddUpdateDeviceList(new[] { "b", "c" }, 2, out string removed);
            Assert.Equal("a", removed);
            Assert.Equal(new[] { "b", "c" }, group.DeviceList);
        }

        [Fact]
        public async Task DeviceSubscribeRefusedByTheAgentIsAskedAgainOnRetry()
        {
            await SmartThingsClient.ConnectAsync();
            var device = new Device();
            // The second identical call must throw too, which shows a refused subscription isn't
            // remembered as made and the agent is asked again.
            Assert.Throws<System.InvalidOperationException>(() => device.Subscribe("[\"/capability/switch/main/0\"]", null));
            Assert.Throws<System.InvalidOperationException>(() => device.Subscribe("[\"/capability/switch/main/0\"]", null));
        }

        /// <summary>
        /// Each call builds a new object, so the checks below can only pass if conditions are
        /// compared by their values. The conditions built here differ only in PropertyValue.
        /// </summary>
        private static AppLaunchCondition Condition(string value)
        {
            return new AppLaunchCondition
            {
                AppId = "p087.app",
                DeviceId = "p087-door",
                ResourceUri = "/capability/contactSensor/main/0",
                PropertyName = "contact",
                PropertyType = "String",
                PropertyValue = value,
                Bundle = "{\"from\":\"door\"}",
            };
        }

        [Fact]
        public async Task AppLaunchConditionIsAddedUntilRemovedAndMatchesOnItsValue()
        {
            await SmartThingsClient.ConnectAsync();
            SmartThingsClient.AddAppLaunchCondition(Condition("open"));

            Assert.True(SmartThingsClient.IsAppLaunchConditionAdded(Condition("open")));
            // The same condition with another property value isn't counted as added.
            Assert.False(SmartThingsClient.IsAppLaunchConditionAdded(Condition("closed")));

            SmartThingsClient.RemoveAppLaunchCondition(Condition("open"));
            Assert.False(SmartThingsClient.IsAppLaunchConditionAdded(Condition("open")));
            // Removing a condition that is no longer added throws.
            Assert.Throws<System.InvalidOperationException>(() => SmartThingsClient.RemoveAppLaunchCondition(Condition("open")));
        }

        // The agent's side: a connection status change, a sign-in change, a deleted group, the answer to a file request.
        private const string Agent = "libsmartthings-client.so";

        [DllImport(Agent, EntryPoint = "tvnative_smartthings_emit_connection")]
        private static extern int AgentReportsConnection(int state);

        [DllImport(Agent, EntryPoint = "tvnative_smartthings_emit_sign_in")]
        private static extern int AgentReportsSignIn(bool signedIn);

        [DllImport(Agent, EntryPoint = "tvnative_smartthings_emit_group_deleted")]
        private static extern int AgentDeletesGroup(string groupId);

        [DllImport(Agent, EntryPoint = "tvnative_smartthings_emit_files")]
        private static extern int AgentAnswersFiles(int result, int count);

        [Fact]
        public async Task SignInChangesStillReachAHandlerAfterAnotherUnsubscribes()
        {
            await SmartThingsClient.ConnectAsync();
            var seen = new List<bool>();
            EventHandler<SignInStatusEventArgs> staying = (s, e) => seen.Add(e.IsSignedIn);
            EventHandler<SignInStatusEventArgs> leaving = (s, e) => { };
            SmartThingsClient.SignInStatusChanged += staying;
            SmartThingsClient.SignInStatusChanged += leaving;
            // One handler is added and removed before the agent emits, so the remaining handler
            // must still receive the single sign-in change.
            SmartThingsClient.SignInStatusChanged -= leaving;
            try
            {
                Assert.Equal(1, AgentReportsSignIn(true));
            }
            finally
            {
                SmartThingsClient.SignInStatusChanged -= staying;
            }
            Assert.Equal(new[] { true }, seen);
        }

        [Fact]
        public async Task ASignOutAfterTheConnectionDroppedReachesTheHandler()
        {
            await SmartThingsClient.ConnectAsync();
            var seen = new List<bool>();
            EventHandler<SignInStatusEventArgs> handler = (s, e) => seen.Add(e.IsSignedIn);
            SmartThingsClient.SignInStatusChanged += handler;
            try
            {
                // The connection is reported as dropped first; the sign-out that follows must
                // still reach the handler, leaving seen as [false].
                Assert.Equal(0, AgentReportsConnection((int)ConnectionStatus.Disconnected));
                Assert.Equal(1, AgentReportsSignIn(false));
            }
            finally
            {
                SmartThingsClient.SignInStatusChanged -= handler;
            }
            Assert.Equal(new[] { false }, seen);
        }

        [Fact]
        public async Task EachCacheUpdateReachesEachSubscriberOnce()
        {
            await SmartThingsClient.ConnectAsync();
            var seen = new List<string>();
            EventHandler<SmartThingsClientEventArgs> first = (s, e) => seen.Add("first " + e.Id);
            EventHandler<SmartThingsClientEventArgs> second = (s, e) => seen.Add("second " + e.Id);
            SmartThingsClient.SmartThingsClientEvent += first;
            SmartThingsClient.SmartThingsClientEvent += second;
            try
            {
                // A single group deletion must call each subscriber exactly once, in the order
                // they were added, with the deleted group's id.
                Assert.Equal(1, AgentDeletesGroup("p087-group"));
            }
            finally
            {
                SmartThingsClient.SmartThingsClientEvent -= first;
                SmartThingsClient.SmartThingsClientEvent -= second;
            }
            Assert.Equal(new[] { "first p087-group", "second p087-group" }, seen);
        }

        // Neither answer has files to hand on: the handle is released and nothing is thrown back into the agent.
        [Fact]
        public async Task FilesThatCantBeReadAreReleasedAndAFailedRequestIsOnlyLogged()
        {
            await SmartThingsClient.ConnectAsync();
            var seen = new List<FileEventArgs>();
            EventHandler<FileEventArgs> handler = (s, e) => seen.Add(e);
            SmartThingsClient.FileReceived += handler;
            try
            {
                // A file request is made so the agent has one to answer. The first answer reports
                // success with one file that can't be read, the second a failed result with no
                // files. Both emits must return 0 and leave FileReceived unraised.
                SmartThingsClient.GetFiles("p087-camera", "/capability/image/main/0", "p087-query");
                Assert.Equal(0, AgentAnswersFiles(0, 1));
                Assert.Equal(0, AgentAnswersFiles(-61, 0));
            }
            finally
            {
                SmartThingsClient.FileReceived -= handler;
            }
            Assert.Empty(seen);
        }
    }
}
