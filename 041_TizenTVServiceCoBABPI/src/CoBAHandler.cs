/*
 * Extends the app callbacks with show and hide hooks that each return a WaitRelease handle.
 */
namespace Tizen.TV.Service.CoBA.BPI
{
    public interface CoBAHandler : BPIMain
    {
        WaitRelease OnShowDelay();
        WaitRelease OnHideDelay();
    }
}
