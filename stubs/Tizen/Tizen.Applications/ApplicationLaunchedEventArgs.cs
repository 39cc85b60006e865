// Stand-in for the Tizen platform's application launch notice (Tizen.Applications.ApplicationLaunchedEventArgs):
// the context of the application that started.
using System;

namespace Tizen.Applications
{
    public class ApplicationLaunchedEventArgs : EventArgs
    {
        internal ApplicationLaunchedEventArgs(ApplicationRunningContext context)
        {
            ApplicationRunningContext = context;
        }

        public ApplicationRunningContext ApplicationRunningContext { get; }
    }
}
