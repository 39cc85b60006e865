using System.Runtime.InteropServices;
using Tizen.TV.Security.Privilege;
using Xunit;

namespace Tests.P039
{
    // The Cynara stand-in reads its grants from CYNARA_GRANTS in the native environment; the test
    // denies only its own privilege, so checks running beside it keep theirs. Tests that set the
    // grants join this collection.
    [Collection("Cynara grants")]
    public class CynaraTests
    {
        [DllImport("libc")]
        private static extern int setenv(string name, string value, int overwrite);

        [DllImport("libc")]
        private static extern int unsetenv(string name);

        [Fact]
        public void CheckCachesAGrantAndAsksAgainAfterADenial()
        {
            const string privilege = "http://tests.p039/privilege/cache";
            const string denied = "*,-" + privilege;
            string uid = Cynara.GetUid();
            try
            {
                setenv("CYNARA_GRANTS", denied, 1);
                Assert.Equal(1, Cynara.CynaraCheck("label", "", uid, privilege));
                setenv("CYNARA_GRANTS", "*", 1);
                Assert.Equal(2, Cynara.CynaraCheck("label", "", uid, privilege));
                setenv("CYNARA_GRANTS", denied, 1);
                // The grant is kept for the label, uid and privilege, whatever the session.
                Assert.Equal(2, Cynara.CynaraCheck("label", "other session", uid, privilege));
                Assert.Equal(1, Cynara.CynaraCheck("other label", "", uid, privilege));
            }
            finally
            {
                unsetenv("CYNARA_GRANTS");
            }
        }
    }
}
