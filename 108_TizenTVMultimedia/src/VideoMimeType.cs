namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// The type of video mime for video input.
    /// </summary>
    public enum VideoMimeType
    {
        /// <summary>
        /// Unknown type.
        /// </summary>
        Unknown,
    }
}
