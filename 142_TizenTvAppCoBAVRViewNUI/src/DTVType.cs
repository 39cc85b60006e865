namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// The DTV types EnviromentCheck.GetDtvType() gives (system info: ATSC 0, DVB 1, DVB/ISDB 2) and the
    /// cable type the MBR option pad looks for.
    /// </summary>
    enum DTVType
    {
        DTV_ATSC = 0,
        DTV_DVB = 1,
        DTV_DVB_ISDB = 2,
        DTV_CABLE = 3,
    }
}
