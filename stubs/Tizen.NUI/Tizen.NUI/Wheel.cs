// Stand-in for NUI's wheel data (Tizen.NUI.Wheel): one turn of a mouse wheel, its direction and
// how far it turned.
namespace Tizen.NUI
{
    public class Wheel : BaseHandle
    {
        public enum WheelType
        {
            MouseWheel,
            CustomWheel,
        }

        public Wheel()
        {
        }

        public Wheel(WheelType type, int direction, int z)
        {
            Type = type;
            Direction = direction;
            Z = z;
        }

        public WheelType Type { get; set; } = WheelType.MouseWheel;

        public int Direction { get; set; }

        public int Z { get; set; }

        public uint Modifiers { get; set; }

        public Vector2 Point { get; set; } = new Vector2(0, 0);

        public uint TimeStamp { get; set; }
    }
}
