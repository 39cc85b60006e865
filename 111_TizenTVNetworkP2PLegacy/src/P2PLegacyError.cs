/*
 * Names the status codes returned by native calls and callbacks. The first group reuses the
 * platform's common error codes, and the rest are fixed library-specific negative values. Any
 * other int still casts to this enum, prints as its number, and reaches the factory's default
 * case.
 */
namespace Tizen.TV.Network.P2PLegacy
{
    /// <summary>
    /// Defines the possible P2PLegacy errors values.
    /// </summary>
    public enum P2PLegacyError
    {
        None = Tizen.Internals.Errors.ErrorCode.None,
        NotPermitted = Tizen.Internals.Errors.ErrorCode.NotPermitted,
        InvalidParameter = Tizen.Internals.Errors.ErrorCode.InvalidParameter,
        OutOfMemory = Tizen.Internals.Errors.ErrorCode.OutOfMemory,
        PermissionDenied = Tizen.Internals.Errors.ErrorCode.PermissionDenied,
        ResourceBusy = Tizen.Internals.Errors.ErrorCode.ResourceBusy,
        ConnectionTimeOut = Tizen.Internals.Errors.ErrorCode.ConnectionTimeOut,
        Canceled = Tizen.Internals.Errors.ErrorCode.Canceled,
        NowInProgress = Tizen.Internals.Errors.ErrorCode.NowInProgress,
        NotSupported = Tizen.Internals.Errors.ErrorCode.NotSupported,
        NoData = Tizen.Internals.Errors.ErrorCode.NoData,
        NotInitialized = -29753343,
        ErrorInternal = -29753342,
        AlreadyDone = -29753341,
        OperationFailed = -29753340,
        IpAssignmentFailed = -29753339,
        AlreadyRegistered = -29753327,
        DBFailed = -29753326,
        NotRegistered = -29753325
    }
}
