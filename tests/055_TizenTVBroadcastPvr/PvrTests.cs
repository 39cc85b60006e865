using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Tizen.TV.Broadcast.Pvr;
using Tizen.TV.Broadcast.Pvr.Types;
using Xunit;

namespace Tests.P055
{
    public class PvrTests
    {
        [DllImport("libpvr-service-api.so", EntryPoint = "tvnative_pvr_emit_to_other_apps")]
        private static extern int EmitToOtherApps(uint method, uint cmd, uint result, int errorType, ulong serviceId, ulong uid);

        private readonly List<PvrResultThirdPart> received = new List<PvrResultThirdPart>();

        private void OnRecordingEvent(PvrResultThirdPart result, nint userData)
        {
            received.Add(result);
        }

        /// <summary>
        /// A recording event the service reports to other apps reaches the registered callback with
        /// its fields; registering the same handler again adds nothing, and once unregistered it
        /// is reached no more.
        /// </summary>
        [Fact]
        public void RecordingEventReachesRegisteredCallbackOnce()
        {
            PvrService.GetRegisterAPIInstance();
            Assert.Equal(0, RegisterAPI.RegisterToOtherAppCb(OnRecordingEvent, nint.Zero));
            Assert.Equal(-1, RegisterAPI.RegisterToOtherAppCb(OnRecordingEvent, nint.Zero));

            Assert.Equal(1, EmitToOtherApps((uint)PsMethodThird.PS_METHOD_TYPE_TIMER_RECORD, (uint)PsCMD.PS_COMMAND_START, 0, 0, 1234UL, 7UL));
            PvrResultThirdPart result = Assert.Single(received);
            Assert.Equal(PsMethodThird.PS_METHOD_TYPE_TIMER_RECORD, result.method);
            Assert.Equal(PsCMD.PS_COMMAND_START, result.cmd);
            Assert.Equal(1234UL, result.serviceId);
            Assert.Equal(7UL, result.UID);

            Assert.Equal(0, RegisterAPI.UnRegisterToOtherAppCb(OnRecordingEvent));
            Assert.Equal(0, EmitToOtherApps(1, 1, 0, 0, 1, 1));
            Assert.Single(received);
            Assert.Equal(-1, RegisterAPI.UnRegisterToOtherAppCb(OnRecordingEvent));
        }

        /// <summary>
        /// On a TV without the PVR feature (as this machine reports), the support query answers no
        /// and every recording query refuses instead of answering.
        /// </summary>
        [Fact]
        public void QueriesRefuseWithoutPvrFeature()
        {
            bool result = true;
            Assert.Equal(0, UtilAPI.GetInstance().IsSupportPvr(ref result));
            Assert.False(result);
            Assert.Throws<NotImplementedException>(() => ControlAPI.GetInstance().IsRecordingNow(ref result));
        }
    }
}
