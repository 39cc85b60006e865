/*
 * Holds the native library file name used by the home data control bindings.
 */
namespace Tizen.TV.HomeDataControl.API.Library
{
    internal class Library
    {
        public const string TermssAPI = "libcapi-homedatacontrol-service.so";
    }
}
