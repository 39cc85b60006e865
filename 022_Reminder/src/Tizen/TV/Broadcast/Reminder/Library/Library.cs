/*
 * Versioned path of the native reminder library that the connection's imports load.
 */
namespace Tizen.TV.Broadcast.Reminder.Library
{
    internal class Library
    {
        const string postfix = ".so.0.1.0";

        public const string ReminderLibFile = "/usr/lib/libreminder-api" + postfix;
    }
}
