namespace Tizen.TV.Multimedia.Aifw.Core
{
    /// <summary>
    /// Enumeration for SaliencyDetectionType.
    /// </summary>
    public enum SaliencyDetectionType
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// SaliencyDetectionTypeFgNondl
        /// </summary>
        SaliencyDetectionTypeFgNondl = 1,
    }
}
