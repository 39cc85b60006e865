namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This is the structure to determinate UI System.<br/>
    /// The UI is determinated by the elements and the layout operation of each element. <br/>
    /// And once created, it cannot be changed.
    /// </summary>
    public class StackUp2Preset : TemplatePresetBase
    {
        private const string TopTreeNode = "1-1";
        private const string BodyTreeNode = "1-2";

        /// <summary>
        /// Creates an instance
        /// </summary>
        public StackUp2Preset() : base()
        {
            Initialize();
        }

        /// <summary>
        /// There are only two areas: top wraps its content and body takes the remaining Shared
        /// height. Body is the only Shared area, so it carries no weight. Neither area starts
        /// hidden.
        /// </summary>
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
            body.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            body.LayoutParam.Align = Aligns.Center;
        }
    }
}
