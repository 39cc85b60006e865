namespace Tizen.TV.Multimedia.Aifw.Core
{
    /// <summary>
    /// Enumeration for StyleTransferTargetStyle.
    /// </summary>
    public enum StyleTransferTargetStyle
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// Aqua style
        /// </summary>
        Aqua = 1,

        /// <summary>
        /// ArtDeco style
        /// </summary>
        ArtDeco = 2,

        /// <summary>
        /// Ink style
        /// </summary>
        Ink = 3,

        /// <summary>
        /// Wash style
        /// </summary>
        Wash = 4,

        /// <summary>
        /// Pastel style
        /// </summary>
        Pastel = 5,

        /// <summary>
        /// Feuve style
        /// </summary>
        Feuve = 6,

        /// <summary>
        /// Max
        /// </summary>
        Max = 7,
    }
}
