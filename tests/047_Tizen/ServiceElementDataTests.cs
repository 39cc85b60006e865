/*
 * Checks that with no service playing, both track lists report size 0 and the audio encoding at
 * index 0 is ENCODING_NONE instead of an error.
 */
using Tizen.TV.Service.ServiceElementData;
using Xunit;

namespace Tests.P047
{
    [Collection("Cynara grants")]
    public class ServiceElementDataTests
    {
        [Fact]
        public void WithNoServicePlayingTheTrackListsAreEmpty()
        {
            Assert.Equal(0, ServiceElementData.GetSizeOfAudioLanguageList());
            Assert.Equal(0, ServiceElementData.GetSizeOfSubtitleLanguageList());
            Assert.Equal(AudioEncodingType.ENCODING_NONE, ServiceElementData.GetAudioEncodingType(0));
        }
    }
}
