/*
 * Registers the apps components with the version manager, then loads the resource assemblies they
 * use. GetComponents adds a ComponentAgent for each class ID, all with the value 3, checking the
 * result only for CompApps, and then calls LoadResources. LoadResources loads the resource-logic
 * and text-resource DLLs from the shared library path into the default load context once per
 * Factory instance, and afterwards has ResourceApps prepare its data. Exceptions in either step
 * are logged, not thrown, so GetComponents always returns true.
 */
using System;
using System.Runtime.Loader;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components
{
    public sealed class Factory : IComponentFactory
    {
        public bool GetComponents(ref ComponentVersionManager cvm)
        {
            // Only a failed CompApps add is logged; the return values of the adds below are
            // ignored.
            if (!cvm.Add(Apps.CompApps.CLASS_ID, new ComponentAgent(Apps.CompApps.Alloc, 3)))
            {
                FSLogger.ErrorC("Add Apps.CompApps failed");
            }
            // The apps layer's rows and tiles, which CompApps and its lists name.
            cvm.Add(Apps.CompAppsAllAppsLayer.CLASS_ID, new ComponentAgent(Apps.CompAppsAllAppsLayer.Alloc, 3));
            cvm.Add(Apps.CompAppsAllApps.CLASS_ID, new ComponentAgent(Apps.CompAppsAllApps.Alloc, 3));
            cvm.Add(Apps.CompAppsRecentLayer.CLASS_ID, new ComponentAgent(Apps.CompAppsRecentLayer.Alloc, 3));
            cvm.Add(Apps.CompAppsRecent.CLASS_ID, new ComponentAgent(Apps.CompAppsRecent.Alloc, 3));
            cvm.Add(Apps.CompAppsRecommendLayer.CLASS_ID, new ComponentAgent(Apps.CompAppsRecommendLayer.Alloc, 3));
            cvm.Add(Apps.CompAppsRecommend.CLASS_ID, new ComponentAgent(Apps.CompAppsRecommend.Alloc, 3));
            cvm.Add(Apps.CompSystemApps.CLASS_ID, new ComponentAgent(Apps.CompSystemApps.Alloc, 3));
            LoadResources();
            return true;
        }
        /// <summary>
        /// Set only after both DLLs load, so a failed load is tried again on the next GetComponents
        /// call on this same instance.
        /// </summary>
        private bool flagLoadResource = false;
        private void LoadResources()
        {
            if (flagLoadResource)
            {
                FSLogger.DebugC("Already loaded");
                return;
            }
            try
            {
                FSLogger.DebugC("LoadResources");
                string dllPath = Apps.Globals.SHARED_LIB_PATH;
                FSLogger.DebugC("Load dll path : %s1", s1: dllPath);
                // Resource logic is loaded before text resources; if this first load throws, the
                // second is not attempted.
                AssemblyLoadContext.Default.LoadFromAssemblyPath(dllPath + Apps.Globals.RESOURCE_LOGIC_DLL);
                FSLogger.DebugC("Load dll path : %s1", s1: dllPath);
                AssemblyLoadContext.Default.LoadFromAssemblyPath(dllPath + Apps.Globals.TEXT_RESOURCE_DLL);
                flagLoadResource = true;
                FSLogger.DebugC("resource load done");
                // Prepare runs only on the call that first loads the DLLs; because it has its own
                // try, a Prepare failure leaves flagLoadResource true, so Prepare is not retried.
                LoadResource();
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Exception: %s1", s1: e.Message);
            }
        }
        private void LoadResource()
        {
            try
            {
                Apps.ResourceApps.Prepare();
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Exception: %s1", s1: e.Message);
            }
        }
    }
}
