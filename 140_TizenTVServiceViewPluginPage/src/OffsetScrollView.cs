/*
 * Wraps a vertical scroll view as the page scroller and reports, by a lowercase name, each change
 * in the scroll type of the item brought on screen. The constructor adds the scroll view to the
 * root layout and uses its inner animatable layout as the base's background layout.
 * RequestChildOnScreen compares each request with the shared current scroll type before passing it
 * on.
 */
using System;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class OffsetScrollView : BaseScrollView
    {
        internal event Action<string> ScrollTypeChanged = null;

        public OffsetScrollView(Layout rootLayout) : base(rootLayout)
        {
            scrollView = new ScrollView("C_ScrollViewV_02")
            {
                Name = "ScrollView"
            };
            scrollView.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fill;
            scrollView.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fill;
            scrollView.FastScrollEnabled = true;
            rootLayout.Add(scrollView);

            scrollView.Opacity = 0f;

            var child = scrollView.GetElement(@"AnimatableScrollLayout") as Layout;
            if (child != null)
            {
                bgLayout = child;
            }
            else
            {
                // If the inner layout is missing, this only logs, and the base's background layout
                // is not replaced here.
                FSLogger.Exception(new Exception("ScrollView's BGLayout is null"));
            }
        }

        public override void RequestChildOnScreen(Layout bg, bool withAnimation)
        {
            var item = bg as ScrollView.ScrollItemLayout;
            // The type is stored in shared state, so repeated requests of the same type raise the
            // event only once. Requests that are not scroll items skip this step but still reach
            // the base.
            if (item != null && CurrentState.CurrentScrollType != item.ScrollType)
            {
                var type = item.ScrollType;
                CurrentState.CurrentScrollType = type;

                // A type outside these three cases updates the shared state without raising the
                // event.
                switch (type)
                {
                    case ScrollView.ScrollItemLayout.ScrollTypes.Bottom:
                        ScrollTypeChanged?.Invoke("bottom");
                        break;
                    case ScrollView.ScrollItemLayout.ScrollTypes.Top:
                        ScrollTypeChanged?.Invoke("top");
                        break;
                    case ScrollView.ScrollItemLayout.ScrollTypes.Offset:
                        ScrollTypeChanged?.Invoke("offset");
                        break;
                }
            }
            base.RequestChildOnScreen(bg, withAnimation);
        }
    }
}
