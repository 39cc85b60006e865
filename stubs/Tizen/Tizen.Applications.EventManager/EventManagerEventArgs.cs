// Stand-in for the Tizen platform's application event data (Tizen.Applications.EventManager.EventManagerEventArgs).
using System;

namespace Tizen.Applications.EventManager
{
    public class EventManagerEventArgs : EventArgs
    {
        public string Name { get; internal set; }

        public Bundle Data { get; internal set; }
    }
}
