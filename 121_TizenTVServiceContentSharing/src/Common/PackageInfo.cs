/*
 * Resolves the package's root and data paths once per process and creates the data, shared and
 * temporary shared directories, then lazily works out the product version of the loaded CoSS
 * assembly and whether this process is the service or a client. Initialize must come before the
 * first read of RuntimeMode, which is computed from PackageName and then cached.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Linq;
using Tizen.TV.Service.CoBA.Common;
using Tizen.Applications;

namespace Tizen.TV.Service.ContentSharing.Common
{
  internal static class PackageInfo 
  {
      public static string PackageName { get; private set; } = null;
      public static string RootPath { get; private set; } = null;
      public static string ResPath { get; private set; } = null;
      public static string DataPath { get; private set; } = null;
      public static string ShareDataPath { get; private set; } = null;
      public static string TempShareDataPath { get; private set; } = null;
      private static bool initialized = false;

      public static
void
Initialize(string packageName)
      {
        // Only the first call takes effect; the flag is set before any lookup, so later calls
        // return at once even if this one throws partway.
        if (initialized) return;

        initialized = true;

        PackageName = packageName;

        var package = PackageManager.GetPackage(packageName);

        // If the package is not found, RootPath stays null and ResPath becomes just "/res", while
        // the paths built from the name alone are unaffected.
        RootPath = package?.RootPath;
        ResPath = RootPath + "/res";
        DataPath = "/home/owner/apps_rw/" + packageName + "/data";

        ShareDataPath = $"/home/owner/apps_rw/" + packageName + "/shared/trusted";
        TempShareDataPath = $"/run/user/5001/" + packageName + "/data";

        FSLogger.Info("[CoSS] Initialize ROOT: " + RootPath);
        FSLogger.Info("[CoSS] Initialize DATA: " + DataPath);
        FSLogger.Info("[CoSS] Initialize Share DATA: " + ShareDataPath);
        FSLogger.Info("[CoSS] Initialize Temp Share DATA: " + TempShareDataPath);

        SimpleDirectoryIO.Create(DataPath);
        SimpleDirectoryIO.Create(ShareDataPath);
        SimpleDirectoryIO.Create(TempShareDataPath);
      }

      private static string version = null;
      public static string Version
      {
         get
         {
            // An empty cached value counts as unset, so after a failed lookup every later read
            // scans the loaded assemblies again.
            if (string.IsNullOrEmpty(version))
            {
              using(new CheckTime("[CoSS] CoSS Version"))
              {
                try
                {
                  var domain = AppDomain.CurrentDomain;
                  var assemblies = domain.GetAssemblies();
                  var assembly = assemblies.Where(item => item.GetName().Name == "Tizen.TV.Service.CoSS").FirstOrDefault();
                  // If no loaded assembly has that name, FirstOrDefault yields null and this line
                  // throws, which the catch turns into an empty version.
                  var versionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
                  version = versionInfo.ProductVersion ?? "";
                  FSLogger.Error("[CoSS] CoSS Version: [" + version + "]");
                }
                catch(Exception e)
                {
                   FSLogger.Error($"[CoSS] Exception: {e}");
                   version = "";
                }
              }
            }
            return version;
         }
      }

      private static RuntimeMode? runtimeMode = null;
      public static RuntimeMode RuntimeMode
      {
         get
         {
            if (runtimeMode.HasValue == false)
            {
               // A read before Initialize sees a null PackageName, so the mode is fixed as Client
               // for the rest of the process.
               runtimeMode
                = (PackageName == Globals.COSS_SERVICE_APPID)
                  ? RuntimeMode.Service : RuntimeMode.Client;
            }

            return runtimeMode.Value;
         }
      }
  }
}
