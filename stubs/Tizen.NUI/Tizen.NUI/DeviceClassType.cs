// Stand-in for NUI's input device classes (Tizen.NUI.DeviceClassType).
namespace Tizen.NUI
{
    public enum DeviceClassType
    {
        None,
        Seat,
        Keyboard,
        Mouse,
        Touch,
        Pen,
        Pointer,
        Gamepad,
    }
}
