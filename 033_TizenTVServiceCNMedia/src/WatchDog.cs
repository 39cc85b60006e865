/*
 * Declares P/Invoke bindings into the native app watchdog library. CNMediaAPI enables it before
 * its wait loop, notifies it periodically and disables it afterwards, ignoring each int result.
 */
using System.Runtime.InteropServices;

namespace Tizen.TV.Service.CNMedia
{
    public class WatchDog
    {
        [DllImport(Library.libapp_watchdog, EntryPoint = "app_watchdog_enable")]
        public static extern int app_watchdog_enable();

        [DllImport(Library.libapp_watchdog, EntryPoint = "app_watchdog_disable")]
        public static extern int app_watchdog_disable();

        [DllImport(Library.libapp_watchdog, EntryPoint = "app_watchdog_notify")]
        public static extern int app_watchdog_notify();
  }
}
