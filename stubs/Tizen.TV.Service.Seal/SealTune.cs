// Stand-in for the TV Seal library's tune calls (Tizen.TV.Service.Seal.SealTune): with no Seal server
// there is no tuner, so every request answers a failure (JSON text).
namespace Tizen.TV.Service.Seal
{
    public static class SealTune
    {
        internal static string Fail(string call) => "{\"result\":\"fail\",\"call\":\"" + call + "\",\"reason\":\"not connected\"}";

        public static string SetChannel(int major, int minor) => Fail("SetChannel");

        public static string SetChannelNumberInfo(int major, int minor, int source) => Fail("SetChannelNumberInfo");

        public static string SetMVPDChannel(string url) => Fail("SetMVPDChannel");

        public static string SetRVUChannel(string channel) => Fail("SetRVUChannel");
    }
}
