namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// Master power on.
    /// </summary>
    /// <since_tizen>3</since_tizen>
    public enum PowerMasterPowerOn
    {
        /// <summary>
        /// Power on by other reason.
        /// </summary>
        PowerOnByOtherReason,
        /// <summary>
        /// Power on by master power.
        /// </summary>
        PowerOnByMasterPower
    }
}
