// Stand-in for NUI's texture wrap modes (Tizen.NUI.WrapModeType).
namespace Tizen.NUI
{
    public enum WrapModeType
    {
        Default = 0,
        ClampToEdge,
        Repeat,
        MirroredRepeat,
    }
}
