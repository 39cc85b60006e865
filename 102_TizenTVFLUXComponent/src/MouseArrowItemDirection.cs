namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The side a mouse arrow item points to.
    /// </summary>
    public enum MouseArrowItemDirection
    {
        LEFT,
        RIGHT,
        UP,
        DOWN,
    }
}
