using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX
{
    /// <summary>
    /// FLUX's base view: a NUI view placed and sized in FLUX units (DisplayMetrics), whose image
    /// paths may start with "*Resource*", the application's resource folder.
    /// </summary>
    public class FluxView : View
    {
        private const string ResourceTag = "*Resource*";

        /// <summary>
        /// Passed when a view's UI direction changed (the view's UIDirection tells the new one).
        /// </summary>
        public class DirectionChangedEventArgs : EventArgs
        {
        }

        /// <summary>
        /// Passed when the view's unit size changed (the view's size tells the new one).
        /// </summary>
        public class SizeChangedEventArgs : EventArgs
        {
        }

        /// <summary>
        /// Raised when a unit size set on the view changes its width or height.
        /// </summary>
        public event EventHandler<SizeChangedEventArgs> SizeChanged;

        /// <summary>
        /// Passed when the view's unit position changed (the view's position tells the new one).
        /// </summary>
        public class PositionChangedEventArgs : EventArgs
        {
        }

        /// <summary>
        /// Raised when a unit position set on the view changes its x or y.
        /// </summary>
        public event EventHandler<PositionChangedEventArgs> PositionChanged;

        private UnitPosition unitPosition = new UnitPosition(0, 0);
        private UnitSize unitSize = new UnitSize(0, 0);

        public FluxView() : base()
        {
        }

        protected FluxView(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn)
        {
        }

        public UnitPosition UnitPosition
        {
            get => new UnitPosition(UnitPositionX, UnitPositionY);
            set
            {
                UnitPositionX = value.X;
                UnitPositionY = value.Y;
            }
        }

        public int UnitPositionX
        {
            get => Unit(unitPosition.X, PositionX);
            set
            {
                bool changed = unitPosition.X != value;
                unitPosition.X = value;
                PositionX = DisplayMetrics.Instance.UnitToPixel(value);
                if (changed)
                {
                    PositionChanged?.Invoke(this, new PositionChangedEventArgs());
                }
            }
        }

        public int UnitPositionY
        {
            get => Unit(unitPosition.Y, PositionY);
            set
            {
                bool changed = unitPosition.Y != value;
                unitPosition.Y = value;
                PositionY = DisplayMetrics.Instance.UnitToPixel(value);
                if (changed)
                {
                    PositionChanged?.Invoke(this, new PositionChangedEventArgs());
                }
            }
        }

        public UnitSize UnitSize
        {
            get => new UnitSize(UnitSizeWidth, UnitSizeHeight) { Changed = size => UnitSize = size };
            set
            {
                UnitSizeWidth = value.Width;
                UnitSizeHeight = value.Height;
            }
        }

        public int UnitSizeWidth
        {
            get => Unit(unitSize.Width, SizeWidth);
            set
            {
                bool changed = unitSize.Width != value;
                unitSize.Width = value;
                SizeWidth = DisplayMetrics.Instance.UnitToPixel(value);
                if (changed)
                {
                    SizeChanged?.Invoke(this, new SizeChangedEventArgs());
                }
            }
        }

        public int UnitSizeHeight
        {
            get => Unit(unitSize.Height, SizeHeight);
            set
            {
                bool changed = unitSize.Height != value;
                unitSize.Height = value;
                SizeHeight = DisplayMetrics.Instance.UnitToPixel(value);
                if (changed)
                {
                    SizeChanged?.Invoke(this, new SizeChangedEventArgs());
                }
            }
        }

        // A unit value set on the view, or the pixel value set after it (as a list lays out its parts in
        // pixels) in units.
        private static int Unit(int unit, float pixel) =>
            DisplayMetrics.Instance.UnitToPixel(unit) == (int)Math.Round(pixel) ? unit : DisplayMetrics.Instance.PixelToUnit(pixel);

        /// <summary>
        /// The background image; a leading "*Resource*" is replaced by the application's resource
        /// folder.
        /// </summary>
        public new string BackgroundImage
        {
            get => base.BackgroundImage;
            set => base.BackgroundImage = ResolveResourcePath(value);
        }

        internal static string ResolveResourcePath(string path)
        {
            if (path != null && path.StartsWith(ResourceTag, StringComparison.Ordinal))
            {
                string resource = Tizen.Applications.Application.Current?.DirectoryInfo.Resource ?? "";
                return resource.TrimEnd('/') + path.Substring(ResourceTag.Length);
            }
            return path;
        }
    }
}
