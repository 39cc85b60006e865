namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// None is the default value 0.
    /// </summary>
    public enum ShowModeState
    {
        None,
        Full,
        Partial,
        // Names the ViewPlugin Home tiles (139) use.
        PARTIAL_FIX = Partial,
        WAKE_UP,
        // Names the Edenview presentation (072 with 011's src/CoBA) uses.
        AUDIO_MODE,
    }
}
