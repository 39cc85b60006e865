namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Full banner preset: a layout "1-1" (FullBannerLayout, whose top padding FullBanner keeps
    /// free for the floating header) holding the shared-height banner area "1-1-1" (BannerView)
    /// above the pagination strip "1-1-2", with the left and right arrows in the banner area.
    /// </summary>
    public class PFullBanner01 : PBannerBase
    {
        public PFullBanner01()
        {
            Initialize();
        }

        private void Initialize()
        {
            ElementName["FullBannerLayout"] = "1-1";
            Layout fullBannerLayout = CreateLayout("1-1", LayoutTypes.FlexV);
            fullBannerLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            fullBannerLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            fullBannerLayout.LayoutParam.ItemGap = 1;

            ElementName["BannerView"] = "1-1-1";
            Layout bannerLayout = CreateLayout("1-1-1", LayoutTypes.Frame);
            bannerLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            bannerLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;

            // The arrows at both sides of the banner area, which FullBanner shows or hides by the
            // focused item (and moves the banner on when they are executed).
            FrameImageBox arrowLeft = CreateFrameImageBox("1-1-1-1");
            arrowLeft.UnitSize = new UnitSize(6, 6);
            arrowLeft.ParentOrigin = Tizen.NUI.ParentOrigin.CenterLeft;
            arrowLeft.PivotPoint = Tizen.NUI.PivotPoint.CenterLeft;
            arrowLeft.PositionUsesPivotPoint = true;
            ElementName["ArrowLeft"] = "1-1-1-1";
            FrameImageBox arrowRight = CreateFrameImageBox("1-1-1-2");
            arrowRight.UnitSize = new UnitSize(6, 6);
            arrowRight.ParentOrigin = Tizen.NUI.ParentOrigin.CenterRight;
            arrowRight.PivotPoint = Tizen.NUI.PivotPoint.CenterRight;
            arrowRight.PositionUsesPivotPoint = true;
            ElementName["ArrowRight"] = "1-1-1-2";

            Pagination paginationArea = CreateBannerPagination("1-1-2");
            paginationArea.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            paginationArea.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            AddToElementTree("1-1-2", paginationArea, "Pagination");
        }

        /// <summary>
        /// Makes the header that floats over the banner, kept under the given tree index.
        /// </summary>
        internal Header CreateHeader(string treeIndex, string headerPreset)
        {
            Header header = new Header(headerPreset);
            elements[treeIndex] = header;
            return header;
        }
    }
}
