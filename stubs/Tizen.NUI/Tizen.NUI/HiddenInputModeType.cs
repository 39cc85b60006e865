// Stand-in for NUI's hidden text modes (Tizen.NUI.HiddenInputModeType).
namespace Tizen.NUI
{
    public enum HiddenInputModeType
    {
        HideNone,
        HideAll,
        HideCount,
        ShowLastCount,
        ShowLastCharacter,
    }
}
