namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Full banner preset: a layout "1-1" (FullBannerLayout, whose top padding FullBanner keeps
    /// free for the floating header) holding the shared-height banner area "1-1-1" (BannerView)
    /// above the pagination strip "1-1-2". It brings no arrows (FullBanner runs without them).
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
