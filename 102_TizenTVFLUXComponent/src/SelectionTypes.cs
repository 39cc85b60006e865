namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The selection mark a text tile is made with (none by default).
    /// </summary>
    public enum SelectionTypes
    {
        None
    }
}
