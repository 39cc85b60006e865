/*
 * A singleton that owns the extension table and hands out view extensions by class ID.
 * Construction runs the full startup scan, then subscribes to package install and update progress
 * so that later extension packages are added. The finalizer detaches those handlers. Instance
 * looks up the stored factory delegate under the lock and calls it outside the lock.
 */
using System;
using System.Linq;
using TizenV2 = Tizen.Applications;

using Tizen.TV.Service.CoBA.BPI.Extension;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core.Extension
{
    /// <summary>
    /// The factory signature stored per class ID; Instance passes the requested ID itself as
    /// instanceId.
    /// </summary>
    public delegate IViewExtension DelegateFork(string instanceId);

    public sealed partial class ExtensionManager : Tizen.TV.Service.CoBA.Common.Singleton<ExtensionManager>
    {
        /// <summary>
        /// Returns null when the ID is unknown, when its delegate is null, or when the delegate
        /// throws. The exception is logged, never rethrown.
        /// </summary>
        public IViewExtension Instance(string id)
        {
            using (new CheckTime("Instance:" + id))
            {
                Tizen.TV.Service.CoBA.BPI.Extension.IViewExtension rc = null;
                DelegateFork instance = null;
                try
                {
                    lock (this)
                    {
                        if ( evm.hashs.ContainsKey(id) == false )
                        {
                            FSLogger.Debug("Can't find the key Extention class:" + id + ", CNT:" + evm.hashs.Count);
                            return null;
                        }

                        instance = evm.Data(id);
                        if ( instance == null )
                        {
                            FSLogger.Debug("Can't find the key Component class ");
                            return null;
                        }
                    }

                    // The delegate runs after the lock is released, so a slow factory does not
                    // hold up other lookups or loads.
                    rc = instance(id);
                }
                catch (Exception e)
                {
                    Tizen.TV.Service.CoBA.Common.FSLogger.Exception(e);
                }
                return rc;
            }
        }

        /// <summary>
        /// Keyed by class ID and shared by Instance, the loaders and the install handler.
        /// </summary>
        private ExtensionVersionManager evm = new ExtensionVersionManager();
        private ExtensionManagerCache extensionCache = new ExtensionManagerCache();
        private EventHandler<Tizen.Applications.PackageManagerEventArgs> packageEventHandler = null;

        /// <summary>
        /// The scan runs before the handlers are attached, so progress events raised during the
        /// scan are not delivered to them.
        /// </summary>
        private ExtensionManager()
        {
            LoadDllExtension();
            packageEventHandler = new EventHandler<Tizen.Applications.PackageManagerEventArgs>(sm_CbProgessChanged);
            Tizen.Applications.PackageManager.InstallProgressChanged += packageEventHandler;
            Tizen.Applications.PackageManager.UpdateProgressChanged += packageEventHandler;
        }

        ~ExtensionManager()
        {
            Tizen.Applications.PackageManager.InstallProgressChanged -= packageEventHandler;
            Tizen.Applications.PackageManager.UpdateProgressChanged -= packageEventHandler;
            packageEventHandler = null;
        }
    }
}
