namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// Error codes.
    /// </summary>
    /// <since_tizen>3</since_tizen>
    public enum PowerError
    {
        /// <summary>
        /// No error.
        /// </summary>
        None = 0,
        /// <summary>
        /// I/O error.
        /// </summary>
        IOError = -5,
        /// <summary>
        /// No such file.
        /// </summary>
        NoSuchFile = -6,
        /// <summary>
        /// Invalid parameter.
        /// </summary>
        InvalidParameter = -22,
        /// <summary>
        /// Already in progress.
        /// </summary>
        AlreadyInProgress = -114,
        /// <summary>
        /// Would block.
        /// </summary>
        WouldBlock = -11,
        /// <summary>
        /// Lock failed.
        /// </summary>
        LockFailed = -1073741824,
        /// <summary>
        /// Unlock failed.
        /// </summary>
        UnlockFailed = -1073741824,
        /// <summary>
        /// Operation failed.
        /// </summary>
        OperationFailed = -1,
        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown = -1073741824
    }
}
