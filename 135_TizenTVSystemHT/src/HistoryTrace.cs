/*
 * Gives callers one shared trace object, created on first request after a privilege check. It also
 * hands out HTraceContext objects stamped with the calling file, line and member, which the
 * compiler fills in.
 */
using System.Runtime.CompilerServices;
using Tizen.TV.System.HT.Privileage;

namespace Tizen.TV.System.HT
{
    internal class HistoryTrace : IHistoryTrace
    {
        private static HistoryTrace _instance;
        public HistoryTrace()
        {
            PrivileageChecker.IsAllowed();
        }
        public static HistoryTrace Instance()
        {
            if (_instance == null)
            {
                // If the privilege check throws, _instance stays null, so the next call tries
                // again.
                _instance = new HistoryTrace();
            }

            return _instance;
        }

        public HTraceContext ContextInfo(
        [CallerFilePath] string fileName = "",
        [CallerLineNumber] int lineNumber = 0,
        [CallerMemberName] string memberName = "")
        {
            return new HTraceContext(fileName, lineNumber, memberName);
        }
    }

    public class HistoryTraceAPI
    {
        public static IHistoryTrace GetHistoryTraceAPI()
        {
            return HistoryTrace.Instance();
        }
    }
}
