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

        // An installed app always has one: an entry that names none (a component package) has its
        // platform place, bin/ under the app's root.
        public string ExecutablePath => _entry == null ? null : _entry.Exec ?? ApplicationRegistry.AppRoot(ApplicationId) + "bin/" + ApplicationId;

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
