/*
 * Registers the home components with the version manager, each allocator paired with a number, and
 * loads the shared resource assemblies after registration. Loading happens once per Factory
 * instance and only succeeds once both assemblies load. Reading Globals.SHARED_LIB_PATH here first
 * triggers the package path lookup in Globals.
 */
using Tizen.Tv.App.CoBA.Components.Home;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using System;
using System.Runtime.Loader;

namespace Tizen.Tv.App.CoBA.Components
{
    public sealed class Factory : IComponentFactory
    {
        /// <summary>
        /// Set only after both assemblies load, so a failed load is retried on the next
        /// GetComponents call.
        /// </summary>
        private bool flagLoadResource = false;
        /// <summary>
        /// Returns true even when resource loading fails, since LoadResources only logs its errors.
        /// </summary>
        public bool GetComponents(ref ComponentVersionManager cvm)
        {
            //Home
            cvm.Add(CompMediaTab.CLASS_ID, new ComponentAgent(new DelegateFork(CompMediaTab.Alloc), 2));
            cvm.Add(CompMenuCategory.CLASS_ID, new ComponentAgent(new DelegateFork(CompMenuCategory.Alloc), 5));
            cvm.Add(CompTopMenu.CLASS_ID, new ComponentAgent(new DelegateFork(CompTopMenu.Alloc), 5));
            cvm.Add(CompTopMenuLayer.CLASS_ID, new ComponentAgent(new DelegateFork(CompTopMenuLayer.Alloc), 5));
            cvm.Add(CompMultiScreenLauncher.CLASS_ID, new ComponentAgent(new DelegateFork(CompMultiScreenLauncher.Alloc), 6));
            cvm.Add(CompLauncher.CLASS_ID, new ComponentAgent(new DelegateFork(CompLauncher.Alloc), 4));
            cvm.Add(CompAdLayer.CLASS_ID, new ComponentAgent(new DelegateFork(CompAdLayer.Alloc), 4));
            cvm.Add(CompLauncherLayer.CLASS_ID, new ComponentAgent(new DelegateFork(CompLauncherLayer.Alloc), 4));
            cvm.Add(CompEditLayer.CLASS_ID, new ComponentAgent(new DelegateFork(CompEditLayer.Alloc), 4));
            cvm.Add(CompEdit.CLASS_ID, new ComponentAgent(new DelegateFork(CompEdit.Alloc), 4));
            cvm.Add(CompLoginLayer.CLASS_ID, new ComponentAgent(new DelegateFork(CompLoginLayer.Alloc), 4));
            cvm.Add(CompLogin.CLASS_ID, new ComponentAgent(new DelegateFork(CompLogin.Alloc), 4));
            cvm.Add(CompTopBanner.CLASS_ID, new ComponentAgent(new DelegateFork(CompTopBanner.Alloc), 4));
            cvm.Add(CompTopBannerSetUpLayer.CLASS_ID, new ComponentAgent(new DelegateFork(CompTopBannerSetUpLayer.Alloc), 4));

            cvm.Add(CompTopBannerSetUpTile.CLASS_ID, new ComponentAgent(new DelegateFork(CompTopBannerSetUpTile.Alloc), 4));
            cvm.Add(CompTopBannerDefaultLayer.CLASS_ID, new ComponentAgent(new DelegateFork(CompTopBannerDefaultLayer.Alloc), 4));
            cvm.Add(CompTopBannerDefaultTile.CLASS_ID, new ComponentAgent(new DelegateFork(CompTopBannerDefaultTile.Alloc), 4));
            cvm.Add(CompTopBannerDefaultADLayer.CLASS_ID, new ComponentAgent(new DelegateFork(CompTopBannerDefaultADLayer.Alloc), 4));

            LoadResources();

            return true;
        }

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
                string sharedRes = Globals.SHARED_LIB_PATH;
                FSLogger.DebugC("Load dll path : %s1", sharedRes);
                // The logic assembly loads before the text assembly. If it throws, the text
                // assembly is skipped and the flag stays false.
                AssemblyLoadContext.Default.LoadFromAssemblyPath(sharedRes + Globals.RESOURCE_LOGIC_DLL);
                FSLogger.DebugC("Load dll path : %s1", sharedRes);
                AssemblyLoadContext.Default.LoadFromAssemblyPath(sharedRes + Globals.TEXT_RESOURCE_DLL);
                flagLoadResource = true;
                FSLogger.DebugC("resource load done");
                // Prepare runs only after both loads succeed. Its failure is logged separately and
                // does not clear the flag, so Prepare is not retried.
                LoadResource();
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }

            return;
        }

        private void LoadResource()
        {
            try
            {
                ResourceHelper.Prepare();
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
            }
        }

    }
}
