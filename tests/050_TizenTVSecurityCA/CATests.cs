/*
 * Checks the CA API on a machine with no CAM card: there are no operator profiles, operator
 * application info is empty, and a signal subscriber is shared per callback and stops working once
 * released.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Security.CA;
using Xunit;

namespace Tests.P050
{
    // No CAM card is inserted in this machine.
    [Collection("Cynara grants")]
    public class CATests
    {
        [Fact]
        public void NoOperatorProfileIsInstalledWithoutACard()
        {
            // The call succeeds even though the list it fills is empty.
            Assert.True(API.GetOperatorProfile().GetInstalledOperatorProfiles(out List<OperatorProfile.OperatorProfileData> profiles));
            Assert.Empty(profiles);
        }

        [Fact]
        public void OperatorApplicationInfoIsEmptyWithoutACard()
        {
            OperatorApplications.Info info = API.GetOperatorApplications().GetApplicationInfo(OperatorApplications.OperatorAppType.ESOURCE_APP);
            Assert.Null(info.applicationURL);
            Assert.False(info.mustBeConnected);
        }

        [Fact]
        public void ReleasedSubscriberRefusesSubscriptions()
        {
            SignalSubscriber.SignalCallback callback = (type, profile, screenId, data, userData) => 0;
            SignalSubscriber subscriber = API.GetSignalSubscriber(callback);
            // The same callback gives back the same subscriber object.
            Assert.Same(subscriber, API.GetSignalSubscriber(callback));

            Assert.True(subscriber.Subscribe(SignalSubscriber.SignalType.READY_STATUS_CHANGED, IntPtr.Zero));
            Assert.True(subscriber.Unsubscribe(SignalSubscriber.SignalType.READY_STATUS_CHANGED));
            // Unsubscribing a signal that is no longer subscribed fails.
            Assert.False(subscriber.Unsubscribe(SignalSubscriber.SignalType.READY_STATUS_CHANGED));

            Assert.True(API.ReleaseSignalSubscriber(callback));
            // Releasing again fails because the subscriber for this callback is already gone.
            Assert.False(API.ReleaseSignalSubscriber(callback));
            // The released object is still reachable, but using it throws with this message.
            Assert.Equal("Signal subscriber not initialized",
                Assert.Throws<Exception>(() => subscriber.Subscribe(SignalSubscriber.SignalType.READY_STATUS_CHANGED, IntPtr.Zero)).Message);
        }
    }
}
