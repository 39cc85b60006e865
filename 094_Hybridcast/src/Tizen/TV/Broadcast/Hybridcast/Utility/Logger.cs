/*
 * Thin wrapper that sends each message to the matching Log method under one fixed tag, so every
 * message from this library shares that tag.
 */
namespace Tizen.TV.Broadcast.Hybridcast.Utility
{
    internal class Logger
    {
        /// <summary>
        /// Passed as the tag on every call below.
        /// </summary>
        const string tag = "Hybridcast";

        public static void Debug(string msg)
        {
            Log.Debug(tag, msg);
        }

        public static void Error(string msg)
        {
            Log.Error(tag, msg);
        }

        public static void Fatal(string msg)
        {
            Log.Fatal(tag, msg);
        }

        public static void Info(string msg)
        {
            Log.Info(tag, msg);
        }

        public static void Verbose(string msg)
        {
            Log.Verbose(tag, msg);
        }

        public static void Warn(string msg)
        {
            Log.Warn(tag, msg);
        }
    }
}
