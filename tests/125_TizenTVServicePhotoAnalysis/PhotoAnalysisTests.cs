/*
 * Calls the photo analysis and auto-layout entry points with one image at 1920x1080, and checks
 * that without the platform privilege `Init` throws. The class belongs to the "Cynara grants"
 * xUnit collection, so it never runs in parallel with other tests in that collection.
 */
using System;
using System.Linq;
using Tizen.TV.Service.PhotoAnalysis;
using Xunit;
using Analysis = Tizen.TV.Service.PhotoAnalysis.PhotoAnalysis;

namespace Tests.P125
{
    [Collection("Cynara grants")]
    public class PhotoAnalysisTests
    {
        private const string Platform = "http://tizen.org/privilege/internal/default/platform";

        // The analysis library stand-in analyses no image: the crop list comes back as it was given
        // and the layout holds no photo.
        [Fact]
        public void PhotosAreAnalysedAndLaidOutThroughTheLibrary()
        {
            // Each crop array has eight slots, and `Order` holds 1 to 8, so the assertion below
            // shows the order came back unchanged.
            var crops = new TypeResultInfo { Order = Enumerable.Range(1, 8).ToArray(), Sx = new int[8], Sy = new int[8], Width = new int[8], Height = new int[8] };
            Analysis.Init();
            Analysis.Run(new[] { "/tmp/p125/a.jpg" }, new[] { new PhotoRect { Width = 1920, Height = 1080 } }, ref crops, 1);
            Assert.Equal(Enumerable.Range(1, 8), crops.Order);

            // The path arrays have 15 slots; `Cnt` of 1 marks only the first as used.
            var images = new InputImageList { Cnt = 1, Path = new ImagePath[15], ScreenWidth = 1920, ScreenHeight = 1080 };
            images.Path[0].Str = "/tmp/p125/a.jpg";
            // `Cnt` starts at 7, so reading 0 afterwards shows `Run` wrote the count.
            var layout = new ResultLayout { Cnt = 7, Path = new ImagePath[15], Pos = new ImagePos[15] };
            AutoLayout.Run(ref images, 0, ref layout);
            Assert.Equal(0, layout.Cnt);
        }

        [Fact]
        public void AnalysisRefusesWithoutThePlatformPrivilege()
        {
            // The exception message is the privilege that was missing.
            var e = Assert.Throws<MethodAccessException>(() => FreshLoad.CallDenied(Platform, "Tizen.TV.Service.PhotoAnalysis", "Tizen.TV.Service.PhotoAnalysis.PhotoAnalysis", "Init"));
            Assert.Equal(Platform, e.Message);
        }
    }
}
