namespace Tizen.TV.Broadcast.TVService
{
    /// <summary>
    /// The name the library's classes log through; each level hands on to the dlog wrapper
    /// Interop.Logger under the library's tag.
    /// </summary>
    internal static class Logger
    {
        internal static void Debug(string message)
        {
            Interop.Logger.Debug(message);
        }

        internal static void Info(string message)
        {
            Interop.Logger.Info(message);
        }

        internal static void Error(string message)
        {
            Interop.Logger.Error(message);
        }
    }
}
