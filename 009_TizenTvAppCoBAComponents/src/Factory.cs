/*
 * Registers five Favorite and Search component types with a ComponentVersionManager, then loads
 * the search resource assemblies. Each type is wrapped in a ComponentAgent built from its Alloc
 * delegate and the value 2. A failed registration is only logged; the remaining ones still run and
 * GetComponents returns true regardless. LoadResources loads two assemblies from the search
 * package's shared resource folder into the default load context, then calls
 * ResourceSearch.Prepare through LoadResource. A per-instance flag makes repeat calls return early
 * once loading has succeeded.
 */
using System;
using System.Runtime.Loader;

using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;

using Tizen.Tv.App.CoBA.Components.Search;
using Tizen.Tv.App.CoBA.Components.Favorite;

using FavoriteLayer = Tizen.Tv.App.CoBA.Components.Favorite.CompFavoriteLayer;
using FavoriteLayout = Tizen.Tv.App.CoBA.Components.Favorite.CompFavorite;
using SearchLayout = Tizen.Tv.App.CoBA.Components.Search.CompSearch;
using SearchLayer = Tizen.Tv.App.CoBA.Components.Search.CompSearchLayer;
using SearchRecentLayout = Tizen.Tv.App.CoBA.Components.Search.CompSearchRecent;

namespace Tizen.Tv.App.CoBA.Components
{
    public sealed class Factory : IComponentFactory
    {
        public bool GetComponents(ref ComponentVersionManager cvm)
        {
            if(!cvm.Add(FavoriteLayer.CLASS_ID, new ComponentAgent(new DelegateFork(FavoriteLayer.Alloc), 2)))
            {
                FSLogger.ErrorC("Add Favorite.CompFavoriteLayer failed");
            }
            if(!cvm.Add(FavoriteLayout.CLASS_ID, new ComponentAgent(new DelegateFork(FavoriteLayout.Alloc), 2)))
            {
                FSLogger.ErrorC("Add Favorite.CompFavorite failed");
            }
            if(!cvm.Add(SearchLayout.CLASS_ID, new ComponentAgent(new DelegateFork(SearchLayout.Alloc), 2)))
            {
                FSLogger.ErrorC("Add Search.CompSearch failed");
            }
            if(!cvm.Add(SearchLayer.CLASS_ID, new ComponentAgent(new DelegateFork(SearchLayer.Alloc), 2)))
            {
                FSLogger.ErrorC("Add Search.CompSearchLayer failed");
            }
            if(!cvm.Add(SearchRecentLayout.CLASS_ID, new ComponentAgent(new DelegateFork(SearchRecentLayout.Alloc), 2)))
            {
                FSLogger.ErrorC("Add Search.CompSearchRecent failed");
            }

            // Runs after every registration attempt, whether or not any of them failed.
            LoadResources();

            return true;
        }

        void LoadResources()
        {
            // The flag is set only after both assemblies load, so if either load throws, the flag
            // stays false and the next GetComponents call tries again.
            if(flagLoadResource)
            {
                FSLogger.DebugC("Already loaded");
                return;
            }

            try
            {
                FSLogger.DebugC("LoadResources");
                string pathDll = Globals.SHARED_LIB_PATH;
                FSLogger.DebugC("Load dll path : %s1", pathDll);
                // Plain concatenation works because SHARED_LIB_PATH already ends with a slash.
                AssemblyLoadContext.Default.LoadFromAssemblyPath(pathDll + Globals.RESOURCE_LOGIC_DLL);

                FSLogger.DebugC("Load dll path : %s1", pathDll);
                AssemblyLoadContext.Default.LoadFromAssemblyPath(pathDll + Globals.TEXT_RESOURCE_DLL);

                // Set before Prepare runs, so an exception in Prepare (caught inside LoadResource)
                // does not cause the assemblies to be loaded again.
                flagLoadResource = true;

                FSLogger.DebugC("resource load done");
                LoadResource();
            }
            catch (Exception ex)
            {
                FSLogger.Error(ex);
            }
        }

       void LoadResource()
        {
            try
            {
                ResourceSearch.ResourceSearch.Prepare();
            }
            catch (Exception ex)
            {
                FSLogger.Error(ex);
            }
        }

        /// <summary>
        /// Instance state: a second Factory object starts with false and would attempt the loads
        /// again.
        /// </summary>
        private bool flagLoadResource = false;
    }
}
