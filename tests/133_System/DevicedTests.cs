/*
 * Checks that DevicePowerSetState notifies StateChanged handlers with the previous and the current
 * state, and that DevicePowerGetState reads the new state back.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.System.Manager;
using Xunit;

namespace Tests.P133
{
    public class DevicedTests
    {
        [Fact]
        public void PowerStateSetReachesStateChangedHandlersWithPreviousAndCurrent()
        {
            var changes = new List<string>();
            EventHandler<PowerStateChangedEventArgs> handler = (s, e) => changes.Add(e.PrevState + ">" + e.CurState);

            // Starting from Normal fixes the expected change. The reset at the end comes after
            // unsubscribing, so the list holds only Normal>Standby.
            Deviced.DevicePowerSetState(PowerState.Normal, 0);
            Deviced.StateChanged += handler;
            Assert.Equal(0, Deviced.DevicePowerSetState(PowerState.Standby, 0));
            Assert.Equal(PowerState.Standby, Deviced.DevicePowerGetState());
            Deviced.StateChanged -= handler;
            Deviced.DevicePowerSetState(PowerState.Normal, 0);

            Assert.Equal(new[] { "Normal>Standby" }, changes);
        }
    }
}
