using System;
using Tizen.TV.Service.Bnr;
using Xunit;

namespace Tests.P032
{
    public class BnrTests
    {
        // This build's privilege inspector refuses every call ("not supported on emulator") before
        // the backup service is reached.
        [Fact]
        public void BackupAndRestoreRefuseBeforeReachingTheService()
        {
            int handler = 0;
            Assert.Throws<PlatformNotSupportedException>(() => Bnr.Initialize("p032.app", "P032"));
            Assert.Throws<PlatformNotSupportedException>(() => Bnr.Backup("p032.app", null, null));
            Assert.Throws<PlatformNotSupportedException>(() => Bnr.SubscribeResponse("p032.app", (Bnr.ResponseCode r, ref Bnr.ResponseData d, IntPtr u) => { }, IntPtr.Zero, ref handler));
        }
    }
}
