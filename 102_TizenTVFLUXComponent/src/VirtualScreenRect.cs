using System.Runtime.InteropServices;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A virtual screen's geometry as the platform's virtual screen service takes it (pixels).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct VirtualScreenRect
    {
        public int x;
        public int y;
        public int width;
        public int height;
    }
}
