/*
 * Defines seven named constants, valued zero through six in declaration order.
 */
using Tizen.NUI;

namespace AppInfoViewer
{
    public enum KeyName
    {
        XF86Green,
        XF86Red,
        XF86Yellow,
        XF86Blue,
        XF86AudioRecord,
        XF86FactoryMode,
        XF86AudioPause
    }
}
