/*
 * Forwards log records to the Tizen platform log under one tag. Print puts the level name in front
 * of the text and splits it into lines, and PrintLine maps each line's LogLevel onto a Tizen.Log
 * call, so a multi-line message becomes several separate platform entries.
 */
using System;

namespace Tizen.TV.NUI
{
    // Render to Log by serialized message
    internal class DlogLogger : ITNLog
    {
        /// <summary>
        /// Tag handed unchanged to every Tizen.Log call; it is set once in the constructor.
        /// </summary>
        private string tag;

        public DlogLogger(String tag)
        {
            this.tag = tag;
        }

        public void Print(LogLevel level, string logLevelString, string s, string memberName, string filePath, int lineNumber, int threadId, long time)
        {
            String message = String.Format("{0}: {1}", logLevelString, s);

            // Only the first line carries the level prefix: s = "a\nb" at Error is logged as
            // "Error: a" and "b", both with the same caller file, member and line.
            String[] lines = message.Split('\n');
            foreach (var line in lines)
            {
                PrintLine(level, line, memberName, filePath, lineNumber);
            }
        }

        private void PrintLine(LogLevel level, string message, string member, string file, int line)
        {
            switch(level)
            {
                case LogLevel.Debug:
                    Tizen.Log.Debug(tag, message, file, member, line);
                    break;
                case LogLevel.Error:
                    Tizen.Log.Error(tag, message, file, member, line);
                    break;
                case LogLevel.Warning:
                    Tizen.Log.Warn(tag, message, file, member, line);
                    break;

                case LogLevel.Information:
                    Tizen.Log.Info(tag, message, file, member, line);
                    break;
                // Performance records go out at Error level, and any unlisted level falls back to
                // Debug.
                case LogLevel.Performance:
                    Tizen.Log.Error(tag, message, file, member, line);
                    break;

                default:
                    Tizen.Log.Debug(tag, message, file, member, line);
                    break;
            }
        }
    }
}
