// Stand-in for NUI's mouse buttons (Tizen.NUI.MouseButton): which button a touch point came from
// (Invalid for a finger).
namespace Tizen.NUI
{
    public enum MouseButton
    {
        Invalid = -1,
        Primary = 1,
        Secondary = 3,
        Tertiary = 2,
    }
}
