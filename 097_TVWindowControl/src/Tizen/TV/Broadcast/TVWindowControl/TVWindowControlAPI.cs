/*
 * Places and rotates a TV video plane on screen through the TV service video-control interface.
 * SetTVAttribute records the target surface, group, profile and base screen resolution, and sizes
 * the surface to the full screen. UpdateTVGeometry and SetDisplayArea then turn caller coordinates
 * into rotated ones, check them against bounds derived from the base resolution, set the service
 * rotation and apply the size. Before SetTVAttribute has run, both geometry paths return without
 * calling the service. Each service request opens a fresh video control for the current profile
 * and sub-id and disposes it when the request ends.
 */
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.UI.SharedAPI;

namespace Tizen.TV.Broadcast.TVWindowControl
{
    // Tizen.TV.System (a platform part) would otherwise take the place of System in this namespace.
    using System = global::System;

    public class TVWindowControlAPI : ITVWindowControl, Tizen.TV.NUI.VideoWindowControl.IVideoWindowControl, IVideoWindowControlExtension
    {
        /// <summary>
        /// Sentinel meaning "not yet set"; baseScreenResolution starts with it in both parts so
        /// UpdateTVGeometry can tell that no resolution has been stored.
        /// </summary>
        private static readonly int INVALID_VALUE = -99999999;
        /// <summary>
        /// The service reports success with 1, not 0; every result below is compared against this
        /// value.
        /// </summary>
        private const int TVS_ERROR_NONE = 1;
        internal readonly string FMS_KEY_OSD_W = "com.quavilor/featureconf/product.osd_resolution_width";
        internal readonly string FMS_KEY_OSD_H = "com.quavilor/featureconf/product.osd_resolution_height";
        /// <summary>
        /// The privilege object is created in a field initializer, before the constructor body
        /// runs, so a Cynara initialization failure throws from new TVWindowControlAPI() itself.
        /// </summary>
        private Privilege privilege = new Privilege();
        /// <summary>
        /// Stays null until SetTVAttribute stores a surface; SetDisplayArea refuses to work while
        /// it is null.
        /// </summary>
        private uint? surfaceID = null;
        private int groupID;
        private TVSHandle tvsHandle;
        /// <summary>
        /// Holds (width, height). It is written by SetTVAttribute and overwritten by each
        /// SetDisplayArea call.
        /// </summary>
        private System.ValueTuple<int, int> baseScreenResolution = (INVALID_VALUE, INVALID_VALUE);
        /// <summary>
        /// Allowed origin range as (minX, maxX, minY, maxY). It is always derived from
        /// baseScreenResolution as (-W, 2W, -H, 2H).
        /// </summary>
        private System.ValueTuple<int, int, int, int> limitGeometry;
        public TVWindowControlAPI()
        {
            Interop.Logger.Info("[TVWindowControlAPI] TVWindowControl Constructor");
            // A caller without the platform privilege gets a MethodAccessException here, and no
            // instance is returned.
            privilege.Check();
            // The handle starts with the main profile and sub-id 0; SetTVAttribute may later
            // replace the profile.
            tvsHandle = new TVSHandle(Profile.Main, 0);
        }

        /// <summary>
        /// This overload always throws; placement goes through the attribute-based overload or
        /// UpdateTVGeometry.
        /// </summary>
        public void SetDisplayArea(int x, int y, int width, int height)
        {
            throw new System.NotSupportedException();
        }
        /// <summary>
        /// Always throws; a window handle cannot be set on this control.
        /// </summary>
        public void SetEcoreWindowHandle(System.IntPtr handle)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Must run before UpdateTVGeometry and SetDisplayArea, because it stores the surface id
        /// and the resolution they depend on.
        /// </summary>
        public void SetTVAttribute(Tizen.TV.UI.SharedAPI.TVAttribute attribute)
        {
            Interop.Logger.Info("[SetTVAttribute] Input Param >> waylandSurfaceID: " + attribute.WaylandSurfaceID
                                + ", groupID: " + attribute.GroupID
                                + ", profile: " + attribute.Profile);
            Interop.Logger.Info("[SetTVAttribute] Input Param >> baseScreenResolution.width: " + attribute.BaseScreenResolution.Item1
                                + ", baseScreenResolution.height: " + attribute.BaseScreenResolution.Item2);
            // This video control is opened with the profile held before this call; the new profile
            // from the attribute is stored only afterwards and is used by later calls.
            using (IVideoControl videoCtrl = TVService.TVServiceAPI.Instance().CreateVideoControl(tvsHandle.profileId, tvsHandle.subId))
            {
                uint wayland_window_id = attribute.WaylandSurfaceID;
                // Sizes the surface to the whole base screen at origin (0,0), passing height
                // (Item2) before width (Item1).
                int ret = videoCtrl.SetXWindowSize(wayland_window_id, 0, 0, attribute.BaseScreenResolution.Item2, attribute.BaseScreenResolution.Item1);
                Interop.Logger.Info("[SetTVAttribute] SetXWindowSize ret: " + ret);
                // A failure is only logged; the attribute values below are stored anyway.
                if (ret != TVS_ERROR_NONE)
                {
                    Interop.Logger.Error($"[SetTVAttribute] SetXWindowSize() is failed.[ret : {ret}]");
                }
            }

            tvsHandle.profileId = attribute.Profile;
            surfaceID = attribute.WaylandSurfaceID;
            groupID = attribute.GroupID;
            baseScreenResolution = (attribute.BaseScreenResolution.Item1, attribute.BaseScreenResolution.Item2);
            // For a 1920x1080 base the result is (-1920, 3840, -1080, 2160): an origin may lie up
            // to one screen beyond each edge.
            limitGeometry = (baseScreenResolution.Item1 * -1, baseScreenResolution.Item1 * 2, baseScreenResolution.Item2 * -1, baseScreenResolution.Item2 * 2);
            Interop.Logger.Debug(string.Format("[SetTVAttribute] limitGeometry : [minX: {0}, maxX: {1}, minY: {2}, maxY: {3}]", limitGeometry.Item1, limitGeometry.Item2, limitGeometry.Item3, limitGeometry.Item4));
        }

        /// <summary>
        /// Rotation is given in degrees; only 90, 180 and 270 change anything, and every other
        /// value is treated as no rotation.
        /// </summary>
        public void UpdateTVGeometry(int x, int y, int width, int height, int rotation)
        {
            Interop.Logger.Info("[UpdateTVGeometry] Input Param >>  x: " + x
                                + ", y: " + y
                                + ", width: " + width
                                + ", height: " + height
                                + ", rotation: " + rotation);
            Interop.Logger.Info("[UpdateTVGeometry] baseScreenResolution.width: " + baseScreenResolution.Item1
                                + ", baseScreenResolution.height: " + baseScreenResolution.Item2);
            // The call is refused only while both parts still hold the sentinel, meaning neither
            // SetTVAttribute nor SetDisplayArea has stored a resolution.
            if (baseScreenResolution.Item1 == INVALID_VALUE && baseScreenResolution.Item2 == INVALID_VALUE)
            {
                Interop.Logger.Error("[UpdateTVGeometry] baseScreenResolution is not setup. Call SetTVAttribute() API first!!!!!");
                return;
            }
            // The bounds are tested on the caller's unrotated x and y; a zero width or height is
            // rejected here as well.
            if (width == 0 || height == 0 || x < limitGeometry.Item1 || x > limitGeometry.Item2 || y < limitGeometry.Item3 || y > limitGeometry.Item4)
            {
                Interop.Logger.Error("[UpdateTVGeometry] Invalid Parameters!!!!! >> x: " + x
                                + ", y: " + y
                                + ", width: " + width
                                + ", height: " + height);
                return;
            }
            var geometry = (x, y, width, height);
            // This rewrites the tuple in place for the rotated screen and also sends the rotation
            // to the service before the size is set.
            ChangeGeometryByTVAttrubute(ref geometry, rotation);
            Interop.Logger.Info("[UpdateTVGeometry] Changed Geometry(rotation: " + rotation + ") >>  x: " + geometry.Item1
                                + ", y: " + geometry.Item2
                                + ", width: " + geometry.Item3
                                + ", height: " + geometry.Item4);
            // A second video control is opened here, separate from the one
            // ChangeGeometryByTVAttrubute used for the rotation.
            using (IVideoControl videoCtrl = TVService.TVServiceAPI.Instance().CreateVideoControl(tvsHandle.profileId, tvsHandle.subId))
            {
                var currentGeometry = (0, 0, 0, 0);
                // GetSize fills height before width, so Item4 is passed ahead of Item3 to keep the
                // tuple ordered as (x, y, width, height). The value is read only for logging.
                videoCtrl.GetSize(ref currentGeometry.Item1, ref currentGeometry.Item2, ref currentGeometry.Item4, ref currentGeometry.Item3);
                Interop.Logger.Debug(string.Format("[UpdateTVGeometry] currentGeometry >>  x: {0}  y: {1}  width: {2}  height: {3}", currentGeometry.Item1, currentGeometry.Item2, currentGeometry.Item3, currentGeometry.Item4));

                // SetSize takes the same height-before-width order; a failure is logged and the
                // method simply returns.
                int ret = videoCtrl.SetSize(geometry.Item1, geometry.Item2, geometry.Item4, geometry.Item3);
                if (ret != TVS_ERROR_NONE)
                {
                    Interop.Logger.Error($"[UpdateTVGeometry] SetSize() is failed.[ret : {ret}]");
                }
            }
        }
        /// <summary>
        /// Maps a rectangle given in unrotated screen coordinates onto the rotated screen, using
        /// baseScreenResolution (W, H), and asks the service for the matching rotation. The degree
        /// value and the service rotation are opposites for 90 and 270.
        /// </summary>
        private void ChangeGeometryByTVAttrubute(ref System.ValueTuple<int, int, int, int> geometry, int rotation)
        {
            Interop.Logger.Info(string.Format("[ChangeGeometryByTVAttrubute] geometry >>  x: {0}  y: {1}  width: {2}  height: {3}", geometry.Item1, geometry.Item2, geometry.Item3, geometry.Item4));
            // Working on a copy keeps the original values readable while every field is
            // recomputed.
            System.ValueTuple<int, int, int, int> changedGeometry = geometry;
            Rotation changedRotation;
            switch (rotation)
            {
                // For W=1920, H=1080 and input (100, 200, 400, 300) the result is x=200,
                // y=1080-400-100=580, width=300, height=400.
                case 90:
                    changedRotation = Rotation.ScreenRotation270;
                    changedGeometry.Item1 = geometry.Item2;
                    changedGeometry.Item2 = baseScreenResolution.Item2 - geometry.Item3 - geometry.Item1;
                    changedGeometry.Item3 = geometry.Item4;
                    changedGeometry.Item4 = geometry.Item3;
                    break;
                // Width and height are kept. With W=1920, H=1080 the input (100, 200, 400, 300)
                // becomes x=1920-400-100=1420 and y=1080-300-200=580.
                case 180:
                    changedRotation = Rotation.ScreenRotation180;
                    changedGeometry.Item1 = baseScreenResolution.Item1 - geometry.Item3 - geometry.Item1;
                    changedGeometry.Item2 = baseScreenResolution.Item2 - geometry.Item4 - geometry.Item2;
                    break;
                // With W=1920 the input (100, 200, 400, 300) becomes x=1920-300-200=1420, y=100,
                // width=300, height=400.
                case 270:
                    changedRotation = Rotation.ScreenRotation90;
                    changedGeometry.Item1 = baseScreenResolution.Item1 - geometry.Item4 - geometry.Item2;
                    changedGeometry.Item2 = geometry.Item1;
                    changedGeometry.Item3 = geometry.Item4;
                    changedGeometry.Item4 = geometry.Item3;
                    break;
                // The geometry is left unchanged, but the rotation is still set, here to none.
                default:
                    changedRotation = Rotation.ScreenRotationNone;
                    break;
            }
            geometry = changedGeometry;
            Interop.Logger.Debug(string.Format("[ChangeGeometryByTVAttrubute] changed geometry >>  x: {0}  y: {1}  width: {2}  height: {3}", geometry.Item1, geometry.Item2, geometry.Item3, geometry.Item4));
            using (IVideoControl videoCtrl = TVService.TVServiceAPI.Instance().CreateVideoControl(tvsHandle.profileId, tvsHandle.subId))
            {
                int ret = videoCtrl.SetRotation(changedRotation);
                // A failed rotation is only logged, and UpdateTVGeometry goes on to set the size
                // anyway.
                if (ret != TVS_ERROR_NONE)
                {
                    Interop.Logger.Error($"[ChangeGeometryByTVAttrubute] SetRotation() is failed.[ret : {ret}]");
                }
            }
        }

        /// <summary>
        /// Returns false at the first failing step: no surface, unsupported degree, failed
        /// rotation, out-of-range geometry, failed window size or failed video size. Later steps do
        /// not run once one fails, so an earlier service call may already have taken effect.
        /// </summary>
        public bool SetDisplayArea(VideoAttribute videoAttribute, WindowAttribute windowAttribute)
        {
            Interop.Logger.Info($"[SetDisplayArea] Input Param(VideoAttribute) >> X: {videoAttribute.X}, Y: {videoAttribute.Y}, width: {videoAttribute.Width}, height: {videoAttribute.Height}");
            Interop.Logger.Info($"[SetDisplayArea] Input Param(WindowAttribute.Position) >> X: {windowAttribute.Position.Item1}, Y: {windowAttribute.Position.Item2}, Degree: {windowAttribute.Degree}");
            Interop.Logger.Info($"[SetDisplayArea] Input Param(WindowAttribute.Size) >> Width: {windowAttribute.Size.Item1}, height: {windowAttribute.Size.Item2}");
            Interop.Logger.Info($"[SetDisplayArea] Input Param(WindowAttribute.BaseScreenResolution) >> Width: {windowAttribute.BaseScreenResolution.Item1}, height: {windowAttribute.BaseScreenResolution.Item2}");
            // The surface id is only set by SetTVAttribute, so that call must come first.
            if (surfaceID == null)
            {
                Interop.Logger.Error("[SetDisplayArea] surfaceID is null");
                return false;
            }
            // The resolution and limits are replaced before any check, so even a call that later
            // returns false leaves them changed for UpdateTVGeometry.
            baseScreenResolution = (windowAttribute.BaseScreenResolution.Item1, windowAttribute.BaseScreenResolution.Item2);
            limitGeometry = (baseScreenResolution.Item1 * -1, baseScreenResolution.Item1 * 2, baseScreenResolution.Item2 * -1, baseScreenResolution.Item2 * 2);
            Interop.Logger.Debug(string.Format("[SetDisplayArea] limitGeometry : [minX: {0}, maxX: {1}, minY: {2}, maxY: {3}]", limitGeometry.Item1, limitGeometry.Item2, limitGeometry.Item3, limitGeometry.Item4));
            // Both tuples start at the sentinel, and ChangeGeometry fills them for each supported
            // degree.
            var geometry = (INVALID_VALUE, INVALID_VALUE, INVALID_VALUE, INVALID_VALUE);
            var window = (INVALID_VALUE, INVALID_VALUE, INVALID_VALUE, INVALID_VALUE);
            if (!ChangeGeometry(ref geometry, ref window, videoAttribute, windowAttribute))
            {
                Interop.Logger.Error("[SetDisplayArea] ChangeGeometry() return false.");
                return false;
            }
            Interop.Logger.Info("[SetDisplayArea] Changed Geometry(rotation: " + windowAttribute.Degree + ") >>  x: " + geometry.Item1
                                + ", y: " + geometry.Item2
                                + ", width: " + geometry.Item3
                                + ", height: " + geometry.Item4);
            Interop.Logger.Info($"[SetDisplayArea] Changed WindowAttr(x: {window.Item1}, y: {window.Item2}, width: {window.Item3}, height: {window.Item4}");
            // Unlike UpdateTVGeometry, the bounds are tested here on the rotated video geometry,
            // which is relative to the window rather than the screen.
            if (geometry.Item3 == 0 || geometry.Item4 == 0 || geometry.Item1 < limitGeometry.Item1 ||
                geometry.Item1 > limitGeometry.Item2 || geometry.Item2 < limitGeometry.Item3 || geometry.Item2 > limitGeometry.Item4)
            {
                Interop.Logger.Error("[SetDisplayArea] Invalid Parameters!!!!! >> x: " + geometry.Item1
                                + ", y: " + geometry.Item2
                                + ", width: " + geometry.Item3
                                + ", height: " + geometry.Item4);
                return false;
            }

            using (IVideoControl videoCtrl = TVService.TVServiceAPI.Instance().CreateVideoControl(tvsHandle.profileId, tvsHandle.subId))
            {
                // The window rectangle is applied to the stored surface before the video size,
                // with height (Item4) before width (Item3).
                int ret = videoCtrl.SetXWindowSize(surfaceID.Value, window.Item1, window.Item2, window.Item4, window.Item3);
                Interop.Logger.Info("[SetDisplayArea] SetXWindowSize ret: " + ret);
                if (ret != TVS_ERROR_NONE)
                {
                    Interop.Logger.Error($"[SetDisplayArea] SetXWindowSize() is failed.[ret : {ret}]");
                    return false;
                }

                // This is read only for logging and does not affect the size set next.
                var currentGeometry = (0, 0, 0, 0);
                videoCtrl.GetSize(ref currentGeometry.Item1, ref currentGeometry.Item2, ref currentGeometry.Item4, ref currentGeometry.Item3);
                Interop.Logger.Debug(string.Format("[SetDisplayArea] currentGeometry >>  x: {0}  y: {1}  width: {2}  height: {3}", currentGeometry.Item1, currentGeometry.Item2, currentGeometry.Item3, currentGeometry.Item4));

                // Applies the rotated video rectangle, again in height-before-width order.
                ret = videoCtrl.SetSize(geometry.Item1, geometry.Item2, geometry.Item4, geometry.Item3);
                if (ret != TVS_ERROR_NONE)
                {
                    Interop.Logger.Error($"[SetDisplayArea] SetSize() is failed.[ret : {ret}]");
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Converts two rectangles for the given degree. The video rectangle is mapped within the
        /// window's size, and the window rectangle is mapped within baseScreenResolution. It
        /// returns false for any degree other than 0, 90, 180 or 270, or when the service rejects
        /// the rotation.
        /// </summary>
        private bool ChangeGeometry(ref System.ValueTuple<int, int, int, int> geometry, ref System.ValueTuple<int, int, int, int> window, Tizen.TV.UI.SharedAPI.VideoAttribute videoAttribute, Tizen.TV.UI.SharedAPI.WindowAttribute windowAttribute)
        {
            Interop.Logger.Info("[ChangeGeometry] windowAttribute.Degree: " + windowAttribute.Degree);
            Rotation rotation;
            switch (windowAttribute.Degree)
            {
                // At 0 degrees both rectangles are copied through unchanged.
                case 0:
                    rotation = Rotation.ScreenRotationNone;
                    geometry.Item1 = videoAttribute.X;
                    geometry.Item2 = videoAttribute.Y;
                    geometry.Item3 = videoAttribute.Width;
                    geometry.Item4 = videoAttribute.Height;
                    window.Item1 = windowAttribute.Position.Item1;
                    window.Item2 = windowAttribute.Position.Item2;
                    window.Item3 = windowAttribute.Size.Item1;
                    window.Item4 = windowAttribute.Size.Item2;
                    break;
                // Example: window at (100, 50) with size 800x600, base 1920x1080, video (10, 20,
                // 200, 100). The results are video (20, 800-10-200=590, 100, 200) and window (50,
                // 1080-100-800=180, 600, 800).
                case 90:
                    rotation = Rotation.ScreenRotation270;
                    geometry.Item1 = videoAttribute.Y;
                    geometry.Item2 = windowAttribute.Size.Item1 - videoAttribute.X - videoAttribute.Width;
                    geometry.Item3 = videoAttribute.Height;
                    geometry.Item4 = videoAttribute.Width;
                    window.Item1 = windowAttribute.Position.Item2;
                    window.Item2 = baseScreenResolution.Item2 - windowAttribute.Position.Item1 - windowAttribute.Size.Item1;
                    window.Item3 = windowAttribute.Size.Item2;
                    window.Item4 = windowAttribute.Size.Item1;
                    break;
                // Each origin is mirrored against its container, and the sizes are kept. With
                // window size 800x600 the video (10, 20, 200, 100) becomes x=800-10-200=590 and
                // y=600-20-100=480.
                case 180:
                    rotation = Rotation.ScreenRotation180;
                    geometry.Item1 = windowAttribute.Size.Item1 - videoAttribute.X - videoAttribute.Width;
                    geometry.Item2 = windowAttribute.Size.Item2 - videoAttribute.Y - videoAttribute.Height;
                    geometry.Item3 = videoAttribute.Width;
                    geometry.Item4 = videoAttribute.Height;
                    window.Item1 = baseScreenResolution.Item1 - windowAttribute.Position.Item1 - windowAttribute.Size.Item1;
                    window.Item2 = baseScreenResolution.Item2 - windowAttribute.Position.Item2 - windowAttribute.Size.Item2;
                    window.Item3 = windowAttribute.Size.Item1;
                    window.Item4 = windowAttribute.Size.Item2;
                    break;
                // With window size 800x600 and video (10, 20, 200, 100) the results are
                // x=600-20-100=480, y=10, width=100, height=200. The window width and height are
                // swapped in the same way.
                case 270:
                    rotation = Rotation.ScreenRotation90;
                    geometry.Item1 = windowAttribute.Size.Item2 - videoAttribute.Y - videoAttribute.Height;
                    geometry.Item2 = videoAttribute.X;
                    geometry.Item3 = videoAttribute.Height;
                    geometry.Item4 = videoAttribute.Width;
                    window.Item1 = baseScreenResolution.Item1 - windowAttribute.Position.Item2 - windowAttribute.Size.Item2;
                    window.Item2 = windowAttribute.Position.Item1;
                    window.Item3 = windowAttribute.Size.Item2;
                    window.Item4 = windowAttribute.Size.Item1;
                    break;
                // An unsupported degree returns before any service call, so the rotation already
                // set on the service stays unchanged.
                default:
                    Interop.Logger.Error($"[ChangeGeometryByTVAttrubute] windowAttribute.Degree is invalid value.[Degree : {windowAttribute.Degree}]");
                    return false;
            }
            Interop.Logger.Debug(string.Format("[ChangeGeometry] changed geometry >>  x: {0}  y: {1}  width: {2}  height: {3}", geometry.Item1, geometry.Item2, geometry.Item3, geometry.Item4));
            Interop.Logger.Debug(string.Format("[ChangeGeometry] changed window >>  x: {0}  y: {1}  width: {2}  height: {3}", window.Item1, window.Item2, window.Item3, window.Item4));
            using (IVideoControl videoCtrl = TVService.TVServiceAPI.Instance().CreateVideoControl(tvsHandle.profileId, tvsHandle.subId))
            {
                int ret = videoCtrl.SetRotation(rotation);
                // Unlike ChangeGeometryByTVAttrubute, a failed rotation makes the caller stop
                // before it sets the window or video size.
                if (ret != TVS_ERROR_NONE)
                {
                    Interop.Logger.Error($"[ChangeGeometry] SetRotation() is failed.[ret : {ret}]");
                    return false;
                }
            }

            return true;
        }
    }
}
