namespace Tizen.TV.Multimedia.Aifw.Core
{
    /// <summary>
    /// Enumeration for StyleTransferEngine.
    /// </summary>
    public enum StyleTransferEngine
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// Johnson
        /// </summary>
        Johnson = 1,

        /// <summary>
        /// Max
        /// </summary>
        Max = 2,
    }
}
