/*
 * Checks STApi's return codes: 0 when a scenario start or an operation is recorded, and -1 for an
 * empty scenario name or an undefined SCType value such as 7.
 */
using Tizen.TV.System.DeviceTracker;
using Xunit;

namespace Tests.P134
{
    [Collection("Cynara grants")]
    public class STApiTests
    {
        [Fact]
        public void ScenarioStartAndOperationAreRecorded()
        {
            Assert.Equal(0, STApi.StartCall("MULTI_VIEW_SELECTED"));
            Assert.Equal(0, STApi.OperationCall("DISPLAY_SMART_HUB"));
        }

        [Fact]
        public void RefusedRecordComesBackAsItsCode()
        {
            Assert.Equal(-1, STApi.StartCall(""));
            Assert.Equal(-1, STApi.OperationCall("DISPLAY_SMART_HUB", (SCType)7));
        }
    }
}
