namespace Tizen.TV.Service.IoT.Client
{
    /// <summary>
    /// Client status in the library context
    /// </summary>
    public enum ClientStatus
    {
        /// <summary>
        /// Values follow the order of the connection steps, from no network up to connected.
        /// </summary>
        NetworkDisable,
        SSOSignOut,
        SSOSignIn,
        Connected
    }

    /// <summary>
    /// Sort option used for sorting the list
    /// </summary>
    public enum OrderingOption
    {
        /// <summary>
        /// AsCloudSent keeps the order the cloud returned. AsFrequentlyUsed ranks by use.
        /// </summary>
        AsCloudSent,
        AsFrequentlyUsed
    }
}
