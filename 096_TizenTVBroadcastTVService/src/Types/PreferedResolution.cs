/*
 * Preferred resolutions: Off is 0, and R1024x768 to R1366x768 take 1 to 4.
 */
namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// Prefered Resolution
    /// </summary>
    public enum PreferedResolution
    {
        Off,
        R1024x768,
        R1280x768,
        R1360x768,
        R1366x768,
    }
}
