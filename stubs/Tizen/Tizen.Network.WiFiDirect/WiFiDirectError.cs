// Stand-in for the platform's Wi-Fi Direct API (Tizen.Network.WiFiDirect.WiFiDirectError): the
// error codes the native Wi-Fi Direct library returns.
namespace Tizen.Network.WiFiDirect
{
    public enum WiFiDirectError
    {
        None = 0,
        NotPermitted = -1,
        OutOfMemory = -12,
        PermissionDenied = -13,
        ResourceBusy = -16,
        InvalidParameter = -22,
        ConnectionTimeOut = -110,
        NotSupported = -1073741822,
    }
}
