// Stand-in for the Tizen platform's application base (Tizen.Applications.Application): the running
// application (Current), its id, information and directories from the application registry.
using System;

namespace Tizen.Applications
{
    public abstract class Application : IDisposable
    {
        private DirectoryInfo _directoryInfo;
        private ApplicationInfo _applicationInfo;

        public static Application Current { get; private set; }

        public string Name => ApplicationInfo.Label;

        public DirectoryInfo DirectoryInfo => _directoryInfo ?? (_directoryInfo = new DirectoryInfo(ApplicationInfo.ApplicationId));

        public ApplicationInfo ApplicationInfo => _applicationInfo ?? (_applicationInfo = new ApplicationInfo(ApplicationRegistry.CurrentApplicationId));

        public virtual void Run(string[] args)
        {
            if (args == null)
            {
                throw new ArgumentNullException(nameof(args));
            }
            Current = this;
        }

        public abstract void Exit();

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
