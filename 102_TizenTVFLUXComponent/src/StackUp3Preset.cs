namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This is the structure to determinate UI System.<br/>
    /// The UI is determinated by the elements and the layout operation of each element. <br/>
    /// And once created, it cannot be changed.
    /// </summary>
    public class StackUp3Preset : TemplatePresetBase
    {
        private const string TopTreeNode = "1-1";
        private const string NeckTreeNode = "1-2";
        private const string BodyTreeNode = "1-3";

        /// <summary>
        /// Creates an instance
        /// </summary>
        public StackUp3Preset() : base()
        {
            Initialize();
        }

        /// <summary>
        /// This matches StackUp1Preset without buttons, except that only top starts hidden and neck
        /// is shown.
        /// </summary>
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
            // Weights 35 and 65 sum to 100, so neck gets 35 of every 100 Shared height units. Neck
            // is also capped at a height of 60.
            neck.LayoutParam.Weight = 35;
            neck.MaximumUnitSize = new UnitSize(240, 60);
            neck.LayoutParam.Align = Aligns.Center;

            ElementName[BodyName] = BodyTreeNode;
            var body = CreateLayout(BodyTreeNode, LayoutTypes.FlexV);
            body.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            body.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            body.LayoutParam.Weight = 65;
            body.LayoutParam.Align = Aligns.Center;
        }
    }
}
