namespace Tizen.TV.System.Config
{
    /// <summary>
    /// Privet enum for SystemInfoNetflixEsnTypeE
    /// </summary>
    public enum SystemInfoNetflixEsnTypeE : uint
    {
        /// <summary>
        /// Each value names one device variant, and the numbers are fixed from 0 to 16.
        /// </summary>
        SystemInfoHawkp219 = 0, /**< HAWK-P(219) */
        SystemInfoHawkp169 = 1, /**< HAWK-P(169) */
        SystemInfoHawkmUdh = 2, /**< HAWK-M UDH */
        SystemInfoHawkmFhd = 3, /**< HAWK-M FHD */
        SystemInfo16JazzmUhd = 4, /**< 16_JAZZ-M-UHD */
        SystemInfo16JazzlUhd = 5, /**< 16_JAZZ-L-UHD */
        SystemInfo16HawkmFhd = 6, /**< 16_HAWK-M-FHD */
        SystemInfo17Kantm = 7, /**< 17_KANT-M */
        SystemInfo17Kants = 8, /**< 17_KANT-S */
        SystemInfo17Kantbd = 9, /**< 17_KANT_BD */
        SystemInfo17KantmHtv = 10, /**< 17_KANT-M_HTV */
        SystemInfo18Kantm2Uhdtv = 11, /**< 18_KANT-M2_UHDTV */
        SystemInfo18Kantm2LiteUhdtv = 12, /**< 18_KANT-M2-LITE_UHDTV */
        SystemInfo18KantsUhdtv = 13, /**< 18_KANT-S_UHDTV */
        SystemInfo18Kantm2Bd = 14, /**< 18_KANT-M2_BD */
        SystemInfo18Kantm2UhdHtv = 15, /**< 18_KANT-M2_UHD_HTV */
        SystemInfo18KantsFhdtv = 16, /**< 18_KANT-S_FHDTV */
    }
}
