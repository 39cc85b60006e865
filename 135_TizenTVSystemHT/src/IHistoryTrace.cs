using System.IO;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace Tizen.TV.System.HT
{
    /// <summary>
    /// Provides HScope trace related features
    /// </summary>
    public interface IHistoryTrace
    {
        /// <summary>
        /// Create HTrace Context Information
        /// </summary>
        /// <param name="lineNumber">Line number in the file</param>
        /// <param name="memberName">Name of the method that called HScope Trace</param>
        /// <param name="fileName">Source File of the method that called HScope Trace</param>
        /// <returns> It returns HTraceContext</returns>
        HTraceContext ContextInfo([CallerFilePath] string fileName = "",
                [CallerLineNumber] int lineNumber = 0,
                [CallerMemberName] string memberName = "");
    }
}
