// Stand-in for the Tizen platform's application manager (Tizen.Applications.ApplicationManager):
// only this process runs, under the application id the registry gives it.
using System;

namespace Tizen.Applications
{
    public static class ApplicationManager
    {
        public static string GetAppId(int processId)
        {
            if (processId != Environment.ProcessId)
            {
                throw new ArgumentException("No application runs with process id " + processId);
            }
            return ApplicationRegistry.CurrentApplicationId;
        }
    }
}
