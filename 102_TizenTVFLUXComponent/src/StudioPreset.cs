/*
 * Builds a template with Top, Body and a FlexH foot-and-buttons row at the bottom. The row's
 * children, Foot "1-3-1" and Buttons "1-3-2", get keys derived from the row's key "1-3". Every
 * element is named in ElementName, and its layout is configured once in the constructor. The row
 * reserves 21 units of height, and both of its children use a Fixed height of that same 21 units.
 */
namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This is the structure to determinate UI System.<br/>
    /// The UI is determinated by the elements and the layout operation of each element. <br/>
    /// And once created, it cannot be changed.
    /// </summary>
    public class StudioPreset : TemplatePresetBase
    {
        private const string TopTreeNode = "1-1";
        private const string BodyTreeNode = "1-2";
        private const string FootButtonsAreaTreeNode = "1-3";
        private const string FootTreeNode = FootButtonsAreaTreeNode + "-1";
        private const string ButtonsTreeNode = FootButtonsAreaTreeNode + "-2";

        /// <summary>
        /// Creates an instance
        /// </summary>
        public StudioPreset() : base()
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

            ElementName[BodyName] = BodyTreeNode;
            var body = CreateLayout(BodyTreeNode, LayoutTypes.FlexV);
            body.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            // Body has Shared height and no weight. Between them, Top's wrapped height and the 21
            // units reserved for the row leave Body as the only Shared-height element at this
            // level.
            body.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            body.LayoutParam.Align = Aligns.Center;

            ElementName[FootButtonsAreaName] = FootButtonsAreaTreeNode;
            var footButtonsArea = CreateLayout(FootButtonsAreaTreeNode, LayoutTypes.FlexH);
            footButtonsArea.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            footButtonsArea.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            footButtonsArea.UnitSizeHeight = 21;
            footButtonsArea.LayoutParam.Align = Aligns.Center;

            ElementName[FootName] = FootTreeNode;
            var foot = CreateLayout(FootTreeNode, LayoutTypes.FlexV);
            // Foot takes a Shared width with a floor of 109 units, while Buttons next to it
            // reserve 109 units that may grow to 119.
            foot.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Shared;
            foot.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            foot.UnitSizeWidth = 109;
            foot.UnitSizeHeight = 21;
            foot.MinimumUnitSize = new UnitSize(109, 21);
            foot.LayoutParam.Align = Aligns.Center;

            ElementName[ButtonsName] = ButtonsTreeNode;
            var buttons = CreateLayout(ButtonsTreeNode, LayoutTypes.Linear);
            buttons.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            buttons.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            buttons.LayoutParam.Align = Aligns.Center;
            buttons.UnitSizeWidth = 109;
            buttons.UnitSizeHeight = 21;
            buttons.MinimumUnitSize = new UnitSize(109, 21);
            // Both height bounds are 21, the same as the Fixed height, so only the width can vary
            // here, from 109 to 119 units.
            buttons.MaximumUnitSize = new UnitSize(119, 21);
        }
    }
}
