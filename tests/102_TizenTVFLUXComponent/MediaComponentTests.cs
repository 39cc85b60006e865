/*
 * Checks that a video set as a media component's main content stays paused until the main content
 * is shown. It then plays at the main-contents area's size and pauses again when hidden.
 */
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Xunit;

namespace Tests.P102
{
    public class MediaComponentTests
    {
        [Fact]
        public void AVideoPlaysFilledInTheTileOnlyWhileItsMainContentIsShown()
        {
            ComponentEntry.Initialize();
            MediaComponent media = new MediaComponent() { UnitSizeWidth = 40, UnitSizeHeight = 30 };
            VideoCanvasView video = new VideoCanvasView();
            Layout mainContents = (Layout)media.GetElement("MainContents");
            // The area gets the tile's 40 by 30 size so the video's filled size can be compared
            // with it.
            mainContents.UnitSize = new UnitSize(40, 30);

            media.MainContentView = video;
            Assert.True(video.Paused);

            media.ShowMainContent();
            Assert.False(video.Paused);
            Assert.Equal(new UnitSize(40, 30), video.UnitSize);

            media.HideMainContent();
            Assert.True(video.Paused);
        }
    }
}
