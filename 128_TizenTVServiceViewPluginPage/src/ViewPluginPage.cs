/*
 * Initializes a view plugin page package: each overload first calls DB.Initialize with the package
 * name, then passes it to the shared ViewPluginPageManager singleton's Init. The shorter overloads
 * fill in the defaults.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public sealed class ViewPluginPage
    {
        public static void Initialize(string packageName)
        {
            DB.Initialize(packageName);
            // No block list is passed (null), and sync is false, the same defaults the
            // two-argument overload uses for sync.
            Singleton<ViewPluginPageManager>.GetInstance().Init(packageName, null, false);
        }

        public static void Initialize(string packageName, List<string> blockList)
        {
            DB.Initialize(packageName);
            Singleton<ViewPluginPageManager>.GetInstance().Init(packageName, blockList, false);

        }

        public static void Initialize(string packageName, List<string> blockList, bool sync)
        {
            DB.Initialize(packageName);
            Singleton<ViewPluginPageManager>.GetInstance().Init(packageName, blockList, sync);

        }

        public static void Finish()
        {
        }
    }
}
