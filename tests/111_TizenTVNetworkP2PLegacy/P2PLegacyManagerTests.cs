/*
 * Checks P2PLegacyManager's activation, connection and error handling against its native library.
 * Results and state changes arrive through static events, which the tests record and compare in
 * order. Each handler is detached before DeInitialize in finally, so the next test starts
 * uninitialized with no leftover handlers. Native error codes surface as exceptions whose messages
 * name the code.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Network.P2PLegacy;
using Xunit;

namespace Tests.P111
{
    // The manager and its native library keep one state per process: each test initializes and
    // deinitializes it.
    [Collection("Cynara grants")]
    public class P2PLegacyManagerTests
    {
        [Fact]
        public void ActivateReportsItsResultAndTheStatesOnTheEvents()
        {
            var states = new List<P2PLegacyState>();
            var results = new List<P2PLegacyError>();
            EventHandler<StateChangedEventArgs> onState = (s, e) => states.Add(e.State);
            EventHandler<ActivationEventArgs> onResult = (s, e) => results.Add(e.Error);
            P2PLegacyManager.Initialize();
            try
            {
                P2PLegacyManager.StateChangedEvent += onState;
                // Handlers are attached after Initialize and before Activate, so they catch every
                // state the activation passes through.
                P2PLegacyManager.ActivationResultEvent += onResult;

                // By the time Activate returns, the events are recorded: one None result, then
                // Activating followed by Activated.
                P2PLegacyManager.Activate();

                Assert.Equal(new[] { P2PLegacyError.None }, results);
                Assert.Equal(new[] { P2PLegacyState.Activating, P2PLegacyState.Activated }, states);
                Assert.Equal(P2PLegacyState.Activated, P2PLegacyManager.State);
                P2PLegacyManager.Deactivate();
                // Deactivate is checked through State only, with no recorded event.
                Assert.Equal(P2PLegacyState.Deactivated, P2PLegacyManager.State);
            }
            finally
            {
                P2PLegacyManager.ActivationResultEvent -= onResult;
                P2PLegacyManager.StateChangedEvent -= onState;
                P2PLegacyManager.DeInitialize();
            }
        }

        [Fact]
        public void FailedConnectReachesTheConnectedEventAsItsError()
        {
            var results = new List<P2PLegacyError>();
            EventHandler<ConnectedEventArgs> onConnected = (s, e) => results.Add(e.Error);
            P2PLegacyManager.Initialize();
            try
            {
                P2PLegacyManager.ConnectedEvent += onConnected;
                P2PLegacyManager.Activate();

                // Connect does not throw here; its failure arrives on ConnectedEvent as
                // ConnectionTimeOut.
                P2PLegacyManager.Connect();

                Assert.Equal(new[] { P2PLegacyError.ConnectionTimeOut }, results);
                P2PLegacyManager.Deactivate();
            }
            finally
            {
                P2PLegacyManager.ConnectedEvent -= onConnected;
                P2PLegacyManager.DeInitialize();
            }
        }

        [Fact]
        public void ErrorCodesBecomeExceptions()
        {
            // Not initialized is the one code reported as NotSupportedException.
            Assert.Equal("Not Initialized", Assert.Throws<NotSupportedException>(() => P2PLegacyManager.Activate()).Message);
            P2PLegacyManager.Initialize();
            try
            {
                // A second Initialize without a DeInitialize is refused as "Already Done".
                Assert.Equal("Already Done", Assert.Throws<InvalidOperationException>(() => P2PLegacyManager.Initialize()).Message);
                // Reading IP when there is no address throws "No Data".
                Assert.Equal("No Data", Assert.Throws<InvalidOperationException>(() => P2PLegacyManager.IP).Message);
                // An empty SSID is refused as an invalid parameter.
                Assert.Equal("Invalid Parameter", Assert.Throws<InvalidOperationException>(() => P2PLegacyManager.SSID = "").Message);
            }
            finally
            {
                // DeInitialize runs even after a failed assertion, so the per-process state does
                // not carry over into the next test.
                P2PLegacyManager.DeInitialize();
            }
        }
    }
}
