// Stand-in for the platform's saved Wi-Fi configuration (Tizen.Network.WiFi.WiFiConfiguration).
namespace Tizen.Network.WiFi
{
    public class WiFiConfiguration
    {
        public WiFiConfiguration(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
