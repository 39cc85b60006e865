namespace Tizen.TV.Security.DrmDecrypt.emeCDM
{
    /// <summary>
    /// Initialization data type
    /// </summary>
    public enum InitDataType
    {
        /// <summary>
        /// "cenc". ISO/IEC 23001-7 file format.
        /// </summary>
        kCenc,

        /// <summary>
        /// Selection which can be used by application based W3C EME
        /// </summary>
        kKeyIds,

        /// <summary>
        /// "webm". WebM initData format.
        /// </summary>
        kWebM
    }

    /// <summary>
    /// Response of update(license) and getting exception result
    /// </summary>
    public enum Status
    {
        /// <summary>
        /// Response if update() return eme response. It's indicate all operation is fine.
        /// </summary>
        kSuccess,

        /// <summary>
        /// Failed to generate license. It's indicate "Device Cert. is needed"
        /// </summary>
        kNeedsDeviceCertificate,

        /// <summary>
        /// Server cann't find your session
        /// </summary>
        kSessionNotFound,

        /// <summary>
        /// Decrypt fail
        /// </summary>
        kDecryptError,

        /// <summary>
        /// No key.
        /// </summary>
        kNoKey,

        /// <summary>
        /// Old name "kTypeError". New name kInvalidAccess.
        /// </summary>
        kTypeError,

        /// <summary>
        /// Invalid access. Replace of kTypeError.
        /// </summary>
        kInvalidAccess = kTypeError,

        /// <summary>
        /// Getting status return result, not supported video format
        /// </summary>
        kNotSupported,

        /// <summary>
        /// Invalid state.
        /// </summary>
        kInvalidState,

        /// <summary>
        /// Quota exceeded.
        /// </summary>
        kQuotaExceeded,

        /// <summary>
        /// Invalid handle.
        /// </summary>
        kInvalidHandle,

        /// <summary>
        /// Range Error.
        /// </summary>
        kRangeError,

        /// <summary>
        /// Supported.
        /// </summary>
        kSupported,

        /// <summary>
        /// Custom value for internal use.
        /// </summary>
        kUnexpectedError = 99999
    }

    /// <summary>
    /// MessageType
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// LicenseRequest = 0.
        /// </summary>
        kLicenseRequest,

        /// <summary>
        /// LicenseRenewal = 1.
        /// </summary>
        kLicenseRenewal,

        /// <summary>
        /// LicenseRelease = 2.
        /// </summary>
        kLicenseRelease,

        /// <summary>
        /// IndividualizationRequest = 3.
        /// </summary>
        kIndividualizationRequest,

        /// <summary>
        /// LicenseAlreadyDone = 100.
        /// </summary>
        kLicenseAlreadyDone = 100,
    }

    /// <summary>
    /// SessionType
    /// </summary>
    public enum SessionType
    {
        /// <summary>
        /// Temporary = 0.
        /// </summary>
        kTemporary,

        /// <summary>
        /// PersistentLicense = 1.
        /// </summary>
        kPersistentLicense,

        /// <summary>
        /// "persistent-license".
        /// </summary>
        kPersistent = kPersistentLicense,

        /// <summary>
        /// PersistentUsageRecord = 2.
        /// </summary>
        kPersistentUsageRecord
    }

    /// <summary>
    /// Key status
    /// </summary>
    public enum KeyStatus
    {
        /// <summary>
        /// Usable = 0.
        /// </summary>
        kUsable,

        /// <summary>
        /// Expired = 1.
        /// </summary>
        kExpired,

        /// <summary>
        /// OutputRestricted = 2.
        /// </summary>
        kOutputRestricted,

        /// <summary>
        /// Alias of kOutputRestricted.
        /// </summary>
        kOutputNotAllowed = kOutputRestricted,

        /// <summary>
        /// StatusPending = 3
        /// </summary>
        kStatusPending,

        /// <summary>
        /// InternalError = 4
        /// </summary>
        kInternalError,

        /// <summary>
        /// Released = 5
        /// </summary>
        kReleased
    }

    /// <summary>
    /// CDM model type
    /// </summary>
    public enum CDM_MODEL
    {
        /// <summary>
        /// CDM default model
        /// </summary>
        E_CDM_MODEL_DEFAULT = 0,

        /// <summary>
        /// CDM local model
        /// </summary>
        E_CDM_MODEL_LOCAL,

        /// <summary>
        /// CDM remote model
        /// </summary>
        E_CDM_MODEL_REMOTE,

        /// <summary>
        /// Invalid value.
        /// </summary>
        E_CDM_MODEL_INVALID
    }
}
