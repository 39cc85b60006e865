// Stand-in for NUI's event delegate with a result (Tizen.NUI.EventHandlerWithReturnType).
namespace Tizen.NUI
{
    public delegate R EventHandlerWithReturnType<T, U, R>(T source, U e);
}
