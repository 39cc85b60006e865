using System;
using System.Collections.Generic;
using Tizen.Applications;

namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// Keeps a table of package id to install folder, asking the package manager once per package.
    /// </summary>
    public class PackageManagerAgent
    {
        private static PackageManagerAgent instance = new PackageManagerAgent();
        private Dictionary<string, string> pathTable = new Dictionary<string, string>();

        private PackageManagerAgent()
        {
        }

        public static PackageManagerAgent GetInstance()
        {
            FSPrivilegeUtil.PrivilegeChecker();
            return instance;
        }

        /// <summary>
        /// Empties the table.
        /// </summary>
        public void Finish()
        {
            lock (pathTable)
            {
                pathTable.Clear();
            }
        }

        /// <summary>
        /// Drops the package from the table (e.g. when it is uninstalled or updated).
        /// </summary>
        public void Remove(string packageId)
        {
            lock (pathTable)
            {
                pathTable.Remove(packageId ?? "");
            }
        }

        public string Path(string packageId)
        {
            bool found = false;
            return Path(packageId, ref found);
        }

        /// <summary>
        /// The install folder of the package; null and privilege false when the package is unknown.
        /// </summary>
        public string Path(string packageId, ref bool privilege)
        {
            privilege = false;
            if (string.IsNullOrEmpty(packageId))
            {
                return null;
            }
            lock (pathTable)
            {
                string path;
                if (!pathTable.TryGetValue(packageId, out path))
                {
                    try
                    {
                        path = PackageManager.GetPackage(packageId).RootPath;
                    }
                    catch (ArgumentException e)
                    {
                        FSLogger.ErrorC("No package %s1: %s2", s1: packageId, s2: e.Message);
                        return null;
                    }
                    pathTable[packageId] = path;
                }
                privilege = path != null;
                return path;
            }
        }
    }
}
