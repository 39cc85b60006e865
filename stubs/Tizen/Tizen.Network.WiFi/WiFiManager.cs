// Stand-in for the platform's Wi-Fi API (Tizen.Network.WiFi.WiFiManager): hands out the process's
// one Wi-Fi manager handle.
namespace Tizen.Network.WiFi
{
    public static class WiFiManager
    {
        private static readonly object handleLock = new object();
        private static SafeWiFiManagerHandle wifiHandle;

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
