// Stand-in for the Tizen platform's Wi-Fi network information (Tizen.Network.WiFi.WiFiNetwork):
// the signal of an access point.
namespace Tizen.Network.WiFi
{
    public class WiFiNetwork
    {
        internal WiFiNetwork(int rssi, WiFiRssiLevel rssiLevel)
        {
            Rssi = rssi;
            RssiLevel = rssiLevel;
        }

        public int Rssi { get; }

        public WiFiRssiLevel RssiLevel { get; }
    }
}
