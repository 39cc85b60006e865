// Stand-in for NUI's gesture source data (Tizen.NUI.GestureSourceDataType): which mouse button a
// mouse gesture came from.
namespace Tizen.NUI
{
    public enum GestureSourceDataType
    {
        Invalid = -1,
        MousePrimary = 1,
        MouseSecondary = 3,
        MouseTertiary = 2,
    }
}
