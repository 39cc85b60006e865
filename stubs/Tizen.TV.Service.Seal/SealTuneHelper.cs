// Stand-in for the TV Seal library's tune helper (Tizen.TV.Service.Seal.SealTuneHelper): with no Seal
// server there is no tuner, so every request answers a failure.
namespace Tizen.TV.Service.Seal
{
    public static class SealTuneHelper
    {
        public static string SetAntennaUsingPrgSrcId(string antennaType, int major, int minor, string programSourceId)
        {
            return SealTune.Fail("SetAntennaUsingPrgSrcId");
        }
    }
}
