/*
 * Holds the tag string that log calls in this namespace can pass.
 */
namespace Tizen.TV.Network.TVConnection
{
    internal static class Globals
    {
        internal const string LogTag = "Tizen.TV.Network.TVConnection";
    }
}
