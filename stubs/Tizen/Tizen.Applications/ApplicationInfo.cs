// Stand-in for the Tizen platform's application information (Tizen.Applications.ApplicationInfo):
// answers from the application registry (ApplicationRegistry); an unknown id has no label and no
// metadata.
using System;
using System.Collections.Generic;

namespace Tizen.Applications
{
    public class ApplicationInfo : IDisposable
    {
        private readonly ApplicationRegistry.Entry _entry;

        public ApplicationInfo(string applicationId)
        {
            ApplicationId = applicationId;
            _entry = ApplicationRegistry.Find(applicationId);
        }

        public string ApplicationId { get; }

        public string PackageId => _entry?.Package ?? ApplicationId;

        public string Label => _entry?.Label;

        public string ExecutablePath => _entry?.Exec;

        public string ApplicationType => _entry?.Type;

        public IDictionary<string, string> Metadata => new Dictionary<string, string>(_entry?.Metadata ?? new Dictionary<string, string>());

        public string SharedResourcePath => ApplicationRegistry.AppRoot(ApplicationId) + "shared/res/";

        public string SharedDataPath => ApplicationRegistry.AppRoot(ApplicationId) + "shared/data/";

        // An installed app's trusted folder exists: it is created on first use.
        public string SharedTrustedPath => System.IO.Directory.CreateDirectory(ApplicationRegistry.AppRoot(ApplicationId) + "shared/trusted/").FullName;

        public void Dispose()
        {
        }
    }
}
