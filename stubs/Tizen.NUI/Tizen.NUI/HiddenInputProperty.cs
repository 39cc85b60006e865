// Stand-in for NUI's hidden text setting keys (Tizen.NUI.HiddenInputProperty).
namespace Tizen.NUI
{
    public struct HiddenInputProperty
    {
        public static readonly int Mode = 0;
        public static readonly int SubstituteCharacter = 1;
        public static readonly int SubstituteCount = 2;
        public static readonly int ShowLastCharacterDuration = 3;

        public enum ModeType
        {
            HideNone,
            HideAll,
            HideCount,
            ShowLastCount,
            ShowLastCharacter,
        }
    }
}
