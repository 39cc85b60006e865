using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using static Tizen.NUI.Window;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Desktop-style border for a window: header and footer bars in the top and bottom border
    /// views, maximize, minimize and restore, size limits in display units, aspect-ratio locking,
    /// an overlay border, and separate backgrounds for maximized and partial size.
    /// </summary>
    public class DesktopWindow : DefaultBorder
    {
        public bool MaximizeWithOverlayBorderEnable { get; set; } = true;
        /// <summary>
        /// Passed to base.OverlayBorderShow as the overlay border's display time.
        /// </summary>
        public uint BorderDisappearTime { get; set; } = 5000;
        /// <summary>
        /// While true, OnMaximize skips the base handling.
        /// </summary>
        internal bool KeepAlphaOfWindowMaximize { get; set; } = true;
        private Layer fullBGLayer = null;
        private View fullBGView = null;
        private WindowHeader header = null;
        private WindowFooter footer = null;
        private View desktopWindowTopView = null;
        private View desktopWindowBottomView = null;
        private View desktopWindowBorderView = null;
        private bool registerBorderWindowInterceptEvent = false;
        private uint borderUnitPadding = 0;
        private string partialSizeBackgroundResourceURL = null;
        private string fullSizeBackgroundResourceURL = null;
        /// <summary>
        /// An empty default means an unset URL clears the background image.
        /// </summary>
        private readonly string defaultPartialSizeBackgroundResourceURL = "";
        private readonly string defaultFullSizeBackgroundResourceURL = "";
        public DesktopWindow()
        {
            Initialize();
        }

        /// <summary>
        /// Window Header. You can set Window Header by calling this API.
        /// </summary>
        public WindowHeader Header
        {
            get
            {
                return header;
            }
            set
            {
                ClearHeader();
                // Setting null only clears the current header. A non-null header is attached only
                // if CreateTopBorderView has already supplied the top view.
                if (value != null)
                {
                    header = value;
                    HeaderInformationUpdate();
                }
            }
        }

        /// <summary>
        /// Window Footer. You can set Window Footer by calling this API
        /// </summary>
        public WindowFooter Footer
        {
            get
            {
                return footer;
            }
            set
            {
                // Same rule as Header, using the bottom view from CreateBottomBorderView.
                ClearFooter();
                if (value != null)
                {
                    footer = value;
                    FooterInformationUpdate();
                }
            }
        }

        /// <summary>
        /// Get or Set maximum window size. Maximum size is defined with maximum width and height.
        /// If any one of width and height is set as 0 or less than 0, the size of that is ignored and the size will not be limited.
        /// </summary>
        public UnitSize MaximumUnitSize
        {
            get
            {
                return new UnitSize(DisplayMetrics.Instance.PixelToUnit(base.MaxSize.Width), DisplayMetrics.Instance.PixelToUnit(base.MaxSize.Height));
            }
            set
            {
                if (value == null)
                {
                    return;
                }
                // Zero or negative leaves that dimension's current limit unchanged. Example: (0,
                // 600) changes only the maximum height.
                if (value.Width > 0)
                {
                    base.MaxSize.Width = DisplayMetrics.Instance.UnitToPixel(value.Width);
                }
                if (value.Height > 0)
                {
                    base.MaxSize.Height = DisplayMetrics.Instance.UnitToPixel(value.Height);
                }
            }
        }

        /// <summary>
        /// Get or Set minimum window size. Minimum size is defined with minimum width and height.
        /// If any one of width and height is set as a negative value, the size of that is ignored and the size will not be limited.
        /// </summary>
        public UnitSize MinimumUnitSize
        {
            get
            {
                return new UnitSize(DisplayMetrics.Instance.PixelToUnit(base.MinSize.Width), DisplayMetrics.Instance.PixelToUnit(base.MinSize.Height));
            }
            set
            {
                if (value == null)
                {
                    return;
                }
                // Unlike MaximumUnitSize, zero is applied here, so a width of 0 sets the minimum
                // width to 0; only negative values are skipped.
                if (value.Width >= 0)
                {
                    base.MinSize.Width = DisplayMetrics.Instance.UnitToPixel(value.Width);
                }
                if (value.Height >= 0)
                {
                    base.MinSize.Height = DisplayMetrics.Instance.UnitToPixel(value.Height);
                }
            }
        }

        /// <summary>
        /// Get or Set keepRatio
        /// </summary>
        public bool KeepRatio
        {
            get
            {
                if (base.ResizePolicy == BorderResizePolicyType.KeepRatio)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                // False always maps to Free, so any other resize policy set on the base is
                // replaced.
                if (value == true)
                {
                    base.ResizePolicy = BorderResizePolicyType.KeepRatio;
                }
                else
                {
                    base.ResizePolicy = BorderResizePolicyType.Free;
                }
            }
        }

        /// <summary>
        /// Get if window is Maximized
        /// </summary>
        public bool IsMaximized => base.BorderWindow != null && base.BorderWindow.IsMaximized();

        /// <summary>
        /// Get current border visibility
        /// </summary>
        public bool BorderVisibility => desktopWindowBorderView != null && desktopWindowBorderView.Visibility;

        /// <summary>
        /// Get or Set border padding in units
        /// </summary>
        public uint BorderUnitPadding
        {
            get
            {
                return borderUnitPadding;
            }
            set
            {
                borderUnitPadding = value;
                // Example: 2 units become UnitToPixel(2) pixels of border line. Values above
                // int.MaxValue wrap when cast to int.
                base.BorderLineThickness = (uint)DisplayMetrics.Instance.UnitToPixel((int)borderUnitPadding);
            }
        }

        /// <summary>
        /// Get or Set PartialSizeBackgroundResourceURL
        /// </summary>
        public string PartialSizeBackgroundResourceURL
        {
            get
            {
                return partialSizeBackgroundResourceURL;
            }
            set
            {
                partialSizeBackgroundResourceURL = value;
                UpdateBackground();
            }
        }

        /// <summary>
        /// Get or Set FullSizeBackgroundResourceURL
        /// </summary>
        public string FullSizeBackgroundResourceURL
        {
            get
            {
                return fullSizeBackgroundResourceURL;
            }
            set
            {
                fullSizeBackgroundResourceURL = value;
                UpdateBackground();
            }
        }

        /// <summary>
        /// Close Window
        /// </summary>
        public void Close()
        {
            base.CloseBorderWindow();
        }

        /// <summary>
        /// Update header and footer layout
        /// </summary>
        public void UpdateLayout()
        {
            UpdateBackground();
            // The background is chosen before sizes are refreshed; both return early until the
            // border window and views exist.
            UpdateBorder();
        }

        /// <summary>
        /// Maximize window
        /// </summary>
        public virtual void Maximize()
        {
            if (base.BorderWindow == null)
            {
                FluxLogger.DebugP("BorderWindow is NULL");
                return;
            }
            base.BorderWindow.Maximize(true);
            // The overlay border and background are updated after the window's maximized state
            // changes, because UpdateBackground reads IsMaximized.
            OnOverlayMode(true);
            header?.HideHandler();
            footer?.HideHandler();
        }

        /// <summary>
        /// Minimize window
        /// </summary>
        public virtual void Minimize()
        {
            if (base.BorderWindow == null)
            {
                Tizen.Log.Debug("TV.FLUX.Component", "BorderWindow is NULL");
                return;
            }
            base.MinimizeBorderWindow();
        }

        /// <summary>
        /// Restore window
        /// </summary>
        public virtual void Restore()
        {
            if (base.BorderWindow == null)
            {
                FluxLogger.DebugP("BorderWindow is NULL");
                return;
            }
            base.BorderWindow.Maximize(false);
            OnOverlayMode(false);
            header?.ShowHandler();
            footer?.ShowHandler();
        }

        /// <summary>
        /// Create top view of window, view returned by this function will be registered on top of the window,
        /// by calling the RegisterBorderViews() function in BorderWindow class.
        /// If this function is overriden by specific implementation, the implementation should call
        /// RegisterBorderViews() function accordingly. If the RegisterBorderViews() function is not called, then NULL View should be returned.
        /// If the registration function is not implemented, top view can be created through the default CreateBorderView interface
        /// and manual size handling of the top view is necessary, by calling the RegisterCommonResizableViews
        /// </summary>
        /// <param name="topView">Top view created internally</param>
        public override bool CreateTopBorderView(View topView)
        {
            // Stored so a header set later, or already set, can be attached. Returning false on
            // null signals that no top view was taken.
            if (topView == null)
            {
                FluxLogger.DebugP("topView is NULL");
                return false;
            }
            desktopWindowTopView = topView;
            if (header != null)
            {
                HeaderInformationUpdate();
            }
            return true;
        }

        /// <summary>
        /// Create bottom view of window, view returned by this function will be registered on bottom of the window,
        /// by calling the RegisterBorderViews() function in BorderWindow class.
        /// If this function is overriden by specific implementation, the implementation should call
        /// RegisterBorderViews() function accordingly. If the RegisterBorderViews() function is not called, then NULL View should be returned.
        /// If the registration function is not implemented, bottom view can be created through the default CreateBorderView interface
        /// and manual size handling of the bottom view is necessary, by calling the RegisterCommonResizableViews
        /// </summary>
        /// <param name="bottomView">Bottom view created internally</param>
        public override bool CreateBottomBorderView(View bottomView)
        {
            if (bottomView == null)
            {
                FluxLogger.DebugP("bottomView is NULL");
                return false;
            }
            desktopWindowBottomView = bottomView;
            if (footer != null)
            {
                FooterInformationUpdate();
            }
            return true;
        }

        /// <summary>
        /// General function to create default border views such as side views, default shadow, default dimmed view
        /// and this function does not rely on the RegisterBorderViews function.
        /// Views that are not returned by the registration functions could be created by this function.
        /// </summary>
        public override void CreateBorderView(View borderView)
        {
            if (borderView == null)
            {
                FluxLogger.DebugP("borderView is NULL");
                return;
            }
            desktopWindowBorderView = borderView;
        }

        /// <summary>
        /// DesktopWindow Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The teardown below runs only when disposing is true; base.Dispose always runs.
            if (!disposing)
            {
                base.Dispose(disposing);
                return;
            }
            // The background layer and view are destroyed before the header and footer are
            // detached.
            DestroyUtility.DestroyLayer(ref fullBGLayer);
            DestroyUtility.DestroyView(ref fullBGView);
            if (base.BorderWindow != null)
            {
                base.BorderWindow.FocusChanged -= BorderWindowFocusChanged;
            }
            ClearHeader();
            ClearFooter();

            desktopWindowTopView = null;
            desktopWindowBottomView = null;
            desktopWindowBorderView = null;

            base.Dispose(disposing);
        }

        private void ClearFooter()
        {
            if (footer != null)
            {
                // Handlers are detached before Unparent so a discarded footer no longer drives
                // corner resizing.
                footer.LeftResizeHandle.TouchEvent -= OnLeftBottomCornerIconTouched;
                footer.RightResizeHandle.TouchEvent -= OnRightBottomCornerIconTouched;
                footer.Unparent();
                footer = null;
            }
        }
        private void ClearHeader()
        {
            if (header != null)
            {
                header.LeftResizeHandle.TouchEvent -= OnLeftTopCornerIconTouched;
                header.RightResizeHandle.TouchEvent -= OnRightTopCornerIconTouched;
                header.Unparent();
                header = null;
            }
        }

        /// <summary>
        /// Show overlay border
        /// </summary>
        public void OverlayBorderShow()
        {
            // Dereferences desktopWindowBorderView without a check, so CreateBorderView must have
            // supplied it whenever OverlayMode is true.
            if (base.OverlayMode == false)
            {
                return;
            }
            if (desktopWindowBorderView.Visibility == false)
            {
                desktopWindowBorderView.Show();
            }
            base.OverlayBorderShow(BorderDisappearTime);
        }

        /// <summary>
        /// Overlay mode setting function
        /// </summary>
        public override void OnOverlayMode(bool enabled)
        {
            // Note this shows the overlay border for both true and false; enabled is not read.
            if (MaximizeWithOverlayBorderEnable)
            {
                OverlayBorderShow();
            }
            UpdateBackground();
        }

        /// <summary>
        /// DesktopWindow created will be called once when the window has been created.
        /// This provides a convenient place to add code that can only run after certain part like window
        /// has been created.
        /// </summary>
        /// <param name="borderView">The BorderView is the root view for user space</param>
        public override void OnCreated(View borderView)
        {
            // The base handler and focus subscription are skipped entirely if no border window
            // exists yet.
            if (base.BorderWindow == null)
            {
                return;
            }
            base.OnCreated(borderView);
            base.BorderWindow.FocusChanged += BorderWindowFocusChanged;
            base.BorderWindow.SetTransparency(true);
        }

        /// <summary>
        /// This function will be called when window is maximized or un-maximized.
        /// This provides a convenient place to add code that can only run after certain part like window
        /// has been maximized  or un-maximized.
        /// </summary>
        /// <param name="isMaximized">Whether window is maximized</param>
        public override void OnMaximize(bool isMaximized)
        {
            if (KeepAlphaOfWindowMaximize == true)
            {
                return;
            }
            base.OnMaximize(isMaximized);
        }

        /// <summary>
        /// This function will be called when WindowManager requests to resize the window.
        /// This provides a convenient place to add code that can only run after the window
        /// can be requested to resize, but before window resizing process is observed.
        /// </summary>
        public override void OnRequestResize()
        {
            base.OnRequestResize();
        }

        /// <summary>
        /// This function will be called after window resizing process including maximization is done.
        /// This provides a convenient place to add code that can only run after the window
        /// has been resized.
        /// </summary>
        /// <param name="width"> width after Resized </param>
        /// <param name="height"> height after Resized </param>
        public override void OnResized(int width, int height)
        {
            base.OnResized(width, height);
            UpdateLayout();
            // The border view is re-shown on every non-maximized resize, even if an overlay
            // timeout hid it.
            if (IsMaximized == false)
            {
                desktopWindowBorderView?.Show();
            }
        }

        private void Initialize()
        {
            // Border height and touch thickness start at 0, so the window has no default title
            // area or grab margin and relies on the header and footer.
            base.BorderHeight = 0;
            base.OverlayMode = true;
            base.BorderLineThickness = 8;
            base.TouchThickness = 0;
        }

        private void BorderWindowFocusChanged(object sender, FocusChangedEventArgs e)
        {
            if (e.FocusGained)
            {
                header?.SetFocus();
                footer?.SetFocus();
            }
            else
            {
                header?.KillFocus();
                footer?.KillFocus();
            }
        }

        private void FooterInformationUpdate()
        {
            if (desktopWindowBottomView == null)
            {
                return;
            }
            // The bar fills the bottom view's height, which UpdateBorderSize sets from the
            // footer's unit height.
            footer.HeightResizePolicy = ResizePolicyType.FillToParent;
            footer.LeftResizeHandle.TouchEvent += OnLeftBottomCornerIconTouched;
            footer.RightResizeHandle.TouchEvent += OnRightBottomCornerIconTouched;
            desktopWindowBottomView.Add(footer);
        }

        private void HeaderInformationUpdate()
        {
            if (desktopWindowTopView == null)
            {
                return;
            }
            header.HeightResizePolicy = ResizePolicyType.FillToParent;
            header.LeftResizeHandle.TouchEvent += OnLeftTopCornerIconTouched;
            header.RightResizeHandle.TouchEvent += OnRightTopCornerIconTouched;
            desktopWindowTopView.Add(header);
        }

        private void UpdateBorder()
        {
            UpdateBorderSize(header, desktopWindowTopView);
            UpdateBorderSize(footer, desktopWindowBottomView);
            base.UpdateProperty();
        }

        private void UpdateBackground()
        {
            if (base.BorderWindow == null || desktopWindowBorderView == null)
            {
                return;
            }

            // The layer and view are created lazily. The view is added to the layer only while
            // maximized, and removed again when the window is restored.
            CheckFullSizeBackgroundResourceLayer();

            if (IsMaximized)
            {
                fullBGView.BackgroundImage = (string.IsNullOrEmpty(fullSizeBackgroundResourceURL) ? defaultFullSizeBackgroundResourceURL : fullSizeBackgroundResourceURL);
                fullBGLayer?.Add(fullBGView);
                // The partial-size image is cleared so only the full-size layer behind the default
                // layer shows when maximized.
                desktopWindowBorderView.BackgroundImage = "";
            }
            else
            {
                fullBGLayer?.Remove(fullBGView);
                desktopWindowBorderView.BackgroundImage = (string.IsNullOrEmpty(partialSizeBackgroundResourceURL) ? defaultPartialSizeBackgroundResourceURL : partialSizeBackgroundResourceURL);
            }
        }

        private void CheckFullSizeBackgroundResourceLayer()
        {
            if (base.BorderWindow == null)
            {
                return;
            }

            if (fullBGLayer == null)
            {
                fullBGLayer = new Layer();
                base.BorderWindow.AddLayer(fullBGLayer);
                // Kept below the default layer so the full-size background draws behind all window
                // content.
                fullBGLayer.LowerBelow(base.BorderWindow.GetDefaultLayer());
            }
            if (fullBGView == null)
            {
                fullBGView = new View()
                {
                    WidthResizePolicy = ResizePolicyType.FillToParent,
                    HeightResizePolicy = ResizePolicyType.FillToParent,
                };
            }
        }

        private void UpdateBorderSize(WindowBorder border, View parentView)
        {
            if (border == null || parentView == null || base.BorderWindow == null || base.BorderWindow.WindowPositionSize == null)
            {
                return;
            }

            // The bar spans the window width in pixels, and the parent view's height becomes the
            // bar's unit height converted to pixels.
            border.SizeWidth = base.BorderWindow.WindowPositionSize.Width;
            border.UnitSizeHeight = border.UnitHeight;
            border.UpdateLayout();
            parentView.SizeHeight = DisplayMetrics.Instance.UnitToPixel(border.UnitHeight);
        }
    }
}
