/*
 * Builds a fixed element tree for one template. The constructor runs one setup pass that registers
 * each element name in ElementName under a tree key, then configures the layout that CreateLayout
 * returns for that key. Keys nest by appending a suffix to the parent key. Hat ("1-1-1") and Top
 * ("1-1-2") sit inside the FlexH hat-top area "1-1", followed by Buttons "1-2" and Body "1-3".
 */
namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This is the structure to determinate UI System.<br/>
    /// The UI is determinated by the elements and the layout operation of each element. <br/>
    /// And once created, it cannot be changed.
    /// </summary>
    public class Details2Preset : TemplatePresetBase
    {
        private const string HatTopAreaTreeNode = "1-1";
        /// <summary>
        /// Derived from the parent key, giving "1-1-1"; changing HatTopAreaTreeNode also moves Hat
        /// and Top with it.
        /// </summary>
        private const string HatTreeNode = HatTopAreaTreeNode + "-1";
        private const string TopTreeNode = HatTopAreaTreeNode + "-2";
        private const string ButtonsTreeNode = "1-2";
        private const string BodyTreeNode = "1-3";

        /// <summary>
        /// Creates an instance
        /// </summary>
        public Details2Preset() : base()
        {
            Initialize();
        }

        /// <summary>
        /// Each element's name is mapped before its layout is created, and each parent key is
        /// created before the keys of its children.
        /// </summary>
        private void Initialize()
        {
            ElementName[HatTopAreaName] = HatTopAreaTreeNode;
            var hatTopArea = CreateLayout(HatTopAreaTreeNode, LayoutTypes.FlexH);
            hatTopArea.LayoutParam.Rearrange = RearrangeRules.Off;
            hatTopArea.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            hatTopArea.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            // Weight 3 here is set against Body ("1-3"), the other Shared-height element at this
            // level, which uses weight 7.
            hatTopArea.LayoutParam.Weight = 3;
            hatTopArea.LayoutParam.Align = Aligns.Center;

            ElementName[HatName] = HatTreeNode;
            var hat = CreateLayout(HatTreeNode, LayoutTypes.FlexV);
            // Hat keeps a Fixed width of 39 units with Omission on, while Top beside it reserves
            // 179 units and may shrink to no less than 119.
            hat.UnitSizeWidth = 39;
            hat.LayoutParam.Omission = OmissionRules.On;
            hat.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Fixed;
            hat.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            hat.LayoutParam.Align = Aligns.Center;

            ElementName[TopName] = TopTreeNode;
            var top = CreateLayout(TopTreeNode, LayoutTypes.FlexV);
            top.UnitSizeWidth = 179;
            top.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Reserved;
            top.LayoutParam.HeightResizePolicy = ResizePolicyTypes.MatchParent;
            top.MinimumUnitSize = new UnitSize(119, 1);
            top.LayoutParam.Align = Aligns.Center;

            ElementName[ButtonsName] = ButtonsTreeNode;
            var buttons = CreateLayout(ButtonsTreeNode, LayoutTypes.Linear);
            buttons.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            buttons.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            buttons.LayoutParam.Align = Aligns.Center;
            // Buttons reserve a height of 15 units, placed between the hat-top area and Body.
            buttons.UnitSizeHeight = 15;

            ElementName[BodyName] = BodyTreeNode;
            var body = CreateLayout(BodyTreeNode, LayoutTypes.FlexV);
            body.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            body.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            body.LayoutParam.Weight = 7;
            body.LayoutParam.Align = Aligns.Center;
        }
    }
}
