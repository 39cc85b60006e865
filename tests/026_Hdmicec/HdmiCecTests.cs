using System;
using Tizen.TV.System.Hdmicec;
using Xunit;

namespace Tests.P026
{
    // Every HdmiCec call checks the platform privilege first: these run apart from the tests that
    // take grants away.
    [Collection("Cynara grants")]
    public class HdmiCecTests
    {
        private static void OnSignal(IntPtr message, IntPtr userData) { }

        [Fact]
        public void SecondDepthSignalSubscribedByNameIsTheSecondDepthConnectionSignal()
        {
            cec_signal_handler_cb cb = OnSignal;
            HdmiCec.CecInitProxy();
            try
            {
                Assert.Equal(0, HdmiCec.CecSubscribeSignal((uint)cec_signal_e.CEC_APP_SIGNAL_C, cb, IntPtr.Zero));
                // The subscription by name is the one held for the 2nd-depth connection signal.
                Assert.Equal(0, HdmiCec.CecUnsubscribeSignal((int)CEC_SIGNAL.SIGNAL_2ND_DEPTH_CONNECTION_STATUS_CHANGED));
                Assert.NotEqual(0, HdmiCec.CecUnsubscribeSignal((uint)cec_signal_e.CEC_APP_SIGNAL_C));
            }
            finally
            {
                HdmiCec.CecCloseProxy();
            }
            GC.KeepAlive(cb);
        }

        [Fact]
        public void SetEnableTakesOnlyZeroOrOne()
        {
            Assert.Throws<ArgumentException>(() => HdmiCec.CecSetEnable(2));
            Assert.Throws<ArgumentException>(() => HdmiCec.CecSetEnable(-1));
        }
    }
}
