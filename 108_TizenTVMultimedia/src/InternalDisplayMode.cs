namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Display mode of video used inside the player.
    /// </summary>
    internal enum InternalDisplayMode
    {
        /// <summary>
        /// Same as <see cref="DisplayMode.LetterBox"/>.
        /// </summary>
        LetterBox,

        /// <summary>
        /// Same as <see cref="DisplayMode.OriginSize"/>.
        /// </summary>
        OriginSize,

        /// <summary>
        /// Same as <see cref="DisplayMode.FullScreen"/>.
        /// </summary>
        FullScreen,

        /// <summary>
        /// Same as <see cref="DisplayMode.CroppedFull"/>.
        /// </summary>
        CroppedFull,

        /// <summary>
        /// Same as <see cref="DisplayMode.OriginOrLetter"/>.
        /// </summary>
        OriginOrLetter,

        /// <summary>
        /// Destination region of interest.
        /// </summary>
        DstRoi,
    }
}
