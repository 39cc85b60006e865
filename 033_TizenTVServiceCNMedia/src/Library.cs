/*
 * Holds the native library path that WatchDog's DllImport declarations bind to.
 */
namespace Tizen.TV.Service.CNMedia
{
    internal class Library
    {
        public const string libapp_watchdog = "/usr/lib/libapp_watchdog.so.0";
    }
}
