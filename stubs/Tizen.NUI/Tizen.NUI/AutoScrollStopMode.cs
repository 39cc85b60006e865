// Stand-in for NUI's text auto-scroll stop mode (Tizen.NUI.AutoScrollStopMode).
namespace Tizen.NUI
{
    public enum AutoScrollStopMode
    {
        FinishLoop,
        Immediate,
    }
}
