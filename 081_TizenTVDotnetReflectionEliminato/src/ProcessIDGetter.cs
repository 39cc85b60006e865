/*
 * Caches the current process ID after the first call, so later calls skip the process lookup.
 */
namespace Tizen.TV.Dotnet.ReflectionEliminator
{
    internal static class ProcessIDGetter
    {
        private static int processID = -1;

        internal static int Get()
        {
            if (processID == -1)
            {
                processID = global::System.Diagnostics.Process.GetCurrentProcess().Id;
            }
            return processID;
        }
    }
}
