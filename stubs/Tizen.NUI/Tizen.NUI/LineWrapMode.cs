// Stand-in for NUI's text line wrap modes (Tizen.NUI.LineWrapMode).
namespace Tizen.NUI
{
    public enum LineWrapMode
    {
        Word,
        Character,
        Hyphenation,
        Mixed
    }
}
