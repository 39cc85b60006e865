/*
 * Checks that the screen manager accepts a lux limit and that ambient screen state changes reach
 * each subscribed handler in the order added. When the last handler leaves, the native
 * subscription is dropped, and a new handler subscribes again.
 */
using System.Collections.Generic;
using Tizen.TV.System.Screen;
using Xunit;

namespace Tests.P042
{
    [Collection("Cynara grants")]
    public class ScreenApiTests
    {
        [Fact]
        public void LuxLimitIsTakenByTheScreenManager()
        {
            // 0 means the call succeeded.
            Assert.Equal(0, ScreenAPI.ScreenManagerSetLuxLimit(300));
        }

        [Fact]
        public void AmbientScreenStateChangesReachEveryHandlerUntilTheLastLeaves()
        {
            var seen = new List<string>();
            // Each handler records the event's intVal and strVal; for example, FullPower with
            // Ambient gives "first 2 1".
            System.EventHandler<AmbientScreenStateChangedEventArgs> first = (s, e) => seen.Add("first " + e.intVal + " " + e.strVal);
            System.EventHandler<AmbientScreenStateChangedEventArgs> second = (s, e) => seen.Add("second " + e.intVal + " " + e.strVal);

            ScreenAPI.AmbientScreenStateChanged += first;
            ScreenAPI.AmbientScreenStateChanged += second;
            Assert.Equal(0, ScreenAPI.ScreenManagerSetAmbientScreenState(ScreenManagerAmbientScreenState.ScreenManagerAmbientScreenStateFullPower, ScreenManagerLifestyleAppType.Ambient));
            // Handlers run synchronously, before the set call returns, in the order they were
            // added.
            Assert.Equal(new[] { "first 2 1", "second 2 1" }, seen);

            ScreenAPI.AmbientScreenStateChanged -= first;
            seen.Clear();
            ScreenAPI.ScreenManagerSetAmbientScreenState(ScreenManagerAmbientScreenState.ScreenManagerAmbientScreenStateLowPower, ScreenManagerLifestyleAppType.Frame);
            Assert.Equal(new[] { "second 3 2" }, seen);

            // The last handler gone, the native subscription is dropped; a new handler subscribes again.
            ScreenAPI.AmbientScreenStateChanged -= second;
            seen.Clear();
            ScreenAPI.ScreenManagerSetAmbientScreenState(ScreenManagerAmbientScreenState.ScreenManagerAmbientScreenStateNone, ScreenManagerLifestyleAppType.None);
            // No handler is left, so this change is seen by no one.
            Assert.Empty(seen);
            ScreenAPI.AmbientScreenStateChanged += first;
            ScreenAPI.ScreenManagerSetAmbientScreenState(ScreenManagerAmbientScreenState.ScreenManagerAmbientScreenStateBrowser, ScreenManagerLifestyleAppType.None);
            // Removed before the assertion so a failure does not leave the handler subscribed.
            ScreenAPI.AmbientScreenStateChanged -= first;
            Assert.Equal(new[] { "first 1 0" }, seen);

            var state = ScreenManagerAmbientScreenState.ScreenManagerAmbientScreenStateNone;
            // Reading the state back shows that Browser, the last value set, was kept.
            Assert.Equal(0, ScreenAPI.ScreenManagerGetAmbientScreenState(ref state));
            Assert.Equal(ScreenManagerAmbientScreenState.ScreenManagerAmbientScreenStateBrowser, state);
        }
    }
}
