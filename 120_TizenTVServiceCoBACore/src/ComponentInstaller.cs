/*
 * Installs and uninstalls component TPK packages through the Tizen PackageManager and answers
 * whether a package id is installed. That answer is kept in three static fields shared by all the
 * methods. Install and uninstall consult it first and clear it after a request succeeds, so the
 * next query asks the package manager again.
 */
using System;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    internal class ComponentInstaller
    {
        /// <summary>
        /// One cached answer, for the package id last asked. Once set, that id gets it until a
        /// successful install or uninstall clears it; another id asks the package manager again.
        /// </summary>
        /// <summary>
        /// File extension of a component package (a TPK).
        /// </summary>
        public const string packageExtName = ".tpk";

        internal static bool existsCache = false;
        internal static bool existsPackage = false;
        internal static string existsId = null;

        public static bool ExistComponentByPackageId(string packageId)
        {
            FSLogger.DebugC("ExistComponentByPackageId");

            try
            {
                FSLogger.DebugC("existsCache:%s1", existsCache ? "T" : "F");

                // The cached answer is used only when the same id was asked last. For example,
                // asking "a", then "b", then "a" queries the package manager three times.
                if (existsCache && existsId == packageId)
                {
                    return existsPackage;
                }

                // Only whether the lookup succeeds matters. Any exception it throws is taken to
                // mean the package is absent, and that answer is cached too.
                Package package = PackageManager.GetPackage(packageId);

                existsPackage = true;
            }
            catch (Exception e)
            {
                FSLogger.DebugC(e.Message);
                existsPackage = false;
            }

            existsCache = true;
            existsId = packageId;
            return existsPackage;
        }

        public static bool InstallTpkComponent(string packageId, string path)
        {
            try
            {
                FSLogger.DebugC("InstallTpkComponent");

                // With a null or empty packageId, the existence check is skipped and installation
                // is attempted directly. With a non-empty id, an already-installed package makes
                // the call return false without installing.
                if (!string.IsNullOrEmpty(packageId))
                {
                    bool exist = ExistComponentByPackageId(packageId);
                    FSLogger.DebugC("exist:%s1", exist ? "T" : "F");

                    if (exist)
                    {
                        return false;
                    }
                }

                bool state = PackageManager.Install(path, PackageType.TPK, InstallationMode.Normal);

                FSLogger.DebugC("path:%s1 state:%s2", path, state ? "T" : "F");
                if (!state)
                {
                    return false;
                }

                // Clearing the cache here stops a cached "absent" answer for this id from
                // outliving the install.
                existsCache = false;
                return true;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC(e.Message);
            }

            return false;
        }

        public static void UninstallTpkComponent(string packageId)
        {
            try
            {
                FSLogger.DebugC("UninstallTpkComponent");

                bool exist = ExistComponentByPackageId(packageId);
                FSLogger.DebugC("exist:%s1", exist ? "T" : "F");

                // No uninstall is requested for an id that is not installed or whose lookup threw.
                if (!exist)
                {
                    return;
                }

                // Uninstall takes a completion callback. The cache is cleared both when the
                // request is accepted and again when the callback reports completion.
                bool state = PackageManager.Uninstall(packageId, UninstallEventCallback);

                FSLogger.DebugC("packageId:%s1 state:%s2", packageId, state ? "T" : "F");
                if (!state)
                {
                    return;
                }

                existsCache = false;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC(e.Message);
            }
        }

        private static void UninstallEventCallback(string type, string packageId, PackageEventType eventType, PackageEventState eventState, int progress)
        {
            if (eventState == PackageEventState.Completed)
            {
                FSLogger.DebugC("%s1 Delete Completed!!!!!!!!!!!!!!!!!!!!!", packageId);
                // A query made while the uninstall ran may have cached the package as present.
                existsCache = false;
            }
        }
    }
}
