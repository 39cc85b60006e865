using System;
using Xunit;
using AdinfoApi = Tizen.TV.Service.Adinfo.Adinfo;

namespace Tests.P116
{
    [Collection("Cynara grants")]
    public class TifaTests
    {
        private const string AdinfoPrivilege = "http://developer.quavilor.com/privilege/adinfo";

        // The TV holds no advertising id here (no ad service): asking for it is an invalid state, and
        // ad tracking counts as limited.
        [Fact]
        public void WithoutAnAdvertisingIdTheIdIsRefusedAndTrackingIsLimited()
        {
            Assert.Throws<InvalidOperationException>(() => AdinfoApi.GetTIFA());
            Assert.True(AdinfoApi.IsLATEnabled());
        }

        [Fact]
        public void TheIdIsOnlyGivenToAppsWithTheAdinfoPrivilege()
        {
            var e = Assert.Throws<Exception>(() => FreshLoad.CallDenied(AdinfoPrivilege, "Tizen.TV.Service.Adinfo", "Tizen.TV.Service.Adinfo.Adinfo", "GetTIFA"));
            Assert.Contains(AdinfoPrivilege, e.Message);
        }
    }
}
