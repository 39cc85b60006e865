namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Which way the mouse arrows of a scrolling component point.
    /// </summary>
    public enum MouseArrowType
    {
        Horizontal,
        Vertical,
    }
}
