using Tizen.NUI;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The top layout of a screen: it stands in a layer and takes the layer's size less its
    /// margins (in units), then lays out its children like any Layout.
    /// </summary>
    public class RootLayout : Layout
    {
        private readonly Layer layer;

        /// <summary>
        /// Passed when the root layout has laid out its tree.
        /// </summary>
        public class UpdateLayoutFinishedEventArgs : System.EventArgs
        {
        }

        /// <summary>
        /// Raised after each UpdateLayout of the root layout.
        /// </summary>
        public event System.EventHandler<UpdateLayoutFinishedEventArgs> UpdateLayoutFinished;

        /// <summary>
        /// Raised when the window turns to portrait or to landscape (the window here never turns).
        /// </summary>
        public event System.EventHandler<Tizen.NUI.Window.ResizedEventArgs> PortraitHandler;

        public event System.EventHandler<Tizen.NUI.Window.ResizedEventArgs> LandscapeHandler;

        /// <summary>
        /// Whether the screen's default background is shown.
        /// </summary>
        public bool BackgroundEnabled { get; set; }

        public RootLayout(Layer layer) : this(layer, LayoutTypes.Frame)
        {
        }

        public RootLayout(Layer layer, LayoutTypes type) : this(layer, type, false)
        {
        }

        /// <param name="layer">The layer the root layout is added to.</param>
        /// <param name="type">How it arranges its children.</param>
        /// <param name="expandWidthToUIArea">Whether its width takes the whole UI area.</param>
        public RootLayout(Layer layer, LayoutTypes type, bool expandWidthToUIArea) : base(type)
        {
            this.layer = layer;
            LayoutParam = new RootLayoutParam(type) { ExpandWidthToUIArea = expandWidthToUIArea };
            layer?.Add(this);
            FitToLayer();
        }

        public new RootLayoutParam LayoutParam
        {
            get => base.LayoutParam as RootLayoutParam;
            set => base.LayoutParam = value ?? new RootLayoutParam();
        }

        public override void UpdateLayout()
        {
            FitToLayer();
            base.UpdateLayout();
            UpdateLayoutFinished?.Invoke(this, new UpdateLayoutFinishedEventArgs());
        }

        /// <summary>
        /// Takes the layer's window size less the margins.
        /// </summary>
        private void FitToLayer()
        {
            Size2D windowSize = layer?.Window?.WindowSize ?? Window.Instance.WindowSize;
            Margin margin = LayoutParam.Margin ?? new Margin();
            UnitPositionX = margin.LeftMargin;
            UnitPositionY = margin.TopMargin;
            UnitSizeWidth = DisplayMetrics.Instance.PixelToUnit(windowSize.Width) - margin.LeftMargin - margin.RightMargin;
            UnitSizeHeight = DisplayMetrics.Instance.PixelToUnit(windowSize.Height) - margin.TopMargin - margin.BottomMargin;
        }
    }
}
