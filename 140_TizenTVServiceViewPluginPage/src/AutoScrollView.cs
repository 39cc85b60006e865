/*
 * Builds a vertical scroll view with fast scrolling that fills the given root layout. Inside it
 * sits one vertical background layout that grows to fit its children. The base class stores both
 * and exposes them, and Destroy frees the background layout before the base class frees the scroll
 * view.
 */
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.ViewPlugin;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.Tv.App.CoBA.Edenview.ResourceGUI;


namespace Tizen.TV.Service.ViewPlugin.Page
{
    using Tizen.TV.Service.CoBA.Common;
    public class AutoScrollView : BaseScrollView
    {
        public AutoScrollView(Layout rootLayout) : base(rootLayout)
        {
            scrollView = new ScrollView("Vertical")
            {
                Name = "ScrollView",
            };
            scrollView.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            scrollView.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FillToParent;
            scrollView.FastScrollEnabled = true;
            scrollView.UpdateLayout();

            rootLayout.Add(scrollView);
            // The view starts fully transparent, so nothing of it shows until its opacity is
            // raised.
            scrollView.Opacity = 0;

            bgLayout = new Layout(LayoutTypes.LinearVertical)
            {
                Name = "scrollBgLayout",
                UnitSizeHeight = 24,
            };
            bgLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            bgLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.FitToChildren;
            bgLayout.LayoutParam.ItemGap = 0;
            bgLayout.LayoutParam.Padding.Left = 0;
            bgLayout.LayoutParam.Align = Aligns.Center;
            bgLayout.UpdateLayout();
            // The background layout is the scroll view's only child, so its fitted height is what
            // the scroll view scrolls over.
            scrollView.Add(bgLayout);
        }
        public override void Destroy()
        {
            EraseUtil.DisposeAndEraseLayout(ref bgLayout);
            base.Destroy();
        }
    }
}
