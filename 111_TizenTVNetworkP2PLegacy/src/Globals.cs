/*
 * Shared log tag and the process-wide initialization flag that the manager's checks read.
 */
using System.Runtime.ConstrainedExecution;

namespace Tizen.TV.Network.P2PLegacy
{
    internal static class Globals
    {
        internal const string LogTag = "Tizen.TV.Network.P2PLegacy";
        internal static bool IsP2PLegacyInitialize = false;
    }
}
