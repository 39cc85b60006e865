// Stand-in for the Tizen platform's application manager (Tizen.Applications.ApplicationManager):
// only this process runs, under the application id the registry gives it; so no other application
// is recent or ends (ApplicationTerminated is never raised).
using System;

namespace Tizen.Applications
{
    public static class ApplicationManager
    {
        /// <summary>
        /// The installed application with this id (an app of the registry); ArgumentException if
        /// there is none.
        /// </summary>
        public static ApplicationInfo GetInstalledApplication(string applicationId)
        {
            if (string.IsNullOrEmpty(applicationId) || ApplicationRegistry.Find(applicationId) == null)
            {
                throw new ArgumentException("No application installed with id " + applicationId, nameof(applicationId));
            }
            return new ApplicationInfo(applicationId);
        }

        /// <summary>
        /// The installed applications: the apps of the registry.
        /// </summary>
        public static System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<ApplicationInfo>> GetInstalledApplicationsAsync()
        {
            var list = ApplicationRegistry.Load().ConvertAll(e => new ApplicationInfo(e.Id));
            return System.Threading.Tasks.Task.FromResult<System.Collections.Generic.IEnumerable<ApplicationInfo>>(list);
        }

        /// <summary>
        /// The installed applications whose metadata the filter lets through.
        /// </summary>
        public static System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<ApplicationInfo>> GetInstalledApplicationsAsync(ApplicationInfoMetadataFilter filter)
        {
            var list = ApplicationRegistry.Load().FindAll(e => filter == null || filter.Matches(e.Metadata)).ConvertAll(e => new ApplicationInfo(e.Id));
            return System.Threading.Tasks.Task.FromResult<System.Collections.Generic.IEnumerable<ApplicationInfo>>(list);
        }

        /// <summary>
        /// The other applications running: none, as only this process runs.
        /// </summary>
        public static System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<ApplicationRunningContext>> GetRunningApplicationsAsync()
        {
            return System.Threading.Tasks.Task.FromResult<System.Collections.Generic.IEnumerable<ApplicationRunningContext>>(new ApplicationRunningContext[0]);
        }

        public static event EventHandler<ApplicationTerminatedEventArgs> ApplicationTerminated;

        // Never raised here: no other application is launched while a program runs.
        public static event EventHandler<ApplicationLaunchedEventArgs> ApplicationLaunched;

        /// <summary>
        /// Whether the application runs: only this process's own does.
        /// </summary>
        public static bool IsRunning(string applicationId)
        {
            if (string.IsNullOrEmpty(applicationId))
            {
                throw new ArgumentException("applicationId is null or empty", nameof(applicationId));
            }
            return applicationId == ApplicationRegistry.CurrentApplicationId;
        }

        /// <summary>
        /// The applications run lately: none here.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<RecentApplicationInfo> GetRecentApplications()
        {
            return new System.Collections.Generic.List<RecentApplicationInfo>();
        }

        private static readonly System.Collections.Generic.Dictionary<string, string> attachedBelow = new System.Collections.Generic.Dictionary<string, string>();

        /// <summary>
        /// Puts the child application's window below the parent's: recorded, as no window is drawn.
        /// </summary>
        public static void AttachWindowBelow(string parentAppId, string childAppId)
        {
            attachedBelow[childAppId] = parentAppId;
        }

        /// <summary>
        /// Detaches an application's window attached with AttachWindowBelow.
        /// </summary>
        public static void DetachWindow(string applicationId)
        {
            attachedBelow.Remove(applicationId);
        }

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
