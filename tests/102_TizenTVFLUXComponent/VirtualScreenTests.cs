/*
 * Checks how VirtualScreenComponent reports its geometry to the virtual screen service, reading
 * the stored rect back through a native query keyed by state name and screen id. Each test
 * initializes the component entry, lays out a screen, and compares the stored rect with pixel
 * values that Px converts from layout units. Disposing a screen must remove its stored rect. The
 * sync-mode tests subscribe to the manager's SyncUpdateDone and run pending main-loop work to see
 * the deferred report. They always unsubscribe and dispose in finally, because the manager is a
 * shared singleton.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Xunit;

namespace Tests.P102
{
    public class VirtualScreenTests
    {
        /// <summary>
        /// Process id sent with the emitted window-resize notices.
        /// </summary>
        private const int OtherAppPid = 1; // the app shown in the virtual screen is another process

        /// <summary>
        /// KeptGeometry fills rect and returns 0 when the service holds a rect for that state and
        /// id; any other return means it holds none.
        /// </summary>
        [DllImport("libvirtual-screen-linker.so", EntryPoint = "tvnative_virtual_screen_geometry")]
        private static extern int KeptGeometry(string state, int id, int[] rect);

        [DllImport("libvirtual-screen-linker.so", EntryPoint = "tvnative_virtual_screen_emit_window_resize")]
        private static extern int ResizeAppWindow(int vsid, int pid, int resid, int width, int height);

        /// <summary>The rect (x, y, width, height) the virtual screen service keeps for a screen in a state, or null.</summary>
        private static int[] Geometry(string state, int id)
        {
            // Four slots in the order x, y, width, height.
            int[] rect = new int[4];
            // A non-zero native result becomes null, so tests can assert a missing rect with
            // Assert.Null.
            return KeptGeometry(state, id, rect) == 0 ? rect : null;
        }

        /// <summary>
        /// Converts layout units to pixels through the same DisplayMetrics the components use, so
        /// the expected values follow the display's scale.
        /// </summary>
        private static int Px(int unit) => DisplayMetrics.Instance.UnitToPixel(unit);

        [Fact]
        public void AShownScreenStandsAtItsPixelGeometryAndFitsItsLineToItsOwnAppsWindow()
        {
            ComponentEntry.Initialize();
            Layout page = new Layout(LayoutTypes.Frame) { UnitSizeWidth = 240, UnitSizeHeight = 135, UnitPositionX = 10, UnitPositionY = 20 };
            VirtualScreenComponent screen = new VirtualScreenComponent("C_VirtualScreenComponent_01", 31, "P102_PIG") { UnitSize = new UnitSize(160, 120) };
            page.Add(screen);

            // Laying out the parent places the screen, and the stored x and y equal the page's own
            // unit offset (10, 20) in pixels, so the screen's position is reported in screen
            // coordinates, not relative to the page.
            page.UpdateLayout();
            Assert.Equal(new[] { Px(10), Px(20), Px(160), Px(120) }, Geometry("P102_PIG", 31));

            // Its app's window is 16:9; another screen's portrait window and a zero size don't count.
            ResizeAppWindow(31, OtherAppPid, 1, 1920, 1080);
            // Id 32 is a different screen, so its portrait size must leave screen 31's line alone.
            ResizeAppWindow(32, OtherAppPid, 1, 1080, 1920);
            // A zero width is ignored rather than collapsing the line.
            ResizeAppWindow(31, OtherAppPid, 1, 0, 1080);
            // The line keeps the screen's width and takes its height from the 1920x1080 ratio,
            // rounded up; if Px(160) were 320, the height would be ceil(320 * 9 / 16.0) = 180.
            Assert.Equal(new Size2D(Px(160), (int)Math.Ceiling(Px(160) * 9 / 16.0)), screen.InnerLine.Size2D);

            screen.Dispose();
            // Disposal removes the stored rect, so the query fails and Geometry yields null.
            Assert.Null(Geometry("P102_PIG", 31));
        }

        [Fact]
        public void InSyncModeTheStateChangeWaitsForTheRenderedFrameAndIsReportedDone()
        {
            ComponentEntry.Initialize();
            VirtualScreenComponent screen = new VirtualScreenComponent("C_VirtualScreenComponent_01", 41, "P102_Sync") { UnitSize = new UnitSize(80, 45) };
            // Sync mode is set for the state before the first layout, so that layout writes a
            // state with "SYNC" appended alongside the plain one.
            VirtualScreenComponentManager.Instance.UpdateSyncState("P102_Sync", true);
            var done = new List<string>();
            EventHandler<VirtualScreenComponentManager.SyncUpdateEventArgs> onDone = (s, e) => done.Add(e.CurrentState);
            VirtualScreenComponentManager.Instance.SyncUpdateDone += onDone;
            try
            {
                screen.UpdateLayout();
                // A screen with no parent sits at origin (0, 0), and its rect is stored under the
                // suffixed state name.
                Assert.Equal(new[] { 0, 0, Px(80), Px(45) }, Geometry("P102_SyncSYNC", 41));
                // The plain state gets the same rect as the suffixed one.
                Assert.Equal(Geometry("P102_SyncSYNC", 41), Geometry("P102_Sync", 41));
                // No completion yet: the report waits for the rendered frame, which comes only
                // when the main loop runs.
                Assert.Empty(done);

                // Running queued main-loop work delivers exactly one completion, naming the
                // suffixed state.
                MainLoop.RunPending();
                Assert.Equal(new[] { "P102_SyncSYNC" }, done);
            }
            finally
            {
                // Detached because SyncUpdateDone lives on a singleton that later tests share.
                VirtualScreenComponentManager.Instance.SyncUpdateDone -= onDone;
                screen.Dispose();
            }
        }

        [Fact]
        public void AScreenDisposedBeforeItsSyncFrameLeavesTheNextScreensSyncStateChangeToItsFrame()
        {
            ComponentEntry.Initialize();
            VirtualScreenComponent gone = new VirtualScreenComponent("C_VirtualScreenComponent_01", 61, "P102_Gone") { UnitSize = new UnitSize(80, 45) };
            VirtualScreenComponentManager.Instance.UpdateSyncState("P102_Gone", true);
            gone.UpdateLayout();
            // Disposed while its sync completion is still pending.
            gone.Dispose();
            // Drains whatever the disposed screen left queued, so it cannot fire during the next
            // screen's check.
            MainLoop.RunPending();

            // A state set to sync before any screen names it.
            VirtualScreenComponentManager.Instance.UpdateSyncState("P102_Next", true);
            VirtualScreenComponent screen = new VirtualScreenComponent("C_VirtualScreenComponent_01", 62, "P102_Next") { UnitSize = new UnitSize(80, 45) };
            var done = new List<string>();
            EventHandler<VirtualScreenComponentManager.SyncUpdateEventArgs> onDone = (s, e) => done.Add(e.CurrentState);
            VirtualScreenComponentManager.Instance.SyncUpdateDone += onDone;
            try
            {
                screen.UpdateLayout();
                MainLoop.RunPending();
                // Exactly one completion, naming only the new screen's sync state, with nothing
                // reported for the disposed screen.
                Assert.Equal(new[] { "P102_NextSYNC" }, done);
            }
            finally
            {
                VirtualScreenComponentManager.Instance.SyncUpdateDone -= onDone;
                screen.Dispose();
            }
        }

        [Fact]
        public void AManuallyPlacedScreenKeepsItsGeometryUntilAForcedUpdate()
        {
            ComponentEntry.Initialize();
            VirtualScreenComponent screen = new VirtualScreenComponent("C_VirtualScreenComponent_01", 51, "P102_Manual") { UnitSize = new UnitSize(80, 45) };
            screen.UpdateLayout();
            // Manual mode is switched on after the first layout, so the service keeps the 80x45
            // rect written by that layout.
            screen.ManualScreenGeometryUpdate = true;

            screen.UnitSize = new UnitSize(120, 60);
            screen.UpdateLayout();
            // While manual mode is on, the resize and relayout do not reach the service.
            Assert.Equal(new[] { 0, 0, Px(80), Px(45) }, Geometry("P102_Manual", 51));

            // Forcing the update pushes the current 120x60 size even in manual mode.
            screen.ForceUpdateScreenGeometry();
            Assert.Equal(new[] { 0, 0, Px(120), Px(60) }, Geometry("P102_Manual", 51));
            screen.Dispose();
        }
    }
}
