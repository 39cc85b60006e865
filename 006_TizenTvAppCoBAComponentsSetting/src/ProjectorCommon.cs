/*
 * Shared helpers for the accelerator layers. The first tells whether the caller app is the
 * projector setting app, which lets layers keep focus on return. The second launches that app at a
 * named page, passing extra data.
 */
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class ProjectorCommon
    {
        public static bool IsReturnFromProjectorSetting()
        {
            string callerAppId = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.CallerAppID);

            FSLogger.DebugC("CallerAppId: {0}", callerAppId);

            // Only an exact match with the projector setting app id counts as a return; any other
            // caller, including an empty one, gives false.
            if (callerAppId == "com.quavilor.tv.projectorsetting")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static void LaunchProjectorSetting(string menuItem)
        {
            FSLogger.InfoC("menuItem: {0}", menuItem);
            // Fixed app id
            string appId = "com.quavilor.tv.projectorsetting";
            Dictionary<string, string> extraData = new Dictionary<string, string>();
            // The launchby value depends on whether this package runs as the settings process or
            // is hosted elsewhere.
            if (DB.PACKAGE_NAME == CompSettingCommon.PROCESS_NAME)
            {
                // Launch by Home app
                extraData.Add("launchby", "quicksetting");
            }
            else
            {
                // Launch by CoBA
                extraData.Add("launchby", "virtual_remote");
            }
            // Page to open, for example "focus", "keystone", "scale-move", "screen-adjustment" or
            // "visual-guide".
            extraData.Add("MENUITEM", menuItem);
            extraData.Add("__K_EX_FORCE_BOOST", "enable");
            extraData.Add("__K_RELOCATE_BELOW", CompSettingCommon.GetProcessName());

            // Eden will relocate setting app process to launcherapp group forceddly.
            AppLauncher.LaunchApp(appId, extraData, false);
        }
    }
}
