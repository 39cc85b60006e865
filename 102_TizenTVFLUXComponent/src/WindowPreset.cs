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
    public class WindowPreset : TemplatePresetBase
    {
        /// <summary>
        /// Top sits above a row holding the body area and skin, and the body area stacks body over
        /// buttons. The body and buttons ids are built from the body-area id.
        /// </summary>
        private const string TopTreeNode = "1-1";
        private const string BodySkinTreeNode = "1-2";
        private const string BodyAreaNode = BodySkinTreeNode + "-1";
        private const string BodyTreeNode = BodyAreaNode + "-1";
        private const string ButtonsTreeNode = BodyAreaNode + "-2";
        private const string SkinTreeNode = BodySkinTreeNode + "-2";

        /// <summary>
        /// Creates an instance
        /// </summary>
        public WindowPreset() : base()
        {
            Initialize();
        }

        private void Initialize()
        {
            ElementName[TopName] = TopTreeNode;
            var top = CreateLayout(TopTreeNode, LayoutTypes.FlexV);
            top.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            top.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Wrap;
            top.LayoutParam.Align = Aligns.Center;

            ElementName[BodySkinAreaName] = BodySkinTreeNode;
            var bodySkinArea = CreateLayout(BodySkinTreeNode, LayoutTypes.FlexH);
            bodySkinArea.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            bodySkinArea.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            bodySkinArea.LayoutParam.Align = Aligns.Center;

            ElementName[BodyAreaName] = BodyAreaNode;
            var bodyArea = CreateLayout(BodyAreaNode, LayoutTypes.FlexV);
            bodyArea.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            bodyArea.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            // The body area, body, buttons and skin all use width 109 within 79 to 175, so keep
            // these ranges in step.
            bodyArea.UnitSizeWidth = 109;
            bodyArea.MinimumUnitSize = new UnitSize(79, 0);
            bodyArea.MaximumUnitSize = new UnitSize(175, AreaMaxvalue);
            bodyArea.LayoutParam.Priority = 2;
            // With a zero gap, body and the buttons below it sit directly against each other.
            bodyArea.LayoutParam.ItemGap = 0;
            bodyArea.LayoutParam.Align = Aligns.Center;

            ElementName[BodyName] = BodyTreeNode;
            var body = CreateLayout(BodyTreeNode, LayoutTypes.FlexV);
            body.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            body.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            body.UnitSizeWidth = 109;
            body.MinimumUnitSize = new UnitSize(79, 0);
            body.MaximumUnitSize = new UnitSize(175, AreaMaxvalue);
            body.LayoutParam.Align = Aligns.Center;

            ElementName[ButtonsName] = ButtonsTreeNode;
            var buttons = CreateLayout(ButtonsTreeNode, LayoutTypes.Linear);
            buttons.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            buttons.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            buttons.LayoutParam.Align = Aligns.Center;
            buttons.UnitSizeWidth = 109;
            buttons.UnitSizeHeight = 17;
            buttons.MinimumUnitSize = new UnitSize(79, 0);
            buttons.MaximumUnitSize = new UnitSize(175, AreaMaxvalue);
            // Buttons start hidden. When shown, their fixed 17 units of height come out of the
            // body area, leaving less for body.
            buttons.Hide();

            ElementName[SkinName] = SkinTreeNode;
            var skin = CreateLayout(SkinTreeNode, LayoutTypes.FlexV);
            skin.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            skin.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            // The body area and skin at 109 each ask for 218 units across. At their minimum of 79
            // each the row needs 158, and at their maximum of 175 each it can reach 350.
            skin.UnitSizeWidth = 109;
            skin.MinimumUnitSize = new UnitSize(79, 0);
            skin.MaximumUnitSize = new UnitSize(175, AreaMaxvalue);
            skin.LayoutParam.Align = Aligns.Center;
        }
    }
}
