/*
 * Checks that constructing any of the Core vision engines throws NotImplementedException on a
 * platform that lacks them.
 */
using System;
using Tizen.TV.Multimedia.Aifw.Core;
using Xunit;

namespace Tests.P106
{
    public class AifwCoreTests
    {
        [Fact]
        public void EveryVisionEngineRefusesOnAPlatformWithoutIt()
        {
            Assert.Throws<NotImplementedException>(() => new FaceDetection());
            Assert.Throws<NotImplementedException>(() => new ImageEnhancement());
            Assert.Throws<NotImplementedException>(() => new SaliencyDetection());
            Assert.Throws<NotImplementedException>(() => new StyleTransfer());
        }
    }
}
