// Stand-in for the Tizen platform's Wi-Fi access point (Tizen.Network.WiFi.WiFiAP): its network
// information.
using System;

namespace Tizen.Network.WiFi
{
    public class WiFiAP : IDisposable
    {
        internal WiFiAP(WiFiNetwork network)
        {
            NetworkInformation = network;
        }

        public WiFiNetwork NetworkInformation { get; }

        public void Dispose()
        {
        }
    }
}
