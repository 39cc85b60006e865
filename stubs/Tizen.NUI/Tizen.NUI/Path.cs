// Stand-in for NUI's vector path (Path): callers use only its winding direction.
namespace Tizen.NUI
{
    internal class Path
    {
        public enum Direction : ushort
        {
            Cw = 0,
            Ccw = 1,
        }
    }
}
