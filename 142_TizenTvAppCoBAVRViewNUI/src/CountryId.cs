using Tizen.TV.System.Config;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// The country ids the pads compare EnviromentCheck.GetCountryId() with (the system-info country codes).
    /// </summary>
    enum CountryId
    {
        US = SystemInfoCountryE.SystemInfoCountryUsa,
        KOR = SystemInfoCountryE.SystemInfoCountryKor,
        // The country of the Valsalin (MHEG) broadcaster's keys.
        VALSALIN = SystemInfoCountryE.SystemInfoCountryUk,
    }
}
