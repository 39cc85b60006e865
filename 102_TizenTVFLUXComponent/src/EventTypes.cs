namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// What a picker's spin controls report in SpinControlEventArgs: a spin's value changed, or
    /// the focus moved to another spin.
    /// </summary>
    public enum EventTypes
    {
        ValueChanged,
        FocusChanged
    }
}
