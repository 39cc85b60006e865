namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// The type of display with which to be associated.
    /// </summary>
    public enum DisplayType
    {
        /// <summary>
        /// No video surface is associated(audio only).
        /// </summary>
        None,

        /// <summary>
        /// Overlay surface is used for rendering video frames.
        /// </summary>
        Overlay,

        /// <summary>
        /// Elementary Multimedia Framework surface is used for rendering video frames.
        /// </summary>
        Evas
    }
}
