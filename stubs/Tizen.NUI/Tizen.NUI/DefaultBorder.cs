// Stand-in for NUI's default window border (Tizen.NUI.DefaultBorder): keeps the border's settings
// (heights, thicknesses, size limits, resize policy, overlay mode) and works the bordered window
// (BorderWindow) it is given: close, minimize, maximize. The hooks do nothing of their own here.
using System;
using Tizen.NUI.BaseComponents;

namespace Tizen.NUI
{
    public class DefaultBorder : IDisposable
    {
        private bool disposed = false;

        public DefaultBorder()
        {
        }

        /// <summary>The window this border belongs to; none until a window takes the border.</summary>
        public Window BorderWindow { get; internal set; }

        public float BorderHeight { get; set; } = 50;

        public uint BorderLineThickness { get; set; } = 5;

        public uint TouchThickness { get; set; } = 20;

        public Size2D MinSize { get; set; } = new Size2D(100, 0);

        public Size2D MaxSize { get; set; } = new Size2D(0, 0);

        public BorderResizePolicyType ResizePolicy { get; set; } = BorderResizePolicyType.Free;

        public bool OverlayMode { get; set; }

        /// <summary>Whether the overlay border shows now; OverlayBorderShow shows it for a while.</summary>
        internal bool OverlayBorderShown { get; private set; }

        public virtual bool CreateTopBorderView(View topView) => false;

        public virtual bool CreateBottomBorderView(View bottomView) => false;

        public virtual void CreateBorderView(View borderView)
        {
        }

        public virtual void OnCreated(View borderView)
        {
        }

        public virtual void OnMaximize(bool isMaximized)
        {
        }

        public virtual void OnMinimize(bool isMinimized)
        {
        }

        public virtual void OnOverlayMode(bool enabled)
        {
        }

        public virtual void OnRequestResize()
        {
        }

        public virtual void OnResized(int width, int height)
        {
        }

        /// <summary>The corner a touch on a resize handle last started resizing from; empty when none.</summary>
        internal string ResizingCorner { get; private set; } = "";

        public virtual bool OnLeftTopCornerIconTouched(object sender, View.TouchEventArgs e) => OnCornerTouched("LeftTop", e);

        public virtual bool OnRightTopCornerIconTouched(object sender, View.TouchEventArgs e) => OnCornerTouched("RightTop", e);

        public virtual bool OnLeftBottomCornerIconTouched(object sender, View.TouchEventArgs e) => OnCornerTouched("LeftBottom", e);

        public virtual bool OnRightBottomCornerIconTouched(object sender, View.TouchEventArgs e) => OnCornerTouched("RightBottom", e);

        private bool OnCornerTouched(string corner, View.TouchEventArgs e)
        {
            // A press on a corner starts a resize from it (unless the size is fixed).
            if (e?.Touch != null && e.Touch.GetState(0) == PointStateType.Down && ResizePolicy != BorderResizePolicyType.Fixed)
            {
                ResizingCorner = corner;
                OnRequestResize();
            }
            return true;
        }

        /// <summary>Applies the kept settings to the border again.</summary>
        protected void UpdateProperty()
        {
            OnOverlayMode(OverlayMode);
        }

        protected void CloseBorderWindow()
        {
            BorderWindow?.Hide();
        }

        protected void MinimizeBorderWindow()
        {
            BorderWindow?.Minimize(true);
            OnMinimize(true);
        }

        /// <summary>In overlay mode, shows the overlay border for the given time (ms), then hides it.</summary>
        protected void OverlayBorderShow(uint time = 3000)
        {
            if (!OverlayMode)
            {
                return;
            }
            OverlayBorderShown = true;
            Tizen.Applications.MainLoop.AddTimer(time, () => { OverlayBorderShown = false; return false; });
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            BorderWindow = null;
            disposed = true;
        }
    }
}
