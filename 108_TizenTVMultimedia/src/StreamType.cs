namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Enumeration containing stream types.
    /// </summary>
    public enum StreamType
    {
        /// <summary>
        /// Audio stream.
        /// </summary>
        Audio = 0,

        /// <summary>
        /// Video stream.
        /// </summary>
        Video
    }
}
