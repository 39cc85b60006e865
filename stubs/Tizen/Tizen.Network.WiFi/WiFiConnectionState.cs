// Stand-in for the Tizen platform's Wi-Fi connection state (Tizen.Network.WiFi.WiFiConnectionState).
namespace Tizen.Network.WiFi
{
    public enum WiFiConnectionState
    {
        Failure = -1,
        Disconnected = 0,
        Association = 1,
        Configuration = 2,
        Connected = 3
    }
}
