namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// Error codes.
    /// </summary>
    /// <since_tizen>3</since_tizen>
    public enum FeedbackError
    {
        /// <summary>
        /// Successful.
        /// </summary>
        None = 0,
        /// <summary>
        /// Operation failed.
        /// </summary>
        OperationFailed = -1,
        /// <summary>
        /// Invalid parameter.
        /// </summary>
        InvalidParameter = -22,
        /// <summary>
        /// Not supported.
        /// </summary>
        NotSupported = -1073741822,
        /// <summary>
        /// Permission denied.
        /// </summary>
        PermissionDenied = -13,
        /// <summary>
        /// Not initialized.
        /// </summary>
        NotInitialized = -38404095
    }
}
