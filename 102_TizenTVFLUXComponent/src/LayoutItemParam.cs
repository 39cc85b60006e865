namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// How a parent layout sizes one of its children: resize policy per axis, the weight of its
    /// share (Shared policy) and whether its width reaches out to the whole UI area. A component's
    /// is a FluxLayoutParam; any other FluxView has one through LayoutItemParamExtension.
    /// </summary>
    public class LayoutItemParam
    {
        public ResizePolicyTypes WidthResizePolicy { get; set; } = ResizePolicyTypes.Fixed;

        public ResizePolicyTypes HeightResizePolicy { get; set; } = ResizePolicyTypes.Fixed;

        public float Weight { get; set; } = 1;

        public bool ExpandWidthToUIArea { get; set; }

        public OmissionRules Omission { get; set; } = OmissionRules.Off;
    }
}
