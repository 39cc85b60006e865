// Stand-in for the Tizen platform's running-application context (Tizen.Applications.ApplicationRunningContext):
// only this process runs, so a context for another application id cannot be made.
using System;

namespace Tizen.Applications
{
    public class ApplicationRunningContext : IDisposable
    {
        public enum AppState
        {
            Undefined = 0,
            Foreground,
            Background,
            Service,
            Terminated,
        }

        public ApplicationRunningContext(string applicationId)
        {
            if (string.IsNullOrEmpty(applicationId))
            {
                throw new ArgumentException("applicationId is null or empty");
            }
            if (applicationId != ApplicationRegistry.CurrentApplicationId)
            {
                throw new InvalidOperationException("The application is not running: " + applicationId);
            }
            // This process: in the foreground while its main loop runs.
            ApplicationId = applicationId;
            PackageId = new ApplicationInfo(applicationId).PackageId;
            ProcessId = Environment.ProcessId;
            State = MainLoop.IsRunning ? AppState.Foreground : AppState.Background;
        }

        public string ApplicationId { get; private set; }

        public string PackageId { get; private set; }

        public AppState State { get; private set; }

        public int ProcessId { get; private set; }

        public void Terminate() => State = AppState.Terminated;

        public void Dispose()
        {
        }
    }
}
