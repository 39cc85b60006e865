namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// None is the last member, not the default value 0.
    /// </summary>
    public enum FocusMoveDirection
    {
        Left,
        Right,
        None,
        // Names the Edenview presentation (072 with 011's src/CoBA) uses.
        UP,
    }
}
