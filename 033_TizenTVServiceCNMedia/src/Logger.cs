/*
 * Sends every message to InternalLog at error level under one fixed tag. The caller's file, member
 * and line are filled in by caller-info attributes.
 */
using System.Runtime.CompilerServices;

namespace Tizen.TV.Service.CNMedia
{
    internal class Logger
    {
        private static string TAG = "CNMediaAPI";

        public static void Log(
            string text = "",
            [CallerFilePath] string file = "",
            [CallerMemberName] string member = "",
            [CallerLineNumber] int line = 0)
        {
            InternalLog.Error(TAG, text, file, member, line);
        }
    }
}
