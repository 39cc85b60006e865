// Stand-in for the platform's connection API (Tizen.Network.Connection.ConnectionError): the error
// codes the native network libraries return.
namespace Tizen.Network.Connection
{
    public enum ConnectionError
    {
        None = 0,
        OutOfMemoryError = -12,
        PermissionDenied = -13,
        InvalidParameter = -22,
        InvalidOperation = -38,
        AddressFamilyNotSupported = -97,
        NowInProgress = -115,
        NotSupported = -1073741822,
    }
}
