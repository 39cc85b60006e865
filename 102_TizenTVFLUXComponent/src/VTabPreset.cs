/*
 * Builds a template with a hidden Top above a FlexH body-and-skin area, which holds Body "1-2-1"
 * and Skin "1-2-2". All elements are named in ElementName and configured once from the
 * constructor. The preset also overrides root-layout creation to give the root element "1" a unit
 * size of 240 by 135. Body and Skin both match the area's height, while their widths are bounded
 * separately.
 */
using Tizen.NUI;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This is the structure to determinate UI System.<br/>
    /// The UI is determinated by the elements and the layout operation of each element. <br/>
    /// And once created, it cannot be changed.
    /// </summary>
    public class VTabPreset : TemplatePresetBase
    {
        private const string TopTreeNode = "1-1";
        private const string BodySkinTreeNode = "1-2";
        private const string BodyTreeNode = BodySkinTreeNode + "-1";
        private const string SkinTreeNode = BodySkinTreeNode + "-2";

        /// <summary>
        /// Creates an instance
        /// </summary>
        public VTabPreset() : base()
        {
            Initialize();
        }

        /// <summary>
        /// Calls the base first, so that the entry stored under "1" can then be looked up. If that
        /// entry is not a RootLayout, its size is left as the base set it.
        /// </summary>
        internal override void CreateRootLayout(Layer layer)
        {
            base.CreateRootLayout(layer);
            if (elements["1"] is RootLayout rootLayout)
            {
                rootLayout.UnitSizeWidth = 240;
                rootLayout.UnitSizeHeight = 135;
            }
        }

        private void Initialize()
        {
            ElementName[TopName] = TopTreeNode;
            var top = CreateLayout(TopTreeNode, LayoutTypes.FlexV);
            top.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            top.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Wrap;
            top.Hide();
            top.LayoutParam.Align = Aligns.Center;

            ElementName[BodySkinAreaName] = BodySkinTreeNode;
            var bodySkinArea = CreateLayout(BodySkinTreeNode, LayoutTypes.FlexH);
            bodySkinArea.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            bodySkinArea.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            // Only this area sets ExpandWidthToUIArea, on top of matching its parent's width.
            bodySkinArea.LayoutParam.ExpandWidthToUIArea = true;
            bodySkinArea.LayoutParam.Align = Aligns.Center;

            ElementName[BodyName] = BodyTreeNode;
            var body = CreateLayout(BodyTreeNode, LayoutTypes.FlexV);
            body.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            body.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            // Body's width is reserved between 37 and 59 units, with height bounded only by
            // AreaMaxvalue.
            body.MinimumUnitSize = new UnitSize(37, 0);
            body.MaximumUnitSize = new UnitSize(59, AreaMaxvalue);
            body.LayoutParam.Align = Aligns.Center;

            ElementName[SkinName] = SkinTreeNode;
            // Skin sets no width policy, unlike Body, and its width is bounded from 97 to 180
            // units.
            Layout skin = CreateLayout(SkinTreeNode, LayoutTypes.FlexV);
            skin.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            skin.MinimumUnitSize = new UnitSize(97, 0);
            skin.MaximumUnitSize = new UnitSize(180, AreaMaxvalue);
            skin.LayoutParam.Align = Aligns.Center;
        }
    }
}
