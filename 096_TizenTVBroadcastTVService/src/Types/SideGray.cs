namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Pillarbox Color
    /// </summary>
    public enum SideGray
    {
        /// <summary>
        /// Dark is 0, so a default SideGray selects the dark pillarbox.
        /// </summary>
        Dark, ///< To set pillarbox color to dark
        Light, ///< To set pillarbox color to light
        Off ///< To set the pillarbox color to off
    }
}
