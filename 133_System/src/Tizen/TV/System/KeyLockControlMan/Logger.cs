using System.Runtime.CompilerServices;

namespace Tizen.TV.System.KeyLockControlMan
{
    /// <summary>
    /// Internal class for logging.
    /// </summary>
    /// <since_tizen> 4 </since_tizen>
    internal class Logger
    {
        /// <summary>
        /// Log tag used for the messages.
        /// </summary>
        private const string LogTag = "PPI_KEY_LOCK_CONTROL";

        /// <summary>
        /// The caller file, member and line are filled in by the compiler at each call site. All
        /// entries share one log tag.
        /// </summary>
        public static void Info(string log, [CallerFilePath] string file = null, [CallerMemberName] string member = null, [CallerLineNumber] int line = 0)
        {
            // InternalLog is resolved from the referenced logging library.
            InternalLog.Info(LogTag, log, file, member, line);
        }
    }
}
