namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// How a component answers the pointer: NONE as usual, ExecuteIsFocus where a tap only moves
    /// the focus, onlyPointingMode where the pointer works without the component taking focus.
    /// </summary>
    public enum PointingBehaviorMode
    {
        NONE,
        ExecuteIsFocus,
        onlyPointingMode,
    }
}
