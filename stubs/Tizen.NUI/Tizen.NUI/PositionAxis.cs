// Stand-in for NUI's axis constants (Tizen.NUI.PositionAxis): the unit vectors of the three axes.
namespace Tizen.NUI
{
    public static class PositionAxis
    {
        public static Vector3 X => new Vector3(1, 0, 0);

        public static Vector3 Y => new Vector3(0, 1, 0);

        public static Vector3 Z => new Vector3(0, 0, 1);

        public static Vector3 NegativeX => new Vector3(-1, 0, 0);

        public static Vector3 NegativeY => new Vector3(0, -1, 0);

        public static Vector3 NegativeZ => new Vector3(0, 0, -1);
    }
}
