// Stand-in for the Tizen platform's package information (Tizen.Applications.Package): the id and
// version that the application registry (applications.json) lists for a package.
using System.Collections.Generic;

namespace Tizen.Applications
{
    public class Package
    {
        internal Package(string id, string version)
        {
            Id = id;
            Version = version;
        }

        public string Id { get; }

        public string Version { get; }

        /// <summary>
        /// The privileges the registry lists for the package's apps.
        /// </summary>
        public IEnumerable<string> Privileges
        {
            get
            {
                var privileges = new List<string>();
                foreach (var entry in ApplicationRegistry.Load().FindAll(e => e.Package == Id))
                {
                    privileges.AddRange(entry.Privileges.FindAll(p => !privileges.Contains(p)));
                }
                return privileges;
            }
        }

        /// <summary>
        /// The package's root folder under the build output (apps/&lt;package id&gt;, no trailing '/').
        /// </summary>
        public string RootPath => ApplicationRegistry.AppRoot(Id).TrimEnd('/');
    }
}
