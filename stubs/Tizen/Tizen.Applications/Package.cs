// Stand-in for the Tizen platform's package information (Tizen.Applications.Package): the id and
// version that the application registry (applications.json) lists for a package.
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
        /// The package's root folder under the build output (apps/&lt;package id&gt;, no trailing '/').
        /// </summary>
        public string RootPath => ApplicationRegistry.AppRoot(Id).TrimEnd('/');
    }
}
