/*
 * Builds a four-row template stack: Top "1-1", Neck "1-2", Body "1-3" and Buttons "1-4". Each
 * element is registered by name in ElementName and configured once from the constructor. Top and
 * Neck start hidden. Neck and Body both use Shared height, with weights 4 and 6.
 */
namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This is the structure to determinate UI System.<br/>
    /// The UI is determinated by the elements and the layout operation of each element. <br/>
    /// And once created, it cannot be changed.
    /// </summary>
    public class StackUp1Preset : TemplatePresetBase
    {
        private const string TopTreeNode = "1-1";
        private const string NeckTreeNode = "1-2";
        private const string BodyTreeNode = "1-3";
        private const string ButtonsTreeNode = "1-4";

        /// <summary>
        /// Creates an instance
        /// </summary>
        public StackUp1Preset() : base()
        {
            Initialize();
        }

        private void Initialize()
        {
            ElementName[TopName] = TopTreeNode;
            var top = CreateLayout(TopTreeNode, LayoutTypes.FlexV);
            top.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            top.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Wrap;
            // Top wraps its content height but is hidden at creation, and Neck below is hidden the
            // same way.
            top.Hide();
            top.LayoutParam.Align = Aligns.Center;

            ElementName[NeckName] = NeckTreeNode;
            var neck = CreateLayout(NeckTreeNode, LayoutTypes.FlexV);
            neck.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            neck.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            neck.LayoutParam.Weight = 4;
            // Neck is capped at 240 by 70 units, however large its weight-4 share is.
            neck.MaximumUnitSize = new UnitSize(240, 70);
            neck.Hide();
            neck.LayoutParam.Align = Aligns.Center;

            ElementName[BodyName] = BodyTreeNode;
            var body = CreateLayout(BodyTreeNode, LayoutTypes.FlexV);
            body.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            body.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Shared;
            body.LayoutParam.Weight = 6;
            body.LayoutParam.Align = Aligns.Center;

            ElementName[ButtonsName] = ButtonsTreeNode;
            var buttons = CreateLayout(ButtonsTreeNode, LayoutTypes.Linear);
            buttons.LayoutParam.WidthResizePolicy = ResizePolicyTypes.MatchParent;
            buttons.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Reserved;
            buttons.LayoutParam.Align = Aligns.Center;
            // Buttons reserve 17 units of height as the last row of the stack.
            buttons.UnitSizeHeight = 17;
        }
    }
}
