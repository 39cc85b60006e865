/*
 * Tracks the window orientation and republishes changes as FLUX rotation events. Init hooks the
 * shared instance's WindowRotated to the window's Resized event. Each resize reads the
 * orientation, and if it is valid and differs from the stored one, stores it and raises
 * ScreenRotate with both a RotationType and an Orientation. DeInit unhooks the handler, disposes
 * the instance and clears Current.
 */
using System;
using Tizen.NUI;
using Tizen.TV.FLUX;

namespace Com.Quavilor.TV.NotificationApp
{
    public class RotateManager
    {
        /// <summary>
        /// Starts as Landscape, so a first resize that reports Landscape raises no event.
        /// </summary>
        private Window.WindowOrientation currentOrientation = Window.WindowOrientation.Landscape;

        /// <summary>
        /// Init reads this without a null check, so it must be called while Current is set.
        /// </summary>
        public static RotateManager Current { get; set; } = new RotateManager();
        public event EventHandler<RotationChangedEventArgs> ScreenRotate;

        public static void Init()
        {
            NotiLogger.Error("Init RotateManager");
#pragma warning disable CS0618 // Type or member is obsolete
            Window.Instance.Resized += Current.WindowRotated;
#pragma warning restore CS0618 // Type or member is obsolete
        }

        public static void DeInit()
        {
            if (Current != null)
            {
#pragma warning disable CS0618 // Type or member is obsolete
                Window.Instance.Resized -= Current.WindowRotated;
#pragma warning restore CS0618 // Type or member is obsolete
                Current.Dispose();
                Current = null;
            }
        }

        protected virtual void Dispose()
        {
        }

        /// <summary>
        /// Raises ScreenRotate with a null sender; with no subscribers it only logs an error.
        /// </summary>
        protected void NotifyScreenRotated(Window.WindowOrientation orientation)
        {
            if (ScreenRotate == null)
            {
                NotiLogger.Error(
                    "no EventHandlers to be propagated !!");
                return;
            }

            ScreenRotate(null, new RotationChangedEventArgs(ConvertRotationType(orientation), ConvertOrientationType(orientation)));
        }

        /// <summary>
        /// Invalid is -1 and the rest count up from 0. ConvertOrientationType never returns
        /// Invalid.
        /// </summary>
        public enum Orientation
        {
            Invalid = -1,
            Portrait,
            Landscape,
            PortraitReveresed,
            LandscapeRevered,
        }

        private void WindowRotated(object sender, Tizen.NUI.Window.ResizedEventArgs e)
        {
#pragma warning disable CS0618 // Type or member is obsolete
            var orientation = Window.Instance.GetCurrentOrientation();
#pragma warning restore CS0618 // Type or member is obsolete

            if (orientation == Window.WindowOrientation.Invalid)
            {
                NotiLogger.Info($"Window is not rotated");
                return;
            }

            NotiLogger.Info($"WindowRotated {currentOrientation} -> {orientation}");

            // Repeated resizes in the same orientation stop here, so subscribers hear only actual
            // changes.
            if (orientation == currentOrientation)
            {
                return;
            }

            currentOrientation = orientation;
            NotifyScreenRotated(currentOrientation);
        }

        /// <summary>
        /// Derived from the stored orientation; assignments are ignored apart from a debug log.
        /// </summary>
        public RotationType CurrentRotationType
        {
            get => ConvertRotationType(currentOrientation);
            set => NotiLogger.Debug("can't be set");
        }

        /// <summary>
        /// Landscape maps to FLUX_HORIZONTAL, and LandscapeInverted, Portrait and PortraitInverted
        /// map to FLUX_BOTTOM, FLUX_LEFT and FLUX_RIGHT. Any other value falls back to
        /// FLUX_HORIZONTAL.
        /// </summary>
        private RotationType ConvertRotationType(Window.WindowOrientation orientation)
        {
            return orientation switch
            {
                Window.WindowOrientation.Landscape => RotationType.FLUX_HORIZONTAL,
                Window.WindowOrientation.LandscapeInverted => RotationType.FLUX_BOTTOM,
                Window.WindowOrientation.Portrait => RotationType.FLUX_LEFT,
                Window.WindowOrientation.PortraitInverted => RotationType.FLUX_RIGHT,
                _ => RotationType.FLUX_HORIZONTAL
            };
        }

        /// <summary>
        /// Any value outside the four named orientations falls back to Landscape, matching the
        /// FLUX_HORIZONTAL fallback above.
        /// </summary>
        private Orientation ConvertOrientationType(Window.WindowOrientation windowOrientation)
        {
            return windowOrientation switch
            {
                Window.WindowOrientation.Landscape => Orientation.Landscape,
                Window.WindowOrientation.LandscapeInverted => Orientation.LandscapeRevered,
                Window.WindowOrientation.Portrait => Orientation.Portrait,
                Window.WindowOrientation.PortraitInverted => Orientation.PortraitReveresed,
                _ => Orientation.Landscape
            };
        }

        /// <summary>
        /// Carries the same orientation in both FLUX and local forms. The fields are readonly and
        /// set once by the constructor.
        /// </summary>
        public class RotationChangedEventArgs : EventArgs
        {
            public RotationChangedEventArgs(RotationType type, Orientation orientation)
            {
                this.type = type;
                this.orientation = orientation;
            }

            public readonly RotationType type;
            public readonly Orientation orientation;
            
        }
    }
}
