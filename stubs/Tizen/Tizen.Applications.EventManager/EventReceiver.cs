// Stand-in for the Tizen platform's application event receiver (Tizen.Applications.EventManager.EventReceiver):
// it keeps the event name it listens for; no other app publishes here, so Received is raised by no one.
using System;

namespace Tizen.Applications.EventManager
{
    public class EventReceiver : IDisposable
    {
        public EventReceiver(string eventName)
        {
            if (string.IsNullOrEmpty(eventName))
            {
                throw new ArgumentException("Invalid event name", nameof(eventName));
            }
            EventName = eventName;
        }

        public string EventName { get; }

        public event EventHandler<EventManagerEventArgs> Received;

        public void Dispose()
        {
            Received = null;
        }
    }
}
