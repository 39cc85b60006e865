/*
 * Holds the logging tag string shared across the Tizen.TV.Security.CA namespace.
 */
namespace Tizen.TV.Security.CA
{
    static class Globals
    {
        internal const string LogTag = "Tizen.TV.Security.CA";
    }
}
