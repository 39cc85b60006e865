/*
 * Banner preset. It maps "BannerView" to a vertical flex layout at "1-1" that fills the width and
 * shares the height. It maps "Pagination" to a pagination area at "1-2" with reserved height. Each
 * name is mapped to its index before the element at that index is created.
 */
using System.ComponentModel;

namespace Tizen.TV.FLUX.Component
{
    public class PGalleryBanner01 : PBannerBase
    {
        public PGalleryBanner01()
        {
            Initialize();
        }

        private void Initialize()
        {
            // 1
            ElementName["BannerView"] = "1-1";
            Layout bgLayout = CreateLayout("1-1", LayoutTypes.FlexV);
            bgLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            bgLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;

            // 2
            ElementName["Pagination"] = "1-2";
            Pagination paginationArea = CreateBannerPagination("1-2");
            paginationArea.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            paginationArea.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            AddToElementTree("1-2", paginationArea, "PaginationArea");
        }
    }
}
