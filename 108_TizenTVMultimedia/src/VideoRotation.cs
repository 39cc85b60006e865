namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// An enumeration specifying the rotation type of the display.
    /// </summary>
    public enum VideoRotation
    {
        /// <summary>
        /// Not rotate (0 degree).
        /// </summary>
        CW0 = 0,

        /// <summary>
        /// Rotate 90 degree.
        /// </summary>
        CW90,

        /// <summary>
        /// Rotate 180 degree.
        /// </summary>
        CW180,

        /// <summary>
        /// Rotate 270 degree.
        /// </summary>
        CW270
    }
}
