/*
 * Lists ten event kinds; with no explicit values they take 0 through 9 in declaration order.
 */
namespace Tizen.TV.Service.ViewPlugin.Common
{
    public enum IPCEvent
    {
        OnShow,
        OnHide,
        OnFocused,
        OnUnfocused,
        OnSelected,
        OnMenuSelected,
        OnBPIEvent,
        OnMove,
        OnBeginShow,
        OnBeginHide,
    }
}
