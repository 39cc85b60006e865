namespace Tizen.TV.Multimedia
{
    /// <summary>
    /// Occurred error types from ESPlayer API.
    /// </summary>
    public enum ErrorType
    {
        /// <summary>
        /// No error
        /// </summary>
        None = ESPlayerErrorCodeInternal.None,

        /// <summary>
        /// Out of memory
        /// </summary>
        OutOfMemory = ESPlayerErrorCodeInternal.OutOfMemory,

        /// <summary>
        /// Not enough space for storage
        /// </summary>
        BufferSpace = ESPlayerErrorCodeInternal.BufferSpace,

        /// <summary>
        /// Permission denied
        /// </summary>
        PermissionDenied = ESPlayerErrorCodeInternal.PermissionDenied,

        /// <summary>
        /// Invalid argument
        /// </summary>
        InvalidParameter = ESPlayerErrorCodeInternal.InvalidParameter,

        /// <summary>
        /// Invalid operator
        /// </summary>
        InvalidOperator = ESPlayerErrorCodeInternal.InvalidOperator,

        /// <summary>
        /// Seek failed [ still occurred error event when ESMediaPlayerPlayback be in prepared state ]
        /// </summary>
        SeekFailed = ESPlayerErrorCodeInternal.SeekFailed,

        /// <summary>
        /// Invalid state
        /// </summary>
        InvalidState = ESPlayerErrorCodeInternal.InvalidState,

        /// <summary>
        /// Not supported file
        /// </summary>
        NotSupportedFile = ESPlayerErrorCodeInternal.NotSupportedFile,

        /// <summary>
        /// Connection failed
        /// </summary>
        ConnectionFailed = ESPlayerErrorCodeInternal.ConnectionFailed,

        /// <summary>
        /// DRM session expired is failed
        /// </summary>
        DRMExpired = ESPlayerErrorCodeInternal.DRMExpired,

        /// <summary>
        /// DRM no license
        /// </summary>
        DRMNoLicense = ESPlayerErrorCodeInternal.DRMNoLicense,

        /// <summary>
        /// The license will be used future
        /// </summary>
        DRMFutureUse = ESPlayerErrorCodeInternal.DRMFutureUse,

        /// <summary>
        /// Not permitted
        /// </summary>
        NotPermitted = ESPlayerErrorCodeInternal.NotPermitted,

        /// <summary>
        /// Resource limit
        /// </summary>
        ResourceLimit = ESPlayerErrorCodeInternal.ResourceLimit,

        /// <summary>
        /// Not Supported Audio Codec
        /// </summary>
        NotSupportedAudioCodec = ESPlayerErrorCodeInternal.NotSupportedAudioCodec,

        /// <summary>
        /// Not Supported Video Codec
        /// </summary>
        NotSupportedVideoCodec = ESPlayerErrorCodeInternal.NotSupportedVideoCodec,

        /// <summary>
        /// CBC/CTR Commonencryption error.
        /// </summary>
        DRMDecryptionFailed = ESPlayerErrorCodeInternal.DRMDecryptionFailed,

        /// <summary>
        /// Not Supported Format
        /// </summary>
        NotSupportedFormat = ESPlayerErrorCodeInternal.NotSupportedFormat,

        /// <summary>
        /// Unhandled error occurred in source/will error event callback
        /// </summary>
        Unknown = ESPlayerErrorCodeInternal.Unknown,
    }
}
