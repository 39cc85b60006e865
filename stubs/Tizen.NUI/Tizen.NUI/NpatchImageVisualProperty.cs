// Stand-in for NUI's nine-patch image visual keys (Tizen.NUI.NpatchImageVisualProperty).
namespace Tizen.NUI
{
    public struct NpatchImageVisualProperty
    {
        public static readonly int URL = ImageVisualProperty.URL;
        public static readonly int BorderOnly = ImageVisualProperty.BorderOnly;
        public static readonly int Border = 1011;
    }
}
