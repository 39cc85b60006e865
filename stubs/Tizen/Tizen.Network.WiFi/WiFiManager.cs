// Stand-in for the platform's Wi-Fi API (Tizen.Network.WiFi.WiFiManager): hands out the process's
// one Wi-Fi manager handle. This machine has no Wi-Fi: no access point is connected.
namespace Tizen.Network.WiFi
{
    public static class WiFiManager
    {
        private static readonly object handleLock = new object();
        private static SafeWiFiManagerHandle wifiHandle;

        public static WiFiConnectionState ConnectionState => WiFiConnectionState.Disconnected;

        /// <summary>
        /// The connected access point, null when none is.
        /// </summary>
        public static WiFiAP GetConnectedAP()
        {
            return null;
        }

        /// <summary>
        /// The saved Wi-Fi configurations: none, as this machine has no Wi-Fi.
        /// </summary>
        public static global::System.Collections.Generic.IEnumerable<WiFiConfiguration> GetWiFiConfigurations()
        {
            return new global::System.Collections.Generic.List<WiFiConfiguration>();
        }

        public static SafeWiFiManagerHandle GetWiFiHandle()
        {
            lock (handleLock)
            {
                if (wifiHandle == null)
                {
                    wifiHandle = new SafeWiFiManagerHandle();
                }
                return wifiHandle;
            }
        }
    }
}
