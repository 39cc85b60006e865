namespace Tizen.TV.Network.P2PLegacy
{
    /// <summary>
    /// Enumeration for P2P Legacy states.
    /// </summary>
    /// <since_tizen> 9 </since_tizen>
    public enum P2PLegacyState
    {
        /// <summary>
        /// P2P Legacy is in the deactivated state.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        Deactivated,

        /// <summary>
        /// P2P Legacy is in the deactivating state.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        Deactivating,

        /// <summary>
        /// P2P Legacy is in the Failure state.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        Failure,

        /// <summary>
        /// P2P Legacy is in the activating state.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        Activating,

        /// <summary>
        /// P2P Legacy is in the activated state.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        Activated,

        /// <summary>
        /// P2P Legacy is in the disconnecting state.
        /// </summary>
        Disconnect,

        /// <summary>
        /// P2P Legacy is in the connecting state.
        /// </summary>
        Connecting,

        /// <summary>
        /// P2P Legacy is in the association state.
        /// </summary>
        Association,

        /// <summary>
        /// P2P Legacy is in the configuration state.
        /// </summary>
        Configuration,

        /// <summary>
        /// P2P Legacy is in the ready state.
        /// </summary>
        Ready,

        /// <summary>
        /// P2P Legacy is in the IPAssigned state.
        /// </summary>
        IPAssigned,
    }
}
