/*
 * Declares what a handler of the launcher's app list must offer. It takes the first-screen
 * component and returns components by AppListManager type. It adds, inserts, removes, renames,
 * moves and checks components by id or position. It also lists components as strings, counts
 * visible children, and resets or notifies the launcher.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Application;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    internal interface IAppListHandler
    {
        void SetAppListComponent(Component componentFirstScreen);

        Component GetAppListComponent(AppListManager.Type type);
        bool AddComponent(string id, bool move, object userdata = null);
        Component InsertComponent(string previous, string id, bool move, object userdata);
        void RemoveComponent(string id);
        void RenameComponent(string oldname, string newname);
        string MoveComponent(int from, int to);
        bool CheckComponent(string id);
        List<string> Components();
        int VisibleChildCount(AppListManager.Type type);
        void LauncherReset();
        void NotifyComponent();
    }
}
