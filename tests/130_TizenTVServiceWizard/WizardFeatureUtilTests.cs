using Tizen.TV.Service.Wizard.Core.Utils;
using Tizen.TV.System.Config;
using Xunit;

namespace Tests.P130
{
    public class WizardFeatureUtilTests
    {
        // The DTV type code read from system info is compared with the DVB type (1): a DVB TV is of the EU type.
        [Fact]
        public void CheckDVBIsTrueForTheDvbType()
        {
            FreshLoad.setenv("TV_SYSTEM_INFO", (uint)SystemInfoKeye.DTV_TYPE_CODE + "=" + (uint)SystemInfoDtvTypeE.SystemInfoDtvTypeDvb, 1);
            try
            {
                Assert.True(WizardFeatureUtil.CheckDVB());
            }
            finally
            {
                FreshLoad.unsetenv("TV_SYSTEM_INFO");
            }
        }
    }
}
