using System.Runtime.CompilerServices;

namespace Tizen.TV.System.RscMgr
{
    /// <summary>
    /// Internal class for logging of the Resource Manager wrapper.
    /// </summary>
    internal class Logger
    {
        private const string LogTag = "RSC_MANAGER_API_CS";

        public static void Info(string log, [CallerFilePath] string file = null, [CallerMemberName] string member = null, [CallerLineNumber] int line = 0)
        {
            InternalLog.Info(LogTag, log, file, member, line);
        }
    }
}
