/*
 * Multi-sound audio modes. Unknown is 0, so Mono is 1 and NicamDual ends the count at 12.
 */
namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Multi Sound Mode
    /// </summary>
    public enum MultiSoundMode
    {
        Unknown = 0,
        Mono,
        STEREO,
        Sap,
        StereoSap,
        Language1,
        Language2,
        Dual,
        NicamMono,
        NicamStereo,
        NicamLanguage1,
        NicamLanguage2,
        NicamDual
    }
}
