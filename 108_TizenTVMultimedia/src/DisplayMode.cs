namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Display mode of video.
    /// </summary>
    public enum DisplayMode
    {
        /// <summary>
        /// Set the picture to full screen without distortion of image. Black strips will appear on the sides of the screen.
        /// </summary>
        LetterBox,

        /// <summary>
        /// Keep the original size of image. If video size is smaller than video surface, black strips will appear by displaying video in center of surface. If video size exceeds surface size, exceeded horizontal/vertical sides will be hided.
        /// </summary>
        OriginSize,

        /// <summary>
        /// Set the size of image as tv screen size.This mode can cause distortion.
        /// </summary>
        FullScreen,

        /// <summary>
        /// Expands image until entire surface is filled out without distortion of image. Video may be hided if aspect ratio of video does not matched with surface area.
        /// </summary>
        CroppedFull,

        /// <summary>
        /// Set the picture to origin size or letter box size by original video size.
        /// If the origin video size is under the full screen LCD resolution, this mode is same with the DisplayMode.OriginSize.
        /// But If the origin video size is above the full screen LCD resolution, this mode is same with the DisplayMode.LetterBox.
        /// </summary>
        OriginOrLetter,
    }
}
