// Stand-in for NUI's direction enum (Tizen.NUI.DirectionType).
namespace Tizen.NUI
{
    public enum DirectionType
    {
        Left,
        Right,
        Up,
        Down,
    }
}
