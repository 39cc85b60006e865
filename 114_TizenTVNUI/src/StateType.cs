namespace Tizen.TV.NUI
{
    /// <summary>
    /// The states SpinControlStyle fills a spin control's per-state attribute arrays by. Each value is
    /// the index of the matching Button.States slot: Verify is the Selected slot (the spin being
    /// edited with its arrows), Max the number of slots.
    /// </summary>
    internal enum StateType
    {
        Focused = Button.States.Focused,
        Verify = Button.States.Selected,
        Max = Button.States.StateAll,
    }
}
