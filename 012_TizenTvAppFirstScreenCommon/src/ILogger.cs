/*
 * Log levels, and a sink interface that receives each message with its caller member, file, line,
 * thread id and time.
 */
namespace Tizen.Tv.App.FirstScreen.Common
{
    public enum LogLevel
    {
        DBG = 0,
        ERR,
        WRN,
        INF,
        CKT,
        EXCEPTION
    }

    public interface ILogger
    {
        void Print(LogLevel level, string s, string memberName, string sourceFilePath, int sourceLineNumber, int threadId, long time);
    }
}
