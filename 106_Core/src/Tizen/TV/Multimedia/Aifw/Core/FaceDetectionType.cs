namespace Tizen.TV.Multimedia.Aifw.Core
{
    /// <summary>
    /// Enumeration for FaceDetectionType.
    /// </summary>
    public enum FaceDetectionType
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        /// <summary>
        /// MctbstNondl
        /// </summary>
        MctbstNondl = 1,
    }
}
