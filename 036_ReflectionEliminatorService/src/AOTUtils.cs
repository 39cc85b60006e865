/*
 * Two static helpers with no shared state: one calls a native ahead-of-time compile entry point on
 * a DLL path, the other deletes two cache listing files from the shared dotnet directory.
 */
using System.Runtime.InteropServices;
using Tizen.Applications;

namespace ReflectionEliminatorService
{
    public class AOTUtils
    {
        [DllImport("/usr/lib/libdotnet_tv_aot.so", EntryPoint="aot_dll_by_path")]
        private static extern int aot_dll_by_path(string dllPath);

        public static void AOTDllByPath(string path)
        {
            // The native int result is dropped, so callers get no outcome from this method.
            aot_dll_by_path(path);
        }

        internal static void RemoveDotnetCacheFile()
        {
            Tizen.Log.Info(ComData.LogTag, "Remove Dotnet CacheFiles");

			FileUtils.DeleteFile("/opt/usr/home/owner/share/dotnet/CoBA.txt");
            FileUtils.DeleteFile("/opt/usr/home/owner/share/dotnet/TPA.txt");
		}
    }
}
