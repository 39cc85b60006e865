namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The sides of the UI area, as indices into PolicyManager.Margin (X left, Y right).
    /// </summary>
    internal enum Edge
    {
        LEFT = 0,
        RIGHT = 1,
    }
}
