// Stand-in for NUI's constants namespace (Tizen.NUI.Constants): the callers only name the namespace
// (`using Tizen.NUI.Constants;`), which needs one type in it to exist.
namespace Tizen.NUI.Constants
{
    public enum TextLayout
    {
        SingleLine,
        MultiLine,
        AutoScroll
    }
}
