/*
 * Tests preview metadata stored per package: an unknown package gives an empty string, and stored
 * JSON with non-ASCII characters comes back unchanged.
 */
using System;
using Tizen.TV.Service.ContentService;
using Xunit;

namespace Tests.P052
{
    [Collection("Cynara grants")]
    public class ContentDBAPITests
    {
        private const string Launch = "http://tizen.org/privilege/appmanager.launch";

        [Fact]
        public void PreviewMetadataSetForAPackageIsReadBack()
        {
            Assert.Equal("", ContentDBAPI.GetPreviewMetadata("p052.unknown"));
            Assert.True(ContentDBAPI.SetPreviewMetadata("{\"sections\":[{\"title\":\"Ünïcode\"}]}", "p052.tiles"));
            Assert.Equal("{\"sections\":[{\"title\":\"Ünïcode\"}]}", ContentDBAPI.GetPreviewMetadata("p052.tiles"));
        }

        [Fact]
        public void EmptyArgumentsAreRejectedAndADeniedPrivilegeIsAnAccessError()
        {
            // An empty package name and a null one are both rejected with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => ContentDBAPI.GetPreviewMetadata(""));
            Assert.Throws<ArgumentNullException>(() => ContentDBAPI.SetPreviewMetadata("{}", null));
            // Here the denial surfaces as a plain Exception wrapping MethodAccessException, not as
            // a type initialization failure.
            var e = Assert.Throws<Exception>(() => FreshLoad.CallDenied(Launch, "Tizen.TV.Service.ContentService", "Tizen.TV.Service.ContentService.ContentDBAPI", "GetPreviewMetadata", "p052.tiles"));
            Assert.IsType<MethodAccessException>(e.InnerException);
        }
    }
}
