/*
 * Finds an installed application by store id, reads a metadata entry naming a plugin DLL under the
 * package's /shared/res/ folder, and creates a ServicePlugin object from it by reflection, caching
 * its public methods by name. The constructor calls CheckComponentMetadata and then LoadComponent.
 * That order matters because the first sets metadataValue, DLL_NAME and servicePluginPkgRootPath,
 * which the second reads. Load then calls the cached "Load" method on the created object.
 * GetPluginFileTime repeats the metadata lookup on its own and only reads the file's creation
 * time. Failures are logged and become false or a no-op instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    // for retrieving service plugin instance
    internal class ServicePluginHelper
    {
        private static readonly string SERVICE_PLUGIN_METADATA_KEY = "http://developer.quavilor.com/tizen/metadata/support-service-plugin";
        private static readonly string DLL_NAME_PREFIX = "/shared/res/";

        private string storeId;
        public bool HasServicePlugin { get; private set; } = false;
        public DateTime PluginFileTime { get; private set; }

        private string metadataValue = null;
        private string servicePluginPkgRootPath = null;
        private readonly string CLASSNAME = "ServicePlugin";
        /// <summary>
        /// Default file name, used only until CheckComponentMetadata replaces it with the metadata
        /// value.
        /// </summary>
        private string DLL_NAME = DLL_NAME_PREFIX + "FSServicePlugin.dll";
        private readonly string METHOD_LOAD = "Load";

        /// <summary>
        /// Keyed by method name, so two public methods sharing a name make Add throw;
        /// LoadComponent's catch then treats the whole load as failed.
        /// </summary>
        private Dictionary<string, MethodInfo> methods = null;
        private object realObject = null;

        // get plugin dll file time
        // Since one application, one plugin.
        public static bool GetPluginFileTime(string storeId, out long filetime)
        {
            // Stays 0 on every false return.
            filetime = 0;
            try
            {
                ApplicationInfo icApp = Singleton<WebAppCommon>.GetInstance().GetInstalledApplicationByStoreId(storeId);
                string metadataValue = "";
                if(icApp != null)
                {
                    if(icApp.Metadata.ContainsKey(SERVICE_PLUGIN_METADATA_KEY))
                    {
                        metadataValue = icApp.Metadata[SERVICE_PLUGIN_METADATA_KEY];
                    }
                }

                FSLogger.Debug("metadataValue : {0}", metadataValue);

                if(string.IsNullOrEmpty(metadataValue))
                {
                    FSLogger.Error("{0} do not have service plugin metadata", storeId);
                    return false;
                }

                // icApp is non-null here, because a null icApp leaves metadataValue empty and
                // returns above.
                Tizen.Applications.Package package = PackageManager.GetPackage(icApp.PackageId);
                if(package == null)
                {
                    FSLogger.Error("PackageManager do not have data for {0}", icApp.PackageId);
                    return false;
                }

                // For example, a RootPath "/r" with a metadata value "P.dll" gives
                // "/r/shared/res/P.dll".
                string filename = package.RootPath + DLL_NAME_PREFIX + metadataValue;
                FSLogger.Debug("Plugin File for {0} is {1}", storeId, filename);

                FileInfo fi = new FileInfo(filename);

                if(!fi.Exists)
                {
                    FSLogger.Error("{0} not exist", filename);
                    return false;
                }

                // ToFileTime counts 100-nanosecond intervals since 1601 UTC.
                filetime = File.GetCreationTime(filename).ToFileTime();
                return true;
            }
            catch(Exception e)
            {
                FSLogger.Exception(e);
            }
            return false;
        }

        public ServicePluginHelper(string id)
        {
            using (new CheckTime("ServicePluginHelper:" + id))
            {
                storeId = id;

                CheckComponentMetadata(storeId);

                // Overwrites the true set by CheckComponentMetadata, so the property ends true
                // only when loading succeeds.
                HasServicePlugin = LoadComponent();
            }
        }

        ~ServicePluginHelper()
        {
            FSLogger.Debug("");
        }

        // to check whether it need to load a service plugin or not by checking metadata
        private void CheckComponentMetadata(string storeId)
        {
            try // exception may happens retrieving ApplicationInfo or metadata
            {
                ApplicationInfo icApp = Singleton<WebAppCommon>.GetInstance().GetInstalledApplicationByStoreId(storeId);
                // The indexer throws when the key is absent, and the catch below leaves
                // metadataValue null; a null icApp yields null without throwing.
                metadataValue = icApp?.Metadata[SERVICE_PLUGIN_METADATA_KEY]; // if it does not exist, it will rise exception

                FSLogger.Debug("metadataValue : {0}", metadataValue);
                if(!string.IsNullOrEmpty(metadataValue)) // this file has ServicePlugin.<-API file name->.dll in shared/res
                {
                    DLL_NAME = DLL_NAME_PREFIX + metadataValue;

                    HasServicePlugin = true;
                    FSLogger.Debug("[{0}] includes [{1}]", storeId, metadataValue);
                    servicePluginPkgRootPath = PackageManagerAgent.GetInstance().Path(icApp.PackageId);
                    FSLogger.Debug("ROOT path: {0}", servicePluginPkgRootPath);
                }
            }
            catch(Exception e)
            {
                FSLogger.Debug("no data this service {0}: {1}", storeId, e.Message);
            }
        }

        // to load the service plugin
        private bool LoadComponent()
        {
            // All three must have been set by CheckComponentMetadata, otherwise nothing is loaded.
            if(!HasServicePlugin || string.IsNullOrEmpty(metadataValue) || string.IsNullOrEmpty(servicePluginPkgRootPath))
            {
                return false;
            }

            try
            {
                string filename = servicePluginPkgRootPath + DLL_NAME;

                methods = new Dictionary<string, MethodInfo>();

                realObject = AssemblyLoader.CreateByName(filename, CLASSNAME);

                // Get method info
                foreach(MethodInfo method in realObject.GetType().GetMethods())
                {
                    methods.Add(method.Name, method);
                }

                // Kept as a local DateTime, unlike the numeric file time returned by
                // GetPluginFileTime.
                PluginFileTime = File.GetCreationTime(filename);

                FSLogger.Error("{0} loaded", filename);

                return true;
            }
            catch(Exception e)
            {
                FSLogger.Error("Exception  {0}: {1}", storeId, e.Message);
                // Clearing both makes a later Load call take its "no method info" path.
                methods = null;
                realObject = null;
            }
            return false;
        }

        public void Load()
        {
            try
            {
                if(methods == null)
                {
                    // Thrown only to reach the catch below, so a missing plugin is logged and not
                    // propagated.
                    throw new NullReferenceException("  " + storeId + " no method info");
                }

                FSLogger.Error("{0} : {1}", METHOD_LOAD, storeId);

                // A plugin without a public "Load" method makes the lookup throw, which is logged.
                // The null argument list calls it with no parameters.
                methods[METHOD_LOAD].Invoke(realObject, null);
            }
            catch(Exception e)
            {
                FSLogger.Error("MESSAGE  {0}:{1}", storeId, e.Message);
            }
        }
    }
}
