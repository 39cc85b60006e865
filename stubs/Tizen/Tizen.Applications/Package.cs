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
        /// The label of the package's first app in the registry.
        /// </summary>
        public string Label => ApplicationRegistry.Load().Find(e => e.Package == Id)?.Label;

        /// <summary>
        /// Wgt for a package of web apps (registry type "webapp"/"wgt"), else Tpk.
        /// </summary>
        public PackageType PackageType
        {
            get
            {
                string type = ApplicationRegistry.Load().Find(e => e.Package == Id)?.Type ?? "";
                return type == "webapp" || type == "wgt" ? PackageType.Wgt : PackageType.Tpk;
            }
        }

        /// <summary>
        /// The registry's apps of this package.
        /// </summary>
        public IEnumerable<ApplicationInfo> GetApplications()
        {
            return ApplicationRegistry.Load().FindAll(e => e.Package == Id).ConvertAll(e => new ApplicationInfo(e.Id));
        }

        /// <summary>
        /// The registry's apps of this package of one kind: a screen app (registry type with "nui",
        /// or a web app) is Ui, any other is Service; there are no widgets or watch apps.
        /// </summary>
        public IEnumerable<ApplicationInfo> GetApplications(ApplicationType type)
        {
            return ApplicationRegistry.Load().FindAll(e => e.Package == Id && (type == ApplicationType.All
                || (type == ApplicationType.Ui) == ((e.Type ?? "").Contains("nui") || e.Type == "webapp" || e.Type == "wgt")
                   && (type == ApplicationType.Ui || type == ApplicationType.Service)))
                .ConvertAll(e => new ApplicationInfo(e.Id));
        }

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
        /// The package's root folder under the build output (its registry "root", else apps/&lt;package id&gt;; no trailing '/').
        /// </summary>
        public string RootPath => ApplicationRegistry.AppRoot(Id).TrimEnd('/');
    }
}
