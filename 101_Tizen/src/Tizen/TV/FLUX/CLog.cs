namespace Tizen.TV.FLUX
{
    /// <summary>
    /// The FLUX core's log (tag "FLUX"); a "%s1".."%s9" placeholder in the message takes the
    /// argument of that number.
    /// </summary>
    internal static class CLog
    {
        private const string Tag = "FLUX";

        private static string Format(string message, object[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                message = message.Replace("%s" + (i + 1), args[i]?.ToString());
            }
            return message;
        }

        public static void Debug(string message, params object[] args) => Tizen.Log.Debug(Tag, Format(message, args));

        public static void Info(string message, params object[] args) => Tizen.Log.Info(Tag, Format(message, args));

        public static void Error(string message, params object[] args) => Tizen.Log.Error(Tag, Format(message, args));
    }
}
