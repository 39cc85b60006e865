// Stand-in for the Tizen platform's package manager (Tizen.Applications.PackageManager): looks
// packages up in the application registry (applications.json). Nothing installs, updates or
// uninstalls a package while a program runs here, so the progress events are never raised.
using System;

namespace Tizen.Applications
{
    public static class PackageManager
    {
        public static event EventHandler<PackageManagerEventArgs> InstallProgressChanged;

        public static event EventHandler<PackageManagerEventArgs> UpdateProgressChanged;

        public static event EventHandler<PackageManagerEventArgs> UninstallProgressChanged;

        /// <summary>
        /// The package with this id; throws ArgumentException when the registry lists no app of it
        /// (the running application's own package always exists).
        /// </summary>
        public static Package GetPackage(string packageId)
        {
            var entry = ApplicationRegistry.Load().Find(e => e.Package == packageId);
            if (entry == null && packageId == ApplicationRegistry.CurrentApplicationId)
            {
                // The running application's own package is always installed, listed or not.
                return new Package(packageId, null);
            }
            if (entry == null)
            {
                throw new ArgumentException("Package not found: " + packageId, nameof(packageId));
            }
            return new Package(entry.Package, entry.Version);
        }
    }
}
