// Stand-in for the platform's common error codes (Tizen.Internals.Errors.ErrorCode): the negated
// errno values the native libraries return, and the platform's own "not supported".
namespace Tizen.Internals.Errors
{
    public enum ErrorCode
    {
        None = 0,
        NotPermitted = -1,
        OutOfMemory = -12,
        PermissionDenied = -13,
        ResourceBusy = -16,
        InvalidParameter = -22,
        NoData = -61,
        ConnectionTimeOut = -110,
        NowInProgress = -115,
        Canceled = -125,
        NotSupported = -1073741822,
    }
}
