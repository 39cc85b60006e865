namespace Tizen.TV.Network.P2PLegacy
{
    /// <summary>
    /// Defines the state of the P2PLegacy security type.
    /// </summary>
    /// <since_tizen> 9 </since_tizen>
    public enum P2PLegacySecurityType
    {
        /// <summary>
        /// Represents open mode without wpa.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        TypeNone,

        /// <summary>
        /// Represents WEP mode.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        TypeWep,

        /// <summary>
        /// Represents WPA PSK mode.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        TypeWpaPsk,

        /// <summary>
        /// Represents WPA EAP mode.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        TypeEap,

        /// <summary>
        /// Represents Fast BSS Transition PSK mode.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        TypeWpaFtPsk,

        /// <summary>
        /// Represents SAE mode.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        TypeSae,

        /// <summary>
        /// Last.
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        TypeMAX
    }
}
