/*
 * Exercises the Mbr activity API end to end. One test stores an activity for a video source and
 * reads it back three ways: by source, in the full list and as the current activity. It then
 * removes that activity. The other test registers an event callback, checks the JSON it receives
 * when an activity changes, and confirms that nothing arrives after unregistering. Each test
 * removes the activity it set, so the two can run in any order.
 */
using System;
using System.Linq;
using Tizen.TV.System.Mbr;
using Xunit;

namespace Tests.P035
{
    [Collection("Cynara grants")]
    public class MbrTests
    {
        /// <summary>
        /// Video source number the first test stores its activity under; the second test uses the
        /// next number, 25, so the two tests never touch the same activity.
        /// </summary>
        private const int Hdmi2 = 24;

        [Fact]
        public void AnActivitySetIsReadBackFromTheLibrarysJsonAndGoneOnceRemoved()
        {
            // The brand holds escaped quotes, so reading it back checks that they survive the
            // round trip through the library's JSON.
            Mbr.SetActivity(Hdmi2, (int)MbrDeviceType.DeviceSTBCable, "Cable \"box\"", "C123", false, MBRSettingType.ManualOBE);
            Mbr.GetActivityInfoBySource(Hdmi2, out ActivityInfoUnit unit);
            try
            {
                Assert.True(Mbr.IsSupported());
                Assert.Equal(Hdmi2, unit.videoSource);
                Assert.Equal(MbrDeviceType.DeviceSTBCable, unit.firstDeviceType);
                Assert.Equal(MbrDeviceType.DeviceNone, unit.secondDeviceType);
                Assert.Equal(MbrActivityMode.ActivityModeSTB, unit.activityMode);
                Assert.Equal("Cable \"box\"", unit.firstBrand);
                Assert.Equal("C123", unit.codesetForFirst);
                Assert.DoesNotContain(true, unit.supportedKeyMapForFirst);

                Mbr.GetActivityInfo(out ActivityInfo all);
                // Only the first activityNumber entries of the array are filled, so the search is
                // limited to them.
                Assert.Contains(all.activityInfoUnit.Take(all.activityNumber), u => u.videoSource == Hdmi2);

                Mbr.SetActivityIndex(unit.activityIndex);
                Assert.Equal(unit.activityIndex, Mbr.GetActivityIndex());
                Mbr.GetCurrentActivityInfo(out ActivityInfoUnit current);
                Assert.Equal(Hdmi2, current.videoSource);
            }
            finally
            {
                // Removal runs in finally so a failed assertion does not leave the activity behind
                // for later tests.
                Mbr.RemoveActivity(unit.activityIndex);
            }
            // Once the activity is removed, reading its source back throws NullReferenceException
            // instead of returning an empty unit.
            Assert.Throws<NullReferenceException>(() => Mbr.GetActivityInfoBySource(Hdmi2, out ActivityInfoUnit gone));
        }

        [Fact]
        public void ARegisteredCallbackHearsActivityChangesUntilUnregistered()
        {
            string last = null;
            MBREventCallBack cb = (userData, eventData) => last = eventData;
            // A null callback is rejected before anything is registered.
            Assert.Throws<ArgumentNullException>(() => Mbr.RegisterEventCallback(null, IntPtr.Zero, ReceiveType.AppRegisterMBREvent));
            Mbr.RegisterEventCallback(cb, IntPtr.Zero, ReceiveType.AppRegisterMBREvent);
            try
            {
                Mbr.SetActivity(Hdmi2 + 1, (int)MbrDeviceType.DeviceBD, "Player", "B1", false, MBRSettingType.Hotplug);
                // The callback has already run by the time SetActivity returns, so last holds the
                // event JSON; the event type and source appear in it as unquoted numbers.
                Assert.Contains("\"EventType\":" + (int)MbrEventMessage.MessageActivityModified, last);
                Assert.Contains("\"SourceType\":" + (Hdmi2 + 1), last);
            }
            finally
            {
                Mbr.UnregisterEventCallback(cb, IntPtr.Zero);
            }
            // last is cleared so that any event raised by the removal, after unregistering, would
            // show up in the assertion below.
            last = null;
            Mbr.GetActivityInfoBySource(Hdmi2 + 1, out ActivityInfoUnit unit);
            Mbr.RemoveActivity(unit.activityIndex);
            Assert.Null(last);
            // Unregistering a callback that is no longer registered throws.
            Assert.Throws<InvalidOperationException>(() => Mbr.UnregisterEventCallback(cb, IntPtr.Zero));
            // Keeps the delegate reachable to the end of the test so it cannot be collected while
            // the native side may still hold it.
            GC.KeepAlive(cb);
        }
    }
}
