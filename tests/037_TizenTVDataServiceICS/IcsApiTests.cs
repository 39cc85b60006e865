/*
 * Checks that IcsApi reports the app as running exactly as a stored boolean setting says, and that
 * without the platform privilege the API cannot even be initialized.
 */
using System;
using Tizen.TV.DataService.ICS;
using Tizen.TV.System;
using Xunit;

namespace Tests.P037
{
    [Collection("Cynara grants")]
    public class IcsApiTests
    {
        private const string Platform = "http://tizen.org/privilege/internal/default/platform";

        [Fact]
        public void TheAppCountsAsRunningAsTheStoredStateSays()
        {
            try
            {
                // SetBool returns 0 on success; each value is written before IsAppRunning reads
                // it.
                Assert.Equal(0, Vconf.SetBool("memory/ics/is_app_running", true));
                Assert.True(IcsApi.IsAppRunning());
                Assert.Equal(0, Vconf.SetBool("memory/ics/is_app_running", false));
                Assert.False(IcsApi.IsAppRunning());
            }
            finally
            {
                // Reset in finally so a failed assertion does not leave the flag true for other
                // tests.
                Vconf.SetBool("memory/ics/is_app_running", false);
            }
        }

        [Fact]
        public void TheApiIsUnusableWithoutThePlatformPrivilege()
        {
            // The privilege check runs during type initialization, so the denial arrives as a
            // TypeInitializationException whose inner exception is the MethodAccessException.
            var e = Assert.Throws<TypeInitializationException>(() => FreshLoad.CallDenied(Platform, "Tizen.TV.DataService.ICS", "Tizen.TV.DataService.ICS.IcsApi", "IsAppRunning"));
            Assert.IsType<MethodAccessException>(e.InnerException);
        }
    }
}
