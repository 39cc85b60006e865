/*
 * Builds a template with these elements: Top; Neck; a FlexH body-and-skin area holding Body
 * "1-3-1" and Skin "1-3-2"; and Buttons. All of them are named in ElementName and configured once
 * from the constructor. Neck and the body-skin area share the height with weights 4 and 6, and Top
 * and Buttons start hidden. Unlike the other elements, Body's layout is kept in a field, so a
 * derived preset can adjust it after this setup.
 */
namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This is the structure to determinate UI System.<br/>
    /// The UI is determinated by the elements and the layout operation of each element. <br/>
    /// And once created, it cannot be changed.
    /// </summary>
    public class TType1Preset : TemplatePresetBase
    {
        private const string TopTreeNode = "1-1";
        private const string NeckTreeNode = "1-2";
        private const string BodySkinTreeNode = "1-3";
        private const string BodyTreeNode = BodySkinTreeNode + "-1";
        private const string SkinTreeNode = BodySkinTreeNode + "-2";
        private const string ButtonsTreeNode = "1-4";

        /// <summary>
        /// Creates an instance
        /// </summary>
        public TType1Preset() : base()
        {
            // Initialize is private, so a derived class's own Initialize does not replace it. The
            // base constructor runs this one first, so body is already set when TType2Preset's
            // Initialize runs.
            Initialize();
        }
        /// <summary>
        /// Stays null until Initialize assigns it. TType2Preset reads it to set Body's Priority to
        /// 2 and checks it for null first.
        /// </summary>
        internal Layout body = null;
        private void Initialize()
        {
            ElementName[TopName] = TopTreeNode;
            var top = CreateLayout(TopTreeNode, LayoutTypes.FlexV);
            top.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            top.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Wrap;
            top.Hide();
            top.LayoutParam.Align = Aligns.Center;

            ElementName[NeckName] = NeckTreeNode;
            var neck = CreateLayout(NeckTreeNode, LayoutTypes.FlexV);
            neck.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            neck.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            neck.LayoutParam.Weight = 4;
            // Neck is capped at 240 by 57 units, however large its weight-4 share is.
            neck.MaximumUnitSize = new UnitSize(240, 57);
            neck.LayoutParam.Align = Aligns.Center;

            ElementName[BodySkinAreaName] = BodySkinTreeNode;
            var bodySkinArea = CreateLayout(BodySkinTreeNode, LayoutTypes.FlexH);
            bodySkinArea.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            bodySkinArea.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            bodySkinArea.LayoutParam.Weight = 6;
            bodySkinArea.LayoutParam.Align = Aligns.Center;

            ElementName[BodyName] = BodyTreeNode;
            body = CreateLayout(BodyTreeNode, LayoutTypes.FlexV);
            body.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            body.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            // Body reserves 119 units of width and may shrink to 69, while Skin reserves 99 and
            // may shrink to 59; both have a width cap of 119.
            body.UnitSizeWidth = 119;
            body.MinimumUnitSize = new UnitSize(69, 1);
            body.MaximumUnitSize = new UnitSize(119, 1);
            body.LayoutParam.Align = Aligns.Center;

            ElementName[SkinName] = SkinTreeNode;
            var skin = CreateLayout(SkinTreeNode, LayoutTypes.FlexV);
            skin.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            skin.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            skin.UnitSizeWidth = 99;
            skin.MinimumUnitSize = new UnitSize(59, 1);
            skin.MaximumUnitSize = new UnitSize(119, 1);
            skin.LayoutParam.Align = Aligns.Center;

            ElementName[ButtonsName] = ButtonsTreeNode;
            var buttons = CreateLayout(ButtonsTreeNode, LayoutTypes.Linear);
            buttons.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            // Unlike Neck and the body-skin area, Buttons use a Fixed height of 17 units, and they
            // start hidden.
            buttons.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            buttons.LayoutParam.Align = Aligns.Center;
            buttons.UnitSizeHeight = 17;
            buttons.Hide();
        }
    }
}
