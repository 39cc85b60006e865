/*
 * Checks that HbbtvApi.IsNotiAllowed follows the Vconf flag "memory/hbbtv/is_noti_allowed",
 * setting true then false and leaving it false. It also checks that calling the API in a fresh
 * load without the platform privilege fails in its type initializer with a MethodAccessException.
 */
using System;
using Tizen.TV.DataService.HbbTV;
using Tizen.TV.System;
using Xunit;

namespace Tests.P016
{
    [Collection("Cynara grants")]
    public class HbbtvApiTests
    {
        private const string Platform = "http://tizen.org/privilege/internal/default/platform";

        [Fact]
        public void NotificationIsAllowedAsTheStoredSettingSays()
        {
            try
            {
                Assert.Equal(0, Vconf.SetBool("memory/hbbtv/is_noti_allowed", true));
                Assert.True(HbbtvApi.IsNotiAllowed());
                Assert.Equal(0, Vconf.SetBool("memory/hbbtv/is_noti_allowed", false));
                Assert.False(HbbtvApi.IsNotiAllowed());
            }
            finally
            {
                Vconf.SetBool("memory/hbbtv/is_noti_allowed", false);
            }
        }

        [Fact]
        public void TheApiIsUnusableWithoutThePlatformPrivilege()
        {
            // The arguments name the denied privilege, the assembly, the type and the method to
            // call; the failure comes out as a TypeInitializationException, whose inner exception
            // holds the cause.
            var e = Assert.Throws<TypeInitializationException>(() => FreshLoad.CallDenied(Platform, "Tizen.TV.DataService.HbbTV", "Tizen.TV.DataService.HbbTV.HbbtvApi", "IsNotiAllowed"));
            Assert.IsType<MethodAccessException>(e.InnerException);
        }
    }
}
