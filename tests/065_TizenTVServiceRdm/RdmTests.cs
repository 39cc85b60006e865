using System;
using Tizen.TV.Service.Rdm;
using Xunit;

namespace Tests.P065
{
    public class RdmTests
    {
        // This build's privilege inspector refuses every call ("not supported on emulator") before
        // the remote device manager is reached.
        [Fact]
        public void DeviceManagementRefusesBeforeReachingTheManager()
        {
            Assert.Throws<PlatformNotSupportedException>(() => Rdm.Initialize());
            Assert.Throws<PlatformNotSupportedException>(() => Rdm.GetList(out _, out _));
            Assert.Throws<PlatformNotSupportedException>(() => Rdm.SetStatus("00:11:22:33:44:55", Rdm.TechIndicator.RDM_TECH_IND_WIFI, Rdm.StatusCode.RDM_STATUS_ALLOW));
        }
    }
}
