// Stand-in for NUI's graphics type manager (Tizen.NUI.GraphicsTypeManager): the factor that scales
// design pixels to the screen's (1 here; settable).
namespace Tizen.NUI
{
    public class GraphicsTypeManager
    {
        public static GraphicsTypeManager Instance { get; } = new GraphicsTypeManager();

        public float ScalingFactor { get; set; } = 1.0f;
    }
}
