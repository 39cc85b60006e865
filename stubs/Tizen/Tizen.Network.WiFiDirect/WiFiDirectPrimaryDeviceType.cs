// Stand-in for the platform's Wi-Fi Direct API (Tizen.Network.WiFiDirect.WiFiDirectPrimaryDeviceType): the type its callers name.
namespace Tizen.Network.WiFiDirect
{
    public enum WiFiDirectPrimaryDeviceType
    {
    }
}
