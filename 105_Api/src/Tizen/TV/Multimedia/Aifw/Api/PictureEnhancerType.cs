namespace Tizen.TV.Multimedia.Aifw.Api
{
    /// <summary>
    /// Mode of picture enhancer
    /// </summary>
    public enum PictureEnhancerType
    {
        /// <summary>
        /// Only enhancement mode besides None; values must match the native enum.
        /// </summary>
        None,
        OneToOneEnhancement,
        DynamicPhoto,
    }
}
