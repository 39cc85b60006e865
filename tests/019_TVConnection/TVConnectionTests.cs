/*
 * Checks the TVConnection Wi-Fi and network APIs against the platform library: a Wi-Fi state that
 * is set is read back as 1 or 0, the online check's result reaches event subscribers, and a DNS
 * change the native side refuses surfaces as ArgumentException. The class shares the "Cynara
 * grants" collection, so it never runs alongside the tests in it.
 */
using System;
using System.Threading;
using Tizen.TV.Network.TVConnection;
using Xunit;

namespace Tests.P019
{
    [Collection("Cynara grants")]
    public class TVConnectionTests
    {
        [Fact]
        public void WifiStateSetIsReadBack()
        {
            // Starting at -1 means a call that writes nothing fails both checks.
            int state = -1;
            WifiAPIs.SetWifiState(true);
            WifiAPIs.GetWifiState(ref state);
            Assert.Equal(1, state);

            WifiAPIs.SetWifiState(false);
            WifiAPIs.GetWifiState(ref state);
            Assert.Equal(0, state);
        }

        [Fact]
        public void OnlineCheckResultReachesTheSubscriber()
        {
            int result = -1;
            using (var answered = new ManualResetEventSlim())
            {
                // The handler records the result and then releases the wait, so the result is read
                // only after it has been written.
                EventHandler<WifiIsOnlineAsyncStateChangedEventArgs> handler = (s, e) => { result = e.Result; answered.Set(); };
                WifiAPIs.WifiIsOnlineAsyncStateEventArgs += handler;
                try
                {
                    // Nothing else is called here: the event is expected within 5 s of
                    // subscribing.
                    Assert.True(answered.Wait(TimeSpan.FromSeconds(5)));
                }
                finally
                {
                    WifiAPIs.WifiIsOnlineAsyncStateEventArgs -= handler;
                }
            }
            // No access point is joined: offline.
            Assert.Equal(0, result);
        }

        [Fact]
        public void OnlineCheckStillReachesTheHandlerLeftAfterAnotherUnsubscribes()
        {
            using (var first = new ManualResetEventSlim())
            using (var second = new ManualResetEventSlim())
            {
                EventHandler<IsOnlineAsyncStateChangedEventArgs> leaving = (s, e) => first.Set();
                EventHandler<IsOnlineAsyncStateChangedEventArgs> staying = (s, e) => second.Set();
                NetworkAPIs.IsOnlineAsyncStateEventArgs += leaving;
                // The first result must arrive before staying is added, and leaving is removed
                // only afterwards, so the second wait shows the event is raised again for the
                // handler that remains.
                Assert.True(first.Wait(TimeSpan.FromSeconds(5)));
                NetworkAPIs.IsOnlineAsyncStateEventArgs += staying;
                NetworkAPIs.IsOnlineAsyncStateEventArgs -= leaving;
                try
                {
                    Assert.True(second.Wait(TimeSpan.FromSeconds(5)));
                }
                finally
                {
                    NetworkAPIs.IsOnlineAsyncStateEventArgs -= staying;
                }
            }
        }

        [Fact]
        public void RejectedDnsServerBecomesArgumentException()
        {
            // A valid address with 0 as the second argument is accepted; an octet over 255, or 1
            // as the second argument, is refused.
            NetworkAPIs.NetworkChangeDNS("8.8.4.4", 0);
            Assert.Throws<ArgumentException>(() => NetworkAPIs.NetworkChangeDNS("8.8.4.400", 0));
            Assert.Throws<ArgumentException>(() => NetworkAPIs.NetworkChangeDNS("8.8.4.4", 1));
            // Called last to put back the DNS server changed above.
            NetworkAPIs.RestoreDNSServer();
        }
    }
}
