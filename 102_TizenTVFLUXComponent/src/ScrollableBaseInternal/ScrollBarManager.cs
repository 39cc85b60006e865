using System;

namespace Tizen.TV.FLUX.Component.ScrollableBaseInternal
{
    /// <summary>
    /// Keeps a list's scroll bar and its two edge shadows in step with the scroll: the bar's range
    /// is what lies beyond the visible extent, its value the scroll offset (mirrored right to left);
    /// the first shadow shows while content lies before the view, the second while content lies
    /// after it.
    /// </summary>
    internal class ScrollBarManager : IDisposable
    {
        private bool scrollBarShown = false;

        internal ScrollBar ScrollBar { get; set; }

        internal ScrollShadow ScrollShadow1 { get; set; }

        internal ScrollShadow ScrollShadow2 { get; set; }

        internal bool ScrollShadowEnabled { get; set; } = true;

        internal void Hide()
        {
            ScrollBar?.Hide();
            scrollBarShown = false;
        }

        internal void UpdateScrollBar(float scrollRange, float offset, float extent, bool reverse, bool flagAni)
        {
            if (ScrollBar == null)
            {
                return;
            }

            uint maxValue = scrollRange > extent ? (uint)(scrollRange - extent) : 0;
            uint currentValue = (uint)Math.Min(Math.Max(offset, 0), maxValue);
            if (reverse)
            {
                currentValue = maxValue - currentValue;
            }

            if (!scrollBarShown)
            {
                ScrollBar.RaiseToTop();
                ScrollBar.ShowWithAppearAnimation();
                scrollBarShown = true;
            }
            ScrollBar.SetValue(currentValue, 0, maxValue, flagAni);
        }

        internal void UpdateScrollShadow(bool reverse, bool isFirstPage, bool isLastPage)
        {
            if (ScrollShadow1 == null || ScrollShadow2 == null)
            {
                return;
            }

            if (!ScrollShadowEnabled)
            {
                ScrollShadow1.Hide();
                ScrollShadow2.Hide();
                return;
            }

            bool contentBefore = reverse ? !isLastPage : !isFirstPage;
            bool contentAfter = reverse ? !isFirstPage : !isLastPage;
            if (contentBefore)
            {
                ScrollShadow1.Show();
            }
            else
            {
                ScrollShadow1.Hide();
            }

            if (contentAfter)
            {
                ScrollShadow2.Show();
            }
            else
            {
                ScrollShadow2.Hide();
            }
        }

        public void Dispose()
        {
            ScrollBar = null;
            ScrollShadow1 = null;
            ScrollShadow2 = null;
        }
    }
}
