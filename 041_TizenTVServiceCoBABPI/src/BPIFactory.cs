/*
 * Finds the presentation package, loads the BPI implementation DLL from its shared/res folder, and
 * keeps the result in static fields that the rest of the BPI reaches through GetInstance and
 * GetExtInstance. SetPackageName starts a background package lookup that signals a semaphore when
 * done. AllocInstance waits on that semaphore, loads the BPIBase implementation, and then tries to
 * load a BPIBaseExtension from the same DLL path. SetInstance lets a caller replace the shared
 * BPIBase directly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Threading;

using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Dotnet;

namespace Tizen.TV.Service.CoBA.BPI
{
    public class BPIFactory
    {
        private static string PRESENTATION_PACKAGE_ID = "com.quavilor.tv.coba.edenview";
        private static BPIBase m_bpi = null;
        private static BPIBaseExtension m_bpiExt = null;
        private static Package package = null;
        private static bool retry = false;
        private static Semaphore sem = null;

        public static void SetPackageName(string packageName)
        {
            FSPrivilegeUtil.PrivilegeChecker();

            if (!string.IsNullOrEmpty(packageName))
                PRESENTATION_PACKAGE_ID = packageName;

            // Starts with zero slots, so CreateByIface blocks until the lookup task releases once.
            sem = new Semaphore(0, 5);

            Task.Run(() =>
            {
                package = PackageManager.GetPackage(PRESENTATION_PACKAGE_ID);
                sem.Release();
            });
        }

        public static BPIBase AllocInstance(string bpiBaseDllName = null, string packageName = null)
        {
            FSPrivilegeUtil.PrivilegeChecker();

            // A different non-empty package name marks the cached package as stale. Nothing in
            // this class clears retry, so from then on each CreateByIface call looks the package
            // up again synchronously.
            if (!string.IsNullOrEmpty(packageName) && PRESENTATION_PACKAGE_ID != packageName)
            {
                PRESENTATION_PACKAGE_ID = packageName;
                retry = true;
            }

            if (string.IsNullOrEmpty(bpiBaseDllName))
                bpiBaseDllName = "ImplNUI.dll";

            m_bpi = AssemblyLoader.CreateByIface<BPIBase>(bpiBaseDllName);

            try
            {
                // Uses the package that CreateByIface has just resolved. When it is null, the
                // extension is not loaded and m_bpiExt keeps whatever it held before.
                if (package != null)
                {
                    var type = typeof(BPIBaseExtension).GetTypeInfo();

                    string filePath = package.RootPath + "/shared/res";
                    filePath += "/" + bpiBaseDllName;

                    m_bpiExt = (BPIBaseExtension)Tizen.TV.Dotnet.ReflectionEliminator.BPILoader.Invoke(type, filePath);
                    FSLogger.InfoC(string.Format("{0} is generated.", m_bpiExt));
                }
            }
            catch (Exception)
            {
                // Only the extension load is guarded here. A failure is logged and AllocInstance
                // still returns the BPIBase, while an exception from CreateByIface propagates to
                // the caller.
                FSLogger.InfoC("Not support BPIBaseExtension.");
            }

            return m_bpi;
        }

        public static void SetInstance(BPIBase bpi)
        {
            m_bpi = bpi;
        }

        public static BPIBase GetInstance()
        {
            return m_bpi;
        }

        public static BPIBaseExtension GetExtInstance()
        {
            return m_bpiExt;
        }

        class AssemblyLoader
        {
            public static T CreateByIface<T>(string dllName) where T : class
            {
                var type = typeof(T).GetTypeInfo();

                // Waits for the background lookup, then hands the release back so that later
                // allocations after a single SetPackageName do not block here.
                var waitSem = sem;
                waitSem?.WaitOne();
                waitSem?.Release();

                if (retry)
                    package = PackageManager.GetPackage(PRESENTATION_PACKAGE_ID);

                string filePath;
                filePath = package?.RootPath + "/shared/res";
                filePath += "/" + dllName;

                FSLogger.DebugC($"Path:{filePath}");

                return (T)Tizen.TV.Dotnet.ReflectionEliminator.BPILoader.Invoke(type, filePath);
            }
        }
    }
}
