namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Enumeration containing resource types.
    /// </summary>
    public enum ResourceType
    {
        /// <summary>
        /// Video renderer.
        /// </summary>
        VideoRenderer = 0
    }
}
