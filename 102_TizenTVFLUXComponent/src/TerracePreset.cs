using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This is the structure to determinate UI System.<br/>
    /// The UI is determinated by the elements and the layout operation of each element. <br/>
    /// And once created, it cannot be changed.
    /// </summary>
    /// <remarks>
    /// It is recommended to use a narrower space when using Info and Comment. Basically, Body normally has 6 character lines, but it can be changed by selecting its size on the sample.<br/>
    /// If you use Buttons, Body's 6 character lines can change to 5, because the height value of Body area decreases as the Buttons area increases.<br/>
    /// However, it is recommended to use Buttons when the Body contents are plain text.<br/>
    /// If vertical space is insufficient, we strongly recommend that you omit the content or use a different template.
    /// </remarks>
    public class TerracePreset : TemplatePresetBase
    {
        private const string TopTreeNode = "1-1";
        private const string BodySkinTreeNode = "1-2";
        private const string BodyTreeNode = BodySkinTreeNode + "-1";
        private const string SkinTreeNode = BodySkinTreeNode + "-2";
        private const string ButtonsTreeNode = "1-3";

        /// <summary>
        /// Creates an instance
        /// </summary>
        public TerracePreset() : base()
        {
            Initialize();
        }

        /// <summary>
        /// Top and buttons start hidden. Between them, a row places body and skin side by side, and
        /// that row is all that shows at first.
        /// </summary>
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
            bodySkinArea.LayoutParam.Align = Aligns.Center;

            ElementName[BodyName] = BodyTreeNode;
            var body = CreateLayout(BodyTreeNode, LayoutTypes.FlexV);
            body.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            body.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            // Body's unit size is 1 by 1 with a 119 minimum width and an AreaMaxvalue maximum, so
            // it can grow into whatever width skin leaves in the row.
            body.MinimumUnitSize = new UnitSize(119, 0);
            body.UnitSizeWidth = 1;
            body.UnitSizeHeight = 1;
            body.MaximumUnitSize = new UnitSize(AreaMaxvalue, AreaMaxvalue);
            body.LayoutParam.Align = Aligns.Center;

            ElementName[SkinName] = SkinTreeNode;
            var skin = CreateLayout(SkinTreeNode, LayoutTypes.FlexV);
            // Skin reserves 69 units of width and may widen to 205. With body's 119 minimum, the
            // row needs at least 119 + 69 = 188 units across.
            skin.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            skin.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            skin.UnitSizeWidth = 69;
            skin.MinimumUnitSize = new UnitSize(69, 0);
            skin.MaximumUnitSize = new UnitSize(205, 72);
            skin.LayoutParam.Align = Aligns.Center;

            ElementName[ButtonsName] = ButtonsTreeNode;
            var buttons = CreateLayout(ButtonsTreeNode, LayoutTypes.Linear);
            buttons.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            // Buttons are fixed at 17 units high and hidden at first. Per the class remarks,
            // showing them takes height away from body.
            buttons.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            buttons.LayoutParam.Align = Aligns.Center;
            buttons.UnitSizeHeight = 17;
            buttons.Hide();
        }
    }
}
