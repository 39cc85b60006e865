/*
 * Static entry point for the view plugin service. Each Initialize overload first sets up DB with
 * the package name and then calls Init on the shared ViewPluginManager, passing null and false for
 * an omitted block list and sync flag. Finish only ends the shared CompEventHandler.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.TV.FLUX;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.CoBA.BPI;
using NUI = Tizen.NUI.BaseComponents;

namespace Tizen.TV.Service.ViewPlugin
{
    public sealed class ViewPlugin
    {
        public static void Initialize(string packageName)
        {
            // DB is initialized before the manager's Init runs, in every overload.
            DB.Initialize(packageName);
            Singleton<ViewPluginManager>.GetInstance().Init(null, false);
        }
        public static void Initialize(string packageName, List<string> blockList)
        {
            DB.Initialize(packageName);
            Singleton<ViewPluginManager>.GetInstance().Init(blockList, false);
        }
        public static void Initialize(string packageName, List<string> blockList, bool sync)
        {
            DB.Initialize(packageName);
            Singleton<ViewPluginManager>.GetInstance().Init(blockList, sync);
        }

        public static void Finish()
        {
            Singleton<CompEventHandler>.GetInstance().Finish();
        }
    }
}
