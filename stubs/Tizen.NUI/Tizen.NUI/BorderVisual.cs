// Stand-in for NUI's border visual (Tizen.NUI.BorderVisual): a border of a colour and width; kept
// and read back.
namespace Tizen.NUI
{
    public class BorderVisual : VisualMap
    {
        public Color Color { get; set; }

        public float BorderSize { get; set; }
    }
}
