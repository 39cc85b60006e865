// Stand-in for the Tizen platform's Wi-Fi signal level (Tizen.Network.WiFi.WiFiRssiLevel): the
// five levels, by number and by the names the TV gives them.
namespace Tizen.Network.WiFi
{
    public enum WiFiRssiLevel
    {
        Level0 = 0,
        Level1 = 1,
        Level2 = 2,
        Level3 = 3,
        Level4 = 4,
        VeryWeak = Level0,
        Weak = Level1,
        Medium = Level2,
        Strong = Level3,
        VeryStrong = Level4
    }
}
