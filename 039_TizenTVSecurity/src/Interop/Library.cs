/*
 * Keeps the absolute file path of the Cynara client shared library.
 */
namespace Tizen.TV.Security.Interop
{
    internal static class Library
    {
        internal const string CynaraClient = "/usr/lib/libcynara-client.so.0";
    }
}
