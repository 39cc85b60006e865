using System.Runtime.CompilerServices;

namespace Tizen.TV.System.Manager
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
        private const string LogTag = "CS_USB_DEVICE";

        /// <summary>
        /// This is the logger the Manager namespace, including SubscribeHelper, resolves to. Its
        /// entries carry the USB device tag.
        /// </summary>
        public static void Info(string log, [CallerFilePath] string file = null, [CallerMemberName] string member = null, [CallerLineNumber] int line = 0)
        {
            InternalLog.Info(LogTag, log, file, member, line);
        }
    }
}
