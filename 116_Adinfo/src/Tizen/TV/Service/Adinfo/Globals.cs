/*
 * Holds the log tag used by every log call in the adinfo service.
 */
namespace Tizen.TV.Service.Adinfo
{
    internal static class Globals
    {
        internal const string LogTag = "ADINFO_CSAP";
    }
}
