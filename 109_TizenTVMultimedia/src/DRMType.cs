namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// The kind of DRM a <see cref="DRMManager"/> handles.
    /// </summary>
    public enum DRMType
    {
        /// <summary>
        /// PlayReady.
        /// </summary>
        Playready,

        /// <summary>
        /// EME clear key.
        /// </summary>
        ClearKey,
    }
}
