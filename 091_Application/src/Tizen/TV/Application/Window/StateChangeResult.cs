namespace Tizen.TV.Application.Window
{
    /// <summary>
    /// How a virtual screen's state change ended (VirtualScreenLinker.StateChangeCallback).
    /// </summary>
    public enum StateChangeResult
    {
        Success = 0,
        Fail = 1,
        Cancel = 2,
    }
}
