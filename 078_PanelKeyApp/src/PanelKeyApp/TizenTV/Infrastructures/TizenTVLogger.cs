/*
 * Adapts ILogger to Tizen.Log under one fixed tag. Each method takes the caller's file, member and
 * line through the compiler caller-info attributes, so log entries point at the call site. Debug
 * writes at Info level. TraceBegin and TraceEnd log "BEGIN" and "END" through Info.
 */
using System.Runtime.CompilerServices;
using PanelKeyApp.Core.Infrastructures;
using Log = Tizen.Log;

namespace PanelKeyApp.TizenTV.Infrastructures
{
    public class TizenTVLogger : ILogger
    {
        /// <summary>
        /// Set once by the constructor and used as the log tag for every entry.
        /// </summary>
        private string _tag;

        public TizenTVLogger(string tag)
        {
            _tag = tag;
        }

        /// <summary>
        /// Debug messages go to Log.Info, so they appear at Info level rather than Debug.
        /// </summary>
        public void Debug(string message, [CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0)
        {
            Log.Info(_tag, message, file, func, line);
        }

        public void Error(string message, [CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0)
        {
            Log.Error(_tag, message, file, func, line);
        }

        public void Fatal(string message, [CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0)
        {
            Log.Fatal(_tag, message, file, func, line);
        }

        public void Info(string message, [CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0)
        {
            Log.Info(_tag, message, file, func, line);
        }

        public void TraceBegin([CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0)
        {
            // The caller's file, member and line are forwarded explicitly. Without this, Info's
            // own attributes would record TraceBegin itself as the source.
            Info("BEGIN", file, func, line);
        }

        public void TraceEnd([CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0)
        {
            Info("END", file, func, line);
        }

        public void Verbose(string message, [CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0)
        {
            Log.Verbose(_tag, message, file, func, line);
        }

        public void Warn(string message, [CallerFilePath] string file = "", [CallerMemberName] string func = "", [CallerLineNumber] int line = 0)
        {
            Log.Warn(_tag, message, file, func, line);
        }
    }
}
