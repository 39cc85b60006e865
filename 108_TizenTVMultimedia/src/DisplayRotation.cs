namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Rotation of the display.
    /// </summary>
    public enum DisplayRotation
    {
        /// <summary>
        /// No rotation
        /// </summary>
        CW0,

        /// <summary>
        /// Rotate 90 degrees clock-wise
        /// </summary>
        CW90,

        /// <summary>
        /// Rotate 180 degrees clock-wise
        /// </summary>
        CW180,

        /// <summary>
        /// Rotate 270 degrees clock-wise
        /// </summary>
        CW270
    }
}
