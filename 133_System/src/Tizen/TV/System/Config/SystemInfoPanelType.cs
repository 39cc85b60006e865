namespace Tizen.TV.System.Config
{
    /// <summary>
    /// Panel type.
    /// </summary>
    public enum SystemInfoPanelType : uint
    {
        /// <summary>
        /// The values are fixed device codes from 0 to 3.
        /// </summary>
        SystemInfoPanelLcd = 0,  // LCD
        SystemInfoPanelPdp = 1,  // PDP
        SystemInfoPanelGtvDlp = 2,  // GTV_DLP for LOF2
        SystemInfoPanelGtvLcd = 3,  // GTV_LCD for LOF2
    }
}
