/*
 * Checks that on a platform without the AI features, AutoZoom reports itself unsupported and the
 * constructor of each Api-layer feature throws NotImplementedException.
 */
using System;
using Tizen.TV.Multimedia.Aifw.Api;
using Xunit;

namespace Tests.P105
{
    public class AifwApiTests
    {
        [Fact]
        public void EveryAiFeatureRefusesOnAPlatformWithoutIt()
        {
            Assert.False(AutoZoom.IsSupported());
            Assert.Throws<NotImplementedException>(() => new AutoZoom());
            Assert.Throws<NotImplementedException>(() => new AiCoaching());
            Assert.Throws<NotImplementedException>(() => new PictureEnhancer());
            Assert.Throws<NotImplementedException>(() => new PasticheGenerator());
        }
    }
}
