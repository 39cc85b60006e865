// Stand-in for the Tizen platform's application termination notice (Tizen.Applications.ApplicationTerminatedEventArgs):
// the context of the application that ended.
using System;

namespace Tizen.Applications
{
    public class ApplicationTerminatedEventArgs : EventArgs
    {
        internal ApplicationTerminatedEventArgs(ApplicationRunningContext context)
        {
            ApplicationRunningContext = context;
        }

        public ApplicationRunningContext ApplicationRunningContext { get; }
    }
}
