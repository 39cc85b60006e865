/*
 * Builds a header preset with CHeader02's sub-header frame and background but no sub-header text
 * or function area. The constructor sets a 26-unit total height (16 for the base main header plus
 * 10 for the sub-header). It then calls three helpers in key order, so "1-2" is registered before
 * "1-2-1" and "1-2-1-1".
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This CHeader03 represents the HeaderPreset for C_Header_03.
    /// </summary>
    internal class CHeader03 : HeaderPreset
    {
        /// <summary>
        /// Initializes a new instance of the CHeader03 class.
        /// </summary>
        public CHeader03()
        {
            UnitSize = new UnitSize(0, 26);

            CreateSubHeader();
            CreateSubHeaderBackgroundDummyRoot();
            CreateSubHeaderBackground();
        }

        private void CreateSubHeader()
        {
            Layout subHeaderLayout = new Layout(LayoutTypes.Frame)
            {
                UnitSizeHeight = 10
            };
            subHeaderLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            subHeaderLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            // Registered under the name SubHeader, whereas CHeader02 uses SubHeaderLayout for the
            // same key.
            AddToElementTree("1-2", subHeaderLayout, "SubHeader");
        }

        private void CreateSubHeaderBackgroundDummyRoot()
        {
            ComponentBase subHeaderBGDummyRoot = new ComponentBase();
            AddToElementTree("1-2-1", subHeaderBGDummyRoot, "SubHeaderBGDummyRoot");
        }

        private void CreateSubHeaderBackground()
        {
            SubHeaderBg = new Component
            {
                HeightResizePolicy = ResizePolicyType.FillToParent,
                ParentOrigin = ParentOrigin.Center,
                PivotPoint = PivotPoint.Center,
                PositionUsesPivotPoint = true,
            };

            SubHeaderBg.ThemeColor["PlaneColorInternal"].ColorChip = "CC_BG210";
            // Named SubHeaderBackground here; CHeader02 registers the same key as SubHeaderBg.
            AddToElementTree("1-2-1-1", SubHeaderBg, "SubHeaderBackground");
        }
    }
}
