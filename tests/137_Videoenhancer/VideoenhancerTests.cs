/*
 * Sets a 21-point frame backlight curve in which osd_level runs 0, 5, … 100 and user_controled
 * alternates 0 and 1. It then checks that CsVeSetFrameBacklight fills an array of the same size
 * with the same points.
 */
using System.Linq;
using Tizen.TV.System.Videoenhancer;
using Tizen.TV.System.Videoenhancer.VideoenhancerEnum;
using Xunit;

namespace Tests.P137
{
    public class VideoenhancerTests
    {
        [Fact]
        public void FrameBacklightReadsBackTheCurveSet()
        {
            var curve = Enumerable.Range(0, 21).Select(i => new VEPPIFrameUserBacklightParam_t { osd_level = i * 5, user_controled = i % 2 }).ToArray();
            Assert.Equal(0, Videoenhancer.CsVeSetFrameCurveInfo(curve, 100));
            var back = new VEPPIFrameUserBacklightParam_t[21];
            Assert.Equal(0, Videoenhancer.CsVeSetFrameBacklight(50, back));
            Assert.Equal(curve, back);
        }
    }
}
