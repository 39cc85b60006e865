using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The visibility side of a ScrollView: an IntersectionObserver on its view area, and the items
    /// a coming scroll (by scrollAmount) will bring into sight or take out of it.
    /// </summary>
    internal class ScrollViewExtension : IDisposable
    {
        private readonly View viewArea;
        private readonly UnitOffset detectingAreaOffset;
        private Rectangle areaRect = new Rectangle();

        internal ScrollViewExtension(View viewArea, UnitOffset detectingAreaOffset)
        {
            this.viewArea = viewArea;
            this.detectingAreaOffset = detectingAreaOffset;
            IntersectionObserver = new IntersectionObserver(viewArea, detectingAreaOffset);
        }

        internal IntersectionObserver IntersectionObserver { get; private set; }

        internal IList<View> GetNextVisibleViews(ScrollView scrollView, View currentView, View.FocusDirection direction, Vector2 scrollAmount)
        {
            return GetChangingViews(scrollView, scrollAmount, true);
        }

        internal IList<View> GetNextOutgoingViews(ScrollView scrollView, View currentView, View.FocusDirection direction, Vector2 scrollAmount)
        {
            return GetChangingViews(scrollView, scrollAmount, false);
        }

        /// <summary>
        /// The items of the content whose visibility in the view area (widened by the detecting
        /// offset) turns on (incoming) or off (outgoing) once the content has moved by scrollAmount.
        /// </summary>
        private IList<View> GetChangingViews(ScrollView scrollView, Vector2 scrollAmount, bool incoming)
        {
            List<View> result = new List<View>();
            View content = viewArea?.GetChildAt(0);
            if (content == null || scrollAmount == null)
            {
                return result;
            }

            RectUtil.GetRectangle(viewArea, ref areaRect);
            RectUtil.ApplyMargin(areaRect, detectingAreaOffset);
            foreach (View child in content.Children)
            {
                View target = scrollView?.GetShouldOnScreenViewInternal(child) ?? child;
                bool visibleNow = RectUtil.GetIntersectionRatio(target, areaRect, null) > 0;
                bool visibleAfter = RectUtil.GetIntersectionRatio(target, areaRect, scrollAmount) > 0;
                if (incoming ? (!visibleNow && visibleAfter) : (visibleNow && !visibleAfter))
                {
                    result.Add(target);
                }
            }
            return result;
        }

        public void Dispose()
        {
            IntersectionObserver?.Dispose();
            IntersectionObserver = null;
        }
    }
}
