namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Enumeration for the error code.
    /// </summary>
    public enum EncoderErrorCodeInternal
    {
        /// <summary>
        ///  TV Encoder error
        /// </summary>
        TizenErrorEncoder = -0x10000000,

        /// <summary>
        /// None error
        /// </summary>
        None = 0,

        /// <summary>
        /// Out of memory
        /// </summary>
        OutOfMemory = -12,   //(-12)

        /// <summary>
        /// Invalid parameter
        /// </summary>
        InvalidParameter = -22,   //(-22)

        /// <summary>
        /// Invalid operator
        /// </summary>
        InvalidOperator = -38,   //(-38)

        /// <summary>
        /// Not supported
        /// </summary>
        NotSupported = -1073741822,

        /// <summary>
        /// Permission denied
        /// </summary>
        PermissionDenied = -13,   //(-13)

        /// <summary>
        /// Invalid state
        /// </summary>
        InvalidState = TizenErrorEncoder | 0x1,

        /// <summary>
        /// out of buffer
        /// </summary>
        OutOfBuffer = TizenErrorEncoder | 0x2,

        /// <summary>
        /// Internal error
        /// </summary>
        Internal = TizenErrorEncoder | 0x3,

        /// <summary>
        /// Not initialized error
        /// </summary>
        NotInitialized = TizenErrorEncoder | 0x4,

        /// <summary>
        /// Invalid stream error
        /// </summary>
        InvalidStream = TizenErrorEncoder | 0x5,

        /// <summary>
        /// Encoder not found error
        /// </summary>
        EncoderNotFound = TizenErrorEncoder | 0x6,

        /// <summary>
        /// Resource conflict error
        /// </summary>
        ResourceConflict = TizenErrorEncoder | 0x7,

        /// <summary>
        /// Resource Error
        /// </summary>
        ResourceError = TizenErrorEncoder | 0x8
    }
}
