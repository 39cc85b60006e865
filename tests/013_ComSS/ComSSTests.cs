/*
 * Checks what ComSSAPI hands back to a caller: empty output strings when nothing was set, and a
 * failing target-group lookup raised as ComSSAPIException that carries the native return code.
 */
using Tizen.TV.DownloadableApplications.ComSS;
using Xunit;

namespace Tests.P013
{
    /// <summary>
    /// Tests in the "Cynara grants" collection never run in parallel with each other.
    /// </summary>
    [Collection("Cynara grants")]
    public class ComSSTests
    {
        [Fact]
        public void TermErrorAndItsInfoAreEmptyWhenNoneOccurred()
        {
            var comss = new ComSSAPI();
            comss.GetTermError(out string errorNum);
            comss.GetTermErrorInfo(out string errorInfo);
            Assert.Equal("", errorNum);
            Assert.Equal("", errorInfo);
        }

        [Fact]
        public void TargetGroupTagsReachTheCaller()
        {
            new ComSSAPI().GetTargetGroupTagAll(out string tags);
            Assert.Equal("", tags);
        }

        [Fact]
        public void MissingTargetGroupTagCarriesTheNativeCode()
        {
            var ex = Assert.Throws<ComSSAPIException>(() => new ComSSAPI().GetTargetGroupTagbyService("p013", out _));
            Assert.Equal(-4, ex.ErrorCode);
            // The message is built from the service name, a fixed text and the code, so "p013"
            // with -4 gives exactly this string.
            Assert.Equal("p013 Get Target Group Tag by Service fail, ret is -4", ex.ErrorMessage);
        }
    }
}
