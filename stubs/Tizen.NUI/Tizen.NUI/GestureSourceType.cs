// Stand-in for NUI's gesture sources (Tizen.NUI.GestureSourceType): whether a gesture came from a
// mouse or a finger.
namespace Tizen.NUI
{
    public enum GestureSourceType
    {
        Invalid = -1,
        Mouse = 0,
        Touch = 1,
    }
}
