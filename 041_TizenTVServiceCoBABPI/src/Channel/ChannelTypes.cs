namespace Tizen.TV.Service.CoBA.BPI.Channel
{
    /// <summary>
    /// The result of a TV service call: 0 is success.
    /// </summary>
    public enum RetValue
    {
        Success = 0,
    }

    /// <summary>
    /// A service's ATSC 3.0 flag (ServiceDataTag.FlagATSC3_0): set for an ATSC 3.0 service.
    /// </summary>
    public enum ATSC3_0Status
    {
        ATSC3 = 1,
    }

    /// <summary>
    /// A service's ATSC 3.0 certificate state (ServiceDataTag.ATSC30CertValid): set when valid.
    /// </summary>
    public enum ATSC3_ServiceCertStatus
    {
        Valid = 1,
    }
}
