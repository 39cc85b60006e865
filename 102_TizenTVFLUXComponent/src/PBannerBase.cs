/*
 * Banner preset base. Its constructor creates a FlexV root layout keyed 1, maps it to the
 * RootLayout element, and aligns it top-center with an item gap of 1.
 */
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    public class PBannerBase : PresetBase
    {
        public PBannerBase() : base()
        {
            Initialize();
        }

        private void Initialize()
        {
            // The RootLayout entry must carry the same key, 1, that CreateLayout receives on the
            // next line.
            ElementName["RootLayout"] = "1";
            Layout rootLayout = CreateLayout("1", LayoutTypes.FlexV);

            rootLayout.LayoutParam.Align = Aligns.TopCenter;
            rootLayout.LayoutParam.ItemGap = 1;
        }

        /// <summary>
        /// Builds a C_Pagination_01 pagination 2 units high with 2 by 2 unit dots and records it in
        /// elements under the given name.
        /// </summary>
        internal Pagination CreateBannerPagination(string name)
        {
            Pagination pagination = new Pagination("C_Pagination_01")
            {
                Name = name,
                UnitSizeHeight = 2,
                DotSize = new UnitSize(2, 2)
            };
            elements[name] = pagination;

            return pagination;
        }
    }
}
