/*
 * Tests input‑source switching against a stand‑in that reads which inputs exist from an
 * environment variable. The test lists TV and HDMI1, checks existence, switches, and reads back
 * the current source. An input that is absent is refused every time.
 */
using System.Runtime.InteropServices;
using Tizen.TV.System.Source;
using Tizen.TV.System.Source.EPSystemAPIEnum;
using Xunit;

namespace Tests.P028
{
    // The input-source stand-in reads the panel's inputs from EP_SOURCES in the native environment.
    [Collection("Cynara grants")]
    public class SourceApiTests
    {
        /// <summary>
        /// setenv writes the process's native environment, where the native stand‑in reads
        /// EP_SOURCES.
        /// </summary>
        [DllImport("libc")]
        private static extern int setenv(string name, string value, int overwrite);

        [DllImport("libc")]
        private static extern int unsetenv(string name);

        [Fact]
        public void SwitchingToAPresentInputIsReadBackAndAnAbsentOneIsRefused()
        {
            try
            {
                // The value is the comma‑joined integer values of the enum members, for example
                // the values of TV and HDMI1 joined by a comma.
                setenv("EP_SOURCES", (int)EPSourceType.TV + "," + (int)EPSourceType.HDMI1, 1);
                // 0 means the source exists. HDMI2 is not listed, so its check returns nonzero.
                Assert.Equal(0, SourceAPI.CheckSourceExisted((int)EPSourceType.HDMI1));
                Assert.NotEqual(0, SourceAPI.CheckSourceExisted((int)EPSourceType.HDMI2));

                Assert.Equal(0, SourceAPI.SetSource((int)EPSourceType.HDMI1, 0));
                // Switching to the absent HDMI2 fails and leaves HDMI1 as the current source.
                Assert.NotEqual(0, SourceAPI.SetSource((int)EPSourceType.HDMI2, 0));
                int source = -1;
                Assert.Equal(0, SourceAPI.GetSource(ref source, 0));
                Assert.Equal((int)EPSourceType.HDMI1, source);
            }
            finally
            {
                // Removed in finally so the source list does not leak into other tests.
                unsetenv("EP_SOURCES");
            }
        }
    }
}
