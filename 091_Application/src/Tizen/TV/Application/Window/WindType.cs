namespace Tizen.TV.Application.Window
{
    /// <summary>
    /// The kinds of helper window (wind) an app makes beside its main window.
    /// </summary>
    public enum WindType
    {
        Badak,
    }
}
