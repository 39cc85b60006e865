// Stand-in for the platform's Wi-Fi Direct API (Tizen.Network.WiFiDirect.WiFiDirectSecondaryDeviceType): the type its callers name.
namespace Tizen.Network.WiFiDirect
{
    public enum WiFiDirectSecondaryDeviceType
    {
    }
}
