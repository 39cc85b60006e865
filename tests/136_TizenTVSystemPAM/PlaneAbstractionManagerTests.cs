/*
 * Tests PlaneAbstractionManager on a graphics plane. Show loads the file, and only when the main
 * loop presents a frame does it raise ShowFinished and move GetCurrentState to DisplayGraphics.
 * Showing the current URL again finishes at once, and a missing file throws. With no SubScaler1
 * engine, a clip falls back to showing the image. A clip played on SubScaler1 can be hidden and
 * then disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.TV.System.PAM;
using Xunit;

namespace Tests.P136
{
    public class PlaneAbstractionManagerTests
    {
        /// <summary>
        /// Writes a four-byte file under a unique name in the temp directory, so each call gives a
        /// new URL that Show does not treat as a repeat.
        /// </summary>
        private static string MakeImage()
        {
            string path = Path.Combine(Path.GetTempPath(), "p136-" + Guid.NewGuid().ToString("N") + ".png");
            File.WriteAllBytes(path, new byte[] { 0x89, 0x50, 0x4E, 0x47 });
            return path;
        }

        [Fact]
        public void Show_OnGraphicsPlane_FinishesOnPresentedFrameAndBecomesCurrent()
        {
            string image = MakeImage();
            using (var pam = new PlaneAbstractionManager(new PAMAttribute(new List<PAMResource> { PAMResource.Graphics }, true, Window.Instance)))
            {
                int finished = 0;
                pam.ShowFinished += (s, e) => finished++;

                pam.Show(image);
                Assert.Equal(0, finished);
                Assert.Equal(DisplayState.DisplayNone, pam.GetCurrentState());

                // RunPending drains the queued work, including the frame presentation that the
                // finish waits for.
                MainLoop.RunPending();
                Assert.Equal(1, finished);
                Assert.Equal(DisplayState.DisplayGraphics, pam.GetCurrentState());
            }
        }

        [Fact]
        public void Show_SameUrlAgain_FinishesAtOnceWithoutShowing_AndMissingFileThrows()
        {
            string image = MakeImage();
            using (var pam = new PlaneAbstractionManager(new PAMAttribute(new List<PAMResource> { PAMResource.Graphics }, true, Window.Instance)))
            {
                pam.Show(image);
                MainLoop.RunPending();
                int finished = 0;
                pam.ShowFinished += (s, e) => finished++;

                // The handler is attached after the first show has finished, so the single count
                // comes from the repeat, raised inside Show itself.
                pam.Show(image);
                Assert.Equal(1, finished);
                MainLoop.RunPending();
                Assert.Equal(1, finished);

                Assert.Throws<FileNotFoundException>(() => pam.Show(image + ".missing"));
            }
        }

        [Fact]
        public void ShowWithClip_NoClipEngineForUserList_ShowsTheImage()
        {
            // A user priority list without SubScaler1 gives no clip engine: the image is shown as by Show(url).
            string first = MakeImage(), second = MakeImage();
            using (var pam = new PlaneAbstractionManager(new PAMAttribute(new List<PAMResource> { PAMResource.Graphics }, true, Window.Instance)))
            {
                pam.Show(first);
                MainLoop.RunPending();
                int finished = 0;
                pam.ShowFinished += (s, e) => finished++;

                pam.Show(second, "clip.mp4");
                Assert.Equal(0, finished);
                MainLoop.RunPending();
                Assert.Equal(1, finished);
            }
        }

        [Fact]
        public void ShowWithClip_ThenHide_DisposeReleasesTheStoppedPlayer()
        {
            // The clip engine posts its events to the GUI context it is built on; Hide stops the played clip.
            SynchronizationContext previous = SynchronizationContext.Current;
            // The clip engine needs a GUI synchronization context on this thread. The finally
            // block restores the context that was there before.
            TizenSynchronizationContext.Initialize();
            try
            {
                var pam = new PlaneAbstractionManager(new PAMAttribute(new List<PAMResource> { PAMResource.SubScaler1 }, true, Window.Instance));
                pam.Show(MakeImage(), "clip.mp4");
                // Advancing 300 frames gets the clip playing before Hide stops it.
                TestInput.Frames(300);
                pam.Hide();
                pam.Dispose();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }
    }
}
