namespace Tizen.TV.Network.Curl
{
    /// <summary>
    /// Defines the valid curl return states
    /// </summary>
    /// <see cref="CurlManager"/>
    public enum CurlError
    {
        /// <summary>
        /// No error occured
        /// </summary>
        None = 0,
        /// <summary>
        /// Operation cancelled
        /// </summary>
        Cancelled = -125,
        /// <summary>
        /// Invalid parameter
        /// </summary>
        InvalidParameter = -22,
        /// <summary>
        /// Out of memory
        /// </summary>
        OutOfMemory = -12,
        /// <summary>
        /// Resource is busy
        /// </summary>
        ResourceBusy = -16,
        /// <summary>
        /// Operation timed out
        /// </summary>
        TimedOut = -1073741823,
        /// <summary>
        /// Operation is now in progress
        /// </summary>
        NowInProgress = -115,
        /// <summary>
        /// Operation not supported
        /// </summary>
        NotSupported = -1073741822,
        /// <summary>
        /// Permission denied
        /// </summary>
        PermissionDenied = -13,
        /// <summary>
        /// Quota exceeded
        /// </summary>
        QuotaExceeded = -122,
        /// <summary>
        /// No data available
        /// </summary>
        NoData = - 61,
        /// <summary>
        /// Curl is not initialised
        /// </summary>
        NotInitialized = -29359871,
    }

    /// <summary>
    /// Defines the keys to be added mandatory in the Http request.
    /// </summary>
    /// <see cref="CurlManager"/>
    public enum CurlHeaderOptions
    {
        /// <summary>
        /// None selected
        /// </summary>
        NO_ID,
        /// <summary>
        /// Specifies X-APP-DUID key value
        /// </summary>
        DUID,
        /// <summary>
        /// Specifies X-APP-PSID key value
        /// </summary>
        PSID,
        /// <summary>
        /// Specifies X-APP-ATOKEN key value
        /// </summary>
        AToken,
        /// <summary>
        /// Specifies Local time key value
        /// </summary>
        LocalTime,
        /// <summary>
        /// Specifies Authorization key value
        /// </summary>
        UserToken,
        /// <summary>
        /// Specifies X-APP-SmartTVClient key value
        /// </summary>
        SmartTVClient,
        /// <summary>
        /// Specifies X-APP-ModelName key value
        /// </summary>
        ModelName,
        /// <summary>
        /// Specifies X-APP-LocalSettings key value
        /// </summary>
        LocalSet,
        /// <summary>
        /// Specifies X-APP-CountryCode key value
        /// </summary>
        CountryCode,
        /// <summary>
        /// Specifies X-APP-VersionNumber key value
        /// </summary>
        Version,
        /// <summary>
        /// Specifies X-APP-Firmcode key value
        /// </summary>
        Firmcode,
        /// <summary>
        /// Specifies X-APP-ModelId key value
        /// </summary>
        ModelID,
        /// <summary>
        /// Specifies X-APP-INFOLINK-firmcode key value
        /// </summary>
        InfoLinkFirmcode,
        /// <summary>
        /// Specifies Product_type key value
        /// </summary>
        ProductType,
        /// <summary>
        /// Specifies X-APP-FirmwareVersion key value
        /// </summary>
        Firmware,
        /// <summary>
        /// Specifies invalid key. Should't be used;
        /// </summary>
        InvalidHeader,  
    }
}
