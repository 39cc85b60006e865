/*
 * Checks that removing a handler that was never added to Avocd.HdrModeChanged throws nothing, and
 * that adding and removing a handler still work afterwards.
 */
using System;
using Tizen.TV.System.Avoc;
using Xunit;

namespace Tests.P133
{
    public class AvocdTests
    {
        [Fact]
        public void RemovingAHandlerThatWasNeverAddedLeavesTheEventUsable()
        {
            EventHandler<AvocHdrModeChangedEventArgs> handler = (s, e) => { };

            Assert.Null(Record.Exception(() => Avocd.HdrModeChanged -= handler));
            Avocd.HdrModeChanged += handler;
            Avocd.HdrModeChanged -= handler;
        }
    }
}
