// Stand-in for the Tizen platform's package manager (Tizen.Applications.PackageManager): looks
// packages up in the application registry (applications.json). Nothing installs, updates or
// uninstalls a package while a program runs here: the progress events come only from the input line
// "package install|update|uninstall <id>".
using System;
using System.Collections.Generic;

namespace Tizen.Applications
{
    public static class PackageManager
    {
        public static event EventHandler<PackageManagerEventArgs> InstallProgressChanged;

        public static event EventHandler<PackageManagerEventArgs> UpdateProgressChanged;

        public static event EventHandler<PackageManagerEventArgs> UninstallProgressChanged;

        // The input line "package install|update|uninstall <id>" tells the listeners that the installer has
        // finished that request (a run lists the package in the registry file first, or drops it after).
        static PackageManager()
        {
            MainLoop.AddCommand("package", words =>
            {
                string request = words.Length > 0 ? words[0] : "";
                var e = new PackageManagerEventArgs(PackageType.Tpk, words.Length > 1 ? words[1] : "", 100, PackageEventState.Completed);
                (request == "install" ? InstallProgressChanged : request == "update" ? UpdateProgressChanged : UninstallProgressChanged)?.Invoke(null, e);
            });
        }

        /// <summary>
        /// Every package the registry lists (once each, in registry order).
        /// </summary>
        public static IEnumerable<Package> GetPackages()
        {
            var packages = new List<Package>();
            foreach (var entry in ApplicationRegistry.Load())
            {
                if (!string.IsNullOrEmpty(entry.Package) && !packages.Exists(p => p.Id == entry.Package))
                {
                    packages.Add(new Package(entry.Package, entry.Version));
                }
            }
            return packages;
        }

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

        /// <summary>
        /// The package of the app with this id; throws ArgumentException when the registry lists no such app.
        /// </summary>
        public static string GetPackageIdByApplicationId(string applicationId)
        {
            return ApplicationRegistry.Find(applicationId)?.Package ?? throw new ArgumentException("Application not found: " + applicationId, nameof(applicationId));
        }

        /// <summary>
        /// There is no package installer here: every install request is refused.
        /// </summary>
        public static bool Install(string packagePath, PackageType type = PackageType.Unknown, InstallationMode installMode = InstallationMode.Normal)
        {
            return false;
        }

        /// <summary>
        /// Packages come from the registry file and can't be removed while a program runs: the
        /// request is refused and the callback hears it failed.
        /// </summary>
        public static bool Uninstall(string packageId, RequestEventCallback eventCallback = null)
        {
            eventCallback?.Invoke("tpk", packageId, PackageEventType.Uninstall, PackageEventState.Failed, 0);
            return false;
        }
    }
}
