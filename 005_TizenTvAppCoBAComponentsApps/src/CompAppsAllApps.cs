/*
 * Defines the all-apps tile component and the list that names it. CompAppsAllApps builds one
 * AllAppsElement and bids for focus with a priority chosen from whether the app store is in the
 * foreground or the current source is an app source. When selected, it launches the app store with
 * a fixed argument map, or shows a message box if the store is not installed.
 * CompAppsAllAppsLayerList answers the cache's item request with a single component ID built from
 * CLASS_ID.
 */
using System.Collections.Generic;
using Tizen.TV.Application;
using Tizen.TV.Service.CoBA.BPI;
using static Tizen.TV.Service.CoBA.BPI.MessageBox;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
    public class CompAppsAllApps : Component
    {
        /// <summary>
        /// Key under which Factory registers Alloc, and the class part of the ID that
        /// CompAppsAllAppsLayerList hands out.
        /// </summary>
        public static readonly string CLASS_ID = "s/apps.layer.allapps";
        public static readonly string APP_STORE = "com.quavilor.tv.store";

        public CompAppsAllApps(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            FSLogger.DebugC("CompAppsAllApps Alloc Start");
            Elements = new Element[] { new AllAppsElement(this) };
            CurrentElement = Elements[0];
            FSLogger.DebugC("CompAppsAllApps Alloc End");
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompAppsAllApps(parent, instanceId);
        }

        /// <summary>
        /// The app store being in the foreground wins first, with priority 100; otherwise an app
        /// source gives 4. Any other case, e.g. the store in the background with a non-app source,
        /// falls through to the base rule.
        /// </summary>
        public override bool WantToFocus(ref int priority)
        {
            SourceServiceType type = SourceManager.GetInstance().CurrentSourceServiceType();
            // appId is read only for the log lines below; it does not affect the priority or the
            // result.
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.LastServiceAppBooting, out string appId);
            FSLogger.DebugC("CompWebApp LastServiceAppBooting: %s1 , serviceType:%s2",
                             s1: appId, s2: FSLogger.GetEnumName(type));

            if (CommonApp.IsForeground(APP_STORE))
            {
                priority = 100;
                FSLogger.DebugC("CompApps :%s1 priority:%d1", d1: priority, s1: appId);
                return true;
            }
            else if (type == SourceServiceType.AppSource)
            {
                priority = 4;
                FSLogger.DebugC("CompApps :%s1 priority:%d1", d1: priority, s1: appId);
                return true;
            }
            return base.WantToFocus(ref priority);
        }

        public override void OnSelected(Element element)
        {
            FSLogger.DebugC("OnSelected in.");
            base.OnSelected(element);

            // When Valsalin.ShowPopup returns true, that popup replaces the launch and nothing else
            // happens.
            if (Valsalin.ShowPopup() == true)
            {
                return;
            }

            // The launch needs the store to be installed; otherwise the user sees an OK-only
            // notice instead of a launch.
            if (AppManagerExtension.IsApplicationInstalled(APP_STORE) == true)
            {
                Dictionary<string, string> map = new Dictionary<string, string>();
                map.Add("Title", ResourceApps.GetAppsTitle());
                map.Add("BookmarkLaunch", "true");
                map.Add("SignalUseType", "No");
                // Passes this package's own name from DB.PACKAGE_NAME under the relocate key,
                // alongside the title and splash settings above and below.
                map.Add("__K_RELOCATE_BELOW", DB.PACKAGE_NAME);
                map.Add("__K_SPLASH_SCREEN", "LA_UI_DEFAULT");
                AppLauncher.LaunchApp(APP_STORE, map, false);
            }
            else
            {
                ShowMsgSourceServiceNotReady();
            }
        }
        /// <summary>
        /// Builds a message box with the Information title, the try-again text and a single OK
        /// button with no callback, then shows it.
        /// </summary>
        private static void ShowMsgSourceServiceNotReady()
        {
            List<Button> buttons = new List<Button>() { new Button(ResourceApps.Text(ResourceApps.TextType.OK), null) };
            string title = ResourceApps.Text(ResourceApps.TextType.Information);
            string content = ResourceApps.Text(ResourceApps.TextType.UpdateingTryAgain);
            MessageBox msgBox = new MessageBox(title, content, buttons);
            msgBox.Show();
        }

        public override string ContentType()
        {
            return "apps";
        }

        public override string ContentInfo()
        {
            return APP_STORE;
        }

    }

    /// <summary>
    /// Lists the children of the all-apps layer, which is exactly one component ID.
    /// </summary>
    public class CompAppsAllAppsLayerList : ComponentCache
    {
        public override bool GetItems(out string[] items)
        {
            items = GetAppsChildrenID();
            return true;
        }

        private string[] GetAppsChildrenID()
        {
            string[] allAppsLayerID = null;
            try
            {
                allAppsLayerID = new string[1] { Component.ComponentID(CompAppsAllApps.CLASS_ID, "123456") };
            }
            catch (global::System.Exception e)
            {
                FSLogger.Exception(e);
            }
            // If ComponentID throws, the exception is logged and null is returned, and GetItems
            // still reports that null with true.
            return allAppsLayerID;
        }
    }
}
