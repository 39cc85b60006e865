// Stand-in for NUI's event delegate (Tizen.NUI.DaliEventHandler), the type of a gesture detector's Detected event.
namespace Tizen.NUI
{
    public delegate void DaliEventHandler<T, U>(T source, U e);
}
