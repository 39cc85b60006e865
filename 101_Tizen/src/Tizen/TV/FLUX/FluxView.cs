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
            get => new UnitPosition(unitPosition.X, unitPosition.Y);
            set
            {
                UnitPositionX = value.X;
                UnitPositionY = value.Y;
            }
        }

        public int UnitPositionX
        {
            get => unitPosition.X;
            set
            {
                unitPosition.X = value;
                PositionX = DisplayMetrics.Instance.UnitToPixel(value);
            }
        }

        public int UnitPositionY
        {
            get => unitPosition.Y;
            set
            {
                unitPosition.Y = value;
                PositionY = DisplayMetrics.Instance.UnitToPixel(value);
            }
        }

        public UnitSize UnitSize
        {
            get => new UnitSize(unitSize.Width, unitSize.Height) { Changed = size => UnitSize = size };
            set
            {
                UnitSizeWidth = value.Width;
                UnitSizeHeight = value.Height;
            }
        }

        public int UnitSizeWidth
        {
            get => unitSize.Width;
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
            get => unitSize.Height;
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
