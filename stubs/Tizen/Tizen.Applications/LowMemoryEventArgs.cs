// Stand-in for the Tizen platform's low-memory event arguments (Tizen.Applications.LowMemoryEventArgs).
using System;

namespace Tizen.Applications
{
    public class LowMemoryEventArgs : EventArgs
    {
        public LowMemoryEventArgs(LowMemoryStatus status)
        {
            LowMemoryStatus = status;
        }

        public LowMemoryStatus LowMemoryStatus { get; }
    }
}
