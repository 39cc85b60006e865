/*
 * Supplies the log tag used by this namespace's error logs.
 */
namespace Tizen.TV.Network.WiFiDirect
{
    internal static class GlobalsTV
    {
        internal const string LogTag = "Tizen.TV.Network.WiFiDirect";
    }
}
